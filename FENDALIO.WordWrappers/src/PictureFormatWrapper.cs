/*
 * Exposes the brightness and contrast of a Word picture as read/write floats. Values are passed
 * directly to Word without any range checks. Instances come from the pool through CreateWrapper,
 * because the constructor is private.
 */
namespace FENDALIO.WordWrappers
{
    public class PictureFormatWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.PictureFormat>
    {
        #region Methods
        /// <summary>
        /// Takes a PictureFormatWrapper from the pool and re-initializes it with the new COM
        /// object, or constructs one when the pool returns nothing.
        /// </summary>
        public static PictureFormatWrapper CreateWrapper(Microsoft.Office.Interop.Word.PictureFormat wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(PictureFormatWrapper)) as PictureFormatWrapper;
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

        private PictureFormatWrapper(Microsoft.Office.Interop.Word.PictureFormat wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region Properties
        public float Brightness
        {
            get { return WrappedObject.Brightness; }
            set { WrappedObject.Brightness = value; }
        }

        public float Contrast
        {
            get { return WrappedObject.Contrast; }
            set { WrappedObject.Contrast = value; }
        }
        #endregion
    }
}
