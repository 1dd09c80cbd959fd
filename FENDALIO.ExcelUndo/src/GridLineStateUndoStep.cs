using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using System;

namespace FENDALIO.ExcelUndo
{
	/// <summary>
	/// This class is responsible for undoing actions related to removal of gridlines from the active worksheet at the
	/// time of undo step's execution.
	/// </summary>
	public class GridLineStateUndoStep : UndoStep
	{
		/// <summary>
		/// The gridline state that the workbook's window showed when the step was created.
		/// </summary>
		private Boolean _gridLineState;

		/// <summary>
		/// The implmentation of the undo step execution.
		/// </summary>
		/// <param name="application">The hosting app.</param>
		/// <param name="persistedWorkbook">The persisted workbook. It is guaranteed to be there when the function is called. Never null.</param>
		/// <param name="persistedWorksheet">The persisted worksheet. It is guaranteed to be there and to have the same name when the function is called. Never null.</param>
		protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
		{
			// Gridlines belong to the window and apply to the active sheet. The persisted sheet is
			// therefore activated, and the previously active sheet is reactivated afterwards.
			using (var activeWorksheet = application.GetActiveWorksheet())
			{
				persistedWorksheet.Activate();
				using (var window = application.GetActiveWindow())
				{
					window.DisplayGridlines = this._gridLineState;
				}
				activeWorksheet.Activate();
			}
		}

		internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
		{
			return Create(newWorksheet);
		}

		/// <summary>
		/// Creates an undo step for grid lines' state of current worksheet.
		/// </summary>
		/// <param name="application">The application context on which the undo step is constructed.</param>
		/// <returns>The undo step.</returns>
		public static UndoStep Create(Application application)
		{
			try
			{
				using (var worksheet = application.GetActiveWorksheet())
				{
					return Create(worksheet);
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of GridLineStateUndoStep.");
				return new FaultedUndoStep(e);
			}
		}

		/// <summary>
		/// Creates an undo step for grid lines' state of current worksheet.
        /// </summary>
        /// <param name="worksheet">The worksheet to be used.</param>
		/// <returns>The undo step.</returns>
		public static UndoStep Create(Worksheet worksheet)
		{
			if (worksheet == null)
			{
				throw new ArgumentNullException("worksheet", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
			}

			try
			{
				return new GridLineStateUndoStep(worksheet);
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of GridLineStateUndoStep.");
				return new FaultedUndoStep(e);
			}
		}

		private GridLineStateUndoStep(Worksheet worksheet)
		{
			this.LearnCurrentState(worksheet);
		}

		private void LearnCurrentState(Worksheet worksheet)
		{
			this.PersistByName(worksheet, true, true);
			using (var workbook = worksheet.Workbook)
			{
				using (var windows = workbook.Windows)
				{
					if (windows.Count > 0)
					{
						// Only the window at index 0 is read. Workbooks with several windows are
						// not distinguished.
						using (var window = windows[0])
						{
							this._gridLineState = window.DisplayGridlines;
						}
					}
					else
					{
						// A workbook with no windows has no gridline state. The error is turned
						// into a FaultedUndoStep by Create.
						throw new UndoException(
							String.Format("Could not capture gridline state of worksheet {0}.", worksheet.Name)
							);
					}
				}
			}
		} 
	}
}
