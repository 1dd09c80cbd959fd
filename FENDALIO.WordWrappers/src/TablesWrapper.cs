/*
 * Wraps Word's Tables collection as a zero-based, enumerable list of TableWrapper objects and lets
 * a new table be added at a range. Enumeration goes through ComWrapperEnumerator, and wrapper
 * instances are reused from WrapperPoolsManager when it returns one.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    public class TablesWrapper : ComWrapper<Word.Tables>, IEnumerable<TableWrapper>, IEnumerableComWrapper<TableWrapper>
    {
        #region Public Methods
        public static TablesWrapper CreateWrapper(Word.Tables wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(TablesWrapper)) as TablesWrapper;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new TablesWrapper(wrappedObject);
            return wrapper;
        }
        #endregion Public Methods

        #region Protected Methods
        private TablesWrapper(Word.Tables wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion Protected Methods
        #region Public Properties
        public TableWrapper this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1. With 3 tables, index 2 maps to Word's
                // Tables[3] and index 3 throws a localized IndexOutOfRangeException; Count is read
                // from Word on each check.
                if (index < 0 || index > this.Count - 1)
                    throw new IndexOutOfRangeException(String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index,
                        this.Count, ResourceStrings.Tables));

                return TableWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public int Count => WrappedObject.Count;

        #endregion
        #region Public Methods
        public TableWrapper Add(RangeWrapper range, int rows, int columns)
        {
            // The raw Word range is passed in, and Type.Missing leaves Word's optional
            // table-behavior and autofit arguments at their defaults.
            return TableWrapper.CreateWrapper(WrappedObject.Add(range.GetUnsafeRange(), rows, columns, Type.Missing, Type.Missing));
        }

        #endregion

        #region IEnumerable<TableWrapper> Members

        public IEnumerator<TableWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<TableWrapper>(this);
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
