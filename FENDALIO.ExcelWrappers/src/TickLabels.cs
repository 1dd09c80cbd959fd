/*
 * Wraps an Excel chart axis TickLabels object behind ITickLabels, forwarding number format and
 * orientation. Each setter reads the current value first and writes to COM only when the new value
 * differs. Assigning an unchanged value therefore costs one read and no write.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
    public class TickLabels : ComWrapper<Microsoft.Office.Interop.Excel.TickLabels>, ITickLabels
    {
        public static TickLabels CreateWrapper(Microsoft.Office.Interop.Excel.TickLabels wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(TickLabels)) as TickLabels;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new TickLabels(wrappedObject);
            }
            return entry;
        }

        private TickLabels(Microsoft.Office.Interop.Excel.TickLabels obj) : base(obj)
        { }

        public string NumberFormat
        {
            get { return WrappedObject.NumberFormat; }
            set
            {
                // value must not be null, because Equals is called on it before it is compared
                // with the current format.
                if (!value.Equals(NumberFormat))
                {
                    WrappedObject.NumberFormat = value;
                }
            }
        }

        public object NumberFormatLocal
        {
            get { return WrappedObject.NumberFormatLocal; }
            set
            {
                if (!value.Equals(NumberFormatLocal))
                {
                    WrappedObject.NumberFormatLocal = value;
                }
            }
        }
        /// <summary>
        /// Exposed as long. The getter casts the XlTickLabelOrientation enum to long and the setter
        /// casts back, so any long reaching the setter is passed on without a range check.
        /// </summary>
        public long Orientation
        {
            get { return (long)WrappedObject.Orientation; }
            set
            {
                if (value != this.Orientation)
                {
                    WrappedObject.Orientation = (Microsoft.Office.Interop.Excel.XlTickLabelOrientation)value;
                }
            }
        }


    }
}
