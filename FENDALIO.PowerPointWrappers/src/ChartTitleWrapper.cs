/*
 * Adapts a PowerPoint ChartTitle to IChartTitle, passing the caption through to the COM object and
 * returning the title's format as a new ChartFormatWrapper on each read.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class ChartTitleWrapper
        : ComWrapper<ChartTitle>, IChartTitle
    {

        #region Constructors

        /// <summary>
        /// Reuses a wrapper from WrapperPoolsManager after reinitializing it, or constructs a new
        /// one.
        /// </summary>
        public static ChartTitleWrapper CreateWrapper(ChartTitle wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(ChartTitleWrapper)) is ChartTitleWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartTitleWrapper(wrappedObject);
            }
            return wrapper;
        }
        private ChartTitleWrapper(ChartTitle wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region ChartTitle Members

        /// <summary>
        /// No local copy is kept; each get and set of Caption is a COM call.
        /// </summary>
        public string Caption
        {
            get { return WrappedObject.Caption; }
            set { WrappedObject.Caption = value; }
        }

        public IChartFormat Format { get { return ChartFormatWrapper.CreateWrapper(WrappedObject.Format); } }

        #endregion
    }
}
