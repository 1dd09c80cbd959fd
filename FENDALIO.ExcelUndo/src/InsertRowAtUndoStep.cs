using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using System;
using FENDALIO.ExcelUndo;


namespace FENDALIO.ExcelUndo
{
	/// <summary>
	/// Used when inserting/pasting rows.
	/// </summary>
	public class InsertRowAtUndoStep : UndoStep
	{
		/// <summary>
		/// One-based index of the inserted row. Only that one row is deleted on undo.
		/// </summary>
		private int _rowIndex;

        /// <summary>
        /// The undo implementation for this step.
        /// </summary>
        /// <param name="application"><see cref="UndoStep.OnExecuteUndo"/></param>
        /// <param name="persistedWorkbook"><see cref="UndoStep.OnExecuteUndo"/></param>
        /// <param name="persistedWorksheet"><see cref="UndoStep.OnExecuteUndo"/></param>
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
		{
			// Instead of cell by cell serialization and pasting, the inserted row is deleted.
			using (var aRange = ExcelHelper.GetEntireRow(persistedWorksheet, this._rowIndex))
			{
				// The cells below move up, which reverses the insertion of the row.
				aRange.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
			}
		}

        /// <summary>
        /// <see cref="UndoStep.CloneToDifferentWorksheet(FENDALIO.ExcelWrappers.Worksheet)"/>
        /// </summary>
        /// <param name="newWorksheet"><see cref="UndoStep.CloneToDifferentWorksheet(FENDALIO.ExcelWrappers.Worksheet)"/></param>
        /// <returns>
        /// <see cref="UndoStep.CloneToDifferentWorksheet(FENDALIO.ExcelWrappers.Worksheet)"/>
        /// </returns>
        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
		{
			return Create(newWorksheet, this._rowIndex);
		}

		/// <summary>
		/// Creates an undo step with given range. The range does not have to be entire row.
		/// </summary>
		/// <param name="range">The range of which the insertion should be handled. This parameter cannot be null.</param>
		/// <returns>Undo step to undo the destruction of this range.</returns>
		public static UndoStep Create(Range range)
		{
			if (range == null)
			{
				throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
			}

			try
			{
				return new InsertRowAtUndoStep(range);
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of InsertRowAtUndoStep.");
				return new FaultedUndoStep(e);
			}
		}

		/// <summary>
		/// A failure here returns null rather than a FaultedUndoStep.
		/// </summary>
		internal static InsertRowAtUndoStep Create(Worksheet worksheet, int index)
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
				return new InsertRowAtUndoStep(worksheet, index);
			}
			catch
			{
				return null;
			}
		}

		private InsertRowAtUndoStep(Range range)
		{
			this.LearnCurrentState(range);
		}

		private InsertRowAtUndoStep(Worksheet worksheet, int index)
		{
			this.LearnCurrentState(worksheet, index);
		}

		private void LearnCurrentState(Range range)
		{
			if (range == null)
			{
				throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
			}
			Worksheet worksheet = range.Worksheet;
			{
				// Only the first row of the range is used.
				this.LearnCurrentState(worksheet, range.Row);
			}
		}

		private void LearnCurrentState(Worksheet worksheet, int index)
		{
			if (worksheet == null)
			{
				throw new ArgumentNullException("worksheet", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
			}

			if (index <= 0)
			{
				throw new ArgumentException(GlobalMessages.PARAMETER_MUST_BE_GREATER_0, "index");
			}

			this.PersistByName(worksheet, true, true);
			this._rowIndex = index;
		}
	}
}
