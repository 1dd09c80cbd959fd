/*
 * Wraps a PowerPoint chart PlotArea COM object behind the shared IPlotArea interface, passing
 * size, position and placement straight through to COM on each access. The constructor is private,
 * so instances come from CreateWrapper, which reuses a pooled wrapper when the pool returns one of
 * this type and otherwise builds a new one. Left, Top, Height and Width pass through as doubles
 * with no conversion. Position is cast by number between the shared and Office enums.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wraps a chart plot area through the shared IPlotArea interface.
    /// </summary>
    public class PlotAreaWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.PlotArea>, FENDALIO.OfficeWrappers.IPlotArea
    {
        public static PlotAreaWrapper CreateWrapper(PlotArea wrappedObject)
        {
            // A null result, whether the pool is empty or returned another type, leads to the
            // constructor below.
            PlotAreaWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PlotAreaWrapper)) as PlotAreaWrapper;
            if (wrapper != null)
            {
                // The pooled instance is handed the new PlotArea before it is returned.
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PlotAreaWrapper(wrappedObject);
            }

            return wrapper;
        }

        private PlotAreaWrapper(PlotArea obj) : base(obj)
        {
        }

        public double Left
        {
            get
            {
                return this.WrappedObject.Left;
            }
            set
            {
                this.WrappedObject.Left = value;
            }
        }

        public double Top
        {
            get
            {
                return this.WrappedObject.Top;
            }
            set
            {
                this.WrappedObject.Top = value;
            }
        }

        /// <summary>
        /// Write-only here; there is no getter, so reading InsideLeft from this wrapper will not
        /// compile.
        /// </summary>
        public double InsideLeft
        {
            set 
            {
                this.WrappedObject.InsideLeft = value;
            }
        }

        public double Height
        {
            get
            {
                return this.WrappedObject.Height;
            }
            set
            {
                this.WrappedObject.Height = value;
            }
        }

        public double Width
        {
            get
            {
                return this.WrappedObject.Width;
            }
            set
            {
                this.WrappedObject.Width = value;
            }
        }

        /// <summary>
        /// Position controls the plot area's placement in the chart; set values take effect in the
        /// chart at once.
        /// </summary>
        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlChartElementPosition Position
        {
            get
            {
                // Casting by number means the shared XlChartElementPosition must match the Office
                // numbering.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlChartElementPosition)this.WrappedObject.Position;
            }
            set
            {
                // No range check is made: a value with no Office member is still passed to COM as
                // its raw number.
                this.WrappedObject.Position = (Microsoft.Office.Core.XlChartElementPosition)value;
            }
        }
    }
}
