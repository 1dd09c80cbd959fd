/*
 * Adapts a Word chart plot area to the shared IPlotArea interface, passing position, size and
 * placement through to Word. Left and Position read the current value first and write only when it
 * differs. The other setters always write. InsideLeft can only be set.
 */
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
    public class PlotAreaWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.PlotArea>, IPlotArea
    {
        #region Methods
        /// <summary>
        /// Reuses a pooled PlotAreaWrapper after re-initializing it, or builds a new one.
        /// </summary>
        public static PlotAreaWrapper CreateWrapper(Microsoft.Office.Interop.Word.PlotArea wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(PlotAreaWrapper)) as PlotAreaWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PlotAreaWrapper(wrappedObject);
            }
            return wrapper;
        }

        private PlotAreaWrapper(Microsoft.Office.Interop.Word.PlotArea obj)
            : base(obj)
        {
        }
        #endregion

        #region Properties
        public double Left
        {
            get { return WrappedObject.Left; }
            // Each set costs one COM read for the comparison, but the write is skipped when the
            // value already matches.
            set { if (value != Left) { WrappedObject.Left = value; } }
        }

        public double Top
        {
            get { return WrappedObject.Top; }
            set { WrappedObject.Top = value; }
        }

        public double InsideLeft
        {
            // There is no getter, so InsideLeft cannot be read back through this wrapper.
            set { WrappedObject.InsideLeft = value; }
        }

        public double Height
        {
            get { return WrappedObject.Height; }
            set { WrappedObject.Height = value; }
        }

        public double Width
        {
            get { return WrappedObject.Width; }
            set { WrappedObject.Width = value; }
        }

        public XlChartElementPosition Position
        {
            // Converts between the wrapper enum and Microsoft.Office.Core.XlChartElementPosition
            // by numeric value. The setter, like Left's, writes only on change.
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlChartElementPosition)WrappedObject.Position; }
            set { if (value != Position) { WrappedObject.Position = (Microsoft.Office.Core.XlChartElementPosition)value; } }
        }
        #endregion
    }
}
