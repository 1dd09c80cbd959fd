/*
 * Toggles whether page breaks are shown on the active worksheet and registers an undo that flips
 * the same sheet back, found by its name. Execute opens the active sheet and its workbook, sets
 * manual calculation with interaction and screen updating on, and pushes that state. It pops the
 * state in finally, so it runs even when the toggle or the undo registration throws.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Responsible to perform and undo "Toggle page breaks" command; also handle necessary state management logic for successful completion of the command.
    /// </summary>
    public class TogglePageBreaksCommand : NonRangeCommandBase
    {
        #region Constructors
        public TogglePageBreaksCommand(ExcelAutomationContext context) : base(context)
        {
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking("TogglePageBreaks", "NAVIGATION_VIEW", true);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Performs toggle of page breaks in active worksheet.
        /// </summary>
        protected override void Execute()
        {
            string sheetName;
            using (Worksheet activeSheet = _automationContext.ExcelApplication.GetActiveWorksheet())
            using (Workbook workbook = activeSheet.Workbook)
            {
                ExcelState excelState = _automationContext.GetExcelState(workbook);
                try
                {
                    excelState.Calculation = ExcelState.ExcelCalculationStatus.xlCalculationManual;
                    excelState.Interactive = ExcelState.ExcelStatus.On;
                    excelState.ScreenUpdating = ExcelState.ExcelStatus.On;
                    // Push is paired with the Pop in the finally block below.
                    excelState.Push();

                    activeSheet.DisplayPageBreaks = !activeSheet.DisplayPageBreaks;
                    // The name is kept instead of the wrapper because the using blocks dispose
                    // activeSheet when Execute returns, so the undo lambda has to look the sheet
                    // up again.
                    sheetName = activeSheet.Name;

                    RegisterCommandUndoOnSuccess(new TemplateActionUndoStep(() =>
                    {
                        using (Worksheets worksheets = _automationContext.ExcelApplication.Worksheets)
                        using (Worksheet actSheet = worksheets[sheetName])
                        {
                            // Inverting again undoes the command, since the toggle has already run
                            // by the time undo can be invoked.
                            actSheet.DisplayPageBreaks = !actSheet.DisplayPageBreaks;
                        }
                    }), ResourceStrings.Excel_Undo_TogglePageBreaks);

                }
                finally
                {
                    excelState?.Pop();
                }
            }
        }

        #endregion
    }
}
