/*
 * Wraps a Word Font COM object so callers read and set character formatting through a wrapper type
 * instead of the raw interop object. Instances come from CreateWrapper, which reuses a pooled
 * wrapper when WrapperPoolsManager has one and otherwise builds a new one. Each property casts the
 * wrapped object to the _Font interface and forwards the get or set straight to Word, so no value
 * is held here. Shading and Fill hand back further pooled wrappers around Word's sub-objects.
 */
using System.Windows.Forms;
using FENDALIO.ComWrappers;
using MITEZA.Localization;
using Microsoft.Office.Interop.Word;
using DocWord = Microsoft.Office.Interop.Word;
using MITEZA.Utilities;

namespace FENDALIO.WordWrappers
{
    public class FontWrapper : ComWrapper<DocWord.Font>
    {
        /// <summary>
        /// Asks the pool for an idle FontWrapper first, and a pooled one is re-pointed at
        /// wrappedObject with Initialize. A fresh instance is built only when the pool returns
        /// nothing, or returns something that is not a FontWrapper, since the as cast then yields
        /// null.
        /// </summary>
        public static FontWrapper CreateWrapper(DocWord.Font wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(FontWrapper)) as FontWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new FontWrapper(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Private, so code outside this class obtains instances through CreateWrapper.
        /// </summary>
        private FontWrapper(DocWord.Font wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Returns the raw interop Font the wrapper manages, for calls the wrapper does not expose.
        /// </summary>
        public DocWord.Font GetUnsafeFont()
        {
            return this.WrappedObject;
        }

        public int AllCaps { get { return (this.WrappedObject as DocWord._Font).AllCaps; } set { (this.WrappedObject as DocWord._Font).AllCaps = value; } }
        public DocWord.WdAnimation Animation { get { return (this.WrappedObject as DocWord._Font).Animation; } set { (this.WrappedObject as DocWord._Font).Animation = value; } }
        public int Bold { get { return (this.WrappedObject as DocWord._Font).Bold; } set { (this.WrappedObject as DocWord._Font).Bold = value; } }
        public DocWord.WdColor Color { get { return (this.WrappedObject as DocWord._Font).Color; } set { (this.WrappedObject as DocWord._Font).Color = value; } }
        public int DoubleStrikeThrough { get { return (this.WrappedObject as DocWord._Font).DoubleStrikeThrough; } set { (this.WrappedObject as DocWord._Font).DoubleStrikeThrough = value; } }
        /// <summary>
        /// Builds the result with the constructor rather than CreateWrapper, so it is not taken
        /// from the pool.
        /// </summary>
        public FontWrapper Duplicate { get { return new FontWrapper((this.WrappedObject as DocWord._Font).Duplicate); } }
        public ShadingWrapper Shading { get { return ShadingWrapper.CreateWrapper((this.WrappedObject as DocWord._Font).Shading); } }
        public int Emboss { get { return (this.WrappedObject as DocWord._Font).Emboss; } set { (this.WrappedObject as DocWord._Font).Emboss = value; } }
        public int Engrave { get { return (this.WrappedObject as DocWord._Font).Engrave; } set { (this.WrappedObject as DocWord._Font).Engrave = value; } }
        public int Hidden { get { return (this.WrappedObject as DocWord._Font).Hidden; } set { (this.WrappedObject as DocWord._Font).Hidden = value; } }
        public int Italic { get { return (this.WrappedObject as DocWord._Font).Italic; } set { (this.WrappedObject as DocWord._Font).Italic = value; } }
        public string Name { get { return (this.WrappedObject as DocWord._Font).Name; } set { (this.WrappedObject as DocWord._Font).Name = value; } }
        public FillFormatWrapper Fill { get { return FillFormatWrapper.CreateWrapper((this.WrappedObject as DocWord._Font).Fill); } }
        public int Outline { get { return (this.WrappedObject as DocWord._Font).Outline; } set { (this.WrappedObject as DocWord._Font).Outline = value; } }
        public int Shadow { get { return (this.WrappedObject as DocWord._Font).Shadow; } set { (this.WrappedObject as DocWord._Font).Shadow = value; } }
        public float Size { get { return (this.WrappedObject as DocWord._Font).Size; } set { (this.WrappedObject as DocWord._Font).Size = value; } }
        public int StrikeThrough { get { return (this.WrappedObject as DocWord._Font).StrikeThrough; } set { (this.WrappedObject as DocWord._Font).StrikeThrough = value; } }
        /// <summary>
        /// Converts between the project's WordUnderline and Word's WdUnderline by casting through
        /// the numeric value in both directions, so both enums must keep matching numbers.
        /// </summary>
        public WordEnums.WordUnderline Underline { get { return (WordEnums.WordUnderline)(this.WrappedObject as DocWord._Font).Underline; } set { (this.WrappedObject as DocWord._Font).Underline = (Microsoft.Office.Interop.Word.WdUnderline)value; } }
    }
}
