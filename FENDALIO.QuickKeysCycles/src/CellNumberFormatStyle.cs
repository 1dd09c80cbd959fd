
/*
 * Holds a single optional number-format string for a cell.
 */
namespace FENDALIO.QuickKeysCycles
{
    public class CellNumberFormatStyle : INumberFormatStyle
    {
        public ISettable<string> Format { get; set; }
    }
}
