/*
 * Wraps PowerPoint's SlideShowWindows collection with a bounds-checked 0-based indexer, a Count
 * and enumeration over SlideShowWindowWrapper items. CreateWrapper reuses a pooled instance from
 * WrapperPoolsManager when one is free, and each indexer read creates a new window wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using rs = MITEZA.Localization.ResourceStrings;

namespace FENDALIO.PowerPointWrappers
{
    public class SlideShowWindowsWrapper : ComWrapper<SlideShowWindows>, IEnumerable<SlideShowWindowWrapper>, IEnumerableComWrapper<SlideShowWindowWrapper>
    {
        public static SlideShowWindowsWrapper CreateWrapper(SlideShowWindows wrappedObject)
        {
            SlideShowWindowsWrapper slideShowWindowsWrapper = WrapperPoolsManager.GetWrapper(typeof(SlideShowWindowsWrapper)) as SlideShowWindowsWrapper;

            if (slideShowWindowsWrapper != null)
            {
                slideShowWindowsWrapper.Initialize(wrappedObject);
            }
            else
            {
                slideShowWindowsWrapper = new SlideShowWindowsWrapper(wrappedObject);
            }

            return slideShowWindowsWrapper;
        }

        private SlideShowWindowsWrapper(SlideShowWindows wrappedObject) : base(wrappedObject)
        {
        }

        public int Count { get { return WrappedObject.Count; } }


        public SlideShowWindowWrapper this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; with two windows, index 2 or -1 throws.
                // Count is read from COM again for the message.
                if (index < 0 || index > this.Count - 1)
                {
                    // The message is formatted from a localized resource with the bad index, the
                    // count and the rs.Slides label as its three arguments.
                    throw new IndexOutOfRangeException(string.Format(rs.IndexOutOfRangeExceptionMessage, index, this.Count, rs.Slides));
                }
                // Adds one to reach PowerPoint's 1-based collection: index 1 reads window 2.
                return SlideShowWindowWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public IEnumerator<SlideShowWindowWrapper> GetEnumerator()
        {
            // Enumeration goes through ComWrapperEnumerator over this collection, via the
            // IEnumerableComWrapper interface.
            return new ComWrapperEnumerator<SlideShowWindowWrapper>(this);
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
