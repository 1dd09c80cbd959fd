/*
 * Describes a cell border as four separately settable sides, each holding a border style item
 * whose IsSet flag tells whether that side is part of the style.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.QuickKeysCycles
{
    public interface IBorderStyle
    {
        ISettable<IBorderStyleItem> BorderTop { get; }
        ISettable<IBorderStyleItem> BorderBottom { get; }
        ISettable<IBorderStyleItem> BorderLeft { get; }
        ISettable<IBorderStyleItem> BorderRight { get; }
    }
}
