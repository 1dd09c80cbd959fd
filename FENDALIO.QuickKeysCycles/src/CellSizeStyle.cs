
/*
 * Holds optional row height and column width values for a cell.
 */
namespace FENDALIO.QuickKeysCycles
{
    public class CellSizeStyle : ICellSizeStyle
    {
        public ISettable<double> RowHeight { get; set; }
        public ISettable<double> ColumnWidth { get; set; }
    }
}
