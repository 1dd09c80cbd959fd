/*
 * Selects the last visible worksheet of the active workbook. PreAutomationTasks runs first and
 * cancels the action by throwing when there is no active workbook, when a cell is being edited, or
 * when the user declines the no-undo prompt. AutomationTask then scans the worksheets from the end
 * and selects the first visible one, skipping hidden sheets; if no sheet is visible, nothing is
 * selected.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelAutomation;

namespace MITEZA.ExcelFormattingApi
{
    public class LastSheetAutomationAction : OfficeAutomationAction
    {
        private ExcelAutomationContext _automationContext;

        public LastSheetAutomationAction(ExcelAutomationContext context)
            : base("LastSheet", "NAVIGATION_VIEW", true, true, true, true, true, OfficeAutomationActionType.Excel)
        {
            _automationContext = context;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (!_automationContext.ExcelApplication.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            if (_automationContext.ExcelApplication.IsExcelEditMode)
            {
                // The active window wrapper is disposed as the exception leaves the using block.
                using (_automationContext.ExcelApplication.ActiveWindow)
                {
                    throw new ExcelInEditModeException();
                }
            }
            if (_automationContext.PromptManager.WarnAboutNoUndo() == false)
            {
                throw new AutomationActionCanceledException();
            }
        }

        protected override void AutomationTask()
        {
            using (Workbook workbook = _automationContext.ExcelApplication.GetActiveWorkbook(false))
            {
                using (Worksheets worksheets = workbook.Worksheets)
                {
                    // The worksheet indexer is zero-based here, so the scan starts at Count - 1.
                    for (int i = worksheets.Count - 1; i >= 0; i--)
                    {
                        using (Worksheet worksheet = worksheets[i])
                        {
                            if ((Microsoft.Office.Interop.Excel.XlSheetVisibility)worksheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                            {
                                worksheet.Select(true);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
