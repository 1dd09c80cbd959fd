/*
 * Adapts a PowerPoint ChartFormat to IChartFormat, handing out its fill, line and text frame as
 * wrappers that are created anew on each property read.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class ChartFormatWrapper
        : ComWrapper<ChartFormat>, IChartFormat
    {

        #region Constructors

        /// <summary>
        /// Reuses a pooled instance from WrapperPoolsManager, reinitialized with the given object,
        /// when one is returned; otherwise it builds a new one.
        /// </summary>
        public static ChartFormatWrapper CreateWrapper(ChartFormat wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(ChartFormatWrapper)) is ChartFormatWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartFormatWrapper(wrappedObject);
            }
            return wrapper;
        }
        private ChartFormatWrapper(ChartFormat wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region ChartFormat Members
        public FillFormatWrapper Fill { get { return FillFormatWrapper.CreateWrapper(WrappedObject.Fill); } }

        public LineFormatWrapper Line { get { return LineFormatWrapper.CreateWrapper(WrappedObject.Line); } }


        /// <summary>
        /// Returned through the ITextFrame2 interface rather than the concrete wrapper type.
        /// </summary>
        public ITextFrame2 TextFrame2 { get { return TextFrame2Wrapper.CreateWrapper(WrappedObject.TextFrame2); } }
        #endregion
    }
}
