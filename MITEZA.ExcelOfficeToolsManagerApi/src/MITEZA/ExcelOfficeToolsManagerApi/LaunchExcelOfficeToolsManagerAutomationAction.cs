/*
 * Opens the office tools manager browser for Excel. A performance logger is started when the
 * action is constructed and is then handed to the browser's form.
 */
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.OfficeToolsManagerUi;
using MITEZA.Settings.PerformanceLogger;



namespace MITEZA.ExcelOfficeToolsManagerApi
{
    public class LaunchExcelOfficeToolsManagerAutomationAction : OfficeAutomationAction
    {
        private AutomationActionPerformanceLogger _performanceLogger;

        public LaunchExcelOfficeToolsManagerAutomationAction()
          : base("LaunchOfficeToolsManager", "PRODUCTIVITY", true, true, true, true, true, OfficeAutomationActionType.Ribbon)
        {
            _performanceLogger = new AutomationActionPerformanceLogger("LaunchOfficeToolsManager", "PRODUCTIVITY");

            // Because the logger starts in the constructor rather than in AutomationTask, the time
            // between construction and the run falls inside the measurement.
            _performanceLogger.Start();
        }

        protected override void AutomationTask()
        {
            var officeToolsManagerBrowser = new OfficeToolsManagerBrowser(ExcelOfficeToolsManagerAdapterFactory.Instance);

            officeToolsManagerBrowser.ShowOfficeForm(_performanceLogger);
        }
    }
}
