/*
 * An automation action that opens the linked item manager window for PowerPoint. It refreshes the
 * progress dialogue's application handle and shows the window through the adapter factory. It then
 * clears the cloud-linking cache after the task. A UI COM bridge is created in the constructor and
 * disposed in CleanUp.
 */
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.PowerPointWrappers;
using MITEZA.LinkingUi;
using MITEZA.Linking;
using MITEZA.OfficeUi.Core;
using MITEZA.PowerPointAutomation;
using MITEZA.UiOfficeComBridge;
using FENDALIO.Interfaces;

namespace MITEZA.PowerPointLinkingApi
{
    public class LaunchLinkedItemManagerAutomationAction : PowerPointAutomationAction
    {
        private PowerPointUiComBridge _bridge;

        /// <summary>
        /// Passes OfficeReadinessTestScope.Standard where the other linking actions pass a boolean.
        /// </summary>
        public LaunchLinkedItemManagerAutomationAction(ApplicationWrapper application)
            : base(application, "LaunchLinkedItemManager", "LINKING", OfficeReadinessTestScope.Standard, true, true)
        {
            // The bridge exists from construction on; CleanUp is where it gets disposed.
            _bridge = new PowerPointUiComBridge(application);
        }

        protected override void AutomationTask()
        {
            // The handle is refreshed before the window is shown.
            ProgressDialogueManager.Instance.RefreshAppHandle(Application.Handle);
            BaseOfficeWPFHost officeHost = new LinkedItemManager(PowerPointLinkingAdapterFactory.Instance, FENDALIO.Interfaces.OfficeApplicationType.PowerPoint);
            officeHost.ShowOfficeForm(null, false);
        }

        protected override void PostAutomationTasks()
        {
            CloudLinkingCache.Instance.ClearCache();
            base.PostAutomationTasks();
        }

        /// <summary>
        /// Disposes the bridge but leaves the field set, then runs the base cleanup.
        /// </summary>
        public override void CleanUp()
        {
            if(_bridge != null)
            {
                _bridge.Dispose();
            }
            base.CleanUp();
        }
    }
}
