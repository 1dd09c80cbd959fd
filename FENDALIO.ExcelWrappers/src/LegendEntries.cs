using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Represents the collection of all LegendEntry objects in the specified legend.
    /// </summary>
    [ComVisible(true)]
    public class LegendEntries : ComWrapper<Microsoft.Office.Interop.Excel.LegendEntries>, ILegendEntries
    {
        /// <summary>
        /// Create a wrapper for the ::Microsoft.Office.Interop.Excel.LegendEntries object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static LegendEntries CreateWrapper(Microsoft.Office.Interop.Excel.LegendEntries wrappedObject)
        {
            // The pool is tried first, and construction runs only when no free wrapper of this
            // type is waiting.
            LegendEntries wrapper = WrapperPoolsManager.GetWrapper(typeof(LegendEntries)) as LegendEntries;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LegendEntries(wrappedObject);
            }
            return wrapper;
        }
        private LegendEntries(Microsoft.Office.Interop.Excel.LegendEntries wrappedObject)
            : base(wrappedObject)
        {
        }
        /// <summary>
        /// The count is read live from the collection, so it changes when entries are deleted.
        /// </summary>
        public long Count
        {
            get
            {
                return WrappedObject.Count;
            }
        }
        /// <summary>
        /// Returns entityIndex ILegendEntry object. entityIndex is zero-based
        /// </summary>
        /// <param name="entityIndex"></param>
        /// <returns></returns>
        public ILegendEntry Item(int entityIndex)
        {
            // The zero-based index is shifted by one for the one-based collection, so index 2 asks
            // for item 3.
            return LegendEntry.CreateWrapper(WrappedObject.Item(entityIndex + 1));
        }
    }
}
