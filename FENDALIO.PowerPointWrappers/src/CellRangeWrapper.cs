/*
 * Exposes a PowerPoint CellRange as a zero-based, bounds-checked list of CellWrapper objects that
 * can also be walked with foreach. The factory reuses an instance handed back by
 * WrapperPoolsManager when one is available. Both the indexer and the enumerator produce a new
 * CellWrapper for each cell read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using MITEZA.Localization;

namespace FENDALIO.PowerPointWrappers
{
    public class CellRangeWrapper : ComWrapper<CellRange>, IEnumerable<CellWrapper>, IEnumerableComWrapper<CellWrapper>
    {
        #region IEnumerable

        /// <summary>
        /// Reinitializes a wrapper of this type taken from WrapperPoolsManager when one is
        /// returned; otherwise it falls back to the private constructor.
        /// </summary>
        public static CellRangeWrapper CreateWrapper(CellRange wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(CellRangeWrapper)) is CellRangeWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new CellRangeWrapper(wrappedObject);
            }
            return wrapper;
        }

        private CellRangeWrapper(CellRange wrappedObject)
            : base(wrappedObject)
        {
        }

        public int Count => WrappedObject.Count;
        public CellWrapper this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1, so an empty range rejects every index.
                if (index < 0 || index > Count - 1)
                {
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage,
                                                                     index, Count, ResourceStrings.Rows));
                }
                // The COM collection is one-based: index 0 reads WrappedObject[1], and index 2
                // reads WrappedObject[3].
                return CellWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public IEnumerator<CellWrapper> GetEnumerator()
        {
            // Enumeration goes through ComWrapperEnumerator, which is given this wrapper as its
            // source of Count and indexed items.
            return new ComWrapperEnumerator<CellWrapper>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
