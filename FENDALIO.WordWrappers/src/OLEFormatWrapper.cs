/*
 * Wraps a Word OLEFormat object so callers can read the ProgID of an embedded or linked object.
 * Instances come only from the pooling factory, because the constructor is private.
 */
namespace FENDALIO.WordWrappers
{
    public class OLEFormatWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.OLEFormat>
    {
        #region Methods
        /// <summary>
        /// Reuses an OLEFormatWrapper from WrapperPoolsManager when it returns one and
        /// re-initializes it with the new COM object. Otherwise it constructs a fresh wrapper.
        /// </summary>
        public static OLEFormatWrapper CreateWrapper(Microsoft.Office.Interop.Word.OLEFormat wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(OLEFormatWrapper)) as OLEFormatWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new OLEFormatWrapper(wrappedObject);
            }
            return wrapper;
        }

        private OLEFormatWrapper(Microsoft.Office.Interop.Word.OLEFormat wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region Properties
        public string ProgID
        {
            get { return WrappedObject.ProgID; }
        }
        #endregion
    }
}
