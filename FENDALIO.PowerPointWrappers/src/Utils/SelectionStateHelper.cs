/*
 * Static helpers that classify the PowerPoint selection by its type: text outside SmartArt and the
 * outline view, more than one slide, or a slide context. MultipleSlidesSelected reads the
 * selection from the application's active window itself; the other two take a selection from the
 * caller and dispose only the wrappers they open themselves.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace FENDALIO.PowerPointWrappers.Utils
{
    public static class SelectionStateHelper
    {
        [Obsolete("This method is not used anywhere")]
        [ExcludeFromCodeCoverage]
        public static bool IsTextSelection(ApplicationWrapper application, SelectionWrapper selection)
        {
            // Same SmartArt and outline checks that IsPasteInto uses, but here text in any view
            // other than outline returns true.
            if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionText && !selection.IsSmartArtShapeButMicrosoftLied)
            {
                using (DocumentWindowWrapper window = application.ActiveWindow)
                using (PaneWrapper pane = window.ActivePane)
                {
                    return pane.ViewType != EnumsWrapper.PPTViewType.ppViewOutline;
                }
            }
            return false;
        }
        public static bool MultipleSlidesSelected(ApplicationWrapper _applicationWrapper)
        {
            using (DocumentWindowWrapper window = _applicationWrapper.ActiveWindow)
            using (SelectionWrapper selection = window.Selection)
            {
                // Only a slides-type selection counts: one selected slide gives false, two or more
                // give true, and any other type falls through to false.
                if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionSlides)
                {
                    using (SlideRangeWrapper slideRange = selection.SlideRange)
                    {
                        return slideRange.Count > 1;
                    }
                }
            }
            return false;
        }
        [Obsolete("This method is not used anywhere")]
        [ExcludeFromCodeCoverage]
        public static bool IsSlideSelection(ApplicationWrapper application, SelectionWrapper selection)
        {
            // A slides selection with at least one slide returns true; an empty slide range gives
            // false.
            if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionSlides)
            {
                using (SlideRangeWrapper slideRange = selection.SlideRange)
                {
                    if (slideRange.Count > 0)
                    {
                        return true;
                    }
                }
            }
            else if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionNone)
            { // On exiting or OL Ex/Dock, ppSelection... was SLIDES; now is NONE.
                using (SlideWrapper slideWrapper = application.ActiveSlideWrapper)
                {
                    // A null slide wrapper gives false; any active slide makes the none-type
                    // selection count as a slide selection.
                    if (slideWrapper != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
