/*
 * A highlight action covering every link in the active presentation. A PresentationLinkManager is
 * created lazily for Application.ActivePresentation and supplies the linked objects to the shared
 * highlight base class. A presentation without linked items is rejected before the task with
 * InvalidSelectionForHighlightException. CleanUp disposes the manager.
 */
using FENDALIO.Exceptions;
using FENDALIO.Linking.Interfaces;
using FENDALIO.PowerPointWrappers;
using FENDALIO.PowerPointLinking;
using MITEZA.Localization;
using System.Collections.Generic;


namespace MITEZA.PowerPointLinkingApi
{
    public class HighlightPresentationLinksAutomationAction : HighlightPowerPointLinksAutomationAction
    {
        private PresentationLinkManager _presLinkManager;

        /// <summary>
        /// Built on first access around the presentation that is active at that moment, then
        /// reused.
        /// </summary>
        private PresentationLinkManager CurrentPresentationLinkManager
        {
            get
            {
                if (_presLinkManager == null)
                {
                    _presLinkManager = new PresentationLinkManager(Application.ActivePresentation);
                }
                return _presLinkManager;
            }
        }

        public HighlightPresentationLinksAutomationAction(ApplicationWrapper app) :
            base(app, "HighlightLinksPresentation")
        {
        }

        protected override List<ILinkDestination> GetLinkedObjects()
        {
            // Passes false to the presentation manager's GetLinkedObjects.
            return CurrentPresentationLinkManager.GetLinkedObjects(false);
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Throws before the task when the presentation has no linked items, so nothing is
            // highlighted.
            if (!CurrentPresentationLinkManager.ContainsLinkedObjects())
            {
                throw new InvalidSelectionForHighlightException(ResourceStrings.PowerPoint_Linking_HighlightPresentationNoLinkedItems);
            }
        }

        /// <summary>
        /// Disposes the presentation manager before the base cleanup.
        /// </summary>
        public override void CleanUp()
        {
            if(_presLinkManager != null)
            {
                _presLinkManager.Dispose();
                _presLinkManager = null;
            }
            base.CleanUp();
        }
    }
}
