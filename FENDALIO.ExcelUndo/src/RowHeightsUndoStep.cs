/*
 * Saves and restores the row heights for the rows of a range. Each RowHeightsState keeps an
 * address and one height. The step gathers one state per row, or one per area when asked not to
 * split and the area's rows share a height. Undo writes back any height that has changed. Only
 * strings and numbers are held, so no COM reference outlives creation.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Represents a <see cref="Range"/>'s rows heights state.
    /// </summary>
    /// <remarks>This class represents the object populated by learning from the active selection.</remarks>
    internal class RowHeightsState
    {
        private readonly string _address;
        private readonly double _rowHeight;

        internal RowHeightsState(Range range)
        {
            _address = ExcelHelper.GetRangeAddress(range);

            using (Range entireRow = range.EntireRow)
            {
                // The cast needs a single height. An area with mixed heights does not yield a
                // double, which is why whole areas are passed here only when HasUniformRowHeight
                // holds.
                _rowHeight = (double)entireRow.RowHeight;
            }
        }

        internal void RecoverState(Worksheet worksheet)
        {
            // processes and modifies the restored state
            using (Range destinationRange = worksheet.GetRange(_address))
            using (Range entireRow = destinationRange.EntireRow)
            {
                // Writes only when the height differs, leaving rows that already match untouched.
                if ((double)entireRow.RowHeight != _rowHeight)
                {
                    entireRow.RowHeight = _rowHeight;
                }
            }
        }
    }

    /// <summary>
    /// Implements an <see cref="UndoStep"/> capable of undoing the effects of a changes to a range.
    /// </summary>
    public class RowHeightsUndoStep : UndoStep
    {
        private readonly List<RowHeightsState> _states = new List<RowHeightsState>();

        private string _originalRangeAddress;

        private RowHeightsUndoStep(Range range, bool splitByRows)
        {
            LearnCurrentState(range, splitByRows);
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            foreach (RowHeightsState state in _states)
            {
                state.RecoverState(persistedWorksheet);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // The temporary range can be disposed at once, because the new step keeps only
            // addresses and heights. The clone always uses the default splitByRows of true.
            using (Range newRange = newWorksheet.GetRange(_originalRangeAddress))
            {
                return Create(newRange);
            }
        }

        internal override bool CompareTarget(UndoStep compareTo)
        {
            if (!(compareTo is RowHeightsUndoStep))
            {
                return false;
            }

            // Matches only another RowHeightsUndoStep that has the identical address string.
            return ((RowHeightsUndoStep)compareTo)._originalRangeAddress == _originalRangeAddress;
        }

        /// <summary>
        /// Factory to create a new <see cref="RowHeightsUndoStep"/>.
        /// </summary>
        /// <param name="range">The range to track.</param>
        /// <param name="splitByRows">indicates whether to split the range by rows.</param>
        /// <returns>A new <see cref="RowHeightsUndoStep"/>.</returns>
        public static UndoStep Create(Range range, bool splitByRows = true)
        {
            try
            {
                // The null check is inside the try, so a null range becomes a logged
                // FaultedUndoStep.
                if (range == null)
                {
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }

                return new RowHeightsUndoStep(range, splitByRows);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of RowHeightsUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        private static bool HasUniformRowHeight(Range range)
        {
            using (Range entireRow = range.EntireRow)
            {
                // Mixed heights across the rows give a value that is not a double, so this is test
                // separates uniform areas from mixed ones.
                return entireRow.RowHeight is double;
            }
        }

        private void LearnCurrentState(Range range, bool splitByRows)
        {
            // persists the state
            using (Worksheet worksheet = range.Worksheet)
            {
                // The worksheet reference is released right after persisting; the rest of the
                // capture works from the range alone.
                PersistByName(worksheet, true, true);
            }

            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);

            using (Areas areas = range.Areas)
            {
                foreach (Range areaRange in areas)
                {
                    using (areaRange)
                    {
                        // Example: A1:C3 with every row at 15 and splitByRows false gives one
                        // state. Rows at 15, 20 and 15 give three per-row states. With splitByRows
                        // true, every row always gets its own state.
                        if (splitByRows || !HasUniformRowHeight(areaRange))
                        {
                            using (Range rows = areaRange.Rows)
                            {
                                foreach (Range row in rows)
                                {
                                    using (row)
                                    {
                                        // adds the states
                                        _states.Add(new RowHeightsState(row));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // adds the states
                            _states.Add(new RowHeightsState(areaRange));
                        }
                    }
                }
            }
        }
    }
}
