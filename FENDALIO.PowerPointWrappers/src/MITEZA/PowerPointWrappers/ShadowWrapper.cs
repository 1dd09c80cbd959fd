/*
 * Wraps a PowerPoint ShadowFormat COM object and exposes shadow transparency, blur, size, offsets,
 * visibility, type and fore colour as properties. Instances come from the shared wrapper pool
 * through CreateWrapper. The enum-typed properties convert between the wrapper library's enums and
 * the Office Core enums by numeric cast.
 */
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using Microsoft.Office.Interop.PowerPoint;
using System;

namespace MITEZA.PowerPointWrappers
{
    public class ShadowWrapper:FENDALIO.ComWrappers.ComWrapper<ShadowFormat>
    {
        #region Constructor

        public static ShadowWrapper CreateWrapper(ShadowFormat wrappedObject)
        {
            // The pool manager is named in full because this class lives outside the FENDALIO
            // namespaces. A pooled instance is rebound through Initialize; otherwise a new one is
            // built.
            ShadowWrapper wrap = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(ShadowWrapper)) as ShadowWrapper;
            if (null == wrap)
            {
                wrap = new ShadowWrapper(wrappedObject);
            }
            else
            {
                wrap.Initialize(wrappedObject);
            }
            return wrap;
        }
        /// <summary>
        /// The constructor is protected rather than private, so derived wrappers can chain to it.
        /// </summary>
        protected ShadowWrapper(ShadowFormat wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion Constructor
        #region Props

        public float Transparency
        {
            get
            {
                return WrappedObject.Transparency;
            }
            set
            {
                WrappedObject.Transparency = value;
            }
        }

        public float Blur
        {
            get
            {
                return WrappedObject.Blur;
            }
            set
            {
                WrappedObject.Blur = value;
            }
        }
        
        public float Size
        {
            get { return WrappedObject.Size; }
            set { WrappedObject.Size = value; }
        }
        public float OffsetX
        {
            get
            {
                return WrappedObject.OffsetX;
            }
            set
            {
                WrappedObject.OffsetX = value;
            }
        }
        public float OffsetY
        {
            get
            {
                return WrappedObject.OffsetY;
            }
            set
            {
                WrappedObject.OffsetY = value;
            }
        }

        /// <summary>
        /// TriState and MsoTriState convert by casting the underlying integer, so both enums must
        /// keep matching member values. An unmatched value passes through unchecked.
        /// </summary>
        public TriState Visible
        {
            get
            {
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.Visible;
            }
            set
            {
                WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value;
            }
        }
        
        /// <summary>
        /// Converts to and from MsoShadowType by numeric value, in the same way as Visible.
        /// </summary>
        public PPTShadowType Type
        {
            get
            {
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.PPTShadowType)WrappedObject.Type;
            }
            set
            {
                WrappedObject.Type = (Microsoft.Office.Core.MsoShadowType)value;
            }
        }
        
        public ColorFormatWrapper ForeColor
        {
            get
            {
                return ColorFormatWrapper.CreateWrapper(WrappedObject.ForeColor);
            }
            // Passes the raw ColorFormat held by the given wrapper straight to the COM property.
            set
            {
                WrappedObject.ForeColor = value.GetUnsafeColorFormat();
            }
        }
        #endregion Props
    }
}
