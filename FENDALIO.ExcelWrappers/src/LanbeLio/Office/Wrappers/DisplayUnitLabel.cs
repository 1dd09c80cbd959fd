/*
 * Wraps an Excel chart display unit label and passes its Formula straight through to the interop
 * object; it is built directly by its public constructor, not taken from a wrapper pool.
 */
using Microsoft.Office.Interop.Excel;
using FENDALIO.ComWrappers;
using DisplayUnitLabelWrapper = Microsoft.Office.Interop.Excel.DisplayUnitLabel;
using FENDALIO.OfficeWrappers;

namespace LanbeLio.Office.Wrappers
{
    public class DisplayUnitLabel : ComWrapper<DisplayUnitLabelWrapper>, IDisplayUnitLabel
    {
        public DisplayUnitLabel(DisplayUnitLabelWrapper obj)
            : base(obj)
        {
           
        }
        public string Formula
        {
            get { return WrappedObject.Formula; }
            set { WrappedObject.Formula = value; }
        }
    }
}
