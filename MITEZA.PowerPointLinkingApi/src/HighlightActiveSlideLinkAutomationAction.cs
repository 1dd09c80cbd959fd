/*
 * A highlight action limited to the links on the active slide. A SlideLinkManager is created
 * lazily and supplies the linked objects to the shared highlight base class. Before the task runs,
 * the action rejects a slide with no linked items or a selection spanning several slides by
 * throwing InvalidSelectionForHighlightException with a localized message. CleanUp disposes the
 * manager before the base cleanup.
 */
using FENDALIO.Exceptions;
using FENDALIO.Linking.Interfaces;
using FENDALIO.PowerPoint.Linking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.PowerPointWrappers.Utils;
using MITEZA.Localization;
using System.Collections.Generic;

namespace MITEZA.PowerPointLinkingApi
{
    public class HighlightActiveSlideLinkAutomationAction : HighlightPowerPointLinksAutomationAction
    {
        private SlideLinkManager _slideLinkManager;

        /// <summary>
        /// Created on first access from the active slide and reused until CleanUp disposes it.
        /// </summary>
        private SlideLinkManager CurrentSlideLinkManager
        {
            get
            {
                if (_slideLinkManager == null)
                {
                    _slideLinkManager = SlideLinkManager.GetForActiveSlide(Application);
                }
                return _slideLinkManager;
            }
        }

        public HighlightActiveSlideLinkAutomationAction(ApplicationWrapper app)
            : base(app, "HighlightLinksSlides")
        {
        }

        protected override List<ILinkDestination> GetLinkedObjects()
        {
            return CurrentSlideLinkManager.GetLinkedObjects();
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // When GetForActiveSlide yields null, both selection checks are skipped.
            if(CurrentSlideLinkManager != null)
            {
                // This check comes first, so a slide without links reports the no-linked-items
                // message even when several slides are selected.
                if (!CurrentSlideLinkManager.ContainsLinkedObjects())
                {
                    throw new InvalidSelectionForHighlightException(ResourceStrings.PowerPoint_Linking_HighlightSlideNoLinkedItems);
                }

                if (SelectionStateHelper.MultipleSlidesSelected(Application))
                {
                    throw new InvalidSelectionForHighlightException(ResourceStrings.HighlightMultipleSlideSelectionErrorMessage);
                }
            }
        }

        /// <summary>
        /// Disposes the slide manager before the base cleanup.
        /// </summary>
        public override void CleanUp()
        {
            if (_slideLinkManager != null)
            {
                _slideLinkManager.Dispose();
                _slideLinkManager = null;
            }
            base.CleanUp();
        }
    }
}
