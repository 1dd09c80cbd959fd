/*
 * Presents a Word Panes collection as a zero-based, enumerable list of PaneWrapper objects. The
 * indexer checks bounds against Count and then converts to Word's one-based index. Each access
 * returns a new pooled PaneWrapper for the caller to dispose. Enumeration is delegated to
 * ComWrapperEnumerator.
 */
using System.Collections;
using System.Collections.Generic;

using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    public class PanesWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Panes>, IEnumerable<PaneWrapper>, IEnumerableComWrapper<PaneWrapper>
    {
        #region Methods
        /// <summary>
        /// Reuses a pooled PanesWrapper with the new collection, or creates one if the pool has
        /// none.
        /// </summary>
        public static PanesWrapper CreateWrapper(Microsoft.Office.Interop.Word.Panes wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(PanesWrapper)) as PanesWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PanesWrapper(wrappedObject);
            }
            return wrapper;
        }

        private PanesWrapper(Microsoft.Office.Interop.Word.Panes wrappedObject)
            : base(wrappedObject) { }
        #endregion

        #region Properties
        public PaneWrapper this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1. With no panes Count is 0, so every index
                // throws IndexOutOfRangeException with a localized message.
                if (index < 0 || index > Count - 1)
                {
                    throw new System.IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage,
                                                                            index, Count, ResourceStrings.Names));
                }
                // Word collections are one-based, so index 0 fetches Word's pane 1 and index 1
                // fetches pane 2.
                return PaneWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public int Count { get { return WrappedObject.Count; } }
        #endregion

        #region IEnumerable

        public IEnumerator<PaneWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<PaneWrapper>(this);
        }

        /// <summary>
        /// The non-generic enumerator forwards to the generic one, so both foreach forms walk the
        /// collection the same way.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
