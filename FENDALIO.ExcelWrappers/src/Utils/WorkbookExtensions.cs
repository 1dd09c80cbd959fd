/*
 * Runs an action on every worksheet of a workbook, releasing each worksheet right after its action
 * and the Worksheets collection at the end.
 */
namespace FENDALIO.ExcelWrappers.Utils
{
    public static class WorkbookExtensions
    {
        public static void ForEachWorksheet(this Workbook workbook, System.Action<Worksheet> action)
        {
            using (var workSheets = workbook.Worksheets)
            {
                foreach (Worksheet worksheet in workSheets)
                {
                    using (worksheet)
                    {
                        action.Invoke(worksheet);
                    }
                }
            }
        }
    }
}
