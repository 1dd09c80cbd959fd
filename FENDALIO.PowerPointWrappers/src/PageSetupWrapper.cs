/*
 * Wraps a presentation's PageSetup so slide width and height can be read and changed. Both values
 * are floats passed unchanged to and from the COM object. CreateWrapper supplies instances,
 * reusing one when WrapperPoolsManager returns a non-null wrapper.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class PageSetupWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.PageSetup>
    {
        #region Construction and Release
        public static PageSetupWrapper CreateWrapper(PageSetup wrappedObject)
        {
            PageSetupWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PageSetupWrapper)) as PageSetupWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PageSetupWrapper(wrappedObject);
            }

            return wrapper;
        }

        private PageSetupWrapper(PageSetup wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Construction and Release

        #region Public Members
        public float SlideWidth
        {
            get
            {
                // Nothing is cached: each get reads the current value from the COM object, so
                // changes made elsewhere show up on the next read.
                return this.WrappedObject.SlideWidth;
            }
            set
            {
                this.WrappedObject.SlideWidth = value;
            }
        }

        public float SlideHeight
        {
            get
            {
                return this.WrappedObject.SlideHeight;
            }
            set
            {
                this.WrappedObject.SlideHeight = value;
            }
        }
        #endregion Public Members
    }
}
