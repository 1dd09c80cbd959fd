/*
 * Wraps a PowerPoint SlideRange so its slides can be read by a 0-based index or enumerated as
 * SlideWrapper objects. CreateWrapper reuses a pooled instance from WrapperPoolsManager when one
 * is free, and each indexer read creates a new SlideWrapper.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.PowerPoint;
using ComWrappers = FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class SlideRangeWrapper : ComWrappers::ComWrapper<SlideRange> , IEnumerable<SlideWrapper>, ComWrappers::IEnumerableComWrapper<SlideWrapper>
    {
        public static SlideRangeWrapper CreateWrapper(SlideRange wrappedObject)
        {
            SlideRangeWrapper slideRangeWrapper = ComWrappers::WrapperPoolsManager.GetWrapper(typeof(SlideRangeWrapper)) as SlideRangeWrapper;

            if (slideRangeWrapper != null)
            {
                slideRangeWrapper.Initialize(wrappedObject);
            }
            else
            {
                slideRangeWrapper = new SlideRangeWrapper(wrappedObject);
            }

            return slideRangeWrapper;
        }

        private SlideRangeWrapper(SlideRange wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Shifts the 0-based index to PowerPoint's 1-based one with no bounds check: index 0 reads
        /// item 1, and out-of-range values go straight to the COM call.
        /// </summary>
        public SlideWrapper this[int index]
        {
            get
            {
                index++;// converting to 1 based index
                return SlideWrapper.CreateWrapper(WrappedObject[index]);
            }
        }

        public int Count
        {
            get { return WrappedObject.Count; }
        }

        public IEnumerator<SlideWrapper> GetEnumerator()
        {
            // Enumeration is handled by ComWrapperEnumerator over this range, through the
            // IEnumerableComWrapper interface this class implements.
            return new ComWrappers::ComWrapperEnumerator<SlideWrapper>(this);
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
