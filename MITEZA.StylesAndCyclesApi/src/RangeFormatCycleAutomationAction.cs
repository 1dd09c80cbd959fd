using System;
using System.Collections.Generic;
using System.Diagnostics;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;
using MITEZA.StylesAndCycles;

namespace MITEZA.StylesAndCyclesApi
{
    /// <summary>
    /// Steps through the enabled steps of one format cycle; a repeat press on the same cells and
    /// cycle applies the next step, wrapping to the first.
    /// </summary>
    public class RangeFormatCycleAutomationAction : RangeFormatBaseAutomationAction
    {
        // The last selection address as a local sheet reference, including the guid
        protected static string _lastExecutiontStateSelectionAddress = string.Empty;

        //List of the format that will cycle
        protected List<ApplyRangeFormatChanges> _listFormatChanges = new List<ApplyRangeFormatChanges>();

        // A dictionary for all the ApplyRangeFormatChanges executed by this cycle
        // key = The name of the cycle e.g "FontNameCycle"
        // value = The index of the last executed ApplyRangeFormatChanges
        protected static Dictionary<string, int> _allExecutedCycleIndexes = new Dictionary<string, int>();

        protected ExcelState _xlState;
        protected RangeType _rangeType;
        private bool _useOptimizedRange;
        protected string _cycleName;

        public string ActivityTypeId
        {
            get { return _activityTypeId; }
        }

        public string ActivityCategory
        {
            get { return _category; }
        }

        /// <summary>
        /// Disabled steps are dropped here, so indexes stored in _allExecutedCycleIndexes count
        /// enabled steps only.
        /// </summary>
        public RangeFormatCycleAutomationAction(ExcelAutomationContext context, string activityType, string category, FormatCycle cycle, bool useOptimizedRange = false)
            : base(context, activityType, category)
        {
            _useOptimizedRange = useOptimizedRange;
            _cycleName = cycle.Name;

            // Grab all enabled format
            foreach (var step in cycle.FormatCycleSteps)
            {
                if (step.Enabled)
                {
                    _listFormatChanges.Add(new ApplyRangeFormatChanges(step));
                }
            }

            // Determine the Range type. Only apply to Columns and Rows. Otherwise default to None.
            _rangeType = RangeType.None;
            // Matching is by cycle name, ignoring case, so a custom cycle with one of these names
            // gets the same range type.
            if (cycle.Name.Equals("ColumnWidthCycle", StringComparison.OrdinalIgnoreCase))
            {
                _rangeType = RangeType.Columns;
            }
            else if (cycle.Name.Equals("RowHeightCycle", StringComparison.OrdinalIgnoreCase))
            {
                _rangeType = RangeType.Rows;
            }
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            using (var workSheet = _app.GetActiveWorksheet())
            using (var workBook = workSheet.Workbook)
            {
                // The unique Sheet Id + the local address (includes Sheet and Range address)
                var uniqueLocalAddress = $"{workSheet.MITEZAWorksheetGuid}{_range.GetAddressLocal(true, true, FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelReferenceStyle.xlA1)}";

                // The next cycle step to execute
                var nextIndex = GetNextStateIndex(uniqueLocalAddress);
                // With no enabled steps the list is empty and this index throws
                // ArgumentOutOfRangeException.
                var cycleStep = _listFormatChanges[nextIndex];
                var executedId = nextIndex.ToString();

                // Store the current format, enabling the Undo/Redo operation. If the undo state already exists, it will be skipped.
                if (SingleStepUndoEnabled())
                {
                    // Registered before the format changes so the undo step holds the format as it
                    // was.
                    UndoCycleAutomationActionHelper.RegisterCycleUndoStep(_range, _rangeType, _cycleName, uniqueLocalAddress, executedId);
                }

                // Save the current range address & cycle info for next execution
                SaveLastUsedCycleInfo(_cycleName, executedId, uniqueLocalAddress);

                // Update the range format
                using (Areas resultAreas = _range.Areas)
                {
                    // Each area of a multi-area selection is handled on its own.
                    foreach (Range subArea in resultAreas)
                    {
                        // Both the area and its trimmed or cloned range are disposed after each
                        // step.
                        using (subArea)
                        using (var targetRange = GetOptimizedRange(subArea))
                        {
                            cycleStep.ApplyChanges(targetRange);
                        }
                    }
                }
            }
        }

