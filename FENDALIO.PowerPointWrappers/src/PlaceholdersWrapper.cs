/*
 * Wraps a slide's placeholder collection as a zero-based, enumerable list of ShapeWrapper objects,
 * because each item the COM collection returns is passed to ShapeWrapper.CreateWrapper. The
 * indexer rejects any index outside 0 to Count - 1 before adding one for the COM call. Enumeration
 * is handed to ComWrapperEnumerator. Nothing is cached: each item access asks the COM collection
 * again and builds a new ShapeWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class PlaceholdersWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Placeholders>, IEnumerable<ShapeWrapper>, IEnumerableComWrapper<ShapeWrapper>
    {
        #region Construction and Release
        public static PlaceholdersWrapper CreateWrapper(Placeholders wrappedObject)
        {
            PlaceholdersWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PlaceholdersWrapper)) as PlaceholdersWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PlaceholdersWrapper(wrappedObject);
            }

            return wrapper;
        }

        private PlaceholdersWrapper(Placeholders wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Construction and Release

        #region Public Members
        public int Count
        {
            get
            {
                return WrappedObject.Count;
            }
        }

        /// <summary>
        /// Index 0 becomes COM item 1. With Count 2, index 1 is the last valid index and index 2
        /// throws; the error names the collection using the Shapes resource string.
        /// </summary>
        public ShapeWrapper this[int index]
        {
            get 
            {
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(String.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, MITEZA.Localization.ResourceStrings.Shapes));
                }
                return ShapeWrapper.CreateWrapper(this.WrappedObject[(index + 1)]);
            }
        }

        public IEnumerator<ShapeWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<ShapeWrapper>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion Public Members
    }
}
