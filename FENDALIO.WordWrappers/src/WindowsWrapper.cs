using System.Collections.Generic;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Wraps the Word.Windows class
    /// </summary>
    public class WindowsWrapper : ComWrapper<Microsoft.Office.Interop.Word.Windows>, IEnumerable<WindowWrapper>, IEnumerableComWrapper<WindowWrapper>
    {
        /// <summary>
        /// Create or reuse a wrapper for Microsoft.Office.Interop.Word.Windows
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Word.Windows to initialize the wrapper with</param>
        /// <returns>Instance of a WindowsWrapper object</returns>
        public static WindowsWrapper CreateWrapper(Microsoft.Office.Interop.Word.Windows wrappedObject)
        {
            // Reuses a pooled wrapper, re-initialized with the new collection, or builds one when
            // the pool is empty.
            WindowsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(WindowsWrapper)) as WindowsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new WindowsWrapper(wrappedObject);
            }

            return wrapper;
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private WindowsWrapper(Microsoft.Office.Interop.Word.Windows wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Returns the number of Window objects in the collection;
        /// Read-only Integer
        /// </summary>
        public int Count
        {
            // Read from COM on every call, so it reflects windows opened or closed since the
            // wrapper was created.
            get { return WrappedObject.Count; }
        }

        public WindowWrapper this[int index]
        {
            get { return WindowWrapper.CreateWrapper(WrappedObject[index + 1]); }
        }

        public IEnumerator<WindowWrapper> GetEnumerator()
        {
            // ComWrapperEnumerator walks this collection and produces a WindowWrapper for each
            // item.
            return new ComWrapperEnumerator<WindowWrapper>(this);
        }

        /// <summary>
        /// The non-generic path delegates to the generic enumerator, so both yield the same items.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
