/*
 * Opens the import settings dialog for Excel with the shared adapter factory and the configuration
 * text given when the action was built.
 */
using System.Windows.Forms;

using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.Settings;
using MITEZA.SharedSettingsUi.ImportExportSettings;



namespace MITEZA.ExcelOfficeToolsManagerApi
{
    public class LaunchExcelNewConfigurationAutomationAction : OfficeAutomationAction
    {
        private string _newConfigDetails;

        public LaunchExcelNewConfigurationAutomationAction(string newConfigDetails)
            : base("LaunchNewConfiguration", "CORE", true, true, true, true, true, OfficeAutomationActionType.AddinUi)
        {
            _newConfigDetails = newConfigDetails;
        }

        protected override void AutomationTask()
        {
            // The factory itself is passed, not an adapter, so any CreateAdapter call the view
            // makes throws unless Initialize has already run.
            var importExportView = new ImportSettingsView(ExcelOfficeToolsManagerAdapterFactory.Instance, _newConfigDetails);

            importExportView.ShowOfficeDialog(null, null);
        }
    }
}
