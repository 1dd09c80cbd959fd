/*
 * Wraps Word's Fields collection with zero-based indexing and enumeration. The indexer checks the
 * index against Count and then adds one, because Word's collection is one-based; it wraps the
 * field it finds in a new FieldWrapper. GetEnumerator builds a ComWrapperEnumerator over this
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
    public class FieldsWrapper : ComWrapper<Fields>, IEnumerable<FieldWrapper>, IEnumerableComWrapper<FieldWrapper>
    {
        #region Static members

        /// <summary>
        /// Gets the new FieldsWrapper instance.
        /// </summary>
        /// <param name="wrappedObject">Wrapped Object.</param>
        /// <returns>New FieldsWrapper instance.</returns>
        public static FieldsWrapper CreateWrapper(Fields wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(FieldsWrapper)) is FieldsWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new FieldsWrapper(wrappedObject);
            }

            return wrapper;
        }

        #endregion

        #region Constructors

        private FieldsWrapper(Fields wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        #region Public instance members

        /// <summary>
        /// Gets the field at the specified index.
        /// </summary>
        /// <param name="index">Zero-based index of the field.</param>
        /// <returns>The wrapper of the field at the given index.</returns>
        public FieldWrapper this[int index]
        {
            get
            {
                // The valid range is 0 to Count - 1. With Count 5, index 0 maps to
                // WrappedObject[1] and index 5 throws. An empty collection rejects every index.
                if (index < 0 || index > Count - 1)
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Names));
                return FieldWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public int Count => WrappedObject.Count;

        #endregion

        #region IEnumerable<FieldWrapper> Members

        public IEnumerator<FieldWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<FieldWrapper>(this);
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
