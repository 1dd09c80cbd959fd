using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Excel;
using FENDALIO.Exceptions;
using System;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps a Microsoft.Office.Interop.Excel.ListObjects
    /// </summary>
    public class ListObjects : ComWrapper<Microsoft.Office.Interop.Excel.ListObjects>, IEnumerableComWrapper<ListObject>, IEnumerable<ListObject>
    {
        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.ListObjects object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static ListObjects CreateWrapper(Microsoft.Office.Interop.Excel.ListObjects wrappedObject)
        {
            // A pooled wrapper is rebound if the pool has one, otherwise a new one is built.
            ListObjects wrapper = WrapperPoolsManager.GetWrapper(typeof(ListObjects)) as ListObjects;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ListObjects(wrappedObject);
            }

            return wrapper;
        }

        private ListObjects(Microsoft.Office.Interop.Excel.ListObjects wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Returns the number of objects in the collection
        /// </summary>
        public int Count
        {
            get { return WrappedObject.Count; }
        }

        /// <summary>
        /// Returns a ListObject by name
        /// </summary>
        /// <param name="name">The Name property of the ListObject to return</param>
        /// <returns>the ListObject that matches the given name</returns>
        public ListObject this[string name]
        {
            get
            {
                try
                {
                    // The lookup is by the table's Name property; the underlying collection throws
                    // rather than returning null when that name is missing.
                    return ListObject.CreateWrapper(WrappedObject[name]);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Only this specific COM error code is translated into an
                    // IndexOutOfRangeException naming the missing table; any other COM failure is
                    // rethrown unchanged.
                    if (e.ErrorCode == -2147352565)
                    {
                        throw new System.IndexOutOfRangeException(name + " is not a ListObject in the collection");
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a ListObject by index 
        /// </summary>
        /// <param name="index">Zero-based index of the ListObject to return</param>
        /// <returns></returns>
        public ListObject this[int index]
        {
            get
            {
                // The index is checked against the live Count before the one-based lookup. With 3
                // tables, valid indexes are 0 to 2, and index 3 throws.
                if (index < 0 || index > Count - 1)
                {
                    throw new System.IndexOutOfRangeException(
                        String.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count,
                                      MITEZA.Localization.ResourceStrings.ListObjects));
                }
                // Zero-based index 0 maps to collection item 1.
                return ListObject.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        /// <summary>
        /// Return an enumerator. It is used when the class is in a foreach loop.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<ListObject> GetEnumerator()
        {
            // This enumerates through the wrapper, so each yielded table is a wrapper as well.
            return new ComWrapperEnumerator<ListObject>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Creates a ListObject using the specified XlListObjectSourceType, XlYesNoGuess, Range objects. (Recorder/C# analogous macro)
        /// </summary>
        /// <param name="range">new range for first usage of auto filtering</param>
        /// <param name="guess">declares whether the table has a header.</param>
        /// <returns>the new list object</returns>
        public ListObject Add(Range range, XlYesNoGuess guess)
        {
            // This overload and the next both fix the source type to a cell range.
            return Add(XlListObjectSourceType.xlSrcRange, range, guess);
        }

        /// <summary>
        /// Creates a ListObject using the specified XlListObjectSourceType, XlYesNoGuess, Range objects. (Recorder/C# analogous macro)
        /// </summary>
        /// <param name="range">new range for first usage of auto filtering</param>
        /// <param name="guess">declares whether the table has a header.</param>
        /// <returns>the new list object</returns>
        public ListObject Add(Range range, OfficeWrapperEnums.ExcelYesNoGuess guess)
        {
            return Add(XlListObjectSourceType.xlSrcRange, range, (XlYesNoGuess)guess);
        }

        /// <summary>
        /// Creates a ListObject using the specified XlListObjectSourceType, XlYesNoGuess and Range objects.
        /// </summary>
        /// <param name="SourceType">Specifies the source type for the list.</param>
        /// <param name="range">Specifies the source data as the address of the cell range. This argument should be specified as a range of cells.</param>
        /// <param name="guess">Specifies whether the data source has headers.</param>
        /// <returns>Returns a ListObject that represents the new list.</returns>
        public ListObject Add(XlListObjectSourceType SourceType, Range range, XlYesNoGuess guess)
        {
            // The source type is compared by its enum name, so only the range source is accepted.
            string declaredType = SourceType.ToString();
            if (declaredType.Equals("xlSrcRange", System.StringComparison.OrdinalIgnoreCase))
            {
                // Link source and table style are left missing, which lets Excel apply its
                // defaults; the raw range is handed over unwrapped.
                Microsoft.Office.Interop.Excel.ListObject temp = WrappedObject.Add(SourceType, range.GetUnsafeRange(), System.Type.Missing, guess, System.Type.Missing);
                if (temp == null)
                {
                    // A null from Add comes back as null rather than an empty wrapper.
                    return null;
                }
                else
                {
                    return ListObject.CreateWrapper(temp);
                }
            }
            else
            {
                //XlListObjectSourceType.xlSrcQuery,XlListObjectSourceType.xlSrcExternal, XlListObjectSourceType.xlSrcXml are not supported
                return null;
            }

        }

    }
}
