// Stand-in for Word's documents and windows (Microsoft.Office.Interop.Word): documents are created, opened from
// and saved to files, and closed; each has one window whose selection is a range of its text.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;

namespace Microsoft.Office.Interop.Word
{
    public partial class DocumentsImpl
    {
        internal readonly List<DocumentImpl> Items = new List<DocumentImpl>();
        private int created;

        public int Count => Items.Count;

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public Document this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return Items.FirstOrDefault(d => string.Equals(d.Name, name, System.StringComparison.OrdinalIgnoreCase)
                        || string.Equals(d.FullName, name, System.StringComparison.OrdinalIgnoreCase))
                        ?? throw Fail("Documents.Item : The requested member of the collection does not exist.");
                }
                int index = ToIndex(Index);
                if (index < 1 || index > Items.Count)
                {
                    throw Fail("Documents.Item : The requested member of the collection does not exist.");
                }
                return Items[index - 1];
            }
        }

        private static bool Given(object value) => value != null && value != System.Type.Missing;

        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            created++;
            DocumentImpl document = New<DocumentImpl>();
            document.Init("Document" + created, "", false);
            if (Given(Template))
            {
                // A document made from a template starts with the template's content.
                DocumentFile.Load(document, Path.GetFullPath((string)Template));
            }
            document.Saved = true;
            return document;
        }

        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null, object PasswordDocument = null, object PasswordTemplate = null, object Revert = null, object WritePasswordDocument = null, object WritePasswordTemplate = null, object Format = null, object Encoding = null, object Visible = null, object OpenAndRepair = null, object DocumentDirection = null, object NoEncodingDialog = null, object XMLTransform = null)
        {
            string fullName = Path.GetFullPath((string)FileName);
            // Revert is ignored, so a file that is already open is only activated. In Word, Revert
            // set to true discards its changes and reopens the file.
            DocumentImpl open = Items.FirstOrDefault(d => d.FullName == fullName);
            if (open != null)
            {
                open.Activate();
                return open;
            }
            if (!File.Exists(fullName))
            {
                throw Fail("Documents.Open : Sorry, we couldn't find your file.");
            }
            DocumentImpl document = New<DocumentImpl>();
            document.Init(Path.GetFileName(fullName), Path.GetDirectoryName(fullName), Given(ReadOnly) && (bool)ReadOnly);
            DocumentFile.Load(document, fullName);
            document.Saved = true;
            return document;
        }
    }

    public partial class DocumentImpl
    {
        private string name;
        private string path;
        private bool readOnly;
        internal Story Main;
        internal WindowImpl WindowImpl;
        internal readonly List<BookmarkImpl> BookmarkList = new List<BookmarkImpl>();
        internal readonly List<TableImpl> TableList = new List<TableImpl>();
        internal readonly List<InlineShapeImpl> InlineShapeList = new List<InlineShapeImpl>();
        internal readonly List<ShapeImpl> ShapeList = new List<ShapeImpl>();
        internal readonly List<Story> HeaderFooterStories = new List<Story>();
        internal int NextShapeId = 1;
        private readonly DocumentPropertiesStandIn customProperties = new DocumentPropertiesStandIn();

        internal void Init(string name, string path, bool readOnly)
        {
            this.name = name;
            this.path = path;
            this.readOnly = readOnly;
            Main = new Story(this, WdStoryType.wdMainTextStory);
            PageSetupImpl pageSetup = (PageSetupImpl)PageSetup;
            pageSetup.PageWidth = 612;
            pageSetup.PageHeight = 792;
            pageSetup.LeftMargin = pageSetup.RightMargin = pageSetup.TopMargin = pageSetup.BottomMargin = 72;
            ((DocumentsImpl)App.Documents).Items.Add(this);
            WindowImpl = New<WindowImpl>();
            WindowImpl.Init(this);
            Activate();
        }

        internal string FullName => path.Length == 0 ? name : System.IO.Path.Combine(path, name);

        public string Name => name;

        public string Path => path;

        public bool ReadOnly => readOnly;

        public WdProtectionType ProtectionType => Get(nameof(ProtectionType), WdProtectionType.wdNoProtection);

        public object CustomDocumentProperties => customProperties;

        /// <summary>The theme of the document: a new document has the Office theme's colours (dark 1 to followed hyperlink).</summary>
        public OfficeTheme DocumentTheme => Get<OfficeTheme>(nameof(DocumentTheme)) ?? SetTheme(new OfficeThemeStandIn(App, new ThemeColorSchemeStandIn(App,
            0x000000, 0xFFFFFF, 0x6A5444, 0xE6E6E7, 0xC47244, 0x317DED, 0xA5A5A5, 0x00C0FF, 0xD59B5B, 0x47AD70, 0xC16305, 0x724F95)));

        private OfficeTheme SetTheme(OfficeTheme theme)
        {
            Set(nameof(DocumentTheme), theme);
            return theme;
        }

        public Window ActiveWindow => WindowImpl;

        public Range Content => RangeImpl.Over(this, Main, 0, Main.Text.Length);

        public Range Range(ref object Start, ref object End)
        {
            int start = Start is int s ? s : 0;
            int end = End is int e ? e : Main.Text.Length;
            return RangeImpl.Over(this, Main, start, end);
        }

        public Bookmarks Bookmarks => BookmarksImpl.Of(this, BookmarkList);

        public Tables Tables => TablesImpl.Of(this, TableList);

        public InlineShapes InlineShapes => InlineShapesImpl.Of(this, InlineShapeList);

        public Shapes Shapes => (Shapes)Child<ShapesImpl>(nameof(Shapes));

        public StoryRanges StoryRanges => (StoryRanges)Child<StoryRangesImpl>(nameof(StoryRanges));

        public void Activate()
        {
            App.ActiveWindowImpl = WindowImpl;
            App.RaiseSelectionChange(WindowImpl.SelectionImpl);
        }

        public void Select()
        {
            WindowImpl.SelectionImpl.Select(Main, 0, Main.Text.Length);
        }

        public bool Undo(ref object Times)
        {
            int times = Times is int t ? t : 1;
            bool undone = false;
            for (int i = 0; i < times; i++)
            {
                undone = Main.Undo() || undone;
            }
            return undone;
        }

        public int ComputeStatistics(WdStatistic Statistic, object IncludeFootnotesAndEndnotes = null)
        {
            string text = Main.Text;
            switch (Statistic)
            {
                case WdStatistic.wdStatisticWords:
                    return text.Split(new[] { ' ', '\r', '\t', '\f' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
                case WdStatistic.wdStatisticCharacters:
                    return text.Count(ch => !char.IsWhiteSpace(ch));
                case WdStatistic.wdStatisticCharactersWithSpaces:
                    return text.Count(ch => ch != '\r' && ch != '\f');
                case WdStatistic.wdStatisticParagraphs:
                    return text.Split('\r').Count(p => p.Trim().Length > 0);
                case WdStatistic.wdStatisticPages:
                    return PageStarts().Count;
                case WdStatistic.wdStatisticLines:
                    // Here "lines" means paragraph marks, with no wrapping; Word counts lines as
                    // laid out on the page.
                    return text.Split('\r').Length - 1;
                default:
                    return 0;
            }
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks, ref object CompatibilityMode)
        {
            string fullName = System.IO.Path.GetFullPath((string)FileName);
            if (App.Documents.Cast<DocumentImpl>().Any(d => d != this && d.FullName == fullName))
            {
                throw Fail("Document.SaveAs : Word cannot save this file because it is already open elsewhere.");
            }
            name = System.IO.Path.GetFileName(fullName);
            path = System.IO.Path.GetDirectoryName(fullName);
            readOnly = false;
            DocumentFile.Write(this, fullName);
            Saved = true;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Only wdSaveChanges saves. A missing value or wdPromptToSaveChanges closes without
            // saving, where Word would ask the user.
            if (SaveChanges is WdSaveOptions option && option == WdSaveOptions.wdSaveChanges && !Saved)
            {
                if (path.Length == 0 || readOnly)
                {
                    throw Fail("Document.Close : The document has no file to save to.");
                }
                DocumentFile.Write(this, FullName);
            }
            DocumentsImpl documents = (DocumentsImpl)App.Documents;
            documents.Items.Remove(this);
            if (App.ActiveWindowImpl == WindowImpl)
            {
                App.ActiveWindowImpl = null;
                documents.Items.LastOrDefault()?.Activate();
            }
        }

        /// <summary>
        /// The starts of the pages of the main text, laid out as a paragraph a line 14 points high: a page holds the
        /// lines that fit its height between the margins, and a page break starts the next page.
        /// </summary>
        internal List<int> PageStarts()
        {
            string text = Main.Text;
            int lines = System.Math.Max(1, (int)((PageSetup.PageHeight - PageSetup.TopMargin - PageSetup.BottomMargin) / 14f));
            List<int> starts = new List<int> { 0 };
            for (int i = 0, line = 0; i + 1 < text.Length; i++)
            {
                line += text[i] == '\r' ? 1 : 0;
                if (text[i] == '\f' || line == lines)
                {
                    starts.Add(i + 1);
                    line = 0;
                }
            }
            return starts;
        }

        /// <summary>The page (1-based) of a position in the main text.</summary>
        internal int PageOf(int position) => PageStarts().Count(start => start <= position);

        /// <summary>The start of a page as laid out (PageStarts), relative moves from the selection's page.</summary>
        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            WdGoToItem what = What is WdGoToItem item ? item : (WdGoToItem)System.Convert.ToInt32(What);
            if (what != WdGoToItem.wdGoToPage)
            {
                // Word can also go to lines, bookmarks, tables, headings and other items; this
                // method throws for anything but a page.
                throw Fail("Document.GoTo : The stand-in goes to pages only.");
            }
            int which = Which == null || Which == System.Type.Missing ? (int)WdGoToDirection.wdGoToAbsolute : System.Convert.ToInt32(Which);
            int count = Count == null || Count == System.Type.Missing ? 1 : System.Convert.ToInt32(Count);
            List<int> starts = PageStarts();
            int pages = starts.Count;
            int current = PageOf(WindowImpl.SelectionImpl.RangeImpl.Story == Main ? WindowImpl.SelectionImpl.RangeImpl.Start : 0);
            int page = which == (int)WdGoToDirection.wdGoToNext ? current + count
                : which == (int)WdGoToDirection.wdGoToPrevious ? current - count
                : which == (int)WdGoToDirection.wdGoToLast ? pages
                : count;
            page = System.Math.Max(1, System.Math.Min(page, pages));
            return RangeImpl.Over(this, Main, starts[page - 1], starts[page - 1]);
        }

        internal Range NextStory(Story story)
        {
            int at = HeaderFooterStories.IndexOf(story);
            return at >= 0 && at + 1 < HeaderFooterStories.Count ? RangeImpl.Over(this, HeaderFooterStories[at + 1], 0, HeaderFooterStories[at + 1].Text.Length) : null;
        }
    }

    public partial class StoryRangesImpl
    {
        private DocumentImpl Document => (DocumentImpl)Owner;

        public int Count => 1 + Document.HeaderFooterStories.Count;

        public Range this[WdStoryType Index]
        {
            get
            {
                if (Index == WdStoryType.wdMainTextStory)
                {
                    return Document.Content;
                }
                Story story = Document.HeaderFooterStories.FirstOrDefault(s => s.Type == Index)
                    ?? throw Fail("StoryRanges.Item : The requested member of the collection does not exist.");
                return RangeImpl.Over(this, story, 0, story.Text.Length);
            }
        }

        public IEnumerator GetEnumerator()
        {
            yield return Document.Content;
            foreach (Story story in Document.HeaderFooterStories)
            {
                yield return RangeImpl.Over(this, story, 0, story.Text.Length);
            }
        }
    }

    public partial class WindowsImpl
    {
        internal readonly List<WindowImpl> Items = new List<WindowImpl>();

        public int Count => Items.Count;

        public Window this[object Index] => Items[ToIndex(Index) - 1];

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class WindowImpl
    {
        // Each window gets its own handle when it opens, as Word's document windows each have one.
        private static int lastHwnd = 0x10000;

        internal DocumentImpl DocumentImpl;
        internal SelectionImpl SelectionImpl;

        public int Hwnd { get; private set; }

        internal void Init(DocumentImpl document)
        {
            DocumentImpl = document;
            Hwnd = System.Threading.Interlocked.Increment(ref lastHwnd);
            SelectionImpl = New<SelectionImpl>();
            SelectionImpl.Window = this;
            SelectionImpl.Select(document.Main, 0, 0, false);
            Visible = true;
            WindowState = WdWindowState.wdWindowStateMaximize;
            ((ViewImpl)View).Type = WdViewType.wdPrintView;
            PaneImpl pane = ((PanesImpl)Panes).New<PaneImpl>();
            ((PanesImpl)Panes).Items.Add(pane);
        }

        public Document Document => DocumentImpl;

        public Selection Selection => SelectionImpl;

        public string Caption
        {
            get { return Get(nameof(Caption), DocumentImpl.Name); }
            set { Set(nameof(Caption), value); }
        }

        public bool Active => App.ActiveWindowImpl == this;

        public void Activate()
        {
            DocumentImpl.Activate();
        }

        public void SetFocus()
        {
            DocumentImpl.Activate();
        }

        public Pane ActivePane => ((PanesImpl)Panes).Items[0];

        // The usable size of the window in pixels: the page at 96 dpi.
        public int UsableWidth => (int)(DocumentImpl.PageSetup.PageWidth * 96 / 72);

        public int UsableHeight => (int)(DocumentImpl.PageSetup.PageHeight * 96 / 72);
    }

    public partial class PanesImpl
    {
        internal readonly List<PaneImpl> Items = new List<PaneImpl>();

        public int Count => Items.Count;

        public Pane this[int Index] => Items[Index - 1];

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class PaneImpl
    {
        private PanesImpl Panes => (PanesImpl)Owner;

        public Document Document => ((WindowImpl)Panes.Owner).DocumentImpl;

        public View View => ((WindowImpl)Panes.Owner).View;

        public void Close()
        {
            if (Panes.Items.Count < 2)
            {
                throw Fail("Pane.Close : The only pane of a window cannot be closed.");
            }
            Panes.Items.Remove(this);
        }
    }
}
