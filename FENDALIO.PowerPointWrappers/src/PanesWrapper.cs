/*
 * Wraps a PowerPoint pane collection and the single panes in it, turning the one-based COM
 * collection into a zero-based, enumerable one. PanesWrapper checks each index against Count
 * before converting it. Its enumerator is a ComWrapperEnumerator built over the collection wrapper
 * itself. Each pane comes back as a PaneWrapper, which reports its view type and can activate that
 * pane.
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
    public class PanesWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Panes>, IEnumerable<PaneWrapper>, IEnumerableComWrapper<PaneWrapper>
    {
        #region Construction and Release
        public static PanesWrapper CreateWrapper(Panes wrappedObject)
        {
            PanesWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PanesWrapper)) as PanesWrapper;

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

        private PanesWrapper(Panes wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Construction and Release

        #region Public Members
        /// <summary>
        /// Zero-based: index i maps to COM item i + 1. With Count 3, index 2 returns the third
        /// pane, while index 3 fails the check because 3 &gt; 2. On an empty collection every index
        /// throws.
        /// </summary>
        public PaneWrapper this[int index]
        {
            get
            {
                if (index < 0 || index > this.Count - 1)
                {
                    // The message is built from a localised format string filled with the bad
                    // index, the count and a localised collection name.
                    throw new IndexOutOfRangeException(String.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, MITEZA.Localization.ResourceStrings.Panes));
                }
                return PaneWrapper.CreateWrapper(this.WrappedObject[(index + 1)]);
            }
        }

        public int Count
        {
            get
            {
                return this.WrappedObject.Count;
            }
        }

        public IEnumerator<PaneWrapper> GetEnumerator()
        {
            // Enumeration is handed to ComWrapperEnumerator, with this collection wrapper as its
            // source.
            return new ComWrapperEnumerator<PaneWrapper>(this);
        }

        /// <summary>
        /// This is the non-generic IEnumerable path. It reuses the generic enumerator, so both
        /// kinds of iteration behave the same.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion Public Members
    }

    public class PaneWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Pane>
    {
        public static PaneWrapper CreateWrapper(Pane wrappedObject)
        {
            PaneWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PaneWrapper)) as PaneWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PaneWrapper(wrappedObject);
            }

            return wrapper;
        }

        private PaneWrapper(Pane wrappedObject) : base(wrappedObject)
        {
        }

        public EnumsWrapper.PPTViewType ViewType
        {
            get
            {
                // Numeric cast from the interop view type into PPTViewType.
                return (EnumsWrapper.PPTViewType)this.WrappedObject.ViewType;
            }
        }

        public void Activate()
        {
            this.WrappedObject.Activate();
        }
    }
}
