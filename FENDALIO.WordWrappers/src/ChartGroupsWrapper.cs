using FENDALIO.ComWrappers;
using System;
using System.Linq;
using MITEZA.Localization;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class wrapping Word.ChartGroups interop class
    /// </summary>
    public class ChartGroupsWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartGroups>
    {
        /// <summary>
        /// Create <see cref="ChartGroupsWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartGroupsWrapper"/> wrapper</returns>
        public static ChartGroupsWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartGroups wrappedObject)
        {
            // The pool may supply a recycled wrapper.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartGroupsWrapper)) as ChartGroupsWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartGroupsWrapper(wrappedObject);
            }

            return wrapper;
        }



        private ChartGroupsWrapper(Microsoft.Office.Interop.Word.ChartGroups wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Gets number of groups
        /// </summary>
        public int Count
        {
            get
            {
                return WrappedObject.Count;
            }
        }

        /// <summary>
        /// Gets specified group
        /// </summary>
        /// <param name="index">Index of the item in model.</param>
        /// <returns><see cref="ChartGroupWrapper"/> object by index.</returns>
        /// <exception cref="IndexOutOfRangeException">
        /// Throws when index fails outside the index range this collection
        /// </exception>
        public ChartGroupWrapper this[int index]
        {
            get
            {
                // The valid range is 0 to Count-1; Count is read from Word on each call, and an
                // empty collection rejects every index.
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(
                        string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count,
                                      ResourceStrings.Groups));
                }

                // Word's collection counts from 1, so zero-based index 0 reads item 1.
                return ChartGroupWrapper.CreateWrapper(this.WrappedObject[index + 1]);
            }
        }
    }
}
