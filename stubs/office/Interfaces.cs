// Stand-in for the Office shared type library (office.dll, Microsoft.Office.Core): the interfaces,
// event interfaces and delegates the code calls, with the names and shapes its callers use.
// The classes behind them are in StandIn/.
using System.Collections;
using System.Runtime.InteropServices;
using stdole;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Unlike office.dll, where each of these is a [ComImport] interface with its own GUID and
    /// dispatch ids, in this stub only COMAddIns below carries [ComImport] and a GUID, and the rest
    /// are plain .NET interfaces.
    /// </summary>
    public interface _IMsoDispObj
    {
        object Application { get; }
        int Creator { get; }
    }

    public interface _IMsoOleAccDispObj : _IMsoDispObj
    {
    }

    // Command bars

    public delegate void _CommandBarsEvents_OnUpdateEventHandler();

    public interface _CommandBarsEvents_Event
    {
        event _CommandBarsEvents_OnUpdateEventHandler OnUpdate;
    }

    /// <summary>
    /// office.dll's _CommandBars has more members than these, for example DisplayTooltips and
    /// ReleaseFocus; this stub declares only the ones listed here.
    /// </summary>
    public interface _CommandBars : _IMsoDispObj, IEnumerable
    {
        CommandBar ActiveMenuBar { get; }
        int Count { get; }
        CommandBar this[object Index] { get; }
        CommandBar Add([Optional] object Name, [Optional] object Position, [Optional] object MenuBar, [Optional] object Temporary);
        CommandBarControl FindControl([Optional] object Type, [Optional] object Id, [Optional] object Tag, [Optional] object Visible);
        void ExecuteMso(string idMso);
        bool GetEnabledMso(string idMso);
        bool GetVisibleMso(string idMso);
        bool GetPressedMso(string idMso);
        string GetLabelMso(string idMso);
        string GetScreentipMso(string idMso);
        string GetSupertipMso(string idMso);
    }

    public interface CommandBars : _CommandBars, _CommandBarsEvents_Event
    {
    }

    public interface CommandBar : _IMsoOleAccDispObj
    {
        string Name { get; set; }
        CommandBarControls Controls { get; }
        int Id { get; }
        int Index { get; }
        int Left { get; set; }
        int Top { get; set; }
        int RowIndex { get; set; }
        MsoBarPosition Position { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        object Parent { get; }
        void Delete();
        CommandBarControl FindControl([Optional] object Type, [Optional] object Id, [Optional] object Tag, [Optional] object Visible, [Optional] object Recursive);
    }

    public interface CommandBarControls : _IMsoDispObj, IEnumerable
    {
        int Count { get; }
        CommandBar Parent { get; }
        CommandBarControl this[object Index] { get; }
        CommandBarControl Add([Optional] object Type, [Optional] object Id, [Optional] object Parameter, [Optional] object Before, [Optional] object Temporary);
    }

    public interface CommandBarControl : _IMsoOleAccDispObj
    {
        bool BeginGroup { get; set; }
        string Caption { get; set; }
        bool Enabled { get; set; }
        int Id { get; }
        int Index { get; }
        string Tag { get; set; }
        string TooltipText { get; set; }
        string Parameter { get; set; }
        string OnAction { get; set; }
        MsoControlType Type { get; }
        bool Visible { get; set; }
        CommandBar Parent { get; }
        void Delete([Optional] object Temporary);
        void Execute();
        CommandBarControl Move([Optional] object Bar, [Optional] object Before);
        void SetFocus();
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public interface _CommandBarButtonEvents_Event
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    public interface _CommandBarButton : CommandBarControl
    {
        int FaceId { get; set; }
        IPictureDisp Mask { get; set; }
        IPictureDisp Picture { get; set; }
        MsoButtonStyle Style { get; set; }
    }

    public interface CommandBarButton : _CommandBarButton, _CommandBarButtonEvents_Event
    {
    }

    public interface CommandBarPopup : CommandBarControl
    {
        CommandBar CommandBar { get; }
        CommandBarControls Controls { get; }
    }

    public delegate void _CommandBarComboBoxEvents_ChangeEventHandler(CommandBarComboBox Ctrl);

    public interface _CommandBarComboBoxEvents_Event
    {
        event _CommandBarComboBoxEvents_ChangeEventHandler Change;
    }

    public interface _CommandBarComboBox : CommandBarControl
    {
        void AddItem(string Text, [Optional] object Index);
        void Clear();
        /// <summary>
        /// In office.dll, List is a read-write indexed property, so it also has a set_List; this
        /// stub gives only the getter.
        /// </summary>
        string get_List(int Index);
        int ListCount { get; }
        int ListIndex { get; set; }
        MsoComboStyle Style { get; set; }
        string Text { get; set; }
    }

    public interface CommandBarComboBox : _CommandBarComboBox, _CommandBarComboBoxEvents_Event
    {
    }

    // COM add-ins

    public interface COMAddIn : _IMsoDispObj
    {
        string Description { get; set; }
        string ProgId { get; }
        string Guid { get; }
        bool Connect { get; set; }
        object Object { get; set; }
        object Parent { get; }
    }

    // [ComImport] as in Office's library: callers pass Item's index without ref.
    [ComImport, Guid("6DBC74BC-4199-4559-9BA9-2F9BD212687D")]
    public interface COMAddIns : _IMsoDispObj, IEnumerable
    {
        int Count { get; }
        object Parent { get; }
        COMAddIn Item(ref object Index);
        void Update();
    }

    // Ribbon

    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
        void InvalidateControlMso(string ControlID);
        /// <summary>
        /// office.dll's IRibbonUI also has ActivateTabMso and ActivateTabQ; this stub declares only
        /// ActivateTab.
        /// </summary>
        void ActivateTab(string ControlID);
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    // Custom task panes (COM add-ins)

    public delegate void _CustomTaskPaneEvents_VisibleStateChangeEventHandler(CustomTaskPane CustomTaskPaneInst);

    public delegate void _CustomTaskPaneEvents_DockPositionStateChangeEventHandler(CustomTaskPane CustomTaskPaneInst);

    public interface _CustomTaskPaneEvents_Event
    {
        event _CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;
        event _CustomTaskPaneEvents_DockPositionStateChangeEventHandler DockPositionStateChange;
    }

    public interface _CustomTaskPane
    {
        string Title { get; }
        object Application { get; }
        object Window { get; }
        bool Visible { get; set; }
        object ContentControl { get; }
        int Height { get; set; }
        int Width { get; set; }
        MsoCTPDockPosition DockPosition { get; set; }
        MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }
        void Delete();
    }

    public interface CustomTaskPane : _CustomTaskPane, _CustomTaskPaneEvents_Event
    {
    }

    public interface ICTPFactory
    {
        CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, [Optional] object CTPParentWindow);
    }

    public interface ICustomTaskPaneConsumer
    {
        void CTPFactoryAvailable(ICTPFactory CTPFactoryInst);
    }

    // Language, document properties, file dialogs

    public interface LanguageSettings : _IMsoDispObj
    {
        int this[MsoAppLanguageID Id] { get; }
    }

    public interface DocumentProperty
    {
        string Name { get; set; }
        object Value { get; set; }
        void Delete();
    }

    public interface DocumentProperties : IEnumerable
    {
        int Count { get; }
        DocumentProperty this[object Index] { get; }
        DocumentProperty Add(string Name, bool LinkToContent, [Optional] object Type, [Optional] object Value, [Optional] object LinkSource);
    }

    public interface FileDialogSelectedItems : IEnumerable
    {
        int Count { get; }
        string Item(int Index);
    }

    public interface FileDialog : _IMsoDispObj
    {
        string Title { get; set; }
        string InitialFileName { get; set; }
        bool AllowMultiSelect { get; set; }
        FileDialogSelectedItems SelectedItems { get; }
        MsoFileDialogType DialogType { get; }
        int Show();
        void Execute();
    }

    // Drawing formats

    public interface ColorFormat : _IMsoDispObj
    {
        int RGB { get; set; }
        int SchemeColor { get; set; }
        MsoThemeColorIndex ObjectThemeColor { get; set; }
        float TintAndShade { get; set; }
        float Brightness { get; set; }
        MsoColorType Type { get; }
    }

    public interface GradientStop : _IMsoDispObj
    {
        ColorFormat Color { get; }
        float Position { get; set; }
        float Transparency { get; set; }
    }

    public interface GradientStops : _IMsoDispObj, IEnumerable
    {
        int Count { get; }
        GradientStop this[int Index] { get; }
        void Insert(int RGB, float Position, float Transparency, int Index);
        void Insert2(int RGB, float Position, float Transparency, int Index, float Brightness);
        void Delete(int Index);
    }

    public interface FillFormat : _IMsoDispObj
    {
        ColorFormat BackColor { get; set; }
        ColorFormat ForeColor { get; set; }
        float GradientAngle { get; set; }
        MsoGradientColorType GradientColorType { get; }
        float GradientDegree { get; }
        GradientStops GradientStops { get; }
        MsoGradientStyle GradientStyle { get; }
        int GradientVariant { get; }
        MsoPatternType Pattern { get; }
        MsoPresetGradientType PresetGradientType { get; }
        MsoPresetTexture PresetTexture { get; }
        MsoTriState RotateWithObject { get; set; }
        MsoTextureAlignment TextureAlignment { get; set; }
        float TextureHorizontalScale { get; set; }
        string TextureName { get; }
        float TextureOffsetX { get; set; }
        float TextureOffsetY { get; set; }
        MsoTextureType TextureType { get; }
        float Transparency { get; set; }
        MsoFillType Type { get; }
        MsoTriState Visible { get; set; }
        void Solid();
        void Patterned(MsoPatternType Pattern);
        void PresetGradient(MsoGradientStyle Style, int Variant, MsoPresetGradientType PresetGradientType);
        void PresetTextured(MsoPresetTexture PresetTexture);
        void UserPicture(string PictureFile);
        void UserTextured(string TextureFile);
    }

    public interface LineFormat : _IMsoDispObj
    {
        ColorFormat BackColor { get; set; }
        ColorFormat ForeColor { get; set; }
        MsoLineDashStyle DashStyle { get; set; }
        MsoLineStyle Style { get; set; }
        float Transparency { get; set; }
        MsoTriState Visible { get; set; }
        float Weight { get; set; }
    }

    public interface ShadowFormat : _IMsoDispObj
    {
        float Blur { get; set; }
        ColorFormat ForeColor { get; set; }
        MsoTriState Obscured { get; set; }
        float OffsetX { get; set; }
        float OffsetY { get; set; }
        MsoTriState RotateWithShape { get; set; }
        float Size { get; set; }
        MsoShadowStyle Style { get; set; }
        float Transparency { get; set; }
        MsoShadowType Type { get; set; }
        MsoTriState Visible { get; set; }
        void IncrementOffsetX(float Increment);
        void IncrementOffsetY(float Increment);
    }

    public interface GlowFormat
    {
        ColorFormat Color { get; }
        float Radius { get; set; }
        float Transparency { get; set; }
    }

    public interface ReflectionFormat
    {
        float Blur { get; set; }
        float Offset { get; set; }
        float Size { get; set; }
        float Transparency { get; set; }
        MsoReflectionType Type { get; set; }
    }

    public interface Font2 : _IMsoDispObj
    {
        FillFormat Fill { get; }
        GlowFormat Glow { get; }
        LineFormat Line { get; }
        ReflectionFormat Reflection { get; }
        ShadowFormat Shadow { get; }
        float Size { get; set; }
        MsoTextUnderlineType UnderlineStyle { get; set; }
    }

    public interface ParagraphFormat2 : _IMsoDispObj
    {
        MsoParagraphAlignment Alignment { get; set; }
        MsoTriState LineRuleWithin { get; set; }
        float SpaceWithin { get; set; }
        MsoTextDirection TextDirection { get; set; }
        MsoTriState WordWrap { get; set; }
    }

    public interface TextRange2 : _IMsoDispObj
    {
        string Text { get; set; }
        Font2 Font { get; }
        ParagraphFormat2 ParagraphFormat { get; }
    }

    public interface TextColumn2 : _IMsoDispObj
    {
        int Number { get; set; }
        float Spacing { get; set; }
    }

    public interface TextFrame2 : _IMsoDispObj
    {
        TextRange2 TextRange { get; }
        TextColumn2 Column { get; }
    }

    // Themes

    public interface ThemeColor : _IMsoDispObj
    {
        int RGB { get; set; }
        MsoThemeColorSchemeIndex ThemeColorSchemeIndex { get; }
    }

    public interface ThemeColorScheme : _IMsoDispObj, IEnumerable
    {
        int Count { get; }
        ThemeColor Colors(MsoThemeColorSchemeIndex Index);
        int GetCustomColor(string Name);
    }

    public interface OfficeTheme : _IMsoDispObj
    {
        ThemeColorScheme ThemeColorScheme { get; }
    }
}
