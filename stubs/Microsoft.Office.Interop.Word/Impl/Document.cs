// Stand-in for the parts of a Word document (Microsoft.Office.Interop.Word): its one section with headers and
// footers (each a story of its own), styles, and the collections the stand-in never fills (fields, content
// controls, notes, hyperlinks), which stay empty.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class DocumentImpl
    {
        public Sections Sections => (Sections)Child<SectionsImpl>(nameof(Sections));

        public Styles Styles => (Styles)Child<StylesImpl>(nameof(Styles));

        public Fields Fields => (Fields)Child<FieldsImpl>(nameof(Fields));

        public ContentControls ContentControls => (ContentControls)Child<ContentControlsImpl>(nameof(ContentControls));

        public Footnotes Footnotes => (Footnotes)Child<FootnotesImpl>(nameof(Footnotes));

        public Endnotes Endnotes => (Endnotes)Child<EndnotesImpl>(nameof(Endnotes));
    }

    public partial class SectionsImpl
    {
        /// <summary>
        /// Always one section, whereas Word has one section more than the document's section
        /// breaks.
        /// </summary>
        public int Count => 1;

        public Section this[int Index] => Index == 1 ? (Section)Child<SectionImpl>("Section") : throw Fail("Sections.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator()
        {
            yield return this[1];
        }
    }

    public partial class SectionImpl
    {
        internal DocumentImpl DocumentImpl => (DocumentImpl)((SectionsImpl)Owner).Owner;

        public object Parent => DocumentImpl;

        public PageSetup PageSetup => DocumentImpl.PageSetup;

        public HeadersFooters Headers => HeadersFootersImpl.Make(this, nameof(Headers), true);

        public HeadersFooters Footers => HeadersFootersImpl.Make(this, nameof(Footers), false);
    }

    public partial class HeadersFootersImpl
    {
        private bool headers;

        internal static HeadersFooters Make(SectionImpl section, string name, bool headers)
        {
            HeadersFootersImpl collection = (HeadersFootersImpl)section.Child<HeadersFootersImpl>(name);
            collection.headers = headers;
            return collection;
        }

        public int Count => 3;

        public HeaderFooter this[WdHeaderFooterIndex Index]
        {
            get
            {
                HeaderFooterImpl headerFooter = (HeaderFooterImpl)Child<HeaderFooterImpl>(Index.ToString());
                headerFooter.Init(Index, headers);
                return headerFooter;
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (WdHeaderFooterIndex index in new[] { WdHeaderFooterIndex.wdHeaderFooterPrimary, WdHeaderFooterIndex.wdHeaderFooterFirstPage, WdHeaderFooterIndex.wdHeaderFooterEvenPages })
            {
                yield return this[index];
            }
        }
    }

    public partial class HeaderFooterImpl
    {
        private Story story;

        internal DocumentImpl DocumentImpl => ((SectionImpl)((HeadersFootersImpl)Owner).Owner).DocumentImpl;

        internal void Init(WdHeaderFooterIndex index, bool header)
        {
            if (story != null)
            {
                return;
            }
            WdStoryType type = index == WdHeaderFooterIndex.wdHeaderFooterFirstPage
                ? (header ? WdStoryType.wdFirstPageHeaderStory : WdStoryType.wdFirstPageFooterStory)
                : index == WdHeaderFooterIndex.wdHeaderFooterEvenPages
                    ? (header ? WdStoryType.wdEvenPagesHeaderStory : WdStoryType.wdEvenPagesFooterStory)
                    : (header ? WdStoryType.wdPrimaryHeaderStory : WdStoryType.wdPrimaryFooterStory);
            story = new Story(DocumentImpl, type);
            DocumentImpl.HeaderFooterStories.Add(story);
            Exists = index == WdHeaderFooterIndex.wdHeaderFooterPrimary;
        }

        public object Parent => ((HeadersFootersImpl)Owner).Owner;

        public Range Range => RangeImpl.Over(this, story, 0, story.Text.Length);
    }

    public partial class StylesImpl
    {
        private readonly List<StyleImpl> items = new List<StyleImpl>();

        private List<StyleImpl> Items
        {
            get
            {
                // Only these four styles exist, so any other built-in name fails. Word's Styles
                // holds every built-in style.
                if (items.Count == 0)
                {
                    // The styles every new document has.
                    Add("Normal", WdStyleType.wdStyleTypeParagraph);
                    Add("Heading 1", WdStyleType.wdStyleTypeParagraph);
                    Add("Default Paragraph Font", WdStyleType.wdStyleTypeCharacter);
                    Add("Table Grid", WdStyleType.wdStyleTypeTable);
                }
                return items;
            }
        }

        private void Add(string name, WdStyleType type)
        {
            StyleImpl style = New<StyleImpl>();
            style.NameLocal = name;
            style.Set(nameof(Style.Type), type);
            items.Add(style);
        }

        public int Count => Items.Count;

        public Style this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    // Names must match exactly, case included.
                    return Items.FirstOrDefault(s => s.NameLocal == name) ?? throw Fail("Styles.Item : The requested member of the collection does not exist.");
                }
                return Items[ToIndex(Index) - 1];
            }
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class FontImpl : _Font
    {
        public Font Duplicate
        {
            get
            {
                FontImpl copy = New<FontImpl>();
                copy.CopyValuesFrom(this);
                return copy;
            }
        }
    }

    public partial class FieldsImpl
    {
        public int Count => 0;

        public Field this[int Index] => throw Fail("Fields.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator() => new List<Field>().GetEnumerator();
    }

    public partial class ContentControlsImpl
    {
        public int Count => 0;

        public ContentControl this[object Index] => throw Fail("ContentControls.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator() => new List<ContentControl>().GetEnumerator();
    }

    public partial class FootnotesImpl
    {
        public int Count => 0;

        public Footnote this[int Index] => throw Fail("Footnotes.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator() => new List<Footnote>().GetEnumerator();
    }

    public partial class EndnotesImpl
    {
        public int Count => 0;

        public Endnote this[int Index] => throw Fail("Endnotes.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator() => new List<Endnote>().GetEnumerator();
    }

    public partial class HyperlinksImpl
    {
        public int Count => 0;

        public Hyperlink this[object Index] => throw Fail("Hyperlinks.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator() => new List<Hyperlink>().GetEnumerator();
    }
}
