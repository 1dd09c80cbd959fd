/*
 * One border side's line style, weight and color. It extends ICloneable, so a copy is obtained
 * through Clone, which returns object and needs a cast.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;

namespace FENDALIO.QuickKeysCycles
{
    public interface IBorderStyleItem : ICloneable
    {
        ExcelLineStyle BorderStyle { get; }
        ExcelBorderWeight BorderWeight { get; }
        ColorEntity BorderColorEntity { get; }
    }
}
