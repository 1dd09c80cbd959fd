/*
 * Wraps a single Excel SortField. It exposes the field's data option, order, sort-on mode, custom
 * order and priority as settable properties, and its key as a Range wrapper. The enum properties
 * cast by numeric value between wrapper enums and Excel enums. Instances come from the pooled
 * CreateWrapper factory.
 */
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// COM SortField wrapper. 
    /// </summary>
    public class SortField : ComWrapper<Excel.SortField>
    {
        /// <summary> Creates a wrapper over SortField COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">SortField Interop object.</param>
        /// <returns> SortField wrapper.</returns>
        public static SortField CreateWrapper(Excel.SortField wrappedObject)
        {
            SortField wrapper = WrapperPoolsManager.GetWrapper(typeof(SortField)) as SortField;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new SortField(wrappedObject);
            return wrapper;
        }

        private SortField(Excel.SortField wrappedObject)
            : base(wrappedObject)
        {
        }

        public OfficeWrapperEnums.ExcelSortDataOption DataOption
        {
            get { return (OfficeWrapperEnums.ExcelSortDataOption)WrappedObject.DataOption; }
            set { WrappedObject.DataOption = (Microsoft.Office.Interop.Excel.XlSortDataOption)value; }
        }

        public OfficeWrapperEnums.ExcelSortOrder Order
        {
            get { return (OfficeWrapperEnums.ExcelSortOrder)WrappedObject.Order; }
            set { WrappedObject.Order = (Microsoft.Office.Interop.Excel.XlSortOrder)value; }
        }

        public OfficeWrapperEnums.ExcelSortOn SortOn
        {
            get { return (OfficeWrapperEnums.ExcelSortOn)WrappedObject.SortOn; }
            set { WrappedObject.SortOn = (Microsoft.Office.Interop.Excel.XlSortOn)value; }
        }

        public Range Key
        {
            // Each read wraps the key range in a new Range wrapper.
            get { return Range.CreateWrapper(WrappedObject.Key); }
        }

        public int? CustomOrder
        {
            // The as int? conversion yields null whenever the COM value is not a boxed int, so a
            // custom order held in any other form reads back as null.
            get { return WrappedObject.CustomOrder as int?; }
            set { WrappedObject.CustomOrder = value; }
        }

        /// <summary>
        /// Passes the field's priority straight through to Excel in both directions, without any
        /// range check.
        /// </summary>
        public int Priority { 
            get {return WrappedObject.Priority;}
            set {WrappedObject.Priority = value;}
        }
    }
}
