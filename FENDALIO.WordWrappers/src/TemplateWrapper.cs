/*
 * Wraps a Word template and exposes only its Saved flag; CreateWrapper reuses a pooled instance
 * when WrapperPoolsManager provides one.
 */
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class TemplateWrapper : ComWrapper<Word.Template>
    {
        public static TemplateWrapper CreateWrapper(Word.Template wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(TemplateWrapper)) as TemplateWrapper;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new TemplateWrapper(wrappedObject);
            return wrapper;
        }

        private TemplateWrapper(Word.Template wrappedObject)
            : base(wrappedObject)
        {
        }
        /// <summary>
        /// Reads and writes Word's flag directly; setting it to true marks the template as having
        /// no unsaved changes.
        /// </summary>
        public bool Saved
        {
            get { return WrappedObject.Saved; }
            set { WrappedObject.Saved = value; }
        }
    }
}
