using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Represents the colored key that matches the patterns and colors on a chart with the legend entry text. The legend is a separate object that can be formatted independently or it can be set to automatically resize when the chart resizes.
    /// </summary>
    [ComVisible(true)]
    public class Legend : ComWrapper<Microsoft.Office.Interop.Excel.Legend>, ILegend
    {
        /// <summary>
        /// Create a wrapper for the ::Microsoft.Office.Interop.Excel.Legend object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static Legend CreateWrapper(Microsoft.Office.Interop.Excel.Legend wrappedObject)
        {
            // A pooled wrapper is reused when one is free and rebound to the new object, so no
            // state from its earlier use may be assumed; a new wrapper is built only when the pool
            // has none.
            Legend wrapper = WrapperPoolsManager.GetWrapper(typeof(Legend)) as Legend;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Legend(wrappedObject);
            }
            return wrapper;
        }
        private Legend(Microsoft.Office.Interop.Excel.Legend wrappedObject)
            : base(wrappedObject)
        {
        }
        /// <summary>
        /// position
        /// </summary>
        public ExcelLegendPosition Position
        {
            // The position type is passed straight through to the automation object, so any value
            // it rejects surfaces as its own exception.
            get
            {
                return (OfficeWrapperEnums.ExcelLegendPosition)WrappedObject.Position;
            }
            set
            {
                WrappedObject.Position = (Microsoft.Office.Interop.Excel.XlLegendPosition)value;
            }
        }
        /// <summary>
        /// left
        /// </summary>
        public double Left
        {
            get
            {
                return WrappedObject.Left;
            }
            set
            {
                WrappedObject.Left = value;
            }
        }
        /// <summary>
        /// top
        /// </summary>
        public double Top
        {
            get
            {
                return WrappedObject.Top;
            }
            set
            {
                WrappedObject.Top = value;
            }
        }
        /// <summary>
        /// height
        /// </summary>
        public double Height
        {
            get
            {
                return WrappedObject.Height;
            }
            set
            {
                WrappedObject.Height = value;
            }
        }
        /// <summary>
        /// width
        /// </summary>
        public double Width
        {
            get
            {
                return WrappedObject.Width;
            }
            set
            {
                WrappedObject.Width = value;
            }
        }
        /// <summary>
        /// IncludeInLayout
        /// </summary>
        public bool IncludeInLayout
        {
            get
            {
                return WrappedObject.IncludeInLayout;
            }
            set
            {
                WrappedObject.IncludeInLayout = value;
            }
        }
        /// <summary>
        /// Returns entityIndex LegendEntry object. entityIndex is zero-based
        /// </summary>
        /// <param name="entityIndex"></param>
        /// <returns></returns>
        public ILegendEntry LegendEntrie(int entityIndex)
        {
            // Callers pass a zero-based index, and the automation collection is one-based, so
            // entry 0 is fetched as item 1.
            return LegendEntry.CreateWrapper((Microsoft.Office.Interop.Excel.LegendEntry)WrappedObject.LegendEntries(entityIndex + 1));
        }
        /// <summary>
        /// Returns a LegendEntries collection that represents all the LegendEntry objects in the legend.
        /// </summary>
        public ILegendEntries LegendEntries
        {
            get
            {
                // Called with no argument, LegendEntries returns the whole collection rather than
                // a single entry, which is why the result is cast to the collection type.
                return FENDALIO.ExcelWrappers.LegendEntries.CreateWrapper((Microsoft.Office.Interop.Excel.LegendEntries)WrappedObject.LegendEntries());
            }
        }
        /// <summary>IChartFormat
        /// </summary>
        public IChartFormat Format
        {
            get
            {
                // Each access builds a new wrapper, so the caller owns it and should dispose it.
                return ChartFormat.CreateWrapper(WrappedObject.Format);
            }
        }

        /// <summary>
        /// Fill reaches through Format on every read, giving a fresh wrapper each time rather than
        /// a cached one.
        /// </summary>
        public IFill Fill
        {
            get
            {
                return FillFormat.CreateWrapper(WrappedObject.Format.Fill);
            }
        }
    }
}
