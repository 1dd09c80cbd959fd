/*
 * Wraps Excel's Windows collection, offering lookup by name and by zero-based index, window
 * arrangement, and enumeration of Window wrappers. Both indexers turn a missing entry into
 * IndexOutOfRangeException. The name indexer does this by translating one COM error code. The
 * integer indexer checks against Count before the one-based get_Item call.
 */
using FENDALIO.ComWrappers;
using System;
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    public class Windows : ComWrapper<Microsoft.Office.Interop.Excel.Windows>, IEnumerable<Window>, IEnumerableComWrapper<Window>
    {
        /// <summary>
        /// Nested exception type with default and message constructors.
        /// </summary>
        public class NoActiveWindowsException : Exception
        {
            public NoActiveWindowsException()
            {
            }

            public NoActiveWindowsException(string message) : base(message)
            {
            }
        }

        public static Windows CreateWrapper(Microsoft.Office.Interop.Excel.Windows wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(Windows)) as Windows;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new Windows(wrappedObject);
            }
            return entry;
        }

        private Windows(Microsoft.Office.Interop.Excel.Windows wrappedObject) : base(wrappedObject)
        { }


        public Window this[string name]
        {
            get
            {
                try
                {
                    return Window.CreateWrapper(this.WrappedObject[name]);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // Only this COM error code becomes IndexOutOfRangeException, with a localized
                    // message naming the window. Every other COM error propagates unchanged.
                    if (ex.ErrorCode == -2147352565)
                    {
                        throw new IndexOutOfRangeException(string.Format(ResourceStrings.NotWindowInCollection, name));
                    }
                    throw;
                }
            }

        }
        public int Count
        {
            get { return this.WrappedObject.Count; }
        }

        public Window this[int index]
        {
            get
            {
                // With Count 4, indices 0 to 3 are accepted, and index 2 reads get_Item(3).
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Windows));
                }
                return Window.CreateWrapper(this.WrappedObject.get_Item(index + 1));
            }
        }

        /// <summary>
        /// By default, the windows are tiled without synced scrolling. The value returned by the
        /// interop Arrange is passed back unchanged.
        /// </summary>
        public object Arrange(Microsoft.Office.Interop.Excel.XlArrangeStyle ArrangeStyle = Microsoft.Office.Interop.Excel.XlArrangeStyle.xlArrangeStyleTiled, bool ActiveWorkbook = false, bool SyncHorizontal = false, bool SyncVertical = false
            )
        {
            return WrappedObject.Arrange(ArrangeStyle, ActiveWorkbook, SyncHorizontal, SyncVertical);
        }

        /// <summary>
        /// ComWrapperEnumerator receives this collection through
        /// IEnumerableComWrapper&lt;Window&gt;. The explicit non-generic method below returns the
        /// same enumerator.
        /// </summary>
        public new IEnumerator<Window> GetEnumerator()
        {
            return new ComWrapperEnumerator<Window>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
