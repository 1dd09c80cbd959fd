/*
 * Wraps an Excel chart UpBars object and exposes only its Format, returned as a ChartFormat
 * wrapper. CreateWrapper either re-initializes an instance returned by WrapperPoolsManager or
 * constructs a new one.
 */
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    public class UpBars : ComWrapper<Microsoft.Office.Interop.Excel.UpBars>
    {
        public static UpBars CreateWrapper(Microsoft.Office.Interop.Excel.UpBars wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(UpBars)) as UpBars;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new UpBars(wrappedObject);
            }
            return entry;
        }

        private UpBars(Microsoft.Office.Interop.Excel.UpBars wrappedObject) : base(wrappedObject)
        { }

        public ChartFormat Format
        {
            get { return ChartFormat.CreateWrapper(WrappedObject.Format); }
        }
    }
}
