/*
 * Wraps an Office color format object so callers work with it through one pooled wrapper type.
 * CreateWrapper is the only way to get an instance, because the constructor is private. Every
 * property reads or writes the wrapped object directly, with no caching. SetColorFormat copies one
 * wrapper's color settings onto this one.
 */
using Microsoft.Office.Core;
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region ColorFormat
    public class ColorFormat : ComWrapper<Microsoft.Office.Core.ColorFormat>
    {
        /// <summary>
        /// Asks WrapperPoolsManager for a recycled ColorFormat. If it returns one, Initialize
        /// rebinds that instance to the new COM object; otherwise a new instance is built.
        /// </summary>
        public static ColorFormat CreateWrapper(Microsoft.Office.Core.ColorFormat wrappedObject)
        {
            ColorFormat newInstance = WrapperPoolsManager.GetWrapper(typeof(ColorFormat)) as ColorFormat;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new ColorFormat(wrappedObject);
            }

            return newInstance;
        }

        private ColorFormat(Microsoft.Office.Core.ColorFormat wrappedObject) : base(wrappedObject)
        {
        }

        public int RGB
        {
            get { return this.WrappedObject.RGB; }
            set { this.WrappedObject.RGB = value; }
        }

        public int SchemeColor
        {
            get { return this.WrappedObject.SchemeColor; }
            set { this.WrappedObject.SchemeColor = value; }
        }

        public MsoColorType Type
        {
            get { return this.WrappedObject.Type; }
        }

        public float TintAndShade
        {
            get { return this.WrappedObject.TintAndShade; }
            set { this.WrappedObject.TintAndShade = value; }
        }

        public MsoThemeColorIndex ObjectThemeColor
        {
            get { return this.WrappedObject.ObjectThemeColor; }
            set { this.WrappedObject.ObjectThemeColor = value; }
        }

        public float Brightness
        {
            get { return this.WrappedObject.Brightness; }
            set { this.WrappedObject.Brightness = value; }
        }

        /// <summary>
        /// RGB and TintAndShade are always written, while SchemeColor and Brightness are written
        /// only when they differ. Any exception is swallowed, so a failure partway leaves a partial
        /// copy and the caller gets no signal. For example, if setting SchemeColor throws, RGB and
        /// TintAndShade are already changed and Brightness is not.
        /// </summary>
        public void SetColorFormat(ColorFormat colorFormatWrapper)
        {
            try
            {
                this.RGB = colorFormatWrapper.RGB;

                this.TintAndShade = colorFormatWrapper.TintAndShade;

                if (this.SchemeColor != colorFormatWrapper.SchemeColor)
                {
                    this.SchemeColor = colorFormatWrapper.SchemeColor;
                }

                if (this.Brightness != colorFormatWrapper.Brightness)
                {
                    this.Brightness = colorFormatWrapper.Brightness;
                }
            }
            catch (System.Exception)
            { }
        }
    }
    #endregion
}
