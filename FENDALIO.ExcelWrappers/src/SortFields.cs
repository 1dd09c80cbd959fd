/*
 * Wraps Excel's SortFields collection. Fields can be read by 0-based index or enumerated, and Add
 * appends a new field from a wrapped key range. Each field read or added comes back as a new
 * SortField wrapper from the pooled factory. Count is read live from the COM object on every call.
 */
using System;
using MITEZA.Localization;
using FENDALIO.ComWrappers;
using System.Collections.Generic;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// COM SortFields wrapper. 
    /// </summary>
    public class SortFields : ComWrapper<Excel.SortFields>, IEnumerable<SortField>, IEnumerableComWrapper<SortField>
    {
        /// <summary> Creates a wrapper over SortFields COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">SortFields Interop object.</param>
        /// <returns> SortFields wrapper.</returns>
        public static SortFields CreateWrapper(Excel.SortFields wrappedObject)
        {
            SortFields wrapper = WrapperPoolsManager.GetWrapper(typeof(SortFields)) as SortFields;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new SortFields(wrappedObject);
            return wrapper;
        }

        private SortFields(Excel.SortFields wrappedObject)
            : base(wrappedObject)
        {
        }
        public int Count
        {
            get { return WrappedObject.Count; }
        }
        public SortField this[int index]
        {
            get
            {
                // The index is 0-based and is checked against the live Count. For 2 fields,
                // indices 0 and 1 are valid and 2 throws.
                if ((index < 0) || (index > (Count - 1)))
                    throw new IndexOutOfRangeException(
                        String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.SortFields));
                // The item is read with a 1-based index. Because the value is dynamic, the call to
                // SortField.CreateWrapper is bound at run time.
                dynamic inst = WrappedObject[index + 1];
                return SortField.CreateWrapper(inst);
            }
        }
        public IEnumerator<SortField> GetEnumerator()
        {
            return new ComWrapperEnumerator<SortField>(this);
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public SortField Add(Range key, OfficeWrapperEnums.ExcelSortOn sortOn, OfficeWrapperEnums.ExcelSortOrder order, Object customOrder, OfficeWrapperEnums.ExcelSortDataOption dataOption)
        {
            // The key is unwrapped with GetUnsafeRange, so Excel receives its own Range object; a
            // null key throws before the COM call. customOrder is passed on unchanged.
            return SortField.CreateWrapper(WrappedObject.Add(key.GetUnsafeRange(), sortOn, order, customOrder, dataOption));
        }
    }
}
