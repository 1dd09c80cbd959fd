/*
 * Wraps Excel's COM Areas collection, which holds the separate blocks of a range selection, and
 * hands each block out as a pooled Range wrapper. CreateWrapper reuses a pooled instance when one
 * is free and otherwise builds a new one. The indexer takes zero-based positions and shifts them
 * to the collection's one-based indexing. Enumeration goes through ComWrapperEnumerator, which is
 * given this object as its IEnumerableComWrapper source.
 */
using Microsoft.Office.Interop.Excel;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    public class Areas : ComWrapper<Microsoft.Office.Interop.Excel.Areas>, System.Collections.Generic.IEnumerable<Range>, IEnumerableComWrapper<Range>
    {
        public static Areas CreateWrapper(Microsoft.Office.Interop.Excel.Areas wrappedObject)
        {
            // A pooled wrapper, if available, is re-pointed at the new COM object through
            // Initialize; the private constructor runs only when the pool returns none.
            Areas wrappedComObject = WrapperPoolsManager.GetWrapper(typeof(Areas)) as Areas;
            if (wrappedComObject != null)
                wrappedComObject.Initialize(wrappedObject);
            else
                wrappedComObject = new Areas(wrappedObject);
            return wrappedComObject;
        }
        private Areas(Microsoft.Office.Interop.Excel.Areas wrappedObject) : base(wrappedObject) { }
        /// <summary>
        /// Number of areas.
        /// </summary>	
        public int Count
        {
            get
            {
                return WrappedObject.Count;
            }
        }

        /// <summary>
        /// Returns one Range object from this Areas collection.
        /// </summary>		
        public Range this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1. With three areas, index 3 throws, and so
                // does any index on an empty collection.
                if (index < 0 || index > (Count - 1))
                    throw new System.IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Areas));
                // Converts to one-based before the COM call, so index 0 reads the collection's
                // first item.
                return Range.CreateWrapper(this.WrappedObject[(index + 1)]);
            }
        }

        /// <summary>
        /// Gets the Enumerator for the list
        /// </summary>
        /// <returns>IEnumerator object</returns>
        public System.Collections.Generic.IEnumerator<Range> GetEnumerator()
        {
            // The IEnumerable and IEnumerableComWrapper views are both served by this one
            // enumerator.
            return new ComWrapperEnumerator<Range>((IEnumerableComWrapper<Range>)this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }
}
