/*
 * Records horizontal alignment and indent for a range, piece by piece, and puts them back on undo.
 * LearnCurrentState stores the range's address and one state per row of every area, or one per
 * area when splitByRows is false. OnExecuteUndo has each state re-resolve its own address on the
 * persisted worksheet and reapply both values. Because states hold addresses rather than range
 * objects, the undo works as long as the sheet can still be found by name or GUID.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WindowsHelper;
using System;
using System.Collections.Generic;

namespace FENDALIO.ExcelUndo.UndoSteps
{
    public class HorizontalAlignmentUndo : UndoStep
    {
        public static UndoStep Create(Range range, bool splitByRows = true)
        {
            try
            {
                // A null range is caught below and becomes a FaultedUndoStep.
                if (range == null)
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);

                return new HorizontalAlignmentUndo(range, splitByRows);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of HorizontalAlignmentUndo.");
                return new FaultedUndoStep(ex);
            }
        }

        private HorizontalAlignmentUndo(Range range, bool splitByRows)
        {
            LearnCurrentState(range, splitByRows);
        }

        private void LearnCurrentState(Range range, bool splitByRows)
        {
            using (var worksheet = range.Worksheet)
                PersistByName(worksheet, persistCurrentSelection: true);

            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);
            using (Areas areas = range.Areas)
            {
                foreach (Range areaRange in areas)
                {
                    using (areaRange)
                    {
                        // For example, a range of two areas, three rows and two rows tall, gives
                        // five states with splitByRows and two without.
                        if (splitByRows)
                        {
                            using (Range rows = areaRange.Rows)
                            {
                                foreach (Range row in rows)
                                {
                                    using (row)
                                        _states.Add(new HorizontalAlignmentState(row));
                                }
                            }
                        }
                        else
                            _states.Add(new HorizontalAlignmentState(areaRange));
                    }
                }
            }

        }
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            foreach (HorizontalAlignmentState state in _states)
            {
                // States are applied in capture order, area by area and row by row.
                state.RecoverState(persistedWorksheet);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Clones always split by rows, whatever the original used.
            using (var newRange = newWorksheet.GetRange(this._originalRangeAddress))
                return HorizontalAlignmentUndo.Create(newRange, splitByRows: true);
        }

        internal override bool CompareTarget(UndoStep compareTo)
        {
            if (!(compareTo is HorizontalAlignmentUndo compareToOperation))
                return false;
            // Two steps match when they recorded the same address, whatever values they hold.
            return (compareToOperation._originalRangeAddress == this._originalRangeAddress);
        }
        /// <summary>
        /// Snapshot of one block's alignment and indent, resolved by address at undo time.
        /// </summary>
        internal class HorizontalAlignmentState
        {
            internal HorizontalAlignmentState(Range range)
            {
                this._address = ExcelHelper.GetRangeAddress(range);
                this._alignment = range.HorizontalAlignmentAggregated;
                // IndentLevel is cast to int, so the state always carries a concrete level.
                this.indent = (int)range.IndentLevel;
            }

            internal void RecoverState(Worksheet worksheet)
            {
                using (Range range = worksheet.GetRange(this._address))
                {
                    range.HorizontalAlignmentAggregated = this._alignment;
                    range.IndentLevel = indent;
                }
            }

            private readonly string _address;
            private readonly ExcelConstants _alignment;
            private readonly int indent;
        }

        private string _originalRangeAddress;
        private readonly List<HorizontalAlignmentState> _states = new List<HorizontalAlignmentState>();
    }
}
