/*
 * Turns a PowerPoint command id into a named UI action and invokes that action through a UI
 * bridge. The constructor stores the application, fills the id-to-name map and then stores the id.
 * AutomationTask opens a bridge over the stored application, looks up the name for the id and
 * invokes it when the name is not empty. The using block disposes the bridge afterwards.
 */
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.PowerPointWrappers;
using MITEZA.UiOfficeComBridge;
using System;
using System.Collections.Generic;

namespace MITEZA.PowerPointOfficeToolsManagerApi
{
    [Obsolete("Please use WPF views", true)]
    public class LaunchPowerPointQuickKeySettingsUIAutomationAction
        : OfficeAutomationAction
    {
        private int _commandId;
        private ApplicationWrapper _application;
        /// <summary>
        /// Holds ids 124 to 128. It is filled once per instance by Initialize.
        /// </summary>
        Dictionary<int, string> _qkSettingsWebUIActionCommandIdMap = new Dictionary<int, string>();

        /// <summary>
        /// Constructor for automation action
        /// </summary>
        /// <param name="application">Instance of powerpoint process</param>
        public LaunchPowerPointQuickKeySettingsUIAutomationAction(ApplicationWrapper application, int commandId,
            string commandName,
            string category)
            : base(commandName, category, true,true,true,true, true, FENDALIO.Interfaces.OfficeAutomationActionType.BlockingPreOperation)
        {
            _application = application;
            Initialize();
            _commandId = commandId ;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this runs only once, from the constructor.
        /// </summary>
        void Initialize()
        {
            _qkSettingsWebUIActionCommandIdMap.Add(124, UiActionConstants.LaunchHorizontalDistributionCycleSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(125, UiActionConstants.LaunchVerticalDistributionCycleSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(126, UiActionConstants.LaunchIncreaseShapeSizeSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(127, UiActionConstants.LaunchDecreaseShapeSizeSettings);
            _qkSettingsWebUIActionCommandIdMap.Add(128, UiActionConstants.LaunchSwapPositionSettings);
        }

        /// <summary>
        /// Perform the action.
        /// </summary>
        protected override void AutomationTask()
        {
            using (PowerPointUiComBridge webUiComBridge = new PowerPointUiComBridge(_application))
            {
                // The indexer throws KeyNotFoundException for any id outside 124 to 128, and the
                // using block still disposes the bridge. For example, an id of 126 yields
                // LaunchIncreaseShapeSizeSettings.
                string actionName = _qkSettingsWebUIActionCommandIdMap[_commandId];
                if (!string.IsNullOrEmpty(actionName))
                {
                    webUiComBridge.InvokeAction(actionName);
                }
            }
        }
    }
}
