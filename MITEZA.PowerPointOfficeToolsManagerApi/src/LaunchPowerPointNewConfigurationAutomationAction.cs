/*
 * Opens the settings-import dialog, seeded with the configuration details passed to the
 * constructor. The constructor only stores those details. When AutomationTask runs, it builds the
 * import view over the shared PowerPoint adapter factory instance, passes it the stored details
 * and shows it as an Office dialog.
 */
using FENDALIO.OfficeAutomation;
using FENDALIO.PowerPointWrappers;
using MITEZA.OfficeUi.Core;
using MITEZA.SharedSettingsUi.ImportExportSettings;
using System;

namespace MITEZA.PowerPointOfficeToolsManagerApi
{
    /// <summary>
    /// The true argument makes this an obsolete error, so any code that references this type fails
    /// to compile.
    /// </summary>
    [Obsolete("Please use WPF views", true)]
    public class LaunchPowerPointNewConfigurationAutomationAction
        : OfficeAutomationAction
    {
        /// <summary>
        /// Passed to the import view exactly as the caller supplied it.
        /// </summary>
        private string _newConfigDetails;

        /// <summary>
        /// Constructor for automation action
        /// </summary>
        /// <param name="newConfigDetails">Details of the configuration to import</param>
        public LaunchPowerPointNewConfigurationAutomationAction(string newConfigDetails)
            : base("LaunchNewConfiguration", "CORE", true, true,true,true, true, FENDALIO.Interfaces.OfficeAutomationActionType.BlockingPreOperation)
        {
            _newConfigDetails = newConfigDetails;
        }

        /// <summary>
        /// Perform the action.
        /// </summary>
        protected override void AutomationTask()
        {
            ImportSettingsView view = new ImportSettingsView(PowerPointOfficeToolsManagerAdapterFactory.Instance, _newConfigDetails);
            view.ShowOfficeDialog(null);
        }
    }
}
