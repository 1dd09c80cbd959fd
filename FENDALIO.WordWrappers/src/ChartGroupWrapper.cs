using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using System.Drawing;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class which wrap Word.ChartGroup interop class
    /// </summary>
    public class ChartGroupWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartGroup>
    {
        /// <summary>
        /// Create <see cref="ChartGroupWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartGroupWrapper"/> wrapper</returns>
        public static ChartGroupWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartGroup wrappedObject)
        {
            // Recycled wrappers from the pool are rebound with Initialize.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartGroupWrapper)) as ChartGroupWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartGroupWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartGroupWrapper(Microsoft.Office.Interop.Word.ChartGroup wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Gets if any Hi-Low lines exist
        /// </summary>
        /// <returns>Hi-Low lines exist</returns>
        public bool HasHiLoLines
        {
            get
            {
                return WrappedObject.HasHiLoLines;
            }
        }

        /// <summary>
        /// Gets <see cref="HiLoLinesWrapper"/> object that represent Hi-Low lines in the chart
        /// </summary>
        public HiLoLinesWrapper HiLoLines
        {
            get
            {
                return HiLoLinesWrapper.CreateWrapper(WrappedObject.HiLoLines);
            }
        }

        /// <summary>
        /// Gets if any Up-Down bars exist
        /// </summary>
        /// <returns>Up-Down bars exist</returns>
        public bool HasUpDownBars
        {
            get
            {
                return WrappedObject.HasUpDownBars;
            }
        }

        /// <summary>
        /// Gets <see cref="UpBarsWrapper"/> that represents up-bar in the chart
        /// </summary>
        public UpBarsWrapper UpBars
        {
            get
            {
                return UpBarsWrapper.CreateWrapper(WrappedObject.UpBars);
            }
        }

        /// <summary>
        /// Gets <see cref="DownBarsWrapper"/> that represents down-bar in the chart
        /// </summary>
        public DownBarsWrapper DownBars
        {
            get
            {
                return DownBarsWrapper.CreateWrapper(WrappedObject.DownBars);
            }
        }

        /// <summary>
        /// Sets color of Up Bars in a chart in ARGB format
        /// </summary>
        /// <param name="color">New fill color in ARGB format</param>
        public void UpBarsSetFillColor(int color)
        {
            // Both the bars wrapper and its interior are disposed when the call ends, so nothing
            // outlives it.
            using (var upBarsWrapper = this.UpBars)
            using (var interior = upBarsWrapper.Interior)
            {
                // The int is read as ARGB: 0xFF00FF00 gives opaque green.
                interior.Color = Color.FromArgb(color);
            }
        }

        /// <summary>
        /// Sets color of Down Bars in a chart in ARGB format
        /// </summary>
        /// <param name="color">New fill color in ARGB format</param>
        public void DownBarsSetFillColor(int color)
        {
            using (var downBarsWrapper = this.DownBars)
            using (var interior = downBarsWrapper.Interior)
            {
                interior.Color = Color.FromArgb(color);
            }
        }

        /// <summary>
        /// Retrieves Up bars interior color in ARGB format
        /// </summary>
        /// <returns>Integer color in ARGB format</returns>
        public int UpBarsGetFillColor()
        {
            using (var upBarsWrapper = this.UpBars)
            using (var interior = upBarsWrapper.Interior)
            {
                // Returns the same ARGB layout the setter accepts, so a read value can be written
                // back.
                var color = interior.Color;
                return color.ToArgb();
            }
        }

        /// <summary>
        /// Retrieves Down bars interior color in ARGB format
        /// </summary>
        /// <returns>Integer color in ARGB format</returns>
        public int DownBarsGetFillColor()
        {
            using (var downBarsWrapper = this.DownBars)
            using (var interior = downBarsWrapper.Interior)
            {
                var color = interior.Color;
                return color.ToArgb();
            }
        }
    }
}
