namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// The Excel interop types whose interface ids the wrappers ask for.
    /// </summary>
    internal static class Types
    {
        public static readonly System.Type WorkbookType = typeof(Microsoft.Office.Interop.Excel.Workbook);
    }
}
