using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    public class AutoFilter : ComWrapper<Microsoft.Office.Interop.Excel.AutoFilter>
    {
        /// <summary>
        /// Takes a pooled wrapper when one is free, otherwise builds a new one.
        /// </summary>
        public static AutoFilter CreateWrapper(Microsoft.Office.Interop.Excel.AutoFilter wrappedObject)
        {
            AutoFilter wrappedComObject = WrapperPoolsManager.GetWrapper(typeof(AutoFilter)) as AutoFilter;
            if (wrappedComObject != null)
                wrappedComObject.Initialize(wrappedObject);
            else
                wrappedComObject = new AutoFilter(wrappedObject);
            return wrappedComObject;
        }
        private AutoFilter(Microsoft.Office.Interop.Excel.AutoFilter wrappedObject) : base(wrappedObject) { }
        /// <summary>
        /// Returns whether the AutoFilter is active. Read-only.
        /// </summary>
        public bool FilterMode
        {
            get
            {
                return WrappedObject.FilterMode;
            }
        }


        /// <summary>
        /// Filters collection. Read-only.
        /// </summary>
        public Filters Filters
        {
            get
            {
                // A null filters object yields null instead of a wrapper around nothing.
                Microsoft.Office.Interop.Excel.Filters filters = WrappedObject.Filters;
                if (filters != null)
                    return Filters.CreateWrapper(filters);
                // This release only runs when filters is null.
                ComWrapperHelperFunctions.SafeComRelease(filters);
                return null;
            }
        }

        /// <summary>
        /// Returns the parent range of an AutoFilter. Read-only. Range object.
        /// </summary>
        public Range Range
        {
            get
            {
                // Each read wraps a new interop object, so the caller must dispose the Range it
                // gets back.
                return Range.CreateWrapper(WrappedObject.Range);
            }
        }

        /// <summary>
        /// Returns the sorting fields for an AutoFilter range. Read-only. Sort object.
        /// </summary>
        public Sort Sort
        {
            get
            {
                return Sort.CreateWrapper(WrappedObject.Sort);
            }
        }

        /// <summary>
        /// Reapplies the current filter criteria to the filtered range.
        /// </summary>
        public void ApplyFilter()
        {
            WrappedObject.ApplyFilter();
        }
    }
}
