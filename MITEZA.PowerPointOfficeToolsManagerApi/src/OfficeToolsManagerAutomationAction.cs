/*
 * Opens the tools-manager browser as a WPF view. AutomationTask hands off to LaunchWpfView, which
 * builds the browser over the shared PowerPoint adapter factory instance and shows it as an Office
 * form. The constructor only forwards fixed name, category and blocking settings to the base.
 */
using FENDALIO.OfficeAutomation;
using FENDALIO.PowerPointWrappers;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeToolsManagerUi;
using MITEZA.Settings.PerformanceLogger;

namespace MITEZA.PowerPointOfficeToolsManagerApi
{
    public class OfficeToolsManagerAutomationAction
        : OfficeAutomationAction
    {
        public OfficeToolsManagerAutomationAction(ApplicationWrapper application)
            : base("OfficeToolsManager", "PRODUCTIVITY", true, true, true, true,true, FENDALIO.Interfaces.OfficeAutomationActionType.BlockingPreOperation)
        {

        }


        protected override void AutomationTask()
        {
            LaunchWpfView();
        }

        private void LaunchWpfView()
        {
            OfficeToolsManagerBrowser view = new OfficeToolsManagerBrowser(PowerPointOfficeToolsManagerAdapterFactory.Instance);
            view.ShowOfficeForm(null);
        }             

        /// <summary>
        /// Adds no cleanup of its own and defers entirely to the base implementation.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
