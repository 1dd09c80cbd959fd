/*
 * Wraps one Word document section and hands out wrappers for its headers, its footers and its page
 * setup. Each property read creates a new pooled wrapper that the caller disposes.
 */
namespace FENDALIO.WordWrappers
{
    public class SectionWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Section>
    {
        #region Methods
        /// <summary>
        /// Re-initializes a pooled SectionWrapper with the section when available, or creates a new
        /// one.
        /// </summary>
        public static SectionWrapper CreateWrapper(Microsoft.Office.Interop.Word.Section wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(SectionWrapper)) as SectionWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new SectionWrapper(wrappedObject);
            }
            return wrapper;
        }

        private SectionWrapper(Microsoft.Office.Interop.Word.Section wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Headers and Footers both use HeadersFootersWrapper and differ only in the Word
        /// collection passed in.
        /// </summary>
        public HeadersFootersWrapper Headers
        {
            get { return HeadersFootersWrapper.CreateWrapper(WrappedObject.Headers); }
        }

        public HeadersFootersWrapper Footers
        {
            get { return HeadersFootersWrapper.CreateWrapper(WrappedObject.Footers); }
        }

        public PageSetupWrapper PageSetup
        {
            get { return PageSetupWrapper.CreateWrapper(WrappedObject.PageSetup); }
        }
        #endregion
    }
}
