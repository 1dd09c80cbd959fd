// Stand-in for the Word primary interop assembly (Microsoft.Office.Interop.Word): tables, rows, columns, cells,
// borders and table styles, inline and floating shapes and their formats, with the members the callers use.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public interface Tables : System.Collections.IEnumerable
    {
        Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null);
        int Count { get; }
        Table this[int Index] { get; }
    }

    public interface Table
    {
        Application Application { get; }
        void AutoFitBehavior(WdAutoFitBehavior Behavior);
        Borders Borders { get; set; }
        Cell Cell(int Row, int Column);
        Columns Columns { get; }
        void Delete();
        string Descr { get; set; }
        Range Range { get; }
        Rows Rows { get; }
        void Select();
        object Style { get; set; }
        string Title { get; set; }
        bool Uniform { get; }
    }

    public interface Rows : System.Collections.IEnumerable
    {
        Row Add(ref object BeforeRow);
        int Count { get; }
        WdRowHeightRule HeightRule { get; set; }
        float VerticalPosition { get; set; }
        int WrapAroundText { get; set; }
        Row this[int Index] { get; }
    }

    public interface Row
    {
        Borders Borders { get; set; }
        Cells Cells { get; }
        void Delete();
        float Height { get; set; }
        void Select();
        Shading Shading { get; }
    }

    public interface Columns : System.Collections.IEnumerable
    {
        Column Add(object BeforeColumn = null);
        int Count { get; }
        WdPreferredWidthType PreferredWidthType { get; set; }
        Column this[int Index] { get; }
    }

    public interface Column
    {
        Cells Cells { get; }
        void Delete();
        void Select();
        void SetWidth(float ColumnWidth, WdRulerStyle RulerStyle);
        float Width { get; set; }
    }

    public interface Cells : System.Collections.IEnumerable
    {
        int Count { get; }
        void Merge();
        void Split(ref object NumRows, ref object NumColumns, ref object MergeBeforeSplit);
        Cell this[int Index] { get; }
    }

    public interface Cell
    {
        Borders Borders { get; set; }
        int ColumnIndex { get; }
        float Height { get; set; }
        void Merge(Cell MergeTo);
        Range Range { get; }
        int RowIndex { get; }
        void Select();
        Shading Shading { get; }
        float Width { get; set; }
    }

    public interface Borders : System.Collections.IEnumerable
    {
        int Enable { get; set; }
        bool Shadow { get; set; }
        Border this[WdBorderType Index] { get; }
    }

    public interface Border
    {
        WdColor Color { get; set; }
        WdLineStyle LineStyle { get; set; }
        WdLineWidth LineWidth { get; set; }
        bool Visible { get; set; }
    }

    public interface TableStyle
    {
        WdRowAlignment Alignment { get; set; }
        int AllowBreakAcrossPage { get; set; }
        bool AllowPageBreaks { get; set; }
        Borders Borders { get; set; }
        float BottomPadding { get; set; }
        int ColumnStripe { get; set; }
        ConditionalStyle Condition(WdConditionCode ConditionCode);
        int Creator { get; }
        float LeftIndent { get; set; }
        float LeftPadding { get; set; }
        float RightPadding { get; set; }
        int RowStripe { get; set; }
        Shading Shading { get; }
        float Spacing { get; set; }
        WdTableDirection TableDirection { get; set; }
        float TopPadding { get; set; }
    }

    public interface ConditionalStyle
    {
        Borders Borders { get; set; }
        float BottomPadding { get; set; }
        int Creator { get; }
        Font Font { get; set; }
        float LeftPadding { get; set; }
        float RightPadding { get; set; }
        Shading Shading { get; }
        float TopPadding { get; set; }
    }

    public interface InlineShapes : System.Collections.IEnumerable
    {
        InlineShape AddChart(Microsoft.Office.Core.XlChartType Type, object Range = null);
        InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null);
        int Count { get; }
        InlineShape this[int Index] { get; }
    }

    public interface InlineShape
    {
        string AlternativeText { get; set; }
        Application Application { get; }
        Chart Chart { get; }
        Shape ConvertToShape();
        void Delete();
        MsoTriState HasChart { get; }
        float Height { get; set; }
        MsoTriState HasSmartArt { get; }
        MsoTriState LockAspectRatio { get; set; }
        object Parent { get; }
        Range Range { get; }
        float ScaleHeight { get; set; }
        float ScaleWidth { get; set; }
        TextEffectFormat TextEffect { get; }
        string Title { get; set; }
        WdInlineShapeType Type { get; }
        float Width { get; set; }
    }

    public interface TextEffectFormat
    {
        string Text { get; set; }
    }

    public interface Shapes : System.Collections.IEnumerable
    {
        Shape AddChart(Microsoft.Office.Core.XlChartType Type, object Left = null, object Top = null, object Width = null, object Height = null, object Anchor = null);
        Shape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Left = null, object Top = null, object Width = null, object Height = null, object Anchor = null);
        int Count { get; }
        object Parent { get; }
        Shape this[object Index] { get; }
    }

    public interface CanvasShapes : System.Collections.IEnumerable
    {
        int Count { get; }
        Shape this[object Index] { get; }
    }

    public interface ShapeRange : System.Collections.IEnumerable
    {
        int Count { get; }
        object Parent { get; }
        MsoShapeType Type { get; }
        WrapFormat WrapFormat { get; }
        Shape this[object Index] { get; }
    }

    public interface Shape
    {
        string AlternativeText { get; set; }
        Range Anchor { get; }
        Application Application { get; }
        CanvasShapes CanvasItems { get; }
        Chart Chart { get; }
        void Delete();
        FillFormat Fill { get; }
        MsoTriState HasChart { get; }
        float Height { get; set; }
        MsoTriState HasSmartArt { get; }
        int ID { get; }
        float Left { get; set; }
        LineFormat Line { get; }
        MsoTriState LockAspectRatio { get; set; }
        string Name { get; set; }
        OLEFormat OLEFormat { get; }
        object Parent { get; }
        PictureFormat PictureFormat { get; }
        WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        float Rotation { get; set; }
        void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, object Scale = null);
        void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, object Scale = null);
        void Select(object Replace = null);
        ShadowFormat Shadow { get; }
        TextFrame TextFrame { get; }
        float Top { get; set; }
        MsoShapeType Type { get; }
        float Width { get; set; }
        WrapFormat WrapFormat { get; }
        int ZOrderPosition { get; }
    }

    public interface TextFrame
    {
        int HasText { get; }
        Range TextRange { get; }
    }

    public interface WrapFormat
    {
        int AllowOverlap { get; set; }
        float DistanceBottom { get; set; }
        float DistanceLeft { get; set; }
        float DistanceRight { get; set; }
        float DistanceTop { get; set; }
        WdWrapSideType Side { get; set; }
        WdWrapType Type { get; set; }
    }

    public interface OLEFormat
    {
        string ProgID { get; }
    }

    public interface PictureFormat
    {
        float Brightness { get; set; }
        float Contrast { get; set; }
    }

    public interface ColorFormat
    {
        int RGB { get; set; }
    }

    public interface FillFormat
    {
        ColorFormat BackColor { get; }
        ColorFormat ForeColor { get; }
        MsoPatternType Pattern { get; }
        void Patterned(MsoPatternType Pattern);
        void Solid();
        float Transparency { get; set; }
        MsoFillType Type { get; }
        MsoTriState Visible { get; set; }
    }

    public interface LineFormat
    {
        MsoLineDashStyle DashStyle { get; set; }
        ColorFormat ForeColor { get; }
        MsoLineStyle Style { get; set; }
        float Transparency { get; set; }
        MsoTriState Visible { get; set; }
        float Weight { get; set; }
    }

    public interface ShadowFormat
    {
        float Blur { get; set; }
        ColorFormat ForeColor { get; }
        float OffsetX { get; set; }
        float OffsetY { get; set; }
        float Size { get; set; }
        float Transparency { get; set; }
        MsoShadowType Type { get; set; }
        MsoTriState Visible { get; set; }
    }
}
