/*
 * Wraps a Word style, exposing its font, local name, table style and type; each read of a
 * sub-object creates a fresh wrapper through its CreateWrapper. Instances come from
 * WrapperPoolsManager when it has one to reuse, otherwise they are constructed.
 */
using System;
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    public class StyleWrapper : ComWrapper<Word.Style>
    {
        public static StyleWrapper CreateWrapper(Word.Style wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(StyleWrapper)) as StyleWrapper;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new StyleWrapper(wrappedObject);
            return wrapper;
        }

        private StyleWrapper(Word.Style wrappedObject)
            : base(wrappedObject)
        {
        }

        public FontWrapper Font => FontWrapper.CreateWrapper(WrappedObject.Font);

        public string NameLocal
        {
            get { return WrappedObject.NameLocal; }
            set { WrappedObject.NameLocal = value; }
        }

        public TableStyleWrapper Table => TableStyleWrapper.CreateWrapper(WrappedObject.Table);
        public WordEnums.WordStyleType Type => (WordEnums.WordStyleType)WrappedObject.Type;

        /// <summary>
        /// Hands out the wrapped Word.Style itself, for callers that need the raw interop object.
        /// </summary>
        public Word.Style GetUnsafeStyle()
        {
            return WrappedObject;
        }
    }
}
