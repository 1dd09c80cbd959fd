using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// COM WorksheetFunction wrapper: the worksheet functions that the wrappers call.
    /// Wrapper object does NOT own wrapped object.
    /// </summary>
    public class WorksheetFunction : ComWrapper<Excel.WorksheetFunction>
    {
        /// <summary>
        /// Reuses a pooled wrapper when the pool hands one back, pointing it at wrappedObject; only
        /// an empty pool costs a new instance. Neither path takes ownership of the COM object.
        /// </summary>
        public static WorksheetFunction CreateWrapper(Excel.WorksheetFunction wrappedObject)
        {
            WorksheetFunction wrapper = WrapperPoolsManager.GetWrapper(typeof(WorksheetFunction)) as WorksheetFunction;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new WorksheetFunction(wrappedObject);
            return wrapper;
        }

        private WorksheetFunction(Excel.WorksheetFunction wrappedObject)
            : base(wrappedObject)
        {
        }

        public bool IsError(object value)
        {
            return WrappedObject.IsError(value);
        }

        public bool IsErr(object value)
        {
            return WrappedObject.IsErr(value);
        }

        public bool IsNumber(object value)
        {
            return WrappedObject.IsNumber(value);
        }

        public bool IsText(object value)
        {
            return WrappedObject.IsText(value);
        }

        public bool IsLogical(object value)
        {
            return WrappedObject.IsLogical(value);
        }

        /// <summary>
        /// The interop call returns the count as a double, so three filled cells come back as 3.0.
        /// </summary>
        public double CountA(object value)
        {
            return WrappedObject.CountA(value);
        }

        public string Proper(string text)
        {
            return WrappedObject.Proper(text);
        }

        public string Text(object value, object format)
        {
            return WrappedObject.Text(value, format);
        }
    }
}
