 /*
  * Optional row height and column width, each set or left unset on its own.
  */
 using FENDALIO.OfficeWrappers;

namespace FENDALIO.QuickKeysCycles
{
    public interface ICellSizeStyle
    {
        ISettable<double> RowHeight { get; }
        ISettable<double> ColumnWidth { get; }
    }
}
