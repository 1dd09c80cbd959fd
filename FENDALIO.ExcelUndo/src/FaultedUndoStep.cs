using FENDALIO.ExcelWrappers;
using System;

namespace FENDALIO.ExcelUndo
{
	/// <summary>
	/// Used when a GeneralUndo step couldn't be created.
	/// </summary>
	public class FaultedUndoStep : UndoStep
	{
		private readonly Exception _faultException;

		/// <summary>
		/// Gets the exception which caused the step to fault.
		/// </summary>
		public Exception FaultException
		{
			get
			{
				return this._faultException;
			}
		}

		internal FaultedUndoStep(Exception faultException)
		{
			this._faultException = faultException;
		}

		/// <summary>
		/// <see cref="UndoStep.OnExecuteUndo"/>
		/// </summary>
		/// <param name="application"><see cref="UndoStep.OnExecuteUndo"/></param>
		/// <param name="persistedWorkbook"><see cref="UndoStep.OnExecuteUndo"/></param>
		/// <param name="persistedWorksheet"><see cref="UndoStep.OnExecuteUndo"/></param>
		protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
		{
			// Do nothing
		}

		/// <summary>
		/// <see cref="UndoStep.CloneToDifferentWorksheet"/>
		/// </summary>
		/// <param name="newWorksheet"><see cref="UndoStep.CloneToDifferentWorksheet"/></param>
		/// <returns>null</returns>
		internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
		{
			// A faulted step has nothing to carry over, so callers must handle a null clone.
			return null;
		}
	}
}
