/*
 * Records the columns a column move touches so the move can be reverted. At creation it takes each
 * area of the moved range and snapshots the entire columns spanning both source and destination
 * into a stack of RangeState objects. It also backs up the sheet's auto-filter when one is active.
 * Undo pops and restores each snapshot and then reapplies the auto-filter, all inside a
 * serialization-state protector, and rethrows clipboard failures as UndoException. The address and
 * offset are kept so the step can be rebuilt on another worksheet.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ExcelUndo.AutoFilter;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Logging;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Implements a <see cref="UndoStep"/> capable of undoing the effects of a changes to columns layout.
    /// </summary>
    public class MoveColumnUndoStep : UndoStep
    {
        /// <summary>
        /// Holds one snapshot per area and is emptied by popping during undo, so areas come back in
        /// reverse capture order; each RangeState disposes itself inside RecoverState.
        /// </summary>
        private readonly Stack<RangeState> _states = new Stack<RangeState>();

        /// <summary>
        /// The address and offset are stored only so CloneToDifferentWorksheet can repeat the
        /// capture on another sheet.
        /// </summary>
        private string _originalRangeAddress;

        private int _originalOffset;
        /// <summary>
        /// Null when the sheet was not in auto-filter mode at capture time, in which case undo
        /// skips the filter restore.
        /// </summary>
        private AutoFilterBackup _autoFilterBackup;

        private MoveColumnUndoStep(Range range, int offset)
        {
            LearnCurrentState(range, offset);
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            try
            {
                using (new RangeSerializationStateProtector(application, true, false))
                {
                    while (_states.Count > 0)
                    {
                        // Because of the pop order, the first-captured area is restored last, so
                        // where the spans of several areas overlap its snapshot wins.
                        _states.Pop().RecoverState(persistedWorksheet);
                    }
                    
                    //You have to add the auto filter after the range because the range recovery move the auto-filter range and then the auto-filter restoring doesn't work well.
                    if (_autoFilterBackup != null)
                    {
                        _autoFilterBackup.Restore(persistedWorksheet);
                    }
                }
            }
            catch (UndoCacheHelper.ClipBoardException exception)
            {
                // Keeps the clipboard exception as the inner exception and passes its
                // SafeToContinueUndo flag on to the UndoException.
                throw new UndoException(GlobalMessages.GENERIC_UNDO_ERROR, exception, exception.SafeToContinueUndo);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Captures afresh from the target sheet's current content at the same address and
            // offset; nothing from this step's snapshots is reused.
            return Create(newWorksheet.GetRange(_originalRangeAddress), _originalOffset);
        }

        /// <summary>
        /// Factory to create a new <see cref="MoveColumnUndoStep"/>.
        /// </summary>
        /// <param name="range">The columns to move.</param>
        /// <param name="offset">The offset of the move.</param>
        /// <returns>A new <see cref="MoveColumnUndoStep"/>.</returns>
        public static UndoStep Create(Range range, int offset)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            // Rejects moves that would reach column zero or beyond, e.g. a range starting in
            // column 2 with offset -2 gives 0. These argument errors reach the caller directly;
            // only failures inside the constructor become a FaultedUndoStep.
            if (range.Column + offset <= 0)
            {
                throw new ArgumentException("offset", GlobalMessages.OFFSET_IS_NOT_CORRECT);
            }

            try
            {
                return new MoveColumnUndoStep(range, offset);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of MoveColumnUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        private void LearnCurrentState(Range range, int offset)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            if (range.Column + offset <= 0)
            {
                throw new ArgumentException("offset", GlobalMessages.OFFSET_IS_NOT_CORRECT);
            }

            Worksheet worksheet = range.Worksheet;
            
            //We have to persist the worksheet because we need to correctly resotre the selection after the move.
            PersistByName(worksheet, true, true);
            
            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);
            _originalOffset = offset;

            using (Application application = range.Application)
            using (new RangeSerializationStateProtector(application, true, true))
            using (Areas areas = range.Areas)
            {
                foreach (Range areaRange in areas)
                {
                    using (areaRange)
                    using (Range columnsToMove = areaRange.Columns)
                    {
                        int columnsCount = columnsToMove.Count;
                        using (Range firstColumn = columnsToMove[0])
                        using (Range lastColumn = columnsToMove[columnsCount - 1])
                        {
                            int startColumn = firstColumn.Column;
                            int endColumn = lastColumn.Column;
                            // The span runs from the leftmost to the rightmost column either
                            // position covers: columns 3..4 moved by 2 give 3..6, and moved by -1
                            // give 2..4. An offset of 0 takes the else branch and leaves the span
                            // as 3..4.
                            if (offset > 0)
                            {
                                endColumn += offset;
                            }
                            else
                            {
                                startColumn += offset;
                            }

                            string startColumnName = ExcelAddinUtils.GetExcelColumnName(startColumn);
                            string endColumnName = ExcelAddinUtils.GetExcelColumnName(endColumn);
                            string rowsRangeAddress = startColumnName + ":" + endColumnName;
                            using (Range affectedColumns = worksheet.GetRange(rowsRangeAddress))
                            using (Range rows = affectedColumns.EntireColumn)
                            {
                                // Captured as whole columns, so every row of the affected span is
                                // restored, not just the moved cells.
                                _states.Push(new RangeState(rows));
                            }
                        }
                    }
                }

                Worksheet appliedWorksheet = range.Worksheet;
                if (appliedWorksheet.IsAutoFilterMode)
                {
                    _autoFilterBackup = AutoFilterBackup.Create(appliedWorksheet);
                }
            }
        }

        protected override void OnDisposing(bool disposingFromFinalizer)
        {
            // Only states still on the stack are disposed here; states already popped during undo
            // disposed themselves in RecoverState.
            foreach (RangeState state in _states)
            {
                state.Dispose();
            }

            base.OnDisposing(disposingFromFinalizer);
        }
    }
}
