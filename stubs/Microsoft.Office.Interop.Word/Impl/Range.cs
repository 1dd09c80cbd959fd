// Stand-in for Word's ranges (Microsoft.Office.Interop.Word.Range): a start and end in one story, whose text is
// read and replaced through it; the objects in the document that lie in it (tables, inline shapes, bookmarks).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class RangeImpl
    {
        internal Story Story;
        private int start;
        private int end;

        internal static RangeImpl Over(StandInObject owner, Story story, int start, int end)
        {
            RangeImpl range = owner.New<RangeImpl>();
            range.Story = story;
            range.start = start;
            range.end = end;
            range.Clamp();
            story.Keep(range);
            return range;
        }

        internal RangeImpl Copy() => Over(this, Story, start, end);

        /// <summary>Moves the range with a change of the text between from and to by delta characters; text written at
        /// its end (or at a collapsed range, an insertion point) goes after it, as in Word.</summary>
        internal void Shift(int from, int to, int delta)
        {
            start = Moved(start, from, to, delta, true);
            end = Moved(end, from, to, delta, false);
        }

        private int Moved(int position, int from, int to, int delta, bool isStart)
        {
            if (position > to || (position == to && position > from))
            {
                return position + delta;
            }
            if (position > from)
            {
                return isStart ? from : System.Math.Max(from, to + delta);
            }
            return position;
        }

        internal void Clamp()
        {
            int last = Story.Text.Length;
            start = System.Math.Max(0, System.Math.Min(start, last));
            end = System.Math.Max(start, System.Math.Min(end, last));
        }

        internal DocumentImpl DocumentImpl => Story.Document;

        public Document Document => Story.Document;

        public int Start
        {
            get { return start; }
            set { start = value; end = System.Math.Max(end, value); Clamp(); }
        }

        public int End
        {
            get { return end; }
            set { end = value; start = System.Math.Min(start, value); Clamp(); }
        }

        public void SetRange(int Start, int End)
        {
            start = Start;
            end = End;
            Clamp();
        }

        public string Text
        {
            get { return Story.Text.Substring(start, end - start); }
            set
            {
                string text = value ?? "";
                int from = start;
                Story.Replace(start, end, text);
                start = from;
                end = from + text.Length;
                Clamp();
            }
        }

        public WdStoryType StoryType => Story.Type;

        public Range Duplicate => Copy();

        public void Collapse(ref object Direction)
        {
            if (Direction is WdCollapseDirection direction ? direction == WdCollapseDirection.wdCollapseEnd : (Direction is int value && value == 0))
            {
                start = end;
            }
            else
            {
                end = start;
            }
        }

        public bool InRange(Range Range)
        {
            RangeImpl other = (RangeImpl)Range;
            // A range in a table's cell lies in a range that holds the table, as the cell's text does in Word.
            return other.Story == Story && other.start <= start && end <= other.end
                || other.Story != Story && Story.Table != null && other.Story.Table != Story.Table && Story.Table.IsIn(other);
        }

        public int Move(ref object Unit, ref object Count)
        {
            WdUnits unit = Unit is WdUnits u ? u : WdUnits.wdCharacter;
            int count = Count is int c ? c : 1;
            int moved = 0;
            // An uncollapsed range jumps to its end (or to its start, for a negative count) and
            // then moves the whole count. In Word, that collapse counts as one of the units moved.
            int position = count >= 0 ? end : start;
            for (; moved < System.Math.Abs(count); moved++)
            {
                int next = Step(position, unit, count >= 0);
                if (next == position)
                {
                    break;
                }
                position = next;
            }
            start = end = position;
            return count >= 0 ? moved : -moved;
        }

        public int MoveStart(ref object Unit, ref object Count)
        {
            return MoveEdge(Unit, Count, true);
        }

        public int MoveEnd(ref object Unit, ref object Count)
        {
            return MoveEdge(Unit, Count, false);
        }

        private int MoveEdge(object unitArg, object countArg, bool isStart)
        {
            WdUnits unit = unitArg is WdUnits u ? u : WdUnits.wdCharacter;
            int count = countArg is int c ? c : 1;
            int position = isStart ? start : end;
            int moved = 0;
            for (; moved < System.Math.Abs(count); moved++)
            {
                int next = Step(position, unit, count >= 0);
                if (next == position)
                {
                    break;
                }
                position = next;
            }
            if (isStart)
            {
                Start = position;
            }
            else
            {
                End = position;
            }
            return count >= 0 ? moved : -moved;
        }

        internal void Expand(WdUnits unit)
        {
            if (unit == WdUnits.wdStory)
            {
                SetRange(0, Story.Text.Length);
                return;
            }
            int from = start, to = end;
            if (unit == WdUnits.wdParagraph)
            {
                from = start > 0 ? Story.Text.LastIndexOf('\r', start - 1) + 1 : 0;
                int mark = Story.Text.IndexOf('\r', System.Math.Max(from, end - 1));
                to = mark < 0 ? Story.Text.Length : mark + 1;
            }
            else if (unit == WdUnits.wdWord)
            {
                while (from > 0 && !char.IsWhiteSpace(Story.Text[from - 1])) from--;
                to = Step(end > from ? end - 1 : end, WdUnits.wdWord, true);
            }
            else if (to == from)
            {
                to = Step(from, unit, true);
            }
            SetRange(from, to);
        }

        public WdColorIndex HighlightColorIndex
        {
            get { return Formatting.Get(nameof(HighlightColorIndex), WdColorIndex.wdNoHighlight); }
            set { Formatting.Set(nameof(HighlightColorIndex), value); }
        }

        /// <summary>The text the range covers as the holder of its character formatting (font, highlight): Word keeps
        /// formatting with the text, so ranges over the same text share it; text first formatted takes the formatting
        /// of the formatted text around it.</summary>
        private RangeImpl Formatting
        {
            get
            {
                RangeImpl text = Story.Formatted.FirstOrDefault(r => r.start == start && r.end == end);
                if (text == null)
                {
                    text = Copy();
                    RangeImpl around = Story.Formatted.LastOrDefault(r => r.start <= start && end <= r.end);
                    if (around != null)
                    {
                        text.CopyValuesFrom(around);
                    }
                    Story.Formatted.Add(text);
                }
                return text;
            }
        }

        public Range Next(ref object Unit, ref object Count)
        {
            WdUnits unit = Unit is WdUnits u ? u : WdUnits.wdCharacter;
            int count = Count is int c ? c : 1;
            int from = end;
            for (int i = 1; i < count; i++)
            {
                from = Step(from, unit, true);
            }
            int to = Step(from, unit, true);
            return to == from ? null : Over(this, Story, from, to);
        }

        /// <summary>The position one unit (character, word or paragraph) forward or back from a position.</summary>
        private int Step(int position, WdUnits unit, bool forward)
        {
            string text = Story.Text;
            int last = text.Length;
            if (forward)
            {
                if (position >= last)
                {
                    return last;
                }
                if (unit == WdUnits.wdParagraph)
                {
                    int mark = text.IndexOf('\r', position);
                    return mark < 0 ? last : mark + 1;
                }
                if (unit == WdUnits.wdWord)
                {
                    int p = position;
                    while (p < last && !char.IsWhiteSpace(text[p])) p++;
                    while (p < last && text[p] == ' ') p++;
                    return p == position ? position + 1 : p;
                }
                // Going forward, any unit other than a word or a paragraph (a sentence, line or
                // cell, for instance) steps one character, and going back a word steps one
                // character too. Word moves by the whole unit in both directions.
                return position + 1;
            }
            if (position <= 0)
            {
                return 0;
            }
            if (unit == WdUnits.wdParagraph)
            {
                int mark = position >= 2 ? text.LastIndexOf('\r', position - 2) : -1;
                return mark + 1;
            }
            return position - 1;
        }

        public object get_Information(WdInformation Type)
        {
            switch (Type)
            {
                case WdInformation.wdActiveEndPageNumber:
                    // The page as the main text is laid out (DocumentImpl.PageStarts); a table's cell is on its table's page.
                    return DocumentImpl.PageOf(MainPosition(end));
                case WdInformation.wdWithInTable:
                    return Story.Table != null;
                case WdInformation.wdInHeaderFooter:
                    return Story.Type >= WdStoryType.wdEvenPagesHeaderStory && Story.Type <= WdStoryType.wdFirstPageFooterStory;
                case WdInformation.wdInEndnote:
                    return Story.Type == WdStoryType.wdEndnotesStory;
                case WdInformation.wdInFootnoteEndnotePane:
                    return Story.Type == WdStoryType.wdFootnotesStory || Story.Type == WdStoryType.wdEndnotesStory;
                case WdInformation.wdInCommentPane:
                    return Story.Type == WdStoryType.wdCommentsStory;
                case WdInformation.wdFirstCharacterColumnNumber:
                    return start - (start > 0 ? Story.Text.LastIndexOf('\r', start - 1) + 1 : 0) + 1;
                case WdInformation.wdHorizontalPositionRelativeToPage:
                case WdInformation.wdHorizontalPositionRelativeToTextBoundary:
                {
                    // Positions on the page come as points (a Single): the stand-in sets each character 6 points wide.
                    int column = start - (start > 0 ? Story.Text.LastIndexOf('\r', start - 1) + 1 : 0);
                    return (Type == WdInformation.wdHorizontalPositionRelativeToPage ? DocumentImpl.PageSetup.LeftMargin : 0f) + 6f * column;
                }
                case WdInformation.wdVerticalPositionRelativeToPage:
                case WdInformation.wdVerticalPositionRelativeToTextBoundary:
                {
                    // Each paragraph is one line 14 points high, counted from the start of its page.
                    int top = Story == DocumentImpl.Main ? DocumentImpl.PageStarts().Last(s => s <= start) : 0;
                    int line = Story.Text.Substring(top, start - top).Count(ch => ch == '\r');
                    return (Type == WdInformation.wdVerticalPositionRelativeToPage ? DocumentImpl.PageSetup.TopMargin : 0f) + 14f * line;
                }
                // Any other kind of information, such as the page count or a line number, also
                // gives -1 here, where Word gives the real value.
                default:
                    // Positions on the screen: the stand-in shows no document, so the range is not in view.
                    return -1;
            }
        }

        /// <summary>A position of this range in the main text: a cell's is its table's; other stories' lie at its start.</summary>
        internal int MainPosition(int position) => Story == DocumentImpl.Main ? position : Story.Table?.Anchor.Start ?? 0;

        public Tables Tables => TablesImpl.Of(this, DocumentImpl.TableList.Where(t => t.IsIn(this)));

        public InlineShapes InlineShapes => InlineShapesImpl.Of(this, DocumentImpl.InlineShapeList.Where(s => s.AnchorImpl.InRange(this)));

        public Bookmarks Bookmarks => BookmarksImpl.Of(this, DocumentImpl.BookmarkList.Where(b => b.RangeImpl.InRange(this)));

        public ShapeRange ShapeRange => ShapeRangeImpl.Of(this, DocumentImpl.ShapeList.Where(s => s.AnchorImpl.InRange(this)));

        /// <summary>
        /// These are the document's sections and page setup, whatever text the range covers. In
        /// Word, a range gives only the sections it touches and the page setup of its own section.
        /// </summary>
        public Sections Sections => DocumentImpl.Sections;

        public PageSetup PageSetup => DocumentImpl.PageSetup;

        public Cells Cells => Story.Table != null ? Story.Table.CellsOf(this) : throw Fail("Range.Cells : The range is not in a table.");

        public Columns Columns => Story.Table != null ? Story.Table.Columns : throw Fail("Range.Columns : The range is not in a table.");

        public Range NextStoryRange => Story.Type == WdStoryType.wdMainTextStory ? null : DocumentImpl.NextStory(Story);

        public Words Words
        {
            get
            {
                WordsImpl words = New<WordsImpl>();
                int position = start;
                while (position < end)
                {
                    int next = Step(position, WdUnits.wdWord, true);
                    words.Items.Add(Over(this, Story, position, System.Math.Min(next, end)));
                    position = next;
                }
                return words;
            }
        }

        public void Select()
        {
            DocumentImpl.WindowImpl.SelectionImpl.Select(Story, start, end);
        }

        public void Cut()
        {
            App.Clipboard = Text;
            Text = "";
        }

        public void Paste()
        {
            if (App.Clipboard == null)
            {
                throw Fail("Range.Paste : The clipboard is empty.");
            }
            Text = App.Clipboard;
        }

        public void PasteAndFormat(WdRecoveryType Type)
        {
            // The stand-in's clipboard holds plain text, which keeps no formatting to recover.
            Paste();
        }

        public Font Font
        {
            get { return (Font)Formatting.Child<FontImpl>(nameof(Font)); }
            set { ((FontImpl)Font).CopyValuesFrom((FontImpl)value); }
        }

        public ParagraphFormat ParagraphFormat
        {
            // Paragraph formatting here is one object shared by the whole document, so setting it
            // through any range changes it for every range. In Word it belongs to the paragraphs
            // the range covers.
            get { return (ParagraphFormat)DocumentImpl.Child<ParagraphFormatImpl>(nameof(ParagraphFormat)); }
            set { ((ParagraphFormatImpl)ParagraphFormat).CopyValuesFrom((ParagraphFormatImpl)value); }
        }
    }

    public partial class WordsImpl
    {
        internal readonly List<RangeImpl> Items = new List<RangeImpl>();

        public int Count => Items.Count;

        public Range this[int Index] => Items[Index - 1];

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class BookmarksImpl
    {
        internal readonly List<BookmarkImpl> Items = new List<BookmarkImpl>();

        internal static BookmarksImpl Of(StandInObject owner, IEnumerable<BookmarkImpl> bookmarks)
        {
            BookmarksImpl collection = owner.New<BookmarksImpl>();
            collection.Items.AddRange(bookmarks);
            return collection;
        }

        private DocumentImpl Document => Owner is RangeImpl range ? range.DocumentImpl : (DocumentImpl)Owner;

        // Bookmarks whose names start with an underscore are hidden unless ShowHidden is set.
        private IEnumerable<BookmarkImpl> Visible => Items.Where(b => ShowHidden || !b.Name.StartsWith("_"));

        public int Count => Visible.Count();

        public bool ShowHidden
        {
            get { return Document.Get(nameof(ShowHidden), false); }
            set { Document.Set(nameof(ShowHidden), value); }
        }

        public IEnumerator GetEnumerator() => Visible.ToList().GetEnumerator();

        public bool Exists(string Name) => Items.Any(b => string.Equals(b.Name, Name, System.StringComparison.OrdinalIgnoreCase));

        public Bookmark this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    if (string.Equals(name, "\\Sel", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Word's predefined bookmark \Sel marks the selection; it is in no bookmark list.
                        BookmarkImpl selection = Document.New<BookmarkImpl>();
                        selection.Init(name, Document.WindowImpl.SelectionImpl.RangeImpl);
                        return selection;
                    }
                    if (string.Equals(name, "\\Page", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Word's predefined bookmark \Page marks the page that holds the selection, as laid out.
                        RangeImpl selected = Document.WindowImpl.SelectionImpl.RangeImpl;
                        List<int> starts = Document.PageStarts();
                        int page = Document.PageOf(selected.MainPosition(selected.End));
                        BookmarkImpl bookmark = Document.New<BookmarkImpl>();
                        bookmark.Init(name, RangeImpl.Over(Document, Document.Main, starts[page - 1], page < starts.Count ? starts[page] : Document.Main.Text.Length));
                        return bookmark;
                    }
                    // Of Word's predefined bookmarks, only \Sel and \Page are known here. Others,
                    // such as \StartOfDoc or \Para, are looked up as ordinary names and fail,
                    // where Word gives their ranges.
                    return Items.FirstOrDefault(b => string.Equals(b.Name, name, System.StringComparison.OrdinalIgnoreCase))
                        ?? throw Fail("Bookmarks.Item : The requested member of the collection does not exist.");
                }
                return Visible.ElementAt(ToIndex(Index) - 1);
            }
        }

        public Bookmark Add(string Name, object Range = null)
        {
            if (string.IsNullOrEmpty(Name) || Name.Length > 40 || char.IsDigit(Name[0]) || Name.Any(ch => !char.IsLetterOrDigit(ch) && ch != '_'))
            {
                throw Fail("Bookmarks.Add : Bad bookmark name.");
            }
            DocumentImpl document = Document;
            // Without a range, the bookmarks of a range mark that range; the document's mark the selection.
            RangeImpl range = Range as RangeImpl ?? Owner as RangeImpl ?? document.WindowImpl.SelectionImpl.RangeImpl;
            BookmarkImpl existing = document.BookmarkList.FirstOrDefault(b => string.Equals(b.Name, Name, System.StringComparison.OrdinalIgnoreCase));
            existing?.Delete();
            BookmarkImpl bookmark = document.New<BookmarkImpl>();
            bookmark.Init(Name, range);
            document.BookmarkList.Add(bookmark);
            Items.Add(bookmark);
            return bookmark;
        }
    }

    public partial class BookmarkImpl
    {
        private string name;
        internal RangeImpl RangeImpl;

        internal void Init(string name, RangeImpl range)
        {
            this.name = name;
            RangeImpl = range.Copy();
        }

        public string Name => name;

        public Range Range => RangeImpl.Copy();

        public int Start
        {
            get { return RangeImpl.Start; }
            set { RangeImpl.Start = value; }
        }

        public int End
        {
            get { return RangeImpl.End; }
            set { RangeImpl.End = value; }
        }

        public void Delete()
        {
            RangeImpl.Story.Forget(RangeImpl);
            ((DocumentImpl)Owner).BookmarkList.Remove(this);
        }
    }
}
