using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Represents one item in a chart's legend.
    /// </summary>
    [ComVisible(true)]
    public class LegendEntry : ComWrapper<Microsoft.Office.Interop.Excel.LegendEntry>, ILegendEntry
    {
        /// <summary>
        /// Create a wrapper for the ::Microsoft.Office.Interop.Excel.LegendEntry object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static LegendEntry CreateWrapper(Microsoft.Office.Interop.Excel.LegendEntry wrappedObject)
        {
            // This reuses a pooled wrapper when one exists, the same pattern as the other
            // wrappers.
            LegendEntry wrapper = WrapperPoolsManager.GetWrapper(typeof(LegendEntry)) as LegendEntry;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LegendEntry(wrappedObject);
            }
            return wrapper;
        }
        private LegendEntry(Microsoft.Office.Interop.Excel.LegendEntry wrappedObject)
            : base(wrappedObject)
        {
        }
        /// <summary>
        /// Font
        /// </summary>
        public IFont Font
        {
            get
            {
                // A new font wrapper is returned on each read, and the caller is expected to
                // dispose it.
                return FENDALIO.ExcelWrappers.Font.CreateWrapper(WrappedObject.Font);
            }
        }
        /// <summary>
        /// Deletes text in legend entry
        /// </summary>
        public void Delete()
        {
            // Only this entry's text is removed; the legend object itself stays.
            WrappedObject.Delete();
        }
        /// <summary>
        /// Format
        /// </summary>
        public IChartFormat Format
        {
            get
            {
                return ChartFormat.CreateWrapper(WrappedObject.Format);
            }
        }
    }
}
