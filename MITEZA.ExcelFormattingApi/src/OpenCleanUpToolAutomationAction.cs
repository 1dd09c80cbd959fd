/*
 * Opens the clean-up tool dialog, but only for a workbook that passes these checks: there is an
 * active workbook and window, Excel is not in cell edit mode, the workbook has been saved to a
 * path, and neither its structure nor any worksheet is protected. PreAutomationTasks stores the
 * workbook and window in fields and throws a separate exception for each failed check.
 * AutomationTask then wraps the Excel application in a CleanUpToolAdapter and shows the dialog
 * with it.
 */
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelFormattingUi;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class OpenCleanUpToolAutomationAction : OfficeAutomationAction
    {
        protected FENDALIO.ExcelWrappers.Window _window = null;
        private global::FENDALIO.ExcelWrappers.Application _excelApplication;

        protected Workbook _workbook = null;

        public OpenCleanUpToolAutomationAction(ExcelAutomationContext excelContext)
            : base("CleanUpTool", "CELLS", true, true, true, true, true, OfficeAutomationActionType.SHOW_DIALOG)          
        {
            _excelApplication = excelContext.ExcelApplication;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (!_excelApplication.TryGetActiveWorkbook(out _workbook)) throw new NoActiveWorkbookException();
            if (!_excelApplication.TryGetActiveWindow(out _window)) throw new NoActiveWindowException();

            // The caption is read before the remaining checks, because the protection exception
            // reports it.
            string activeWorkbookCaption = _window.Caption;

            if (_excelApplication.IsExcelEditMode)
            {
                throw new ExcelInEditModeException();
            }

            // A workbook that has never been saved has an empty Path, so the tool is refused for
            // it.
            if (string.IsNullOrEmpty(_workbook.Path))
            {
                // abort if the workbook has not yet been saved
                throw new WorkbookNotSavedException(ResourceStrings.Excel_CleanUpTool_PleaseSave);
            }

            bool hasProtectedSheets = false;

            if (_workbook.ProtectStructure)
            {
                hasProtectedSheets = true;
            }
            else
            {
                // Each worksheet is disposed after its check, and the loop stops at the first
                // protected one.
                using (Worksheets worksheets = _workbook.Worksheets)
                {
                    foreach (Worksheet worksheet in worksheets)
                    {
                        using (worksheet)
                        {
                            if (worksheet.IsProtected)
                            {
                                hasProtectedSheets = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (hasProtectedSheets)
            {
                throw new ExcelInProtectedViewModeException(activeWorkbookCaption);
            }
        }

        protected override void AutomationTask()
        {
            var adapter = new CleanUpToolAdapter(_excelApplication);
            CleanUpToolView.ShowOfficeDialog(adapter); 
        }
    }
}
