/*
 * An automation action that navigates from the selected linked object to its source. A
 * SelectionLinkManager is created lazily for the active selection. CanExecute builds one only to
 * test for linked objects and then disposes it, so the later steps get a fresh instance. The task
 * may show a cloud-linking feature discovery dialog, then goes to the source and asks the link
 * manager window and any subscribers to refresh. The cloud-linking cache is cleared afterwards,
 * and CleanUp disposes whichever manager is still held.
 */
using FENDALIO.Interfaces;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using MITEZA.LinkingUi.CloudLinking.FeatureDiscovery;
using MITEZA.Linking;
using MITEZA.PowerPointAutomation;
using MITEZA.PubSub;
using MITEZA.UiOfficeComBridge;

namespace MITEZA.PowerPointLinkingApi
{
    public class GoToSourceAutomationAction : PowerPointAutomationAction
    {
        private SelectionLinkManager _selectionLinkManager;

        /// <summary>
        /// Lazily creates a manager for the current selection; once the field is cleared, the next
        /// access builds a new one from whatever is selected at that moment.
        /// </summary>
        private SelectionLinkManager CurrentSelectionLinkManager
        {
            get
            {
                if (_selectionLinkManager == null)
                {
                    _selectionLinkManager = SelectionLinkManager.GetForActiveSelection(Application);
                }
                return _selectionLinkManager;
            }
        }


        public GoToSourceAutomationAction(ApplicationWrapper application) : base(application, "GoToSource", "LINKING", true, true, true)
        {
        }

        /// <summary>
        /// The finally block disposes and clears the manager even when ContainsLinkedObjects
        /// throws, so nothing from this check carries into later steps.
        /// </summary>
        protected override bool CanExecute()
        {
            try
            {
                return CurrentSelectionLinkManager.ContainsLinkedObjects();
            }
            finally
            {
                if (_selectionLinkManager != null)
                {
                    _selectionLinkManager.Dispose();
                }
                _selectionLinkManager = null;
            }
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // The return value is ignored; the call runs only for its effect before the automation
            // task.
            CurrentSelectionLinkManager.CanGoToSource();
        }

        protected override void AutomationTask()
        {
            if (CloudLinkingCheckShouldContinueExecute())
            {
                // Runs only when there is no feature discovery prompt or the user answers No to
                // it.
                CurrentSelectionLinkManager.GoToSource(null);
                MessageLimToRefreshDataIfOpen();
            }
        }

        protected override void PostAutomationTasks()
        {
            CloudLinkingCache.Instance.ClearCache();
            base.PostAutomationTasks();
        }

        /// <summary>
        /// A refresh request goes to the link manager window only when it is open, but the
        /// RefreshLinks broadcast at the end is sent every time.
        /// </summary>
        private void MessageLimToRefreshDataIfOpen()
        {
            using (PowerPointUiComBridge bridge = new PowerPointUiComBridge(this.Application))
            {
                string limName = UiActionConstants.LaunchLinkManager;

                if (bridge.IsUiWindowOpen(limName, true))
                {
                       string requestType = StorageItemIds.LimRefreshAllData;
                       object dataObj = new object();
                       bridge.SendSessionDataToOpenUiWindow(requestType, dataObj);
                }
            }

            // Notify clients to update links
            PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, this, Message.Empty);
        }

        private bool CloudLinkingCheckShouldContinueExecute()
        {
            bool result = true;

            // The prompt is considered only when CloudLinkingFeatureDiscoveryCheck flags the
            // selection's linked objects.
            if(MITEZA.Linking.CloudLinking.CloudLinkingFeatureDiscoveryCheck(CurrentSelectionLinkManager.GetLinkedObjects()))
            {
                result = LaunchCloudLinkingFeatureDiscovery();
            }

            return result;
        }

        /// <summary>
        /// Returns true only for DialogResult.No; any other result, such as Yes or closing the
        /// dialog, stops the go-to-source step.
        /// </summary>
        private bool LaunchCloudLinkingFeatureDiscovery()
        {
            bool result = false;
            FeatureDiscoveryView featureDiscovery = new FeatureDiscoveryView(PowerPointLinkingAdapterFactory.Instance);
            if (featureDiscovery.ShowOfficeDialog(null) == System.Windows.Forms.DialogResult.No)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Disposes a manager created during the pre-task or task steps before the base cleanup
        /// runs.
        /// </summary>
        public override void CleanUp()
        {
            if (_selectionLinkManager != null)
            {
                _selectionLinkManager.Dispose();
                _selectionLinkManager = null;
            }
            base.CleanUp();
        }
    }
}
