/*
 * Opens the settings import dialog when the action runs. The dialog gets the shared Word adapter
 * factory instance and the configuration details string captured by the constructor.
 */
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.SharedSettingsUi.ImportExportSettings;

namespace MITEZA.WordOfficeToolsManagerApi
{
    public class LaunchWordNewConfigurationAutomationAction : OfficeAutomationAction
    {
        private string _newConfigDetails;

        public LaunchWordNewConfigurationAutomationAction(string newConfigDetails)
            : base("LaunchNewConfiguration", "CORE", true, true, true, true, true)
        {
            _newConfigDetails = newConfigDetails;
        }

        protected override void AutomationTask()
        {
            // A new view is built on every run, so each run receives the details string that was
            // given to the constructor.
            new ImportSettingsView(WordOfficeToolsManagerAdapterFactory.Instance, _newConfigDetails).ShowOfficeDialog();
        }
    }
}
