using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class which wrap Word.ColorFormat interop class
    /// </summary>
    public class ColorFormatWrapper : ComWrapper<Microsoft.Office.Interop.Word.ColorFormat>
    {
        /// <summary>
        /// Create <see cref="ColorFormatWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ColorFormatWrapper"/> wrapper</returns>
        public static ColorFormatWrapper CreateWrapper(Microsoft.Office.Interop.Word.ColorFormat wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ColorFormatWrapper)) as ColorFormatWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ColorFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ColorFormatWrapper(Microsoft.Office.Interop.Word.ColorFormat wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Gets or sets the RGB value for the specified color
        /// </summary>
        public int RGB
        {
            // The value is passed to and from Word as a raw integer, not converted.
            get
            {
                return this.WrappedObject.RGB;
            }
            set
            {
                this.WrappedObject.RGB = value;
            }
        }
    }
}
