
/*
 * Holds four optional border items, one for each side of a cell, and the constructor leaves all
 * four null.
 */
namespace FENDALIO.QuickKeysCycles
{
    public class CellBorderStyle : IBorderStyle
    {
        public ISettable<IBorderStyleItem> BorderTop { get; set; }
        public ISettable<IBorderStyleItem> BorderBottom { get; set; }
        public ISettable<IBorderStyleItem> BorderLeft { get; set; }
        public ISettable<IBorderStyleItem> BorderRight { get; set; }

        public CellBorderStyle()

        {
        }
    }
}
