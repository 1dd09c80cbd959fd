/*
 * Wraps an Office Core TextFrame2 for use through ITextFrame2. CreateWrapper takes a pooled
 * instance from WrapperPoolsManager and re-initializes it with the COM object, or constructs a new
 * one when the pool returns none. TextRange builds a new text range wrapper on every read.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class TextFrame2Wrapper : ComWrapper<Microsoft.Office.Core.TextFrame2>, ITextFrame2
    {
        public static TextFrame2Wrapper CreateWrapper(Microsoft.Office.Core.TextFrame2 wrappedObject)
        {
            TextFrame2Wrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextFrame2Wrapper)) as TextFrame2Wrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextFrame2Wrapper(wrappedObject);
            }

            return wrapper;
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private TextFrame2Wrapper(Microsoft.Office.Core.TextFrame2 wrappedObject) : base(wrappedObject)
        {
        }

        public TextRange2 TextRange
        {
            get { return TextRange2.CreateWrapper(WrappedObject.TextRange); }
        }
    }
}
