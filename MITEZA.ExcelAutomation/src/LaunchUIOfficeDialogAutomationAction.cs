/*
 * Maps a ribbon command id to a named UI action and hands that name to InvokeAction when the
 * action runs. The map is built per instance in the constructor, and an id without an entry does
 * nothing.
 */
using System.Collections.Generic;
using FENDALIO.Logging;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Automation action for the ribbon command that will invoke a UI WebView action
    /// </summary>
    public class LaunchUIOfficeDialogAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {
        private int _commandId;
        /// <summary>
        /// Twelve fixed entries; for example, 170 maps to "auditDataReact" and 162 to "screener".
        /// </summary>
        private Dictionary<int, string> _ribbonActionCommandIdMap = new Dictionary<int, string>();

        /// <summary>
        /// Creates a new UI dialog automation object
        /// </summary>
        /// <param name="context">Excel automation context</param>
        public LaunchUIOfficeDialogAutomationAction(ExcelAutomationContext context, int commandId, string commandName, string category)
            : base(context, commandName, category)
        {
            // Dictionary.Add throws on a duplicate key, so each id added in Initialize must be
            // unique.
            Initialize();
            _commandId = commandId;
        }

        private void Initialize()
        {
            _ribbonActionCommandIdMap.Add(159, "refreshDataSelectedCells");
            _ribbonActionCommandIdMap.Add(160, "refreshDataActiveSheet");
            _ribbonActionCommandIdMap.Add(161, "refreshDataAllSheets");
            _ribbonActionCommandIdMap.Add(162, "screener");
            _ribbonActionCommandIdMap.Add(163, "webviewFunctionBuilder");
            _ribbonActionCommandIdMap.Add(170, "auditDataReact");
            _ribbonActionCommandIdMap.Add(164, "fieldChooser");
            _ribbonActionCommandIdMap.Add(165, "openTemplateLibrary");
            _ribbonActionCommandIdMap.Add(166, "ratioBuilder");
            _ribbonActionCommandIdMap.Add(167, "embedQueries");
            _ribbonActionCommandIdMap.Add(168, "launchNewswire");
            _ribbonActionCommandIdMap.Add(169, "settings");
        }

        protected override void AutomationTask()
        {
            string root = string.Empty;
            // An id with no entry, such as 158, leaves root empty and skips InvokeAction.
            if (_ribbonActionCommandIdMap.TryGetValue(_commandId, out root))
            {
                InvokeAction(root);
            }
        }
    }
}
