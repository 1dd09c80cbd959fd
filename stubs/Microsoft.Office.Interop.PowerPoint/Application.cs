// Stand-in for the PowerPoint primary interop assembly (Microsoft.Office.Interop.PowerPoint): the application,
// its presentations, windows, views and selection, with the members the callers use. `new Application()` gives
// a plain in-memory PowerPoint (ApplicationClass, in Impl/); no PowerPoint is started.
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_WindowSelectionChangeEventHandler(Selection Sel);
    public delegate void EApplication_SlideSelectionChangedEventHandler(SlideRange SldRange);
    public delegate void EApplication_PresentationBeforeSaveEventHandler(Presentation Pres, ref bool Cancel);

    [ComImport]
    [Guid("91493442-5A91-11CF-8700-00AA0060263B")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        void Activate();
        string Build { get; }
        LanguageSettings LanguageSettings { get; }
        Presentation ActivePresentation { get; }
        ProtectedViewWindow ActiveProtectedViewWindow { get; }
        DocumentWindow ActiveWindow { get; }
        COMAddIns COMAddIns { get; }
        CommandBars CommandBars { get; }
        PpAlertLevel DisplayAlerts { get; set; }
        int HWND { get; }
        bool IsSandboxed { get; }
        string Name { get; }
        Presentations Presentations { get; }
        ProtectedViewWindows ProtectedViewWindows { get; }
        void Quit();
        SlideShowWindows SlideShowWindows { get; }
        void StartNewUndoEntry();
        string Version { get; }
        MsoTriState Visible { get; set; }
        PpWindowState WindowState { get; set; }
        DocumentWindows Windows { get; }
        event EApplication_WindowSelectionChangeEventHandler WindowSelectionChange;
        event EApplication_SlideSelectionChangedEventHandler SlideSelectionChanged;
        event EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;
    }

    public interface Presentations : System.Collections.IEnumerable
    {
        int Count { get; }
        Presentation this[object Index] { get; }
        Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue);
        Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue);
    }

    public interface Presentation
    {
        Application Application { get; }
        void ApplyTemplate(string FileName);
        bool CanCheckIn();
        void Close();
        bool Final { get; set; }
        string FullName { get; }
        string Name { get; }
        DocumentWindow NewWindow();
        PageSetup PageSetup { get; }
        string Path { get; }
        PrintOptions PrintOptions { get; }
        MsoTriState ReadOnly { get; }
        void Save();
        void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed);
        Master SlideMaster { get; }
        SlideShowWindow SlideShowWindow { get; }
        Slides Slides { get; }
        Tags Tags { get; }
        string TemplateName { get; }
        DocumentWindows Windows { get; }
    }

    public interface DocumentWindows : System.Collections.IEnumerable
    {
        object _Index(int Index);
        int Count { get; }
        DocumentWindow this[int Index] { get; }
    }

    public interface DocumentWindow
    {
        Application Application { get; }
        void Activate();
        MsoTriState Active { get; }
        Pane ActivePane { get; }
        string Caption { get; }
        int HWND { get; }
        float Height { get; set; }
        float Width { get; set; }
        Panes Panes { get; }
        Selection Selection { get; }
        View View { get; }
        PpViewType ViewType { get; set; }
        PpWindowState WindowState { get; set; }
        Presentation Presentation { get; }
    }

    public interface ProtectedViewWindows : System.Collections.IEnumerable
    {
        object _Index(int Index);
        int Count { get; }
    }

    public interface ProtectedViewWindow
    {
        int HWND { get; }
        string Caption { get; }
        Presentation Presentation { get; }
    }

    public interface Panes
    {
        int Count { get; }
        Pane this[int Index] { get; }
    }

    public interface Pane
    {
        void Activate();
        MsoTriState Active { get; }
        PpViewType ViewType { get; }
    }

    public interface View
    {
        void GotoSlide(int Index);
        object Slide { get; set; }
    }

    public interface Selection
    {
        Application Application { get; }
        ShapeRange ChildShapeRange { get; }
        void Copy();
        bool HasChildShapeRange { get; }
        ShapeRange ShapeRange { get; }
        SlideRange SlideRange { get; }
        TextRange TextRange { get; }
        PpSelectionType Type { get; }
        void Unselect();
    }

    public interface SlideShowWindows
    {
        int Count { get; }
        SlideShowWindow this[int Index] { get; }
    }

    public interface SlideShowWindow
    {
        Application Application { get; }
        SlideShowView View { get; }
    }

    public interface SlideShowView
    {
        void GotoSlide(int Index, MsoTriState ResetSlide = MsoTriState.msoTrue);
    }

    public interface PageSetup
    {
        float SlideHeight { get; set; }
        float SlideWidth { get; set; }
    }

    public interface PrintOptions
    {
        PpPrintRangeType RangeType { get; set; }
        PrintRanges Ranges { get; }
    }

    public interface PrintRanges
    {
        PrintRange Add(int Start, int End);
        void ClearAll();
        int Count { get; }
    }

    public interface PrintRange
    {
        int Start { get; }
        int End { get; }
    }

    public interface Master
    {
        CustomLayouts CustomLayouts { get; }
        float Height { get; }
        TextStyles TextStyles { get; }
        float Width { get; }
    }

    public interface CustomLayouts
    {
        int Count { get; }
        CustomLayout this[int Index] { get; }
    }

    public interface CustomLayout
    {
        string Name { get; set; }
    }

    public interface TextStyles
    {
        int Count { get; }
        TextStyle this[PpTextStyleType Type] { get; }
    }

    public interface TextStyle
    {
        TextStyleLevels Levels { get; }
        TextFrame TextFrame { get; }
    }

    public interface TextStyleLevels
    {
        int Count { get; }
        TextStyleLevel this[int Level] { get; }
    }

    public interface TextStyleLevel
    {
        Font Font { get; }
        ParagraphFormat ParagraphFormat { get; }
    }
}
