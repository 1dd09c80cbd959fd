/*
 * Wraps the PowerPoint View COM object, reusing a pooled wrapper when one is available, and
 * exposes the view's slide as a SlideWrapper, a probe for whether that slide can be read, and
 * navigation by slide index.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class ViewWrapper : ComWrapper<View>
    {
         public static ViewWrapper CreateWrapper(View wrappedObject)
        {
            ViewWrapper viewWrapper = WrapperPoolsManager.GetWrapper(typeof(ViewWrapper)) as ViewWrapper;

            if (viewWrapper != null)
            {
                viewWrapper.Initialize(wrappedObject);
            }
            else
            {
                viewWrapper = new ViewWrapper(wrappedObject);
            }

            return viewWrapper;
        }

        private ViewWrapper(View wrappedObject) : base(wrappedObject)
        {
        }

        public SlideWrapper Slide
        {
            get
            {
                // The late-bound Slide value is cast to the interop Slide type; a failed read or
                // cast surfaces as an exception, which HasSlide catches.
                return SlideWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.Slide)WrappedObject.Slide);
            }
        }
        public bool HasSlide()
        {
            bool hasSlideAttribute = false;
            // Reads Slide and disposes the wrapper at once; any exception, of any kind, is
            // reported as false instead of being rethrown.
            try
            {
                using (var s = Slide)
                {
                    hasSlideAttribute = true;
                }

            }
            catch (System.Exception)
            {
                hasSlideAttribute = false;
            }

            return hasSlideAttribute;
        }

        public void GotoSlide(int index)
        {
            // The index is passed straight to the COM method; no range check is made here.
            WrappedObject.GotoSlide(index);
        }
    }
}
