/*
 * Wraps a Word ShadowFormat that is created through the pooled CreateWrapper pattern. Its numeric
 * settings are passed straight through to Word, while visibility and shadow type are cast between
 * the library's enums and Office's Mso enums, whose numeric values must match. ForeColor is the
 * one property that needs a helper: it wraps Word's colour object in a ColorFormatWrapper for each
 * access and disposes it right after.
 */
using System;
using FENDALIOEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIOWrapperPoolsManager = FENDALIO.ComWrappers.WrapperPoolsManager;
using System.Runtime.InteropServices;


namespace FENDALIO.WordWrappers
{
    public class ShadowWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.ShadowFormat>
    {
        #region Constructor/Destructors
        /// <summary>
        /// Protected rather than private, so subclasses can call it as well as CreateWrapper.
        /// </summary>
        protected ShadowWrapper(Microsoft.Office.Interop.Word.ShadowFormat wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion
        /// <summary>
        /// The pool is asked for an instance of exactly typeof(ShadowWrapper), and the as cast
        /// yields null for anything else, in which case a new wrapper is built.
        /// </summary>
        public static ShadowWrapper CreateWrapper(Microsoft.Office.Interop.Word.ShadowFormat wrappedObject)
        {
            ShadowWrapper wrap = FENDALIOWrapperPoolsManager.GetWrapper(typeof(ShadowWrapper)) as ShadowWrapper;

            if (wrap != null)
                wrap.Initialize(wrappedObject);
            else
                wrap = new ShadowWrapper(wrappedObject);

            return wrap;
        }

        #region Properties


        public float Transparency
        {
            get
            {
                return this.WrappedObject.Transparency;
            }
            set
            {
                this.WrappedObject.Transparency = value;
            }
        }

        public float Blur
        {
            get
            {
                return this.WrappedObject.Blur;
            }
            set
            {
                this.WrappedObject.Blur = value;
            }
        }

        public float Size
        {
            get
            {
                return this.WrappedObject.Size;
            }
            set
            {
                this.WrappedObject.Size = value;
            }
        }

        public float OffsetX
        {
            get
            {
                return this.WrappedObject.OffsetX;
            }
            set
            {
                this.WrappedObject.OffsetX = value;
            }
        }

        public float OffsetY
        {
            get
            {
                return this.WrappedObject.OffsetY;
            }
            set
            {
                this.WrappedObject.OffsetY = value;
            }
        }

        /// <summary>
        /// Casts between the library's TriState and Office's MsoTriState, so both must use the same
        /// numbers.
        /// </summary>
        public FENDALIOEnums.TriState Visible
        {
            get
            {
                return (FENDALIOEnums.TriState)this.WrappedObject.Visible;
            }
            set
            {
                this.WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value;
            }
        }
        /// <summary>
        /// Casts the library's PPTShadowType to and from Office's MsoShadowType by numeric value.
        /// </summary>
        public FENDALIOEnums.PPTShadowType Type
        {
            get
            {
                return (FENDALIOEnums.PPTShadowType)this.WrappedObject.Type;
            }
            set
            {
                this.WrappedObject.Type = (Microsoft.Office.Core.MsoShadowType)value;
            }
        }

        /// <summary>
        /// A new ColorFormatWrapper around Word's ForeColor is created and disposed on every get
        /// and set, so reading and then writing makes two wrappers.
        /// </summary>
        public int ForeColor
        {
            get
            {
                using (ColorFormatWrapper clr = ColorFormatWrapper.CreateWrapper(this.WrappedObject.ForeColor))
                {
                    return clr.RGB;
                }
            }
            set
            {
                using (ColorFormatWrapper clr = ColorFormatWrapper.CreateWrapper(this.WrappedObject.ForeColor))
                {
                    clr.RGB = value;
                }
            }
        }

        #endregion
    }
}
