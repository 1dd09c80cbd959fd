/*
 * Wraps a Word ProtectedViewWindow, adding no members beyond the ComWrapper base. Its only role is
 * to hold that COM object in a pooled wrapper.
 */
namespace FENDALIO.WordWrappers
{
    public class ProtectedViewWindowWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.ProtectedViewWindow>
    {
        #region Methods
        /// <summary>
        /// Returns a pooled instance re-initialized with the window when one is available, and a
        /// new instance otherwise.
        /// </summary>
        public static ProtectedViewWindowWrapper CreateWrapper(Microsoft.Office.Interop.Word.ProtectedViewWindow wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(ProtectedViewWindowWrapper)) as ProtectedViewWindowWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ProtectedViewWindowWrapper(wrappedObject);
            }
            return wrapper;
        }

        private ProtectedViewWindowWrapper(Microsoft.Office.Interop.Word.ProtectedViewWindow wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion
    }
}
