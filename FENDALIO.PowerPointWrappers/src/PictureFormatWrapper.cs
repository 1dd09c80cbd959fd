/*
 * Wraps a PowerPoint PictureFormat to read and adjust a picture's colour type, brightness and
 * contrast. Unlike most sibling wrappers, ColorType is exposed as the Office Core
 * MsoPictureColorType enum itself, with no conversion. The two float properties pass their values
 * through unchanged. CreateWrapper provides instances, re-initialising a pooled wrapper when
 * WrapperPoolsManager hands one back.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class PictureFormatWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.PictureFormat>
    {
        public static PictureFormatWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.PictureFormat wrappedObject)
        {
            PictureFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PictureFormatWrapper)) as PictureFormatWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PictureFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Private, leaving CreateWrapper as the only way to get an instance.
        /// </summary>
        private PictureFormatWrapper(Microsoft.Office.Interop.PowerPoint.PictureFormat wrappedObject) : base(wrappedObject)
        {
        }
        #region Public Members
        public MsoPictureColorType ColorType
        {
            get
            {
                return this.WrappedObject.ColorType;
            }
            set
            {
                this.WrappedObject.ColorType = value;
            }
        }

        public float Brightness
        {
            get
            {
                // There is no range check here: any float given goes straight to the COM object,
                // which decides what it accepts.
                return this.WrappedObject.Brightness;
            }
            set
            {
                this.WrappedObject.Brightness = value;
            }
        }

        public float Contrast
        {
            get
            {
                return this.WrappedObject.Contrast;
            }
            set
            {
                this.WrappedObject.Contrast = value;
            }
        }
        #endregion Public Members
    }
}
