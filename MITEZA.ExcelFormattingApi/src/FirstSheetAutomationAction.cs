/*
 * Activates the first visible worksheet of the active workbook. PreAutomationTasks first runs the
 * base checks, then requires an active workbook and Excel not in cell edit mode. It asks for
 * no-undo consent last. AutomationTask walks the worksheets in order and selects the first whose
 * visibility is xlSheetVisible.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelAutomation;
using Excel = Microsoft.Office.Interop.Excel;

namespace MITEZA.ExcelFormattingApi
{
    public class FirstSheetAutomationAction : OfficeAutomationAction
    {
        private ExcelAutomationContext _automationContext;

        /// <summary>
        /// Selects the first visible sheet of the active workbook
        /// </summary>
        public FirstSheetAutomationAction(ExcelAutomationContext excelContext)
            : base("FirstSheet", "NAVIGATION_VIEW", 
                    true, true, true, true, true, FENDALIO.Interfaces.OfficeAutomationActionType.Excel)
        {
            _automationContext = excelContext;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Checked before edit mode and the prompt, so no prompt appears without a workbook.
            if (!_automationContext.ExcelApplication.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            if (_automationContext.ExcelApplication.IsExcelEditMode)
            {
                // The active window handle is only taken to be disposed; the action is rejected
                // while a cell is being edited.
                using (_automationContext.ExcelApplication.ActiveWindow)
                {
                    throw new FENDALIO.OfficeAutomation.ExcelInEditModeException();
                }
            }

            // The prompt is the last check, so it shows only when the action can run.
            if (!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }
        }

        protected override void AutomationTask()
        {
            using (Workbook wb = _automationContext.ExcelApplication.GetActiveWorkbook(false))
            using (Worksheets wbWorksheetsCollection = wb.Worksheets)
            {
                // Each worksheet handle is disposed after its check. Hidden and very hidden sheets
                // are skipped. If no sheet is visible, nothing is selected.
                foreach (Worksheet worksheet in wbWorksheetsCollection)
                {
                    using (worksheet)
                    {
                        if ((Excel.XlSheetVisibility)worksheet.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            // Select(true) replaces the current sheet selection instead of adding
                            // to a group. The loop stops at the first visible sheet.
                            worksheet.Select(true);
                            break;
                        }
                    }
                }
            }
        }
    }
}
