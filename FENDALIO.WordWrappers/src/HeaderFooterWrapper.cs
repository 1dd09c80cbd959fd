using System;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Pooled wrapper around one Word header or footer.
    /// </summary>
    public class HeaderFooterWrapper : ComWrappers.ComWrapper<Word.HeaderFooter>
    {
        public static HeaderFooterWrapper CreateWrapper(Word.HeaderFooter wrappedObject)
        {
            var wrapper = ComWrappers.WrapperPoolsManager.GetWrapper(typeof(HeaderFooterWrapper)) as HeaderFooterWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new HeaderFooterWrapper(wrappedObject);
            }

            return wrapper;
        }
        
        private HeaderFooterWrapper(Word.HeaderFooter wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Provides access to header or footer text.
        /// </summary>
        /// <remarks>
        /// Using Range.Text is considered poor practice as it may change or add whitespace to the document,
        /// a default blank line appears when the document contains only an empty header or footer.<br/>
        /// such an action is a documented side effect, but Word gives no savy way of predicting what
        /// will happen when distorting the Range.<br/>
        /// Using Range.Text is considered to be an "all or none" decision; meaning - if you decide
        /// that you need to use it, you need to be aware of how the headers might change once you've
        /// touched them; it will affect all Header Footer collections as everything is interconnected
        /// within this API.
        /// </remarks>
        [Obsolete("This may change the formatting of certain documents. " +
            "See Bug 2067040: Word > MI plugin adds some blank space on top of the page, which leads to data distortion")]
        public RangeWrapper Range { get { return RangeWrapper.CreateWrapper(WrappedObject.Range); } }

        /// <summary>
        /// Gives the floating shapes anchored in this header or footer; each read returns a fresh
        /// wrapper.
        /// </summary>
        public FloatingShapesWrapper Shapes { get { return FloatingShapesWrapper.CreateWrapper(WrappedObject.Shapes); } }

        /// <summary>
        /// Exists can be read and set; the write goes straight to Word.
        /// </summary>
        public bool Exists { get { return WrappedObject.Exists; } set { WrappedObject.Exists = value; } }

        /// <summary>
        /// True if the page header or footer is linked to that of the previous section.
        /// </summary>
        public bool LinkToPrevious { get { return WrappedObject.LinkToPrevious; } set { WrappedObject.LinkToPrevious = value; } }
    }
}
