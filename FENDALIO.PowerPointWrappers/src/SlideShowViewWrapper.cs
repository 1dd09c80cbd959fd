/*
 * Wraps a PowerPoint SlideShowView and exposes only slide navigation. CreateWrapper reuses a
 * pooled instance from WrapperPoolsManager when one is free, otherwise it builds a new one.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class SlideShowViewWrapper : ComWrapper<SlideShowView>
    {
        public static SlideShowViewWrapper CreateWrapper(SlideShowView wrappedObject)
        {
            SlideShowViewWrapper slideShowViewWrapper = WrapperPoolsManager.GetWrapper(typeof(SlideShowViewWrapper)) as SlideShowViewWrapper;

            if (slideShowViewWrapper != null)
            {
                slideShowViewWrapper.Initialize(wrappedObject);
            }
            else
            {
                slideShowViewWrapper = new SlideShowViewWrapper(wrappedObject);
            }

            return slideShowViewWrapper;
        }

        private SlideShowViewWrapper(SlideShowView wrappedObject) : base(wrappedObject)
        {
        }

        public void GotoSlide(int index)
        {
            // The index goes to PowerPoint unchanged, with no 0-to-1 shift as the collection
            // indexers do, and msoTrue is passed as the second (ResetSlide) argument.
            WrappedObject.GotoSlide(index, MsoTriState.msoTrue);
        }
    }
}
