using FENDALIO.ExcelUndo.AutoFilter;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using System;
using static FENDALIO.ExcelUndo.UndoCacheHelper;


namespace FENDALIO.ExcelUndo
{
	/// <summary>
	/// Undo step used when deleting rows.
	/// </summary>
	public class DeleteRowAtUndoStep : UndoStep
	{
		/// <summary>
		/// Serialized contents of the whole deleted row block, captured before the delete so the
		/// undo can paste them back.
		/// </summary>
		private SerializedRange _serializedRange;
		/// <summary>
		/// One-based index of the first deleted row; must be greater than zero.
		/// </summary>
		private int _rowIndex;
		/// <summary>
		/// Number of adjacent rows deleted starting at _rowIndex. With _rowIndex 5 and 3 rows, rows
		/// 5 to 7 are covered.
		/// </summary>
		private int _consecutiveRows;
		/// <summary>
		/// Null unless the sheet had an AutoFilter when the state was learned.
		/// </summary>
		private AutoFilterBackup _autoFilterBackup;

		/// <summary>
		/// The implementation of the undo step. This is where undo actions are performed.
		/// </summary>
		/// <param name="application">The original Excel application.</param>
		/// <param name="persistedWorkbook">The persisted workbook. It is gurantted that this workbook has the first and only worksheet with the name we are looking for.</param>
		/// <param name="persistedWorksheet">The persisted worksheet. It is gurantted that this persisted worksheet has the same name as the worksheet in which the undo step was generated.</param>
		protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
		{
			/* First insert the rows which were deleted and then paste the serialized range
			 * */
			try
			{
                using (var sceDisabler = new RangeSerializationStateProtector(application, true, false))
                {
                    // Blank rows must be inserted first so that the rows below move back down
                    // before the saved contents are pasted. Pasting first would overwrite the rows
                    // that took the deleted rows' place.
                    ExcelHelper.GetEntireRow(persistedWorksheet, _rowIndex, _rowIndex + (_consecutiveRows - 1)).Rows.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown);
                    // The target is taken from the serialized address, expanded to entire rows, so
                    // the paste lands on the block that was just inserted.
                    var rangeToPasteInto = persistedWorksheet.GetRange(_serializedRange.SerializedRangeAddress).EntireRow;
                    _serializedRange.Restore(persistedWorksheet, rangeToPasteInto);

                    // Restoring the serialized rows can create an AutoFilter of its own. The
                    // backed-up filter is applied last so that it wins.
                    if (_autoFilterBackup != null)
                    {
                        _autoFilterBackup.Restore(persistedWorksheet);
                    }
                }
			}
			catch (ClipBoardException ex)
			{
				// Clipboard failures are rethrown as UndoException, carrying the flag that says
				// whether later steps may still run.
				throw new UndoException(GlobalMessages.GENERIC_UNDO_ERROR, ex, ex.SafeToContinueUndo);
			}
		}

		/// <summary>
		/// Returns a copy of the undo step but on a different worksheet.
		/// </summary>
		/// <param name="newWorksheet">The new worksheet on which the undo step should be executed.</param>
		/// <returns></returns>
		internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
		{
			// The clone records the current state of the new sheet at the same rows. It does not
			// copy this step's serialized data.
			return Create(newWorksheet, this._rowIndex, this._consecutiveRows);
		}

		/// <summary>
		/// Creates an undo step with given range. The range does not have to be entire column.
		/// </summary>
		/// <param name="range">The range of which the destruction should be handled. This parameter cannot be null.</param>
		/// <returns>Undo step to undo the destruction of this range.</returns>
		public static UndoStep Create(Range range)
		{
			if (range == null)
			{
				throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
			}

			try
			{
				return new DeleteRowAtUndoStep(range);
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of DeleteRowAtUndoStep.");
				return new FaultedUndoStep(e);
			}
		}

		/// <summary>
		/// index is one-based. consecutiveRows is not validated here, so a value of zero or less
		/// gives a reversed row span.
		/// </summary>
		internal static UndoStep Create(Worksheet worksheet, int index, int consecutiveRows = 1)
		{
			if (worksheet == null)
			{
				throw new ArgumentNullException("worksheet", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
			}

			if (index <= 0)
			{
				throw new ArgumentException(GlobalMessages.PARAMETER_MUST_BE_GREATER_0, "index");
			}

			try
			{
				return new DeleteRowAtUndoStep(worksheet, index, consecutiveRows);
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of DeleteRowAtUndoStep.");
				return new FaultedUndoStep(e);
			}
		}

		private DeleteRowAtUndoStep(Range range)
		{
			this.LearnCurrentState(range);
		}

		private DeleteRowAtUndoStep(Worksheet worksheet, int index, int consecutiveRows)
		{
			this.LearnCurrentState(worksheet, index, consecutiveRows);
		}

		private void LearnCurrentState(Range range)
		{
			var worksheet = range.Worksheet;
			// Every row that the range spans is recorded, starting at its first row.
			this.LearnCurrentState(worksheet, range.Row, range.Rows.Count);
		}

		private void LearnCurrentState(Worksheet worksheet, int index, int consecutiveRows)
		{
			// Persisting by name lets the undo find the sheet again by its name later.
			this.PersistByName(worksheet, true, true);
			using (var application = worksheet.Application)
			{
                // The protector wraps both the capture and the restore, with different flags for
                // each.
                using (var sceDisabler = new RangeSerializationStateProtector(application, true, true))
                {
                    this._rowIndex = index;
                    _consecutiveRows = consecutiveRows;
                    var entireRow = ExcelHelper.GetEntireRow(worksheet, _rowIndex, _rowIndex + (_consecutiveRows - 1));
                    this._serializedRange = new SerializedRange(entireRow, true, true);
                    // Capture AutoFilter state if present
                    // If an autofilter is present, restoring serialized columns will unnecessarily create an autofilter
                    // so we need to capture the autofilter state
                    if (worksheet.IsAutoFilterMode)
                    {
                        _autoFilterBackup = AutoFilterBackup.Create(worksheet);
                    }
                }
			}
		}

		/// <summary>
		/// <see cref="UndoStep.OnDisposing(bool)"/>
		/// </summary>
		/// <param name="disposingFromFinalizer">
		/// True if <see cref="UndoStep.Dispose()" /> was called;
		/// otherwise, false if <see cref="Object.Finalize()"/> was called.
		/// </param>
		protected override void OnDisposing(bool disposingFromFinalizer)
		{
			// The AutoFilter backup is not disposed here; only the serialized range is.
			if (this._serializedRange != null)
			{
				this._serializedRange.Dispose();
			}
			base.OnDisposing(disposingFromFinalizer);
		}
	}
}
