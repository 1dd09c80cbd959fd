/*
 * Rebuilds columns that were deleted. Before the deletion it serializes the entire columns from a
 * starting index through index plus count minus one, together with any AutoFilter state. On undo
 * it inserts columns at the same names and restores the saved content into them. Both Create
 * overloads validate arguments before the try, so bad arguments throw, while failures during
 * capture come back as a FaultedUndoStep. The step owns the serialized range and releases it in
 * OnDisposing.
 */
using FENDALIO.ExcelUndo.AutoFilter;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Exceptions;
using FENDALIO.Localization;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;

namespace FENDALIO.ExcelUndo
{
    public class DeleteColumnAtUndoStep : UndoStep
    {
        private SerializedRange _serializedRange;

        private string _columnName;
        private string _columnName2;

        /// <summary>
        /// The start index and column count are stored so that CloneToDifferentWorksheet can
        /// recreate the step on another sheet.
        /// </summary>
        private int _originalIndex;
        private int _originalConsecutiveColumns;

        private AutoFilterBackup _autoFilterBackup;

        private DeleteColumnAtUndoStep(Range range)
        {
            LearnCurrentState(range);
        }

        private DeleteColumnAtUndoStep(Worksheet sheet, int index, int consecutiveColumns)
        {
            LearnCurrentState(sheet, index, consecutiveColumns);
        }

        private void LearnCurrentState(Range range)
        {            
            var ws = range.Worksheet;
            // Every column that the range spans is recorded, starting at its first column.
            LearnCurrentState(ws, range.Column, range.Columns.Count);            
        }

        private void LearnCurrentState(Worksheet worksheet, int index, int consecutiveColumns)
        {            
            PersistByName(worksheet, true, true);
            _originalIndex = index;
            _originalConsecutiveColumns = consecutiveColumns;
            using (var application = worksheet.Application)
            {
                using (new RangeSerializationStateProtector(application, true, true))
                {
                    // For index 3 and consecutiveColumns 2, the two names cover columns 3 and 4 (3
                    // + 2 - 1), and GetEntireColumn turns them into one range spanning both.
                    _columnName = ExcelAddinUtils.GetExcelColumnName(index);
                    _columnName2 = ExcelAddinUtils.GetExcelColumnName(index + consecutiveColumns - 1);
                    var range = ExcelHelper.GetEntireColumn(worksheet, _columnName, _columnName2);
                    _serializedRange = new SerializedRange(range, true, true);
                    // AutoFilter state is captured only when the sheet has one; otherwise
                    // _autoFilterBackup stays null and undo skips it.
                    if (worksheet.IsAutoFilterMode)
                    {
                        _autoFilterBackup = AutoFilterBackup.Create(worksheet);
                    }
                }
            }
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            try
            {
                using (
                    new RangeSerializationStateProtector(application, true, false))
                {
                    // Columns are inserted first so that the restore below writes into the
                    // recreated columns rather than over the columns that had shifted left.
                    ExcelHelper.GetEntireColumn(persistedWorksheet, _columnName, _columnName2)
                        .Columns.Insert(ExcelInsertShiftDirection.ToTheRight);
                    // Restore values from serialized range
                    var result = persistedWorksheet.GetRange(_serializedRange.SerializedRangeAddress).EntireColumn;
                    // The serialized address is widened to entire columns so the restore target
                    // matches the entire-column range that was captured.
                    _serializedRange.Restore(persistedWorksheet, result);
                    // The AutoFilter is reapplied last, once the columns and their content exist
                    // again.
                    if (_autoFilterBackup != null)
                    {
                        _autoFilterBackup.Restore(persistedWorksheet);
                    }
                }
            }
            catch (UndoCacheHelper.ClipBoardException cbex)
            {
                // Clipboard failures are rethrown as UndoException, carrying over their
                // SafeToContinueUndo flag; any other exception passes through unchanged.
                throw new UndoException(GlobalMessages.GENERIC_UNDO_ERROR, cbex, cbex.SafeToContinueUndo);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Recreated from the stored index and count on the new sheet, which captures that
            // sheet's current columns.
            return Create(newWorksheet, _originalIndex, _originalConsecutiveColumns);
        }

        /// <summary>
        /// Produce an undo step to restore a range of columns deleted.
        /// </summary>
        /// <param name="range">The range of cells on a deleted column.</param>
        /// <returns>
        /// A <see cref="FaultedUndoStep">FaultedUndoStep</see> if there
        /// is an exception during the creation of this step.
        /// </returns>
        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }
            try
            {
                return new DeleteColumnAtUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of DeleteColumnAtUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        /// <summary>
        /// Creates an Undo step to recover a single deleted column.
        /// </summary>
        /// <param name="worksheet">Worksheet to insert the column onto.</param>
        /// <param name="index">The index where the column was previously.</param>
        /// <remarks>This method is to be used until better support of Range undo steps are created to
        /// handle all shifting of cells.</remarks>
        /// <returns></returns>
        internal static UndoStep Create(Worksheet worksheet, int index, int consecutiveColumns = 1)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            // The index is 1-based, so zero or a negative value throws ArgumentException before
            // anything is captured.
            if (index <= 0)
            {
                throw new ArgumentException(GlobalMessages.PARAMETER_MUST_BE_GREATER_0, "index");
            }

            try
            {
                return new DeleteColumnAtUndoStep(worksheet, index, consecutiveColumns);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of DeleteColumnAtUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        protected override void OnDisposing(bool disposingFromFinalizer)
        {
            if (_serializedRange != null)
            {
                // The serialized range is released first, and the base disposal runs after it.
                _serializedRange.Dispose();
            }
            base.OnDisposing(disposingFromFinalizer);
        }
    }
}
