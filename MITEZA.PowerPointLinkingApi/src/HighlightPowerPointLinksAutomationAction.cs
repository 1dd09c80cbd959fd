/*
 * An abstract automation action that highlights the link destinations returned by a subclass's
 * GetLinkedObjects. The task starts a new undo entry and stores the destinations. When any exist
 * and the cloud-linking prompt does not stop it, the task validates them and then highlights them.
 * The cloud-linking cache is cleared both at the end of the task and in PostAutomationTasks, and
 * CleanUp disposes every stored destination.
 */
using FENDALIO.ComWrappers;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.PowerPointWrappers;
using MITEZA.Linking;
using MITEZA.Linking.Helper;
using MITEZA.PowerPointAutomation;
using MITEZA.LinkingUi.CloudLinking.FeatureDiscovery;
using System.Collections.Generic;

namespace MITEZA.PowerPointLinkingApi
{
    public abstract class HighlightPowerPointLinksAutomationAction : PowerPointAutomationAction
    {
        /// <summary>
        /// This class owns the list; CleanUp disposes each entry and clears the list.
        /// </summary>
        private List<ILinkDestination> _linkDestinations;

        /// <summary>
        /// Subclasses decide the scope (slide, selection or presentation); the caller of this
        /// method owns the list it returns.
        /// </summary>
        protected abstract List<ILinkDestination> GetLinkedObjects();

        public HighlightPowerPointLinksAutomationAction(ApplicationWrapper app, string activityType) :
            base(app, activityType, "LINKING", true, true, true)
        {
        }

        /// <summary>
        /// The task validates first and highlights second, and only when there is at least one
        /// destination.
        /// </summary>
        protected override void AutomationTask()
        {
            // Must start new undo in case previous commands are canceled (updates etc) so that undo operations are not undone!
            StartNewUndoEntry();
            // Stored in the field because CloudLinkingCheckShouldContinueExecute reads the field
            // rather than taking a parameter, so this assignment must come before that check.
            _linkDestinations = GetLinkedObjects();

            // With no destinations, no prompt appears and nothing is validated or highlighted;
            // only the cache is cleared.
            if (_linkDestinations.Count > 0)
            {
                if (CloudLinkingCheckShouldContinueExecute())
                {
                    // Refreshes the progress dialogue manager's application handle from the
                    // current Application before validation starts.
                    ProgressDialogueManager.Instance.RefreshAppHandle(Application.Handle);
                    ValidateTask.ValidateLinks(_linkDestinations);
                    BaseHighlightLinkedItemsHelper.HighlightLinks(_linkDestinations);
                }
            }

            // Runs whether or not highlighting happened; PostAutomationTasks clears the cache
            // again.
            CloudLinkingCache.Instance.ClearCache();
        }

        protected override void PostAutomationTasks()
        {
            CloudLinkingCache.Instance.ClearCache();
            base.PostAutomationTasks();
        }

        private bool CloudLinkingCheckShouldContinueExecute()
        {
            bool result = true;

            if (MITEZA.Linking.CloudLinking.CloudLinkingFeatureDiscoveryCheck(_linkDestinations))
            {
                result = LaunchCloudLinkingFeatureDiscovery();
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the user answers No in the feature discovery dialog; any other
        /// result skips validation and highlighting.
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
        /// DisposeAndClear releases the destinations gathered by the task; the field is then set to
        /// null so a repeated CleanUp does nothing.
        /// </summary>
        public override void CleanUp()
        {
            if(_linkDestinations != null)
            {
                DisposableListManager.DisposeAndClear(_linkDestinations);
                _linkDestinations = null;
            }
            base.CleanUp();
        }
    }
}
