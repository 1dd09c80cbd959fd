using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using System;

namespace FENDALIO.ExcelUndo
{
	/// <summary>
	/// Used when inserting/pasting columns.
	/// </summary>
	public class InsertColumnAtUndoStep : UndoStep
	{
		/// <summary>
		/// One-based index of the inserted column. Only one column is tracked.
		/// </summary>
		private int _columnIndex;		

		/// <summary>
		/// The undo implementation for this step.
		/// </summary>
		/// <param name="application"><see cref="UndoStep.OnExecuteUndo"/></param>
		/// <param name="persistedWorkbook"><see cref="UndoStep.OnExecuteUndo"/></param>
		/// <param name="persistedWorksheet"><see cref="UndoStep.OnExecuteUndo"/></param>
		protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
		{
			// Instead of cell by cell serialization and pasting, the inserted column is deleted.
			using (var aRange = ExcelHelper.GetEntireColumn(persistedWorksheet, this._columnIndex))
			{
				// Deleting the column shifts the cells on its right back to the left, which
				// reverses the insertion.
				aRange.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
			}
		}

		/// <summary>
		/// <see cref="UndoStep.CloneToDifferentWorksheet(Worksheet)"/>
		/// </summary>
		/// <param name="newWorksheet"><see cref="UndoStep.CloneToDifferentWorksheet(Worksheet)"/></param>
		/// <returns>
		/// <see cref="UndoStep.CloneToDifferentWorksheet(Worksheet)"/>
		/// </returns>
		internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
		{
			return Create(newWorksheet, this._columnIndex);
		}

		/// <summary>
		/// Creates an undo step with given range. The range does not have to be entire column.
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
				return new InsertColumnAtUndoStep(range);
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of InsertColumnAtUndoStep.");
				return new FaultedUndoStep(e);
			}
		}

		/// <summary>
		/// Unlike the public Create, a failure here returns null rather than a FaultedUndoStep.
		/// </summary>
		internal static InsertColumnAtUndoStep Create(Worksheet worksheet, int index)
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
				return new InsertColumnAtUndoStep(worksheet, index);
			}
			catch
			{
				return null;
			}
		}

		private InsertColumnAtUndoStep(Range range)
		{
			this.LearnCurrentState(range);
		}

		private InsertColumnAtUndoStep(Worksheet worksheet, int index)
		{
			this.LearnCurrentState(worksheet, index);
		}

		private void LearnCurrentState(Range range)
		{
			using (Worksheet worksheet = range.Worksheet)
			{
				// Only the first column of the range is used, so a multi-column insert is only
				// partly undone.
				this.LearnCurrentState(worksheet, range.Column);
			}
		}

		private void LearnCurrentState(Worksheet worksheet, int index)
		{          
			this.PersistByName(worksheet, true, true);
	
			this._columnIndex = index;
		}
	}
}
