/*
 * Applies one chosen step of a format cycle to the selected shapes, without the per-selection
 * progress the cycle action keeps. The constructor builds the format changes for the step at
 * cycleIndex, whether or not that step is enabled. PreAutomationTasks captures the selection and
 * rejects unsupported views. AutomationTask passes the top-level or child shape range to
 * ApplyFormatChanges, which opens an undo entry and applies the step. CleanUp releases the
 * captured selection.
 */
using System;
using FENDALIO.Exceptions;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using static FENDALIO.PowerPointWrappers.EnumsWrapper;
using PPTViewType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTViewType;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;
using FENDALIO.ComWrappers;
using MITEZA.PowerPointLayout;
using MITEZA.PowerPointAutomation;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Shape format cycle automation action class
    /// </summary>
    public class ShapeFormatCycleStepAutomationAction : PowerPointAutomationAction
    {
        protected readonly ApplicationWrapper _app;
        protected SelectionWrapper _selection;
        protected string _cycleName;
        /// <summary>
        /// Built once in the constructor and reused for every run of this instance.
        /// </summary>
        protected ApplyShapeRangeFormatChanges _shapeFormatChange;

        /// <summary>
        /// Gets the selection
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            // Only the window wrapper is disposed. The returned selection belongs to this action
            // until CleanUp, and null means there is no active window.
            using (var activeWindow = application.ActiveWindow)
            {
                if (activeWindow != null)
                {
                    return activeWindow.Selection;
                }
            }

            return null;
        }

        /// <summary>
        /// Active Activity type
        /// </summary>
        public string ActivityTypeId
        {
            get { return this._activityTypeId; }
        }
       
        /// <summary>
        /// Checks if Active view pane is valid
        /// </summary>
        private void CheckActiveView(ApplicationWrapper app)
        {
            using (var activeDocumentWindow = app.ActiveWindow)
            {
                // The window must be in Normal or Slide Sorter view and the pane in Normal, Slide
                // or Thumbnails view. Anything else, including no window, throws.
                if (activeDocumentWindow == null ||
                    (activeDocumentWindow.ViewType != PPTViewType.ppViewNormal
                     && activeDocumentWindow.ViewType != PPTViewType.ppViewSlideSorter))
                {
                    throw new PPTWithInvalidViewException();
                }

                using (var activePane = activeDocumentWindow.ActivePane)
                {
                    var viewType = activePane.ViewType;
                    if (viewType != PPTViewType.ppViewNormal &&
                        viewType != PPTViewType.ppViewSlide &&
                            viewType != PPTViewType.ppViewThumbnails)
                    {
                        throw new PPTWithInvalidViewException();
                    }
                }
            }
        }

        /// <summary>
        /// Constructor for ShapeFormatCycleStepAutomationAction
        /// </summary>
        public ShapeFormatCycleStepAutomationAction(PowerPointAutomationContext context, string activityType, string category,
            FormatCycle cycle, int cycleIndex, bool useOptimizedRange = false)
            : base(context.PowerPointApplication, activityType, category, true, true, true)
        {
            this._cycleName = cycle.Name;
                // cycleIndex must be a valid position in FormatCycleSteps, and the step's Enabled
                // flag is not checked.
                FormatCycleStep step = cycle.FormatCycleSteps[cycleIndex];
                this._shapeFormatChange = new ApplyShapeRangeFormatChanges(step.FormatChanges,context);
            this._app = context.PowerPointApplication;
            }
        
        /// <summary>
        /// Pre automation tasks 
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            this._selection = this.GetCurrentSelection(this.Application);
            // The selection is captured first, so CleanUp can release it even when the view check
            // throws.
            this.CheckActiveView(this.Application);
        }

        /// <summary>
        /// Checks if Active selection is SmartArt
        /// </summary>
        private bool CheckIsSmartArt()
        {
            // Looks only at the top-level range type, even when the changes go to a child range.
            using (var _shapeRange = _selection.ShapeRange)
            {
                if (_shapeRange.Type.Equals(ShapeType.SmartArt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Automation tasks 
        /// </summary>
        protected override void AutomationTask()
        {
            // Selections inside a group or container fall through to the child-range branch.
            if (_selection.HasShapeRange() && !(_selection.HasChildShapeRange))
            {
                using (var shapeRange = _selection.ShapeRange)
                {
                    this.ApplyFormatChanges(shapeRange);
                }
            }
            else if (_selection.HasChildShapeRange)
            {
                using (var shapeRange = _selection.ChildShapeRange)
                {
                    this.ApplyFormatChanges(shapeRange);
                }
            }
        }

        /// <summary>
        /// Applies format changes
        /// </summary>
        private void ApplyFormatChanges(ShapeRangeWrapper shapeRange)
        {
            // Each run gets its own undo entry before the step is applied.
            this.StartNewUndoEntry();
            this._shapeFormatChange.ApplyChanges(shapeRange, this.CheckIsSmartArt());
        }

        public override void CleanUp()
        {
            if(_selection != null)
            {
                _selection.Dispose();
            }
            base.CleanUp();
        }
    }
}
