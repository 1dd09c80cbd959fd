/*
 * Wraps a Word TextFrame, reusing a pooled wrapper from WrapperPoolsManager when one is available
 * and constructing one otherwise.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;
using static FENDALIO.WordWrappers.WordEnums;

namespace FENDALIO.WordWrappers
{
    public class TextFrameWrapper : ComWrapper<Microsoft.Office.Interop.Word.TextFrame>
    {
        /// <summary>
        /// Create or reuse a wrapper for Microsoft.Office.Interop.Word.TextFrame object
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Word.TextFrame to initialize the wrapper with</param>
        /// <returns>Instance of a TextFrameWrapper object</returns>
        public static TextFrameWrapper CreateWrapper(Microsoft.Office.Interop.Word.TextFrame wrappedObject)
        {
            // The pool result is cast with as, so anything other than a TextFrameWrapper counts as
            // none and a new wrapper is built.
            TextFrameWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextFrameWrapper)) as TextFrameWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextFrameWrapper(wrappedObject);
            }

            return wrapper;
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private TextFrameWrapper(Microsoft.Office.Interop.Word.TextFrame wrappedObject) : base(wrappedObject)
        {
        }

        public RangeWrapper TextRange
        {
            // Each read calls RangeWrapper.CreateWrapper again over the frame's current text
            // range.
            get { return RangeWrapper.CreateWrapper(WrappedObject.TextRange); }
        }

        /// <summary>
        /// Passes Word's integer value through unchanged rather than converting it to bool.
        /// </summary>
        public int HasText
        {
            get { return WrappedObject.HasText; }
        }
    }
}
