/*
 * Wraps Word's HeadersFooters collection for a section, letting callers pick one header or footer
 * by WordHeaderFooterIndex and receive it as a pooled HeaderFooterWrapper.
 */
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class HeadersFootersWrapper : ComWrapper<Word.HeadersFooters>
    {
        public static HeadersFootersWrapper CreateWrapper(Word.HeadersFooters wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(HeadersFootersWrapper)) as HeadersFootersWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new HeadersFootersWrapper(wrappedObject);
            }

            return wrapper;
        }

        private HeadersFootersWrapper(Word.HeadersFooters wrappedObject)
            : base(wrappedObject)
        {
        }

        public HeaderFooterWrapper this[WordEnums.WordHeaderFooterIndex index]
        {
            get
            {
                // The project enum is cast by numeric value to WdHeaderFooterIndex, so its members
                // must keep Word's numbers. No +1 shift or range check is applied here, unlike the
                // zero-based collection wrappers.
                return HeaderFooterWrapper.CreateWrapper(this.WrappedObject[(Microsoft.Office.Interop.Word.WdHeaderFooterIndex)index]);
            }
        }
        public int Count { get { return WrappedObject.Count; } }
    }
}
