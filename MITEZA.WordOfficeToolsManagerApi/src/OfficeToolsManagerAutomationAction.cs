/*
 * Shows the tools manager browser window for Word, using the shared adapter factory instance. The
 * constructor creates a Word UI COM bridge from the application wrapper. The bridge is held until
 * CleanUp disposes it, just before the base clean-up runs.
 */
using FENDALIO.WordWrappers;
using FENDALIO.OfficeAutomation;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using MITEZA.UiOfficeComBridge;
using MITEZA.OfficeToolsManagerUi;

namespace MITEZA.WordOfficeToolsManagerApi
{
    public class OfficeToolsManagerAutomationAction : OfficeAutomationAction
    {
        private WordUiComBridge _bridge;

        public OfficeToolsManagerAutomationAction(ApplicationWrapper application)
            : base("OfficeToolsManager", "PRODUCTIVITY", true, true, true, true, true)
        {
            _bridge = new WordUiComBridge(application);
        }

        protected override void AutomationTask()
        {
            LaunchWpfView();
        }

        void LaunchWpfView()
        {
            new OfficeToolsManagerBrowser(WordOfficeToolsManagerAdapterFactory.Instance).ShowOfficeForm();
        }

        public override void CleanUp()
        {
            // The null check lets CleanUp go on to the base clean-up even when no bridge is held.
            if (_bridge != null)
            {
                _bridge.Dispose();
            }
            base.CleanUp();
        }
    }
}
