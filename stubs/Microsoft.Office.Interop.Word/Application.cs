// Stand-in for the Word primary interop assembly (Microsoft.Office.Interop.Word): the application, its documents,
// windows, panes, views and selection, with the members the callers use. `new Application()` gives a plain
// in-memory Word (ApplicationClass, in Impl/); no Word is started.
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

    [ComImport]
    [Guid("00020970-0000-0000-C000-000000000046")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        void Activate();
        string Build { get; }
        LanguageSettings LanguageSettings { get; }
        float CentimetersToPoints(float Centimeters);
        float InchesToPoints(float Inches);
        float LinesToPoints(float Lines);
        float PointsToCentimeters(float Points);
        float PointsToInches(float Points);
        float PointsToLines(float Points);
        Document ActiveDocument { get; }
        ProtectedViewWindow ActiveProtectedViewWindow { get; }
        Window ActiveWindow { get; }
        COMAddIns COMAddIns { get; }
        string Caption { get; set; }
        CommandBars CommandBars { get; }
        WdAlertLevel DisplayAlerts { get; set; }
        Documents Documents { get; }
        FileDialog get_FileDialog(MsoFileDialogType FileDialogType);
        string Name { get; }
        Template NormalTemplate { get; }
        Options Options { get; }
        void ScreenRefresh();
        bool ScreenUpdating { get; set; }
        Selection Selection { get; }
        UndoRecord UndoRecord { get; }
        string Version { get; }
        bool Visible { get; set; }
        WdWindowState WindowState { get; set; }
        Windows Windows { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;
    }

    public interface Documents : System.Collections.IEnumerable
    {
        /// <summary>
        /// Omitted arguments arrive here as null. The real assembly declares these parameters as
        /// ref object, and the C# compiler fills an omitted one with Type.Missing, so code that
        /// checks for null will not see null against real Word.
        /// </summary>
        Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null);
        Application Application { get; }
        int Count { get; }
        Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null, object PasswordDocument = null, object PasswordTemplate = null, object Revert = null, object WritePasswordDocument = null, object WritePasswordTemplate = null, object Format = null, object Encoding = null, object Visible = null, object OpenAndRepair = null, object DocumentDirection = null, object NoEncodingDialog = null, object XMLTransform = null);
        Document this[object Index] { get; }
    }

    public interface Document
    {
        void Activate();
        Window ActiveWindow { get; }
        Application Application { get; }
        Bookmarks Bookmarks { get; }
        OfficeTheme DocumentTheme { get; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        int ComputeStatistics(WdStatistic Statistic, object IncludeFootnotesAndEndnotes = null);
        Range Content { get; }
        ContentControls ContentControls { get; }
        object CustomDocumentProperties { get; }
        Endnotes Endnotes { get; }
        Fields Fields { get; }
        bool Final { get; set; }
        Footnotes Footnotes { get; }
        Range GoTo(ref object What, ref object Which, ref object Count, ref object Name);
        InlineShapes InlineShapes { get; }
        string Name { get; }
        PageSetup PageSetup { get; }
        string Path { get; }
        WdProtectionType ProtectionType { get; }
        Range Range(ref object Start, ref object End);
        bool ReadOnly { get; }
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks, ref object CompatibilityMode);
        bool Saved { get; set; }
        Sections Sections { get; }
        void Select();
        Shapes Shapes { get; }
        StoryRanges StoryRanges { get; }
        Styles Styles { get; }
        Tables Tables { get; }
        bool Undo(ref object Times);
    }

    public interface Template
    {
        bool Saved { get; set; }
    }

    public interface Options
    {
        bool Pagination { get; set; }
        WdWrapTypeMerged PictureWrapType { get; set; }
    }

    public interface UndoRecord
    {
        void EndCustomRecord();
        void StartCustomRecord(string Name = "");
    }

    public interface ProtectedViewWindow
    {
        string Caption { get; }
    }

    public interface Windows : System.Collections.IEnumerable
    {
        int Count { get; }
        Window this[object Index] { get; }
    }

    public interface Window
    {
        void Activate();
        bool Active { get; }
        Pane ActivePane { get; }
        Application Application { get; }
        string Caption { get; set; }
        Document Document { get; }
        bool EnvelopeVisible { get; set; }
        int Hwnd { get; }
        Panes Panes { get; }
        Selection Selection { get; }
        void SetFocus();
        int UsableHeight { get; }
        int UsableWidth { get; }
        View View { get; }
        bool Visible { get; set; }
        WdWindowState WindowState { get; set; }
    }

    public interface Panes : System.Collections.IEnumerable
    {
        int Count { get; }
        Pane this[int Index] { get; }
    }

    public interface Pane
    {
        void Close();
        Document Document { get; }
        View View { get; }
    }

    public interface View
    {
        bool FullScreen { get; set; }
        bool ReadingLayout { get; set; }
        WdSeekView SeekView { get; set; }
        WdSpecialPane SplitSpecial { get; set; }
        WdViewType Type { get; set; }
    }

    public interface Selection
    {
        Cells Cells { get; }
        void Collapse(ref object Direction);
        Table ConvertToTable(ref object Separator, ref object NumRows, ref object NumColumns, ref object InitialColumnWidth, ref object Format, ref object ApplyBorders, ref object ApplyShading, ref object ApplyFont, ref object ApplyColor, ref object ApplyHeadingRows, ref object ApplyLastRow, ref object ApplyFirstColumn, ref object ApplyLastColumn, ref object AutoFit, ref object AutoFitBehavior, ref object DefaultTableBehavior);
        int Delete(ref object Unit, ref object Count);
        Document Document { get; }
        int Expand(ref object Unit);
        Font Font { get; set; }
        object get_Information(WdInformation Type);
        InlineShapes InlineShapes { get; }
        void InsertAfter(string Text);
        void InsertColumnsRight();
        void InsertParagraphAfter();
        void InsertRowsBelow(ref object NumRows);
        int MoveRight(ref object Unit, ref object Count, ref object Extend);
        ParagraphFormat ParagraphFormat { get; set; }
        Range Range { get; }
        Rows Rows { get; }
        void SetRange(int Start, int End);
        ShapeRange ShapeRange { get; }
        Tables Tables { get; }
        WdSelectionType Type { get; }
        void TypeParagraph();
        void TypeText(string Text);
    }
}
