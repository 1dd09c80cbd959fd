/*
 * Wraps Word's Endnotes collection with zero-based indexing and enumeration. The indexer checks
 * the index against Count and then adds one, because Word's collection is one-based; it wraps the
 * endnote it finds in a new EndnoteWrapper. GetEnumerator builds a ComWrapperEnumerator over this
 * wrapper, and the non-generic form delegates to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;
using MITEZA.Localization;


namespace FENDALIO.WordWrappers
{
    public class EndnotesWrapper : ComWrapper<Endnotes>, IEnumerable<EndnoteWrapper>, IEnumerableComWrapper<EndnoteWrapper>
    {
        #region Static members

        /// <summary>
        /// Gets the new EndnotesWrapper instance.
        /// </summary>
        /// <param name="wrappedObject">Wrapped Object.</param>
        /// <returns>New EndnotesWrapper instance.</returns>
        public static EndnotesWrapper CreateWrapper(Endnotes wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(EndnotesWrapper)) is EndnotesWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new EndnotesWrapper(wrappedObject);
            }

            return wrapper;
        }

        #endregion

        #region Constructors

        private EndnotesWrapper(Endnotes wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        #region Public instance members

        /// <summary>
        /// Gets the endnote at the specified index.
        /// </summary>
        /// <param name="index">Zero-based index of the endnote.</param>
        /// <returns>The wrapper of the endnote at the given index.</returns>
        public EndnoteWrapper this[int index]
        {
            get
            {
                // The valid range is 0 to Count - 1. With Count 3, index 2 maps to
                // WrappedObject[3] and index 3 throws. With Count 0, every index throws. Count is
                // read from Word on each check.
                if (index < 0 || index > Count - 1)
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Names));
                return EndnoteWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public int Count => WrappedObject.Count;

        #endregion

        #region IEnumerable<EndnoteWrapper> Members

        public IEnumerator<EndnoteWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<EndnoteWrapper>(this);
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Delegates to the generic GetEnumerator so both enumeration paths behave the same.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