        private Range GetOptimizedRange(Range range)
        {
            Range result = null;

            if (_useOptimizedRange)
            {
                result = range.TrimToUsedRange();
            }
            else
            {
                result = range.Clone();
            }

            return result;
        }

        /// <summary>
        /// Saves the parameters of the last cycle used by this class.
        /// </summary>
        /// <param name="cycleName">The name of the cycle e.g "FontNameCycle"</param>
        /// <param name="styleId">The id of the last executed ApplyRangeFormatChanges</param>
        public static void SaveLastUsedCycleInfo(string cycleName, string styleId, string rangeAddress)
        {
            _lastExecutiontStateSelectionAddress = rangeAddress;

            if (_allExecutedCycleIndexes.ContainsKey(cycleName))
            {
                // styleId must be an integer string, since Convert.ToInt32 throws FormatException
                // otherwise.
                _allExecutedCycleIndexes[cycleName] = Convert.ToInt32(styleId);
            }
            else
            {
                _allExecutedCycleIndexes.Add(cycleName, Convert.ToInt32(styleId));
            }
        }

        public static void ResetLastUsedCycleInfo(string cycleName)
        {
            if (_allExecutedCycleIndexes.ContainsKey(cycleName))
            {
                _allExecutedCycleIndexes.Remove(cycleName);
            }
        }


        /// <summary>
        /// Any selection change forgets every cycle's position, so the next press on any cycle
        /// starts at step 0.
        /// </summary>
        public static void OnSelectionChange(Worksheet worksheet, Range target)
        {

            Trace.WriteLine("================RangeFormatCycleAutomationAction:  OnSelectionChange Called");
            _lastExecutiontStateSelectionAddress = string.Empty;
            _allExecutedCycleIndexes.Clear();
        }

        /// <summary>
        /// Gets the next state index for this cycle.
        /// Also identifies if the cursor has moved.
        /// Also identifies if the current cycle is the same as the last executed cycle.
        /// Also identifies if the last cycle step was the last defined
        /// </summary>
        /// <param name="localAddress">the local address that contains the external sheet references.</param>
        /// <returns>The next StyleId</returns>
        protected int GetNextStateIndex(String localAddress)
        {
            // Example: with three steps and last index 1 on the same address, the next index is 2;
            // after index 2 it wraps to 0.
            var nextIndex = 0;

            // Check if the active cycle location is the same as the last cycle location.
            // Check if the active cycle is the same as the last cycle used.
            if (_lastExecutiontStateSelectionAddress == localAddress && _allExecutedCycleIndexes.ContainsKey(_cycleName))
            {
                //The active cycle is the same as the last cycle used.
                //Get the last executed ApplyRangeFormatChanges
                int lastExecutedIndex = _allExecutedCycleIndexes[_cycleName];

                // Check if the last cycle step was the last style defined
                if (lastExecutedIndex != (_listFormatChanges.Count - 1))
                {
                    // Increment the index of the ApplyRangeFormatChanges to use
                    nextIndex = lastExecutedIndex + 1;
                }
            }

            return nextIndex;
        }

        /// <summary>
        /// Undo step and range wrappers are released here, then the base cleanup runs last.
        /// </summary>
        public override void CleanUp()
        {
            if (_app != null)
            {
                UndoCycleAutomationActionHelper.DisposeCycleUndoStep(_app);
            }

            if (_range != null)
            {
                _range.Dispose();
            }

            if (_selection != null)
            {
                _selection.Dispose();
            }

            base.CleanUp();
        }
    }
}
