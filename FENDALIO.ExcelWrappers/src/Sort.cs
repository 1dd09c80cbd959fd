/*
 * Wraps an Excel Sort object so that its header mode, case matching, orientation and sort method
 * can be read and set. Its collection of sort fields is reached as a SortFields wrapper. Each enum
 * property casts by numeric value between a wrapper enum and the matching Excel enum, in both
 * directions, so the paired enums must keep the same values. Instances come from CreateWrapper,
 * which reuses a pooled wrapper when one is available.
 */
using Office = Microsoft.Office.Core;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// COM Sort wrapper. 
    /// </summary>
    public class Sort : ComWrapper<Excel.Sort>
    {
        /// <summary> Creates a wrapper over Sort COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">Sort Interop object.</param>
        /// <returns> Sort wrapper.</returns>
        public static Sort CreateWrapper(Excel.Sort wrappedObject)
        {
            // Rebinds a pooled wrapper with Initialize if one is returned, or constructs a new
            // one.
            Sort wrapper = WrapperPoolsManager.GetWrapper(typeof(Sort)) as Sort;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Sort(wrappedObject);
            return wrapper;
        }

        private Sort(Excel.Sort wrappedObject)
            : base(wrappedObject)
        {
        }

        public OfficeWrapperEnums.ExcelYesNoGuess Header
        {
            get { return (OfficeWrapperEnums.ExcelYesNoGuess)WrappedObject.Header; }
            set { WrappedObject.Header = (Microsoft.Office.Interop.Excel.XlYesNoGuess)value; }
        }

        public bool MatchCase
        {
            get { return WrappedObject.MatchCase; }
            set { WrappedObject.MatchCase = value; }
        }

        public OfficeWrapperEnums.ExcelSortOrientation Orientation
        {
            get { return (OfficeWrapperEnums.ExcelSortOrientation)WrappedObject.Orientation; }
            set { WrappedObject.Orientation = (Microsoft.Office.Interop.Excel.XlSortOrientation)value; }
        }

        public OfficeWrapperEnums.ExcelSortMethod SortMethod
        {
            get { return (OfficeWrapperEnums.ExcelSortMethod)WrappedObject.SortMethod; }
            set { WrappedObject.SortMethod = (Microsoft.Office.Interop.Excel.XlSortMethod)value; }
        }

        public SortFields SortFields
        {
            // Each read creates a new SortFields wrapper around the COM collection that Excel
            // returns.
            get { return SortFields.CreateWrapper(WrappedObject.SortFields); }
        }
    }
}
