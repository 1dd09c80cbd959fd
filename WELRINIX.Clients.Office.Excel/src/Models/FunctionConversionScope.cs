/*
 * Where a function conversion applies: the workbook, the active sheet or the selected cells.
 */
namespace WELRINIX.Clients.Office.Excel.Models
{
    public enum FunctionConversionScope
    {
        Workbook,
        ActiveSheet,
        SelectedCells,
    }
}
