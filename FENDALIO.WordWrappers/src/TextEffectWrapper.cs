/*
 * Wraps a Word text effect format so its text can be read and written, reusing a pooled wrapper
 * when WrapperPoolsManager has one.
 */
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class TextEffectWrapper : ComWrapper<Word.TextEffectFormat>
    {
        public static TextEffectWrapper CreateWrapper(Word.TextEffectFormat wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(TextEffectWrapper)) as TextEffectWrapper;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new TextEffectWrapper(wrappedObject);
            return wrapper;
        }

        private TextEffectWrapper(Word.TextEffectFormat wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Passes straight through to the COM object's Text, with no caching or conversion.
        /// </summary>
        public string Text
        {
            get { return WrappedObject.Text; }
            set { WrappedObject.Text = value; }
        }
    }
}
