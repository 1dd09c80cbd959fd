/*
 * Adapts a PowerPoint ChartArea to the IChartArea interface. Position and size reads and writes go
 * straight to the COM object, and its format is returned as an IChartFormat.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.OfficeWrappers;


namespace FENDALIO.PowerPointWrappers
{
    public class ChartAreaWrapper
        : ComWrapper<ChartArea>, IChartArea
    {


        #region Constructors

        /// <summary>
        /// Reuses a ChartAreaWrapper handed back by WrapperPoolsManager after reinitializing it
        /// with the new object, or constructs one when none comes back.
        /// </summary>
        public static ChartAreaWrapper CreateWrapper(ChartArea wrappedObject)
        {
            if (FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(ChartAreaWrapper)) is ChartAreaWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartAreaWrapper(wrappedObject);
            }
            return wrapper;
        }
        private ChartAreaWrapper(ChartArea wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region ChartArea Members
        /// <summary>
        /// A new ChartFormatWrapper is created on every read, so each caller gets its own instance.
        /// </summary>
        public IChartFormat Format { get { return ChartFormatWrapper.CreateWrapper(WrappedObject.Format); } }

        /// <summary>
        /// Height, Left, Top and Width keep no local copy; every get and set is a COM call.
        /// </summary>
        public double Height { get { return WrappedObject.Height; } set { WrappedObject.Height = value; } }

        public double Left { get { return WrappedObject.Left; } set { WrappedObject.Left = value; } }

        public double Top { get { return WrappedObject.Top; } set { WrappedObject.Top = value; } }

        public double Width { get { return WrappedObject.Width; } set { WrappedObject.Width = value; } }
        #endregion
    }

}
