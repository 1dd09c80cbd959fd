// Stand-in for the PowerPoint primary interop assembly (Microsoft.Office.Interop.PowerPoint): slides, shapes,
// shape ranges, tables, tags, links and comments, with the members the callers use.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Slides : System.Collections.IEnumerable
    {
        Slide AddSlide(int Index, CustomLayout pCustomLayout);
        Application Application { get; }
        int Count { get; }
        Slide FindBySlideID(int SlideID);
        SlideRange Paste(int Index = -1);
        Slide this[object Index] { get; }
    }

    public interface Slide
    {
        Application Application { get; }
        Comments Comments { get; }
        void Copy();
        void Delete();
        void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0);
        Hyperlinks Hyperlinks { get; }
        MsoTriState HasNotesPage { get; }
        PpSlideLayout Layout { get; set; }
        void MoveTo(int toPos);
        string Name { get; set; }
        SlideRange NotesPage { get; }
        object Parent { get; }
        void Select();
        Shapes Shapes { get; }
        int SlideID { get; }
        int SlideIndex { get; }
        int SlideNumber { get; }
        SlideShowTransition SlideShowTransition { get; }
        Tags Tags { get; }
        ThemeColorScheme ThemeColorScheme { get; }
        CustomLayout CustomLayout { get; set; }
    }

    public interface SlideRange : System.Collections.IEnumerable
    {
        int Count { get; }
        Shapes Shapes { get; }
        Slide this[object Index] { get; }
    }

    public interface SlideShowTransition
    {
        MsoTriState Hidden { get; set; }
    }

    public interface Shapes : System.Collections.IEnumerable
    {
        Shape AddChart(XlChartType Type = XlChartType.xlColumnClustered, float Left = -1, float Top = -1, float Width = -1, float Height = -1);
        Shape AddOLEObject(float Left = 0, float Top = 0, float Width = -1, float Height = -1, string ClassName = "");
        Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1);
        Shape AddPlaceholder(PpPlaceholderType Type, float Left = -1, float Top = -1, float Width = -1, float Height = -1);
        Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height);
        Shape AddTable(int NumRows, int NumColumns, float Left = -1, float Top = -1, float Width = -1, float Height = -1);
        Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height);
        int Count { get; }
        ShapeRange Paste();
        Placeholders Placeholders { get; }
        ShapeRange Range(object Index = null);
        void SelectAll();
        Shape this[object Index] { get; }
    }

    public interface Placeholders : System.Collections.IEnumerable
    {
        int Count { get; }
        Shape this[int Index] { get; }
    }

    public interface PlaceholderFormat
    {
        PpPlaceholderType Type { get; }
    }

    public interface GroupShapes : System.Collections.IEnumerable
    {
        int Count { get; }
        ShapeRange Range(object Index);
        Shape this[object Index] { get; }
    }

    public interface Shape
    {
        string AlternativeText { get; set; }
        object Application { get; }
        void Apply();
        MsoAutoShapeType AutoShapeType { get; set; }
        Chart Chart { get; }
        MsoTriState Child { get; }
        void Copy();
        void Cut();
        void Delete();
        FillFormat Fill { get; }
        GroupShapes GroupItems { get; }
        MsoTriState HasChart { get; }
        MsoTriState HasSmartArt { get; }
        MsoTriState HasTable { get; }
        MsoTriState HasTextFrame { get; }
        float Height { get; set; }
        int Id { get; }
        float Left { get; set; }
        LineFormat Line { get; }
        LinkFormat LinkFormat { get; }
        MsoTriState LockAspectRatio { get; set; }
        string Name { get; set; }
        OLEFormat OLEFormat { get; }
        object Parent { get; }
        void PickUp();
        PictureFormat PictureFormat { get; }
        PlaceholderFormat PlaceholderFormat { get; }
        float Rotation { get; set; }
        void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft);
        void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft);
        void Select(MsoTriState Replace = MsoTriState.msoTrue);
        ShadowFormat Shadow { get; }
        Table Table { get; }
        Tags Tags { get; }
        TextFrame TextFrame { get; }
        TextFrame2 TextFrame2 { get; }
        ThreeDFormat ThreeD { get; }
        float Top { get; set; }
        MsoShapeType Type { get; }
        ShapeRange Ungroup();
        MsoTriState Visible { get; set; }
        float Width { get; set; }
        void ZOrder(MsoZOrderCmd ZOrderCmd);
        int ZOrderPosition { get; }
    }

    public interface ShapeRange : System.Collections.IEnumerable
    {
        void Apply();
        int Count { get; }
        void Distribute(MsoDistributeCmd DistributeCmd, MsoTriState RelativeTo);
        FillFormat Fill { get; }
        Shape Group();
        MsoTriState HasTable { get; }
        MsoTriState HasTextFrame { get; }
        object Parent { get; }
        void PickUp();
        PlaceholderFormat PlaceholderFormat { get; }
        MsoShapeType Type { get; }
        void Select(MsoTriState Replace = MsoTriState.msoTrue);
        Shape this[object Index] { get; }
    }

    public interface Tags
    {
        void Add(string Name, string Value);
        int Count { get; }
        void Delete(string Name);
        string Name(int Index);
        string Value(int Index);
        string this[string Name] { get; }
    }

    public interface Table
    {
        string AlternativeText { get; set; }
        Cell Cell(int Row, int Column);
        Columns Columns { get; }
        object Parent { get; }
        Rows Rows { get; }
        void ScaleProportionally(float scale);
    }

    public interface Rows : System.Collections.IEnumerable
    {
        Row Add(int BeforeRow = -1);
        int Count { get; }
        Row this[int Index] { get; }
    }

    public interface Row
    {
        CellRange Cells { get; }
        void Delete();
        float Height { get; set; }
    }

    public interface Columns : System.Collections.IEnumerable
    {
        Column Add(int BeforeColumn = -1);
        int Count { get; }
        Column this[int Index] { get; }
    }

    public interface Column
    {
        CellRange Cells { get; }
        void Delete();
        float Width { get; set; }
    }

    public interface CellRange : System.Collections.IEnumerable
    {
        int Count { get; }
        Cell this[int Index] { get; }
    }

    public interface Cell
    {
        Borders Borders { get; }
        void Merge(Cell MergeTo);
        bool Selected { get; }
        Shape Shape { get; }
    }

    public interface Borders
    {
        int Count { get; }
        LineFormat this[PpBorderType BorderType] { get; }
    }

    public interface Comments : System.Collections.IEnumerable
    {
        int Count { get; }
        Comment this[int Index] { get; }
    }

    public interface Comment
    {
        string Text { get; }
    }

    public interface Hyperlinks : System.Collections.IEnumerable
    {
        int Count { get; }
        Hyperlink this[int Index] { get; }
    }

    public interface Hyperlink
    {
        string Address { get; set; }
        object Parent { get; }
        string ScreenTip { get; set; }
        MsoTriState ShowAndReturn { get; set; }
        string SubAddress { get; set; }
        string TextToDisplay { get; set; }
        MsoHyperlinkType Type { get; }
    }

    public interface ActionSetting
    {
        object Parent { get; }
        Hyperlink Hyperlink { get; }
    }

    public interface LinkFormat
    {
        PpUpdateOption AutoUpdate { get; set; }
        string SourceFullName { get; set; }
    }

    public interface OLEFormat
    {
        void Activate();
        object Object { get; }
        string ProgID { get; }
    }
}
