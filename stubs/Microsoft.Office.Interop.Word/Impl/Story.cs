// Stand-in for Word's text stories (Microsoft.Office.Interop.Word): the text of a story (the main text, a
// header or footer, a table cell) and the ranges made over it (those the callers hold, bookmarks, anchors,
// selections), which move with the text when it changes before or around them, as Word's ranges do; and the
// character formatting of its text.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    internal sealed class Story
    {
        private readonly List<RangeImpl> kept = new List<RangeImpl>();
        private readonly Stack<string> undo = new Stack<string>();

        internal Story(DocumentImpl document, WdStoryType type, TableImpl table = null)
        {
            Document = document;
            Type = type;
            Table = table;
            Text = "\r";
        }

        internal DocumentImpl Document { get; }

        internal WdStoryType Type { get; }

        /// <summary>The stretches of its text given character formatting of their own (RangeImpl.Formatting).</summary>
        internal readonly List<RangeImpl> Formatted = new List<RangeImpl>();

        /// <summary>The table whose cell this story is, or null.</summary>
        internal TableImpl Table { get; }

        /// <summary>The text; like Word's, it always ends with a paragraph mark.</summary>
        internal string Text { get; private set; }

        internal void Keep(RangeImpl range)
        {
            kept.Add(range);
        }

        internal void Forget(RangeImpl range)
        {
            kept.Remove(range);
        }

        internal void Replace(int start, int end, string text)
        {
            start = System.Math.Max(0, System.Math.Min(start, Text.Length - 1));
            end = System.Math.Max(start, System.Math.Min(end, Text.Length - 1));
            undo.Push(Text);
            Text = Text.Substring(0, start) + text + Text.Substring(end);
            int delta = text.Length - (end - start);
            foreach (RangeImpl range in kept)
            {
                range.Shift(start, end, delta);
            }
            Document.Saved = false;
        }

        internal bool Undo()
        {
            if (undo.Count == 0)
            {
                return false;
            }
            Text = undo.Pop();
            foreach (RangeImpl range in kept)
            {
                range.Clamp();
            }
            return true;
        }
    }
}
