// Stand-in for the Word primary interop assembly (Microsoft.Office.Interop.Word): ranges of text, bookmarks,
// fields, content controls, hyperlinks, notes, sections, headers and footers, styles and fonts, with the members
// the callers use.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public interface Range
    {
        Application Application { get; }
        Bookmarks Bookmarks { get; }
        Cells Cells { get; }
        /// <summary>
        /// Direction must be passed here, and so must Unit and Count in Move, MoveEnd, MoveStart
        /// and Next. Word's interop assembly marks these parameters optional, so callers of the
        /// real one may leave them out.
        /// </summary>
        void Collapse(ref object Direction);
        Columns Columns { get; }
        void Cut();
        Document Document { get; }
        Range Duplicate { get; }
        int End { get; set; }
        Font Font { get; set; }
        object get_Information(WdInformation Type);
        Hyperlinks Hyperlinks { get; }
        WdColorIndex HighlightColorIndex { get; set; }
        InlineShapes InlineShapes { get; }
        bool InRange(Range Range);
        int Move(ref object Unit, ref object Count);
        int MoveEnd(ref object Unit, ref object Count);
        int MoveStart(ref object Unit, ref object Count);
        Range Next(ref object Unit, ref object Count);
        Range NextStoryRange { get; }
        PageSetup PageSetup { get; }
        ParagraphFormat ParagraphFormat { get; set; }
        void Paste();
        void PasteAndFormat(WdRecoveryType Type);
        Sections Sections { get; }
        void Select();
        void SetRange(int Start, int End);
        ShapeRange ShapeRange { get; }
        int Start { get; set; }
        WdStoryType StoryType { get; }
        object Style { get; set; }
        Tables Tables { get; }
        string Text { get; set; }
        Words Words { get; }
    }

    public interface Words : System.Collections.IEnumerable
    {
        int Count { get; }
        Range this[int Index] { get; }
    }

    public interface StoryRanges : System.Collections.IEnumerable
    {
        int Count { get; }
        Range this[WdStoryType Index] { get; }
    }

    public interface Bookmarks : System.Collections.IEnumerable
    {
        /// <summary>
        /// Range is a plain parameter with a default of null here, while Word's interop assembly
        /// declares it as an optional ref object.
        /// </summary>
        Bookmark Add(string Name, object Range = null);
        int Count { get; }
        bool Exists(string Name);
        bool ShowHidden { get; set; }
        Bookmark this[object Index] { get; }
    }

    public interface Bookmark
    {
        void Delete();
        int End { get; set; }
        string Name { get; }
        Range Range { get; }
        int Start { get; set; }
    }

    public interface Fields : System.Collections.IEnumerable
    {
        int Count { get; }
        Field this[int Index] { get; }
    }

    public interface Field
    {
        Range Code { get; set; }
        Range Result { get; set; }
    }

    public interface ContentControls : System.Collections.IEnumerable
    {
        int Count { get; }
        ContentControl this[object Index] { get; }
    }

    public interface ContentControl
    {
        void Delete(bool DeleteContents = false);
        Range Range { get; }
    }

    public interface Hyperlinks : System.Collections.IEnumerable
    {
        int Count { get; }
        Hyperlink this[object Index] { get; }
    }

    public interface Hyperlink
    {
        string Address { get; set; }
        void Delete();
        Range Range { get; }
        string TextToDisplay { get; set; }
    }

    public interface Footnotes : System.Collections.IEnumerable
    {
        int Count { get; }
        Footnote this[int Index] { get; }
    }

    public interface Footnote
    {
        Range Range { get; }
    }

    public interface Endnotes : System.Collections.IEnumerable
    {
        int Count { get; }
        Endnote this[int Index] { get; }
    }

    public interface Endnote
    {
        Range Range { get; }
    }

    public interface Sections : System.Collections.IEnumerable
    {
        int Count { get; }
        Section this[int Index] { get; }
    }

    public interface Section
    {
        HeadersFooters Footers { get; }
        HeadersFooters Headers { get; }
        PageSetup PageSetup { get; }
        object Parent { get; }
    }

    public interface HeadersFooters : System.Collections.IEnumerable
    {
        int Count { get; }
        HeaderFooter this[WdHeaderFooterIndex Index] { get; }
    }

    public interface HeaderFooter
    {
        bool Exists { get; set; }
        bool LinkToPrevious { get; set; }
        object Parent { get; }
        Range Range { get; }
        Shapes Shapes { get; }
    }

    public interface PageSetup
    {
        float BottomMargin { get; set; }
        int DifferentFirstPageHeaderFooter { get; set; }
        float LeftMargin { get; set; }
        int OddAndEvenPagesHeaderFooter { get; set; }
        float PageHeight { get; set; }
        float PageWidth { get; set; }
        float RightMargin { get; set; }
        float TopMargin { get; set; }
    }

    public interface Styles : System.Collections.IEnumerable
    {
        int Count { get; }
        Style this[object Index] { get; }
    }

    public interface Style
    {
        Font Font { get; set; }
        string NameLocal { get; set; }
        TableStyle Table { get; }
        WdStyleType Type { get; }
    }

    /// <summary>
    /// _Font here extends Font and adds nothing of its own. In Word's interop assembly the relation
    /// runs the other way: Font extends _Font, which declares the members.
    /// </summary>
    public interface _Font : Font
    {
    }

    public interface Font
    {
        int AllCaps { get; set; }
        WdAnimation Animation { get; set; }
        int Bold { get; set; }
        WdColor Color { get; set; }
        int DoubleStrikeThrough { get; set; }
        Font Duplicate { get; }
        int Emboss { get; set; }
        int Engrave { get; set; }
        FillFormat Fill { get; }
        int Hidden { get; set; }
        int Italic { get; set; }
        string Name { get; set; }
        int Outline { get; set; }
        Shading Shading { get; }
        int Shadow { get; set; }
        float Size { get; set; }
        int StrikeThrough { get; set; }
        WdUnderline Underline { get; set; }
    }

    public interface ParagraphFormat
    {
        WdParagraphAlignment Alignment { get; set; }
        float LeftIndent { get; set; }
        float LineSpacing { get; set; }
        WdLineSpacing LineSpacingRule { get; set; }
        float RightIndent { get; set; }
        Shading Shading { get; }
        float SpaceAfter { get; set; }
        float SpaceBefore { get; set; }
    }

    public interface Shading
    {
        WdColor BackgroundPatternColor { get; set; }
        WdColor ForegroundPatternColor { get; set; }
        WdTextureIndex Texture { get; set; }
    }
}
