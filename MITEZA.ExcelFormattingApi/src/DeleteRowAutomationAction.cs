/*
 * Deletes the selected rows through Excel's native "SheetRowsDelete" command. It first refuses a
 * selection in which any area is a whole column, mirroring the delete-column action. The base
 * class runs the command; PreAutomationTasks only adds this check after the base checks.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class DeleteRowAutomationAction : NativeExcelFunctionalityAutomationAction
    {
        private static string deleteRowMsoName = "SheetRowsDelete";

        public DeleteRowAutomationAction(ExcelAutomationContext context) :
            base(context, deleteRowMsoName, "DeleteRow", "CELLS")
        {
        }

        protected override void PreAutomationTasks()
        {
            // Base checks run first, and _app is read only after them.
            base.PreAutomationTasks();

            if (IsEntireColumnSelected(_app))
            {
                throw new AutomationActionException(ResourceStrings.QuickKeys_DeleteRowColumns_EntireRowColumnSelectedError);
            }
        }

        private bool IsEntireColumnSelected(Application app)
        {
            var isEntireColumnSelected = false;

            // Areas are scanned in order and each is disposed. A single whole-column area is
            // enough to reject the delete.
            using (var range = app.GetActiveRange())
            {
                using (var areas = range.Areas)
                {
                    foreach (Range area in areas)
                    {
                        using (area)
                        {
                            if (area.IsEntireColumn)
                            {
                                isEntireColumnSelected = true;
                                break;
                            }
                        }
                    }
                }
            }

            return isEntireColumnSelected;
        }
    }
}
