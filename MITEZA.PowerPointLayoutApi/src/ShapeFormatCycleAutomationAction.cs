/*
 * Applies a cycle of format steps to the selected shapes, moving one step further each time the
 * same selection is hit again and wrapping back to the first step after the last. The constructor
 * keeps only the enabled steps, and PreAutomationTasks captures the selection and rejects
 * unsupported views. AutomationTask then picks the top-level or child shape range, and
 * ApplyFormatChanges chooses, records and applies the step. Progress lives in static fields shared
 * by every instance: the last selection identifier, the last cycle name, each cycle's last step
 * index and a shape snapshot. OnSelectionChange clears the indexes so the next run starts over.
 */
using System;
using System.Collections.Generic;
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
    public class ShapeFormatCycleAutomationAction : PowerPointAutomationAction
    {
        protected readonly ApplicationWrapper _app;
        protected SelectionWrapper _selection;
        protected string _cycleName;
        /// <summary>
        /// Selection identifier (SelectionGuid) seen on the last run. A different identifier
        /// restarts the cycle at step 0.
        /// </summary>
        protected static string _lastExecutiontStateSelectionAddress = String.Empty;
        private static string _lastActivityType = String.Empty;
        /// <summary>
        /// Last applied step index for each cycle name. A missing entry means the next run uses
        /// step 0.
        /// </summary>
        protected static Dictionary<string, int> _allExecutedCycleIndexes = new Dictionary<string, int>();
        /// <summary>
        /// Snapshot of shape info, taken when a distribution cycle is first recorded and handed to
        /// every step applied afterwards.
        /// </summary>
        private static List<ShapeInfo> _listOfShapes = new List<ShapeInfo>();
        /// <summary>
        /// Holds only the enabled steps, so indexes here count enabled steps only.
        /// </summary>
        protected List<ApplyShapeRangeFormatChanges> _listFormatChanges = new List<ApplyShapeRangeFormatChanges>();

        /// <summary>
        /// Constructor for ShapeFormatCycleAutomationAction
        /// </summary>
        public ShapeFormatCycleAutomationAction(PowerPointAutomationContext context, string activityType, string category, FormatCycle cycle,
            bool useOptimizedRange = false)
            : base(context.PowerPointApplication, activityType, category, true, true, true)
        {
            this._cycleName = cycle.Name;
            foreach (FormatCycleStep varStep in cycle.FormatCycleSteps)
            {
                // Disabled steps are dropped. A cycle with no enabled step leaves this list empty,
                // and indexing it at 0 in ApplyFormatChanges then throws.
                if (varStep.Enabled)
                {
                    this._listFormatChanges.Add(new ApplyShapeRangeFormatChanges(varStep.FormatChanges, context));
                }
            }
            this._app = context.PowerPointApplication;
        }

        /// <summary>
        /// Gets the selection
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            // Returns null when there is no active window. CheckActiveView then throws for the
            // same missing window.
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

        public string ActivityCategory
        {
            get { return this._category; }
        }

        /// <summary>
        /// Checks if Active view pane is valid
        /// </summary>
        private void CheckActiveView(ApplicationWrapper app)
        {
            using (var activeDocumentWindow = app.ActiveWindow)
            {

                // The window must be in Normal or Slide Sorter view, and a missing window is
                // rejected the same way.
                if (activeDocumentWindow == null ||
                    (activeDocumentWindow.ViewType != PPTViewType.ppViewNormal &&
                    activeDocumentWindow.ViewType != PPTViewType.ppViewSlideSorter))
                {
                    throw new PPTWithInvalidViewException();
                }

                using (var activePane = activeDocumentWindow.ActivePane)
                {
                    var viewType = activePane.ViewType;

                    // Within that window, the active pane must show a normal, slide or thumbnail
                    // view, and any other pane throws.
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
        /// Pre automation tasks 
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            this._selection = this.GetCurrentSelection(this.Application);
            // Runs after the selection is captured, so a rejected view still leaves a selection
            // for CleanUp to release.
            this.CheckActiveView(this.Application);
        }

        /// <summary>
        /// Automation task 
        /// </summary>
        protected override void AutomationTask()
        {
            // Shapes picked inside a group or similar container take the second branch and are
            // formatted through the child range.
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
            this.StartNewUndoEntry();
            // Identifies the current selection. GetNextStateIndex compares it with the identifier
            // saved on the last run.
            string _sLocalAddress = this.Application.SelectionGuid;
            int nextStateIndex = this.GetNextStateIndex(_sLocalAddress);
            ApplyShapeRangeFormatChanges _areaShapeFormatChange = this._listFormatChanges[nextStateIndex];
            string stylesIndex = nextStateIndex.ToString();
            // The next index is already chosen, so removing this cycle's entry does not restart
            // it. Instead it makes SaveLastUsedCycleInfo take its Add branch, which retakes the
            // shape snapshot for the distribution cycles.
            if ((this._cycleName != _lastActivityType) && (_lastActivityType != string.Empty))
            {
                ShapeFormatCycleAutomationAction.ResetLastUsedCycleInfo(this._cycleName);
            }
            this.SaveLastUsedCycleInfo(this._cycleName, stylesIndex, _sLocalAddress, shapeRange);
            _lastActivityType = this._cycleName;
            // Every step receives the same static snapshot, which may come from an earlier run of
            // a distribution cycle.
            _areaShapeFormatChange.shapesList = ShapeFormatCycleAutomationAction._listOfShapes;

            // IsSmartArt is evaluated against the captured selection, not against the range passed
            // in.
            _areaShapeFormatChange.ApplyChanges(shapeRange, this.IsSmartArt());
        }

        /// <summary>
        /// Saves last used cycle 
        /// </summary>
        private void SaveLastUsedCycleInfo(string cycleName, string styleId, string address, ShapeRangeWrapper shapeRange)
        {
            _lastExecutiontStateSelectionAddress = address;
            // refresh the last used cycle state index
            if (_allExecutedCycleIndexes.ContainsKey(cycleName))
            {
                _allExecutedCycleIndexes[cycleName] = Convert.ToInt32(styleId);
            }
            else
            {
                _allExecutedCycleIndexes.Add(cycleName, Convert.ToInt32(styleId));
                // Only these two cycle names get a shape snapshot, and only when the cycle has no
                // recorded index yet.
                if ((cycleName == "HorizontalDistributionCycle") || (cycleName == "VerticalDistributionCycle"))
                {
                    this.StoreShapeInfo(shapeRange);
                }
            }
        }

        /// <summary>
        /// Reset last used cycle 
        /// </summary>
        public static void ResetLastUsedCycleInfo(string cycleName)
        {
            if (_allExecutedCycleIndexes.ContainsKey(cycleName))
            {
                _allExecutedCycleIndexes.Remove(cycleName);
            }
        }

        /// <summary>
        /// On selection change
        /// </summary>
        public static void OnSelectionChange(SelectionWrapper _selection)
        {
            // Removing every index makes each cycle begin at step 0 on its next run.
            ShapeFormatCycleAutomationAction._allExecutedCycleIndexes.Clear();
        }

        /// <summary>
        /// True if object is SmartArt
        /// </summary>
        private bool IsSmartArt()
        {
            using (var _shapeRange = _selection.ShapeRange)
            {
                // Counted as SmartArt when shapes are picked inside a container whose range type
                // is not a group.
                if ((_selection.HasChildShapeRange) && (!(_shapeRange.Type.Equals(ShapeType.Group))))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores shape info
        /// </summary>
        private void StoreShapeInfo(ShapeRangeWrapper shapes)
        {
            // Replaced with a fresh list rather than cleared, so older snapshots are dropped
            // whole.
            ShapeFormatCycleAutomationAction._listOfShapes = new List<ShapeInfo>();
            for (int count = 0; count < shapes.Count; count++)
            {
                ShapeFormatCycleAutomationAction._listOfShapes.Add(new ShapeInfo(shapes[count]));
            }
        }

        /// <summary>
        /// Gets next state
        /// </summary>
        protected int GetNextStateIndex(string localAddress)
        {
            int nextStateIndex = 0;
            // Example with three enabled steps and the same selection: last index 0 gives 1, last
            // index 1 gives 2, and last index 2 wraps to 0. A new selection or no recorded index
            // gives 0.
            if ((_lastExecutiontStateSelectionAddress == localAddress)
                 && _allExecutedCycleIndexes.ContainsKey(this._cycleName))
            {
                int lastExecutedStateIndex = _allExecutedCycleIndexes[this._cycleName];

                if (lastExecutedStateIndex != this._listFormatChanges.Count - 1)
                {
                    nextStateIndex = lastExecutedStateIndex + 1;
                }
            }
            return nextStateIndex;
        }

        /// <summary>
        /// Releases the captured selection before the base cleanup.
        /// </summary>
        public override void CleanUp()
        {
            if (_selection != null)
            {
                _selection.Dispose();
            }
            base.CleanUp();
        }
    }
}
