/*
 * Wraps a Word chart's DownBars object, which it gets through the pooled CreateWrapper. Its format
 * and interior are exposed as child wrappers that are created new on each read.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class DownBarsWrapper : ComWrapper<DownBars>
    {
        public static DownBarsWrapper CreateWrapper(DownBars wrappedObject)
        {
            // Reuses a pooled DownBarsWrapper when one is available and otherwise constructs one.
            if (WrapperPoolsManager.GetWrapper(typeof(DownBarsWrapper)) is DownBarsWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new DownBarsWrapper(wrappedObject);
            }

            return wrapper;
        }

        private DownBarsWrapper(DownBars wrappedObject)
            : base(wrappedObject)
        {
        }

        public ChartFormatWrapper Format => ChartFormatWrapper.CreateWrapper(WrappedObject.Format);

        public InteriorWrapper Interior => InteriorWrapper.CreateWrapper(WrappedObject.Interior);
    }
}
