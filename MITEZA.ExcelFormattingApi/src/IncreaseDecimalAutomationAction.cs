/*
 * Runs a native Excel command bar control, found by a fixed id, on the active workbook. Before
 * that, PreAutomationTasks shows the no-undo prompt and rejects a workbook marked as final. It
 * also rejects a protected sheet unless cell, row and column formatting are all allowed, and it
 * runs the base checks last. Every wrapper is disposed where it is obtained, and CleanUp has
 * nothing left to release.
 */
using FENDALIO.Exceptions;
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using MITEZA.Localization;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;

namespace MITEZA.ExcelFormattingApi
{
	/// <summary>
	/// Class for increasing/decreasing decimal.
	/// </summary>
	public class IncreaseDecimalAutomationAction : OfficeAutomationAction
	{
		private const uint IncreaseDecimalControlId = 398;

		private ExcelAutomationContext _automationContext;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="context"></param>
		public IncreaseDecimalAutomationAction(ExcelAutomationContext context) : base("IncreaseDecimal", "FORMATTING", true, true, true, true, true, FENDALIO.Interfaces.OfficeAutomationActionType.Native)
		{
			_automationContext = context;
		}


		/// <summary>
		/// Method that is called immediately before the DoWork.
		/// Should always call the base.
		/// </summary>
		protected override void PreAutomationTasks()
		{
			//CheckForUndo
			if (!_automationContext.PromptManager.WarnAboutNoUndo())
			{
				throw new AutomationActionCanceledException();
			}

			// Final and Protection Check
			using (Workbook workbook = _automationContext.ExcelApplication.GetActiveWorkbook(false))
			{
				if (workbook.Final)
				{
					throw new ExcelMarkedAsFinalStateException();
				}
			}

			using (Worksheet worksheet = _automationContext.ExcelApplication.GetActiveWorksheet())
			using (Protection protection = worksheet.Protection)
			{
				// All three formatting permissions are required. A protected sheet that allows
				// cell formatting but not column formatting is still rejected.
				if (worksheet.IsProtected &&
					(!protection.AllowFormattingCells || !protection.AllowFormattingRows || !protection.AllowFormattingColumns))
				{
					throw new ProtectedWorksheetException(ResourceStrings.Excel_ShortCutKeys_RunQuickKeyOnProtectedSheetWarning);
				}
			}
			// The base checks run only after the action's own prompt, final-state and protection
			// checks have passed.
			base.PreAutomationTasks();
		}
		
		/// <summary>
		/// Method to perform the automation operation.
		/// </summary>
		protected override void AutomationTask()
		{
			ExecuteNativeFunctionality();
		}

		public override void CleanUp()
		{
		}

		protected void ExecuteNativeFunctionality()
		{
			using (CommandBars commandBars = _automationContext.ExcelApplication.CommandBars)
			using (CommandBarControl commandBarControl = commandBars.FindControl(IncreaseDecimalControlId))
			{
				// The native control acts on Excel's current selection, so no range is passed
				// here.
				commandBarControl.Execute();
			}
		}
	}
}
