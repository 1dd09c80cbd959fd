/*
 * Wraps a PowerPoint slide master, exposing its dimensions as read-only values and handing out
 * wrappers for its custom layouts and text styles. Every accessor queries the COM Master at call
 * time. The child accessors create a new wrapper on each read through CreateWrapper, which takes a
 * pooled instance when WrapperPoolsManager returns one.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class MasterWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Master>
    {
        #region Construction and Release
        public static MasterWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.Master wrappedObject)
        {
            MasterWrapper wrapper = (WrapperPoolsManager.GetWrapper(typeof(MasterWrapper))) as MasterWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new MasterWrapper(wrappedObject);
            }

            return wrapper;
        }

        private MasterWrapper(Microsoft.Office.Interop.PowerPoint.Master wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Construction and Release

        #region Public Accessors
        /// <summary>
        /// There is no setter, so the master's size can only be read through this wrapper.
        /// </summary>
        public float Width
        {
            get
            {
                return this.WrappedObject.Width;
            }
        }

        public float Height
        {
            get
            {
                return this.WrappedObject.Height;
            }
        }

        public CustomLayoutsWrapper CustomLayouts
        {
            get
            {
                // A new CustomLayoutsWrapper is built on every access, so repeated reads each go
                // through the pool and the COM property again.
                return CustomLayoutsWrapper.CreateWrapper(this.WrappedObject.CustomLayouts);
            }
        }

        public FENDALIO.PowerPointWrappers.TextStylesWrapper TextStyles
        {
            get
            {
                return FENDALIO.PowerPointWrappers.TextStylesWrapper.CreateWrapper(this.WrappedObject.TextStyles);
            }
        }

        #endregion Public Accessors
    }
}
