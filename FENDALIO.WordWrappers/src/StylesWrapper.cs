/*
 * Presents Word's Styles collection as a zero-based, enumerable sequence of StyleWrapper objects,
 * reusing pooled wrappers through WrapperPoolsManager when one is available.
 */
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    public partial class StylesWrapper : ComWrapper<Word.Styles>, IEnumerable<StyleWrapper>, IEnumerableComWrapper<StyleWrapper>
    {
        public static StylesWrapper CreateWrapper(Word.Styles wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(StylesWrapper)) as StylesWrapper;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new StylesWrapper(wrappedObject);
            return wrapper;
        }

        private StylesWrapper(Word.Styles wrappedObject)
            : base(wrappedObject)
        {
        }
        public int Count => WrappedObject.Count;

        public StyleWrapper this[int index]
        {
            // Word's collection is one-based, so index 0 maps to Styles[1] and index Count - 1
            // maps to the last style; no range check is made here.
            get { return StyleWrapper.CreateWrapper(WrappedObject[index + 1]); }
        }

        public IEnumerator<StyleWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<StyleWrapper>(this);
        }

        #region IEnumerator Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
