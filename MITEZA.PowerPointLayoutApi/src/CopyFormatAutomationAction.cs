/*
 * Hands the selected shapes to CopyShapeManager so their size and position can be copied.
 * PreAutomationTasks captures the active window's selection into a field, works out its type and
 * aborts with a localized AutomationActionException unless shapes or text are selected.
 * AutomationTask then uses the child shape range when shapes inside a group are selected, or the
 * top-level range otherwise. The stored selection lives across both calls and is disposed in
 * CleanUp.
 */
using FENDALIO.Exceptions;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointLayout;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;

namespace MITEZA.PowerPointLayoutApi
{
    public class CopyFormatAutomationAction : PowerPointAutomationAction
    {
        #region Private Members
        /// <summary>
        /// Selection captured in PreAutomationTasks; this action disposes it in CleanUp.
        /// </summary>
        private SelectionWrapper _selection;
        private EnumsWrapper.PPTSelectionType _selectionType;
        #endregion

        #region Constructor
        public CopyFormatAutomationAction(ApplicationWrapper application,
            bool shouldRunAllReadinessTests = true,
            bool enableExcelInteractionLocking = true) :
            base(application, "CopySizeOrPosition", "LAYOUT",
                shouldRunAllReadinessTests, enableExcelInteractionLocking, true)
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Only the window wrapper is disposed here; the returned selection belongs to the caller.
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using (DocumentWindowWrapper pptDocumentWindow = application.ActiveWindow)
            {
                return pptDocumentWindow.Selection;
            }
        }
        #endregion

        #region Protected Methods
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            _selection = GetCurrentSelection(base.Application);
            _selectionType = GetIntendedType(_selection);

            if (_selectionType != EnumsWrapper.PPTSelectionType.ppSelectionShapes &&
                _selectionType != EnumsWrapper.PPTSelectionType.ppSelectionText)
            {
                // Text selections are accepted alongside shapes; CopySizeAndPosition then reads
                // the shape range from the selection.
                throw new AutomationActionException(ResourceStrings.General_CopySizeAndLocation_NoShapeSelected);
            }
        }

        /// <summary>
        /// In normal view, PowerPoint called notes panes as and object with
        /// the same type as a TextFrame. So we must get the actual active pane
        /// to check if the selection is truly a selection. If the selection is
        /// truly a selection, it should be a slide thumbnail or a shape of some sort.
        /// </summary>
        private static EnumsWrapper.PPTSelectionType GetIntendedType(SelectionWrapper selection)
        {
            EnumsWrapper.PPTSelectionType selectionType = selection.Type;

            using (ApplicationWrapper application = selection.Application)
            using (DocumentWindowWrapper pptDocWindow = application.ActiveWindow)
            using (PaneWrapper pane = pptDocWindow.ActivePane)
            {
                // Text selected in the outline pane while the window is active is reported as no
                // selection, which PreAutomationTasks then rejects.
                if (selectionType == EnumsWrapper.PPTSelectionType.ppSelectionText &&
                    application.IsWindowActive &&
                    pane.ViewType == EnumsWrapper.PPTViewType.ppViewOutline)
                {
                    return EnumsWrapper.PPTSelectionType.ppSelectionNone;
                }

                return selectionType;
            }
        }

        protected override void AutomationTask()
        {
            if (_selectionType == EnumsWrapper.PPTSelectionType.ppSelectionShapes ||
                _selectionType == EnumsWrapper.PPTSelectionType.ppSelectionText)
            {
                CopySizeAndPosition();
            }
        }

        private void CopySizeAndPosition()
        {
            ShapeRangeWrapper shapeRange = null;

            // A child range means shapes inside a group are selected and it wins over the
            // top-level range. With neither range, shapeRange stays null and nothing is copied.
            if (_selection.HasShapeRange() && !_selection.HasChildShapeRange)
            {
                shapeRange = _selection.ShapeRange;
            }
            else if (_selection.HasChildShapeRange)
            {
                shapeRange = _selection.ChildShapeRange;
            }

            if (shapeRange != null)
            {
                // The range is disposed as soon as CopyShapes returns.
                using (shapeRange)
                {
                    // An empty range is not passed on to CopyShapeManager.
                    if (shapeRange.Count >= 1)
                    {
                        CopyShapeManager.Instance.CopyShapes(shapeRange);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the selection captured in PreAutomationTasks before the base clean-up runs.
        /// </summary>
        public override void CleanUp()
        {
            if (_selection != null)
            {
                _selection.Dispose();
            }

            base.CleanUp();
        }
        #endregion
    }
}
