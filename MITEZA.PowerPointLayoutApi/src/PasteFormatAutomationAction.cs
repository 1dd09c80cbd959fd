using FENDALIO.Exceptions;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointLayout;
using System;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Class to create the "Paste Size and Position" button automation
    /// </summary>
   
    public class PasteFormatAutomationAction : PowerPointAutomationAction
    {
        public PasteFormatAutomationAction(ApplicationWrapper application, MITEZA.PowerPointLayout.PasteActivity activity, string activityID, string category = "COPY_PASTE", bool shouldRunAllReadinessTests = true, bool enableExcelInteractionLocking = true)
            : base(application, activityID, category, shouldRunAllReadinessTests, enableExcelInteractionLocking, true)
        {
            _activity = activity;
        }

        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using (DocumentWindowWrapper documentWindowWrapper = application.ActiveWindow)
                return documentWindowWrapper.Selection;
        }

        /// <summary>
        /// Gets the intended selection type by taking into account some special scenarios
        /// </summary>
        private static EnumsWrapper.PPTSelectionType GetIntendedType(SelectionWrapper selection)
        {
            EnumsWrapper.PPTSelectionType selType = selection.Type;

            using (ApplicationWrapper app = selection.Application)
            using (DocumentWindowWrapper window = app.ActiveWindow)
            using (PaneWrapper pane = window.ActivePane)
            {
                // In Normal view with the window active, a Text selection is reported as None. The
                // pre-check below then rejects it as having no shape selected.
                if (selType == EnumsWrapper.PPTSelectionType.Text &&
                    app.IsWindowActive &&
                    pane.ViewType == EnumsWrapper.PPTViewType.Normal)
                {
                    return EnumsWrapper.PPTSelectionType.None;
                }
                return selType;
            }
        }

        /// <summary>
        /// Method called for any PreActivityTask to be done in Paste Automation Action
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            this._selection = this.GetCurrentSelection(this.Application);
            _selectionType = GetIntendedType(_selection);
            // Do not restrict Size & Paste for 'only size', 'only position' and 'only width'
            if (_activity != MITEZA.PowerPointLayout.PasteActivity.OnlySize && _activity != MITEZA.PowerPointLayout.PasteActivity.OnlyPosition && _activity != MITEZA.PowerPointLayout.PasteActivity.OnlyWidth)
            {
                // The CopyShapeManager.HasShapeSelected will be true on big copies, causing PowerPoint to crash.
                // Force it to false and show the error message for resize paste
                if (_selectionType != FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.ShapesRange && _selectionType != FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.Text)
                {
                    throw new AutomationActionException(ResourceStrings.General_PasteSizeAndLocation_NoShapeSelected);
                }
                else if (!CopyShapeManager.Instance.HasShapeSelected)
                {
                    throw new AutomationActionException(ResourceStrings.General_Paste_SizeorPosition_without_Copy);
                }
            }
        }

        /// <summary>
        /// Method to invoke the Paste Size And Automation Action
        /// </summary>
        protected override void AutomationTask()
        {
            base.StartNewUndoEntry();
            //if has shape is present then allow the match size operation
            if (CopyShapeManager.Instance.HasShapeSelected || _activity == MITEZA.PowerPointLayout.PasteActivity.OnlySize || _activity == MITEZA.PowerPointLayout.PasteActivity.OnlyWidth || _activity == MITEZA.PowerPointLayout.PasteActivity.OnlyPosition)
                PasteSizeAndPosition(_activity);
        }

        /// <summary>
        /// Method to match the size and Position of selected shape(s) against the shape chosen for pasting the size and property
        /// </summary>
        public void PasteSizeAndPosition(MITEZA.PowerPointLayout.PasteActivity _activity)
        {
            ShapeRangeWrapper selectedShapes = null; 

            try
            {
                // If there is a selected child shape range then get the shaperange of selected child shape.
                if (_selection.HasShapeRange() && _selection.HasChildShapeRange == false)
                    selectedShapes = _selection.ShapeRange;
                else if (_selection.HasChildShapeRange)
                    selectedShapes = _selection.ChildShapeRange;

                if (selectedShapes != null)
                {
                    // The SmartArt test looks at the top-level range even when the targets are
                    // child shapes.
                    using (ShapeRangeWrapper shpRange = _selection.ShapeRange)
                    {
                        // Do not proceed if the selection only contains Smart Art Groups.
                        if (shpRange.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.SmartArt)
                        {
                            // This using disposes selectedShapes, and the finally block disposes
                            // it again.
                            using (selectedShapes)
                            {
                                // Before pasting size, we need to make sure any text will wrap in shapes that they paste to. 
                                // Otherwise, the paste may not respect the original size.
                                if (_activity != MITEZA.PowerPointLayout.PasteActivity.OnlySize && _activity != MITEZA.PowerPointLayout.PasteActivity.OnlyPosition && _activity != MITEZA.PowerPointLayout.PasteActivity.OnlyWidth)
                                {
                                    for (int i = 0; i < selectedShapes.Count; i++)
                                    {
                                        using (ShapeWrapper shape = selectedShapes[i])
                                        {
                                            if (shape.HasTextFrame)
                                            {
                                                using (TextFrameWrapper shapeTextFrame = shape.TextFrame)
                                                {
                                                    // Autosize the shape text so text will wrap
                                                    TryAssignAutoSizeProperty(shapeTextFrame, EnumsWrapper.PPTAutoSize.None);
                                                }
                                            }
                                        }
                                    }
                                }

                                // An empty range would reach Paste with nothing to size, so it is
                                // skipped.
                                if (selectedShapes.Count >= 1)
                                    CopyShapeManager.Instance.Paste(selectedShapes, _activity);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (selectedShapes != null)
                    selectedShapes.Dispose();
            }
        }

        private bool TryAssignAutoSizeProperty(TextFrameWrapper shapeTextFrame, EnumsWrapper.PPTAutoSize autoSize)
        {
            bool autoSizeIsSet = true;
            try
            {
                shapeTextFrame.AutoSize = autoSize;
            }
            catch (Exception)
            {
                autoSizeIsSet = false;
            }

            return autoSizeIsSet;
        }

        public override void CleanUp()
        {
            if (this._selection != null)
                this._selection.Dispose();
            base.CleanUp();
        }

        private MITEZA.PowerPointLayout.PasteActivity _activity;
        private SelectionWrapper _selection;
        private EnumsWrapper.PPTSelectionType _selectionType;
    }
}
