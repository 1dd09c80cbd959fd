using System;
using FENDALIO.ExcelWrappers.Utils;

namespace LanbeLio.OfficeFormulas.FormulaBuilder.Util
{
    /// <summary>
    /// Maps between the builder's Across/Down and the worksheet wrappers' Across/Down layouts.
    /// </summary>
    public static class ArrayLayoutConverter
    {
        public static FENDALIO.ExcelWrappers.Utils.ArrayLayout Convert(OfficeFormulas.ArrayLayout layout)
        {
            if (layout == OfficeFormulas.ArrayLayout.Across)
            {
                return FENDALIO.ExcelWrappers.Utils.ArrayLayout.Across;
            }
            else {
                // Any value other than Across becomes Down.
                return FENDALIO.ExcelWrappers.Utils.ArrayLayout.Down;
            }
            
        }

        public static OfficeFormulas.ArrayLayout Convert(FENDALIO.ExcelWrappers.Utils.ArrayLayout layout)
        {
            if (layout == FENDALIO.ExcelWrappers.Utils.ArrayLayout.Across)
            {
                return OfficeFormulas.ArrayLayout.Across;
            }
            else {
                // Any value other than Across becomes Down.
                return OfficeFormulas.ArrayLayout.Down;
            }
        }
    }
}
