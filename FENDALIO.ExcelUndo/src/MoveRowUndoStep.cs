/*
 * Records the rows a row move touches so the move can be reverted, together with the sheet's
 * outline groups. At creation it reads the outline groups of the used range. It then pushes one
 * RangeState per area, covering the entire rows from source to destination, and backs up the
 * auto-filter when one is active. Undo pops and restores each snapshot and reapplies the
 * auto-filter inside the serialization-state protector. It restores the outline groups last, after
 * that scope has closed, and clipboard failures surface as UndoException.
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
    /// Implements a <see cref="UndoStep"/> capable of undoing the effects of a changes to rows layout.
    /// </summary>
    public class MoveRowUndoStep : UndoStep
    {
        /// <summary>
        /// Popped during undo, so areas are restored in reverse capture order, and each RangeState
        /// disposes itself after its recovery.
        /// </summary>
        private readonly Stack<RangeState> _states = new Stack<RangeState>();

        private string _originalRangeAddress;

        private int _originalOffset;
        private AutoFilterBackup _autoFilterBackup;
        /// <summary>
        /// Created for row mode in the constructor before LearnCurrentState runs, which fills it
        /// from the used range.
        /// </summary>
        private OutlineGroupFinder _groupFinder;

        private MoveRowUndoStep(Range range, int offset)
        {
            _groupFinder = new OutlineGroupFinder(RowsColumnsMode.Rows, true);
            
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
                        // Where the row spans of several areas overlap, the first-captured area is
                        // restored last, so its content is what remains.
                        _states.Pop().RecoverState(persistedWorksheet);
                    }
                    
                    //You have to add the auto filter after the range because the range recovery move the auto-filter range and then the auto-filter restoring doesn't work well.
                    if (_autoFilterBackup != null)
                    {
                        _autoFilterBackup.Restore(persistedWorksheet);
                    }
                }
                
                // Runs only after the row snapshots and the auto-filter are back and the protector
                // scope has ended.
                _groupFinder.RestoreGroups(persistedWorksheet);
            }
            catch (UndoCacheHelper.ClipBoardException exception)
            {
                throw new UndoException(GlobalMessages.GENERIC_UNDO_ERROR, exception, exception.SafeToContinueUndo);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Recaptures from the other sheet at the stored address and offset rather than reusing
            // this step's snapshots.
            return Create(newWorksheet.GetRange(_originalRangeAddress), _originalOffset);
        }

        /// <summary>
        /// Factory to create a new <see cref="MoveRowUndoStep"/>.
        /// </summary>
        /// <param name="range">The rows to move.</param>
        /// <param name="offset">The offset of the move.</param>
        /// <returns>A new <see cref="MoveRowUndoStep"/>.</returns>
        public static UndoStep Create(Range range, int offset)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            // Rejects moves that would reach row zero or above, e.g. a first row of 3 with offset
            // -3 gives 0. This check runs before the try, so the error reaches the caller instead
            // of becoming a FaultedUndoStep.
            if (range.Row + offset <= 0)
            {
                throw new ArgumentException("offset", GlobalMessages.OFFSET_IS_NOT_CORRECT);
            }

            try
            {
                return new MoveRowUndoStep(range, offset);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of MoveRowUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        private void LearnCurrentState(Range range, int offset)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            if (range.Row + offset <= 0)
            {
                throw new ArgumentException("offset", GlobalMessages.OFFSET_IS_NOT_CORRECT);
            }

            Worksheet worksheet = range.Worksheet;
            
            //We have to persist all the worksheet because we need to correctly resotre the selection after the move.
            //If we only persist the rows that we will move we don't correctly restotre the selection. Ex: if we have cell D1 selected and move the Rows A:B to RowsA:A Selection restoration is D0.
            PersistByName(worksheet, true, true);

            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);
            _originalOffset = offset;

            using (Range usedRange = worksheet.UsedRange)
            {
                // Outline groups are read from the used range before the serialization-state
                // protector is entered and before any row snapshot is taken.
                _groupFinder.FindGroups(usedRange);
            }

            using (Application application = range.Application)
            using (new RangeSerializationStateProtector(application, true, true))
            {
                using (Areas areas = range.Areas)
                {
                    foreach (Range areaRange in areas)
                    {
                        using (areaRange)
                        using (Range rowsToMove = areaRange.Rows)
                        {
                            int rowsCount = rowsToMove.Count;
                            using (Range firstRow = rowsToMove[0])
                            using (Range lastRow = rowsToMove[rowsCount - 1])
                            {
                                int startRow = firstRow.Row;
                                int endRow = lastRow.Row;
                                // The span covers both positions: rows 5..6 moved by 3 give "5:9",
                                // moved by -3 give "2:6", and an offset of 0 keeps "5:6".
                                if (offset > 0)
                                {
                                    endRow += offset;
                                }
                                else
                                {
                                    startRow += offset;
                                }

                                string startRowName = startRow.ToString();
                                string endRowName = endRow.ToString();
                                string rowsRangeAddress = startRowName + ":" + endRowName;
                                using (Range affectedRows = worksheet.GetRange(rowsRangeAddress))
                                using (Range rows = affectedRows.EntireRow)
                                {
                                    // Captured as entire rows, so the cells in every column of the
                                    // span are restored.
                                    _states.Push(new RangeState(rows));
                                }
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
            // Only states still on the stack remain to be disposed; popped states disposed
            // themselves during RecoverState.
            foreach (RangeState state in _states)
            {
                state.Dispose();
            }

            base.OnDisposing(disposingFromFinalizer);
        }
    }
}
