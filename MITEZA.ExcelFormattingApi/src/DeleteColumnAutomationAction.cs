/*
 * Deletes the selected columns through Excel's native "SheetColumnsDelete" command. It first
 * refuses a selection in which any area is a whole row. The base class runs the command;
 * PreAutomationTasks only adds the whole-row check after the base checks.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class DeleteColumnAutomationAction : NativeExcelFunctionalityAutomationAction
    {
        private static string deleteColumnMsoName = "SheetColumnsDelete";

        public DeleteColumnAutomationAction(ExcelAutomationContext context) :
            base(context, deleteColumnMsoName, "DeleteColumn",
                "CELLS")
        {
        }

        protected override void PreAutomationTasks()
        {
            // Base checks run first, and _app is read only after them.
            base.PreAutomationTasks();

            if (IsEntireRowSelected(_app))
            {
                throw new AutomationActionException(ResourceStrings.QuickKeys_DeleteRowColumns_EntireRowColumnSelectedError);
            }
        }

        private bool IsEntireRowSelected(Application app)
        {
            var isEntireRowSelected = false;

            // Each area of a multi-area selection is checked. The first whole-row area stops the
            // scan, and each visited area is disposed.
            using (var range = app.GetActiveRange())
            {
                using (var areas = range.Areas)
                {
                    foreach (Range area in areas)
                    {
                        using (area)
                        {
                            if (area.IsEntireRow)
                            {
                                isEntireRowSelected = true;
                                break;
                            }
                        }
                    }
                }
            }

            return isEntireRowSelected;
        }
    }
}
