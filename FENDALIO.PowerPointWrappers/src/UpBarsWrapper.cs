/*
 * Wraps the PowerPoint UpBars COM object, reusing a pooled wrapper when the pool has one and
 * constructing a new one otherwise. Apart from creation, its only member hands out the bars' chart
 * format as a wrapper.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class UpBarsWrapper : ComWrapper<UpBars>
    {
         public static UpBarsWrapper CreateWrapper(UpBars wrappedObject)
        {
            UpBarsWrapper upBarsWrapper = WrapperPoolsManager.GetWrapper(typeof(UpBarsWrapper)) as UpBarsWrapper;

            if (upBarsWrapper != null)
            {
                upBarsWrapper.Initialize(wrappedObject);
            }
            else
            {
                upBarsWrapper = new UpBarsWrapper(wrappedObject);
            }

            return upBarsWrapper;
        }

        private UpBarsWrapper(UpBars wrappedObject) : base(wrappedObject)
        {
        }

        public ChartFormatWrapper Format
        {
            get
            {
                // Each read calls ChartFormatWrapper.CreateWrapper again; no format wrapper is
                // cached in this object.
                return ChartFormatWrapper.CreateWrapper(WrappedObject.Format);
            }
        }
    }
}
