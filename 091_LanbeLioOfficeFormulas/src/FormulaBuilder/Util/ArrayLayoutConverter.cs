using System;
using FENDALIO.ExcelWrappers.Utils;

namespace LanbeLio.OfficeFormulas.FormulaBuilder.Util
{
    /// <summary>
    /// Maps between the builder's Across/Down and the worksheet Horizontal/Vertical layouts.
    /// </summary>
    public static class ArrayLayoutConverter
    {
        public static FENDALIO.ExcelWrappers.Utils.ArrayLayout Convert(Builder.ViewModels.ArrayLayout layout)
        {
            if (layout == Builder.ViewModels.ArrayLayout.Across)
            {
                return ArrayLayout.Horizontal;
            }
            else {
                // Any value other than Across becomes Vertical.
                return ArrayLayout.Vertical;
            }
            
        }

        public static Builder.ViewModels.ArrayLayout Convert(FENDALIO.ExcelWrappers.Utils.ArrayLayout layout)
        {
            if (layout == ArrayLayout.Horizontal)
            {
                return Builder.ViewModels.ArrayLayout.Across;
            }
            else {
                // Any value other than Horizontal becomes Down.
                return Builder.ViewModels.ArrayLayout.Down;
            }
        }
    }
}
