/*
 * Runs one quick-key settings screen in Excel. The constructor stores the application, fills a map
 * from command ids to UI action names, then stores the command id. When the task runs, it looks
 * that id up and invokes the matching action through a COM bridge. The map is filled before the
 * task can run.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.UiOfficeComBridge;
using System.Collections.Generic;
using System;

namespace FENDALIO.QuickKeysCycles
{
    /// <summary>
    /// The true argument makes any reference to this class a compile error, not just a warning.
    /// </summary>
    [Obsolete("Please use WPF views", true)]
    public class LaunchQuickKeySettingsUIAutomationAction : OfficeAutomationAction
    {
        private int _commandId;
        private Application _application;
        /// <summary>
        /// Holds the seven keys 219 to 225, added once per instance in Initialize.
        /// </summary>
        private Dictionary<int, string> _qkSettingsWebUIActionCommandIdMap = new Dictionary<int, string >();

        public LaunchQuickKeySettingsUIAutomationAction(Application application, int commandId, string commandName, string category) : 
            base(commandName, category, true, true, true, true, true, OfficeAutomationActionType.WorkbookScope)
        {
            _application = application;
            Initialize();
            _commandId = commandId;
           
        }

        private void Initialize()
        {
            _qkSettingsWebUIActionCommandIdMap.Add(219, UiActionConstants.LaunchAutoColorCycleSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(223, UiActionConstants.LaunchAutoColorSelectionSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(224, UiActionConstants.LaunchAutoColorWorkSheetSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(225, UiActionConstants.LaunchAutoColorWorkBookSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(220, UiActionConstants.BlueBlackCycleSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(221, UiActionConstants.FillColorCycleSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(222, UiActionConstants.FontColorCycleSettings);
        }

        protected override void AutomationTask()
        {
            // The bridge is disposed when the block exits, even if the lookup or invoke throws.
            using (ExcelUiComBridge excelUiComBridge = new ExcelUiComBridge(_application))
            {
                // The indexer throws KeyNotFoundException for any id outside 219–225, so the null
                // or empty check only skips blank mapped values.
                string action = _qkSettingsWebUIActionCommandIdMap[_commandId];
                if (!string.IsNullOrEmpty(action))
                {
                    excelUiComBridge.InvokeAction(action);
                }
            }
        }
    }
}
