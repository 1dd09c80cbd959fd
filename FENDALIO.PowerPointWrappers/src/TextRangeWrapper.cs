/*
 * Wraps a PowerPoint text range. It exposes text, font, position, paragraph formatting and
 * sub-ranges, and each sub-range comes back as another pooled wrapper. Paragraphs builds a list of
 * wrappers, one per interop paragraph, and the caller owns and disposes each of them. Lines and
 * Parent return raw interop objects instead.
 */
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class TextRangeWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.TextRange>
    {

        /// <summary>
        /// Reuses a pooled wrapper when one is available, and otherwise constructs a new one.
        /// </summary>
        public static TextRangeWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.TextRange wrappedObject)
        {
            TextRangeWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextRangeWrapper)) as TextRangeWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextRangeWrapper(wrappedObject);
            }

            return wrapper;
        }

        private TextRangeWrapper(Microsoft.Office.Interop.PowerPoint.TextRange wrappedObject)
            : base(wrappedObject)
        {

        }

        public string Text { get { return this.WrappedObject.Text; } set { this.WrappedObject.Text = value; } }
        public FontWrapper Font { get { return FontWrapper.CreateWrapper(this.WrappedObject.Font); } }
        public int Start { get { return this.WrappedObject.Start; } }
        public int Length { get { return this.WrappedObject.Length; } }
        /// <summary>
        /// Hides the base Parent member and returns the raw COM parent without wrapping it.
        /// </summary>
        public new object Parent { get { return this.WrappedObject.Parent; } }
        /// <summary>
        /// Returns null when the parent is not a TextFrame.
        /// </summary>
        public TextFrameWrapper ParentTextFrame { 
            get { 
                Microsoft.Office.Interop.PowerPoint.TextFrame textFrame = this.WrappedObject.Parent as Microsoft.Office.Interop.PowerPoint.TextFrame;
                if (textFrame != null)
                    return TextFrameWrapper.CreateWrapper(textFrame);
                return null;
            } 
        }
        /// <summary>
        /// Index and length go unchanged to the interop Characters call, and the result is wrapped
        /// as another TextRangeWrapper.
        /// </summary>
        public TextRangeWrapper Characters(int index, int length) { return CreateWrapper(this.WrappedObject.Characters(index, length)); }

        /// <summary>
        /// Defaults of 0 are passed to the interop Paragraphs call as -1, meaning all. Each returned wrapper
        /// is pooled and must be disposed by the caller.
        /// </summary>
        public List<TextRangeWrapper> Paragraphs(int index = 0, int length = 0)
        {
            List<TextRangeWrapper> list = new List<TextRangeWrapper>();
            // Called with no arguments, this becomes Paragraphs(-1, -1). Paragraphs(2) becomes
            // Paragraphs(2, -1).
            foreach(Microsoft.Office.Interop.PowerPoint.TextRange tr in this.WrappedObject.Paragraphs(index == 0 ? -1 : index, length == 0 ? -1 : length))
            {
                list.Add(CreateWrapper(tr));
            }
            return list;
        }

        public int Count { get { return this.WrappedObject.Count; } }
        public int IndentLevel { get { return this.WrappedObject.IndentLevel; } }
        public void Select() {  this.WrappedObject.Select(); }
        public void Copy() { this.WrappedObject.Copy(); }
        public ParagraphFormatWrapper ParagraphFormat { get { return ParagraphFormatWrapper.CreateWrapper(this.WrappedObject.ParagraphFormat); } }

        /// <summary>
        /// Returns the unwrapped interop range from Lines(), so no pooled wrapper manages it.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.TextRange Lines
        {
            get { return this.WrappedObject.Lines(); }
        }
    }
}
