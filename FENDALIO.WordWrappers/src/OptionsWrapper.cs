/*
 * Exposes two Word application options, the picture wrap type and the pagination flag, through a
 * pooled wrapper. Callers must obtain instances through CreateWrapper because the constructor is
 * private.
 */
namespace FENDALIO.WordWrappers
{
    public class OptionsWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Options>
    {
        #region Methods
        /// <summary>
        /// Takes a pooled OptionsWrapper and re-initializes it when one is available, and builds a
        /// new one otherwise.
        /// </summary>
        public static OptionsWrapper CreateWrapper(Microsoft.Office.Interop.Word.Options wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(OptionsWrapper)) as OptionsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new OptionsWrapper(wrappedObject);
            }
            return wrapper;
        }

        private OptionsWrapper(Microsoft.Office.Interop.Word.Options obj)
            : base(obj)
        {
        }
        #endregion

        #region Properties
        public WordEnums.WordWrapTypeMerged PictureWrapType
        {
            // Casts between the wrapper enum and WdWrapTypeMerged by numeric value, so both enums
            // must keep matching underlying values.
            get { return (WordEnums.WordWrapTypeMerged)WrappedObject.PictureWrapType; }
            set { WrappedObject.PictureWrapType = (Microsoft.Office.Interop.Word.WdWrapTypeMerged)value; }
        }

        public bool Pagination
        {
            get { return WrappedObject.Pagination; }
            set { WrappedObject.Pagination = value; }
        }
        #endregion
    }
}
