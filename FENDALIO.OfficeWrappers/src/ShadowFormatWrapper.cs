/*
 * Wraps an Office ShadowFormat COM object. Offsets, blur, size, transparency, style and type are
 * forwarded, while the three tri-state flags are translated to OfficeWrapperEnums.TriState.
 * Offsets can be set absolutely through OffsetX and OffsetY or shifted relatively through the
 * Increment methods, both acting on the same COM object. Creation goes through CreateWrapper's
 * pool-or-construct path.
 */
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Core;
using System;

namespace FENDALIO.OfficeWrappers
{
    public class ShadowFormatWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.ShadowFormat>
    {
        public new static ShadowFormatWrapper CreateWrapper(Microsoft.Office.Core.ShadowFormat wrappedObject)
        {
            var formatWrapper = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(ShadowFormatWrapper)) as ShadowFormatWrapper;
            if (formatWrapper != null)
                formatWrapper.Initialize(wrappedObject);
            else
                formatWrapper = new ShadowFormatWrapper(wrappedObject);

            return formatWrapper;
        }

        private ShadowFormatWrapper(Microsoft.Office.Core.ShadowFormat wrappedObject) :
        base(wrappedObject) { }


        /// <summary>
        /// Passes a relative shift to the COM object. Calling this twice with 2 moves the shadow by
        /// 4 in total, whereas assigning OffsetX = 2 twice leaves the offset at 2.
        /// </summary>
        public void IncrementOffsetX(float Increment)
        {
            WrappedObject.IncrementOffsetX(Increment);
        }

        public void IncrementOffsetY(float Increment)
        {
            WrappedObject.IncrementOffsetY(Increment);
        }

        public ColorFormat ForeColor
        {
            get { return ColorFormat.CreateWrapper(WrappedObject.ForeColor); }
        }

        /// <summary>
        /// The casts convert by numeric value in both directions; Visible and RotateWithShape below
        /// use the same mapping.
        /// </summary>
        public OfficeWrapperEnums.TriState Obscured
        {
            get { return (OfficeWrapperEnums.TriState)WrappedObject.Obscured; }
            set { WrappedObject.Obscured = (MsoTriState)value; }
        }

        public float OffsetX
        {
            get { return (float)WrappedObject.OffsetX; }
            set { WrappedObject.OffsetX = value; }
        }

        public float OffsetY
        {
            get { return  (float)WrappedObject.OffsetY; }
            set { WrappedObject.OffsetY = value; }
        }

        public float Transparency
        {
            get { return (float)WrappedObject.Transparency; }
            set { WrappedObject.Transparency = value; }
        }


        public MsoShadowType Type
        {
            get { return WrappedObject.Type; }
            set { WrappedObject.Type = value; }
        }

        public OfficeWrapperEnums.TriState Visible
        {
            get { return (OfficeWrapperEnums.TriState)WrappedObject.Visible; }
            set { WrappedObject.Visible = (MsoTriState)value; }
        }


        /// <summary>
        /// Named ShadowStyle here, but it reads and writes the COM Style member, passed as
        /// MsoShadowStyle without translation.
        /// </summary>
        public MsoShadowStyle ShadowStyle
        {
            get { return WrappedObject.Style; }
            set { WrappedObject.Style = value; }
        }


        public float Blur
        {
            get { return WrappedObject.Blur; }
            set { WrappedObject.Blur = value; }
        }

        public float Size
        {
            get { return WrappedObject.Size; }
            set { WrappedObject.Size = value; }
        }


        public OfficeWrapperEnums.TriState RotateWithShape
        {
            get { return (OfficeWrapperEnums.TriState)WrappedObject.RotateWithShape; }
            set { WrappedObject.RotateWithShape = (MsoTriState)value; }
        }



    }
}
