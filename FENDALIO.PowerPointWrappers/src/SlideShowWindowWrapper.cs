/*
 * Wraps one PowerPoint SlideShowWindow and exposes its view as a SlideShowViewWrapper.
 * CreateWrapper reuses a pooled instance from WrapperPoolsManager when one is available, otherwise
 * it constructs a new one.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class SlideShowWindowWrapper : ComWrapper<SlideShowWindow>
    {
        public static SlideShowWindowWrapper CreateWrapper(SlideShowWindow wrappedObject)
        {
            SlideShowWindowWrapper slideShowWindowWrapper = WrapperPoolsManager.GetWrapper(typeof(SlideShowWindowWrapper)) as SlideShowWindowWrapper;

            if (slideShowWindowWrapper != null)
            {
                slideShowWindowWrapper.Initialize(wrappedObject);
            }
            else
            {
                slideShowWindowWrapper = new SlideShowWindowWrapper(wrappedObject);
            }

            return slideShowWindowWrapper;
        }

        private SlideShowWindowWrapper(SlideShowWindow wrappedObject) : base(wrappedObject)
        {
        }

        public SlideShowViewWrapper View
        {
            // Every read creates a new SlideShowViewWrapper, which the caller is responsible for
            // disposing.
            get { return SlideShowViewWrapper.CreateWrapper(WrappedObject.View); }
        }
    }
}
