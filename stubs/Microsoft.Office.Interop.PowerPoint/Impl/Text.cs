// Stand-in for PowerPoint's text (Microsoft.Office.Interop.PowerPoint): the text of a shape's text frame, text
// ranges over it (paragraphs, lines, characters) that read and replace their part, and the frame's font and
// paragraph format (one format for the whole frame).
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class TextFrameImpl
    {
        internal string Text = "";

        // The shape on the slide that holds the text: a table cell's text is in the table's shape.
        internal ShapeImpl Shape => Owner is ShapeImpl shape && shape.Owner is CellImpl cell ? (ShapeImpl)((TableImpl)cell.Owner).Owner : Owner as ShapeImpl;

        public object Parent => Owner;

        public MsoTriState HasText => Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public TextRange TextRange => TextRangeImpl.Over(this, 0, -1);
    }

    public partial class TextFrame2Impl
    {
        private string Text => Owner is ShapeImpl shape ? ((TextFrameImpl)shape.TextFrame).Text : Get(nameof(Text), "");

        public MsoTriState HasText => Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public TextRange2 TextRange => new Microsoft.Office.Core.StandIn.TextRange2StandIn(App) { Text = Text };
    }

    public partial class TextRangeImpl
    {
        internal TextFrameImpl Frame;
        private int start;
        private int length;
        private List<TextRangeImpl> parts;

        /// <summary>A range over the frame's text from start (0-based); length -1 runs to the end of the text.</summary>
        internal static TextRangeImpl Over(TextFrameImpl frame, int start, int length)
        {
            TextRangeImpl range = frame.New<TextRangeImpl>();
            range.Frame = frame;
            range.start = start;
            range.length = length;
            return range;
        }

        private int End => length < 0 ? Frame.Text.Length : System.Math.Min(start + length, Frame.Text.Length);

        public object Parent => Frame;

        public int Start => start + 1;

        public int Length => End - start;

        public string Text
        {
            get { return Frame.Text.Substring(start, Length); }
            set
            {
                string text = value ?? "";
                int end = End;
                Frame.Text = Frame.Text.Substring(0, start) + text + Frame.Text.Substring(end);
                if (length >= 0)
                {
                    length = text.Length;
                }
            }
        }

        public int Count => parts?.Count ?? 1;

        public IEnumerator GetEnumerator() => (parts ?? new List<TextRangeImpl> { this }).GetEnumerator();

        /// <summary>
        /// One font is kept per frame here, so any range, even one character, reads and sets the
        /// whole frame's font, unlike PowerPoint, where it covers only the range.
        /// </summary>
        public Font Font => (Font)Frame.Child<FontImpl>(nameof(Font));

        public ParagraphFormat ParagraphFormat => (ParagraphFormat)Frame.Child<ParagraphFormatImpl>(nameof(ParagraphFormat));

        /// <summary>
        /// IndentLevel is kept on the frame, so setting it on one paragraph sets it for all, unlike
        /// PowerPoint, which keeps a level per paragraph.
        /// </summary>
        public int IndentLevel
        {
            get { return Frame.Get(nameof(IndentLevel), 1); }
            set { Frame.Set(nameof(IndentLevel), value); }
        }

        public ActionSettings ActionSettings => (ActionSettings)Child<ActionSettingsImpl>(nameof(ActionSettings));

        public TextRange Characters(int Start = -1, int Length = -1)
        {
            if (Start == -1)
            {
                return Over(Frame, start, this.Length);
            }
            int from = start + System.Math.Min(Start - 1, this.Length);
            int count = Length == -1 ? 1 : Length;
            return Over(Frame, from, System.Math.Min(count, End - from));
        }

        public TextRange Paragraphs(int Start = -1, int Length = -1)
        {
            List<TextRangeImpl> paragraphs = new List<TextRangeImpl>();
            int end = End;
            int from = start;
            while (from < end || (paragraphs.Count == 0 && from == end))
            {
                int stop = Frame.Text.IndexOf('\r', from);
                int next = stop < 0 || stop >= end ? end : stop + 1;
                paragraphs.Add(Over(Frame, from, next - from));
                if (next == from)
                {
                    break;
                }
                from = next;
            }
            if (Start == -1)
            {
                TextRangeImpl all = Over(Frame, start, this.Length);
                all.parts = paragraphs;
                return all;
            }
            int first = System.Math.Min(Start, paragraphs.Count) - 1;
            int last = System.Math.Min(first + (Length == -1 ? 1 : Length), paragraphs.Count) - 1;
            TextRangeImpl range = Over(Frame, paragraphs[first].start, paragraphs[last].End - paragraphs[first].start);
            range.parts = paragraphs.GetRange(first, last - first + 1);
            return range;
        }

        /// <summary>The stand-in lays out no text, so each paragraph is one line.</summary>
        public TextRange Lines(int Start = -1, int Length = -1) => Paragraphs(Start, Length);

        public void Select()
        {
            ShapeImpl shape = Frame.Shape ?? throw Fail("TextRange.Select : The text is not in a shape on a slide.");
            shape.SlideImpl.SlidesImpl.PresentationImpl.WindowFor().SelectionImpl.SelectText(this);
        }

        public void Copy()
        {
            App.Clipboard.Clear();
            App.Clipboard.Add(this);
        }
    }

    public partial class ActionSettingsImpl
    {
        public ActionSetting this[PpMouseActivation Index] => (ActionSetting)Child<ActionSettingImpl>(Index.ToString());
    }

    public partial class ActionSettingImpl
    {
        // An action setting belongs to the text range it was read from.
        public object Parent => ((ActionSettingsImpl)Owner).Owner;
    }
}
