// Stand-in for PowerPoint's objects (Microsoft.Office.Interop.PowerPoint): the plain members of the classes behind the interfaces.
// A property keeps the value set on it and gives it back; an object property gives the one child object
// that belongs to its owner; a method the stand-in cannot carry out says so.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class ApplicationClass : StandInObject, Application
    {
        public PpAlertLevel DisplayAlerts { get => Get<PpAlertLevel>(nameof(DisplayAlerts)); set => Set(nameof(DisplayAlerts), value); }
        public bool IsSandboxed => Get<bool>(nameof(IsSandboxed));
        public PpWindowState WindowState { get => Get<PpWindowState>(nameof(WindowState)); set => Set(nameof(WindowState), value); }
    }

    public partial class PresentationsImpl : StandInObject, Presentations
    {
    }

    public partial class PresentationImpl : StandInObject, Presentation
    {
        public Application Application => App;
        public void ApplyTemplate(string FileName) => throw new NotSupportedException("The stand-in does not do Presentation.ApplyTemplate.");
        public bool Final { get => Get<bool>(nameof(Final)); set => Set(nameof(Final), value); }
        public PageSetup PageSetup => (PageSetup)Child<PageSetupImpl>(nameof(PageSetup));
        public PrintOptions PrintOptions => (PrintOptions)Child<PrintOptionsImpl>(nameof(PrintOptions));
        public Master SlideMaster => (Master)Child<MasterImpl>(nameof(SlideMaster));
        public Tags Tags => (Tags)Child<TagsImpl>(nameof(Tags));
        public string TemplateName => Get<string>(nameof(TemplateName));
    }

    public partial class DocumentWindowsImpl : StandInObject, DocumentWindows
    {
    }

    public partial class DocumentWindowImpl : StandInObject, DocumentWindow
    {
        public Application Application => App;
        public float Height { get => Get<float>(nameof(Height)); set => Set(nameof(Height), value); }
        public float Width { get => Get<float>(nameof(Width)); set => Set(nameof(Width), value); }
        public Panes Panes => (Panes)Child<PanesImpl>(nameof(Panes));
        public PpViewType ViewType { get => Get<PpViewType>(nameof(ViewType)); set => Set(nameof(ViewType), value); }
        public PpWindowState WindowState { get => Get<PpWindowState>(nameof(WindowState)); set => Set(nameof(WindowState), value); }
    }

    public partial class ProtectedViewWindowsImpl : StandInObject, ProtectedViewWindows
    {
    }

    public partial class ProtectedViewWindowImpl : StandInObject, ProtectedViewWindow
    {
        public int HWND => Get<int>(nameof(HWND));
        public string Caption => Get<string>(nameof(Caption));
        public Presentation Presentation => (Presentation)Child<PresentationImpl>(nameof(Presentation));
    }

    public partial class PanesImpl : StandInObject, Panes
    {
    }

    public partial class PaneImpl : StandInObject, Pane
    {
        public PpViewType ViewType => Get<PpViewType>(nameof(ViewType));
    }

    public partial class ViewImpl : StandInObject, View
    {
    }

    public partial class SelectionImpl : StandInObject, Selection
    {
        public Application Application => App;
    }

    public partial class SlideShowWindowsImpl : StandInObject, SlideShowWindows
    {
    }

    public partial class SlideShowWindowImpl : StandInObject, SlideShowWindow
    {
        public Application Application => App;
        public SlideShowView View => (SlideShowView)Child<SlideShowViewImpl>(nameof(View));
    }

    public partial class SlideShowViewImpl : StandInObject, SlideShowView
    {
        public void GotoSlide(int Index, MsoTriState ResetSlide = MsoTriState.msoTrue) => throw new NotSupportedException("The stand-in does not do SlideShowView.GotoSlide.");
    }

    public partial class PageSetupImpl : StandInObject, PageSetup
    {
        public float SlideHeight { get => Get<float>(nameof(SlideHeight)); set => Set(nameof(SlideHeight), value); }
        public float SlideWidth { get => Get<float>(nameof(SlideWidth)); set => Set(nameof(SlideWidth), value); }
    }

    public partial class PrintOptionsImpl : StandInObject, PrintOptions
    {
        public PpPrintRangeType RangeType { get => Get<PpPrintRangeType>(nameof(RangeType)); set => Set(nameof(RangeType), value); }
        public PrintRanges Ranges => (PrintRanges)Child<PrintRangesImpl>(nameof(Ranges));
    }

    public partial class PrintRangesImpl : StandInObject, PrintRanges
    {
        public PrintRange Add(int Start, int End) => throw new NotSupportedException("The stand-in does not do PrintRanges.Add.");
        public void ClearAll() => throw new NotSupportedException("The stand-in does not do PrintRanges.ClearAll.");
        public int Count => Get<int>(nameof(Count));
    }

    public partial class PrintRangeImpl : StandInObject, PrintRange
    {
        public int Start => Get<int>(nameof(Start));
        public int End => Get<int>(nameof(End));
    }

    public partial class MasterImpl : StandInObject, Master
    {
        public CustomLayouts CustomLayouts => (CustomLayouts)Child<CustomLayoutsImpl>(nameof(CustomLayouts));
        public float Height => Get<float>(nameof(Height));
        public TextStyles TextStyles => (TextStyles)Child<TextStylesImpl>(nameof(TextStyles));
        public float Width => Get<float>(nameof(Width));
    }

    public partial class CustomLayoutsImpl : StandInObject, CustomLayouts
    {
    }

    public partial class CustomLayoutImpl : StandInObject, CustomLayout
    {
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
    }

    public partial class TextStylesImpl : StandInObject, TextStyles
    {
        public int Count => Get<int>(nameof(Count));
        /// <summary>
        /// Indexing always throws in this stub. PowerPoint returns the text style of the given
        /// type.
        /// </summary>
        public TextStyle this[PpTextStyleType Type] => throw new NotSupportedException("TextStyles[]");
    }

    public partial class TextStyleImpl : StandInObject, TextStyle
    {
        public TextStyleLevels Levels => (TextStyleLevels)Child<TextStyleLevelsImpl>(nameof(Levels));
        public TextFrame TextFrame => (TextFrame)Child<TextFrameImpl>(nameof(TextFrame));
    }

    public partial class TextStyleLevelsImpl : StandInObject, TextStyleLevels
    {
        public int Count => Get<int>(nameof(Count));
        /// <summary>
        /// Indexing always throws in this stub. PowerPoint returns the style of the given outline
        /// level.
        /// </summary>
        public TextStyleLevel this[int Level] => throw new NotSupportedException("TextStyleLevels[]");
    }

    public partial class TextStyleLevelImpl : StandInObject, TextStyleLevel
    {
        public Font Font => (Font)Child<FontImpl>(nameof(Font));
        public ParagraphFormat ParagraphFormat => (ParagraphFormat)Child<ParagraphFormatImpl>(nameof(ParagraphFormat));
    }

    public partial class ChartImpl : StandInObject, Chart
    {
        public string AlternativeText { get => Get<string>(nameof(AlternativeText)); set => Set(nameof(AlternativeText), value); }
        public Application Application => App;
        public ChartArea ChartArea => (ChartArea)Child<ChartAreaImpl>(nameof(ChartArea));
        public ChartData ChartData => (ChartData)Child<ChartDataImpl>(nameof(ChartData));
        /// <summary>
        /// The title is returned even when HasTitle is false. The chart object model raises an
        /// error in that case.
        /// </summary>
        public ChartTitle ChartTitle => (ChartTitle)Child<ChartTitleImpl>(nameof(ChartTitle));
        public XlChartType ChartType { get => Get<XlChartType>(nameof(ChartType)); set => Set(nameof(ChartType), value); }
        public bool HasLegend { get => Get<bool>(nameof(HasLegend)); set => Set(nameof(HasLegend), value); }
        public bool HasTitle { get => Get<bool>(nameof(HasTitle)); set => Set(nameof(HasTitle), value); }
        /// <summary>
        /// The legend is returned even when HasLegend is false. The chart object model raises an
        /// error in that case.
        /// </summary>
        public Legend Legend => (Legend)Child<LegendImpl>(nameof(Legend));
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
        public PlotArea PlotArea => (PlotArea)Child<PlotAreaImpl>(nameof(PlotArea));
        public XlRowCol PlotBy { get => Get<XlRowCol>(nameof(PlotBy)); set => Set(nameof(PlotBy), value); }
        public bool PlotVisibleOnly { get => Get<bool>(nameof(PlotVisibleOnly)); set => Set(nameof(PlotVisibleOnly), value); }
    }

    public partial class ChartDataImpl : StandInObject, ChartData
    {
    }

    public partial class ChartAreaImpl : StandInObject, ChartArea
    {
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
        public double Height { get => Get<double>(nameof(Height)); set => Set(nameof(Height), value); }
        public double Left { get => Get<double>(nameof(Left)); set => Set(nameof(Left), value); }
        public double Top { get => Get<double>(nameof(Top)); set => Set(nameof(Top), value); }
        public double Width { get => Get<double>(nameof(Width)); set => Set(nameof(Width), value); }
    }

    public partial class ChartTitleImpl : StandInObject, ChartTitle
    {
        public string Caption { get => Get<string>(nameof(Caption)); set => Set(nameof(Caption), value); }
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
    }

    public partial class ChartFormatImpl : StandInObject, ChartFormat
    {
        public FillFormat Fill => (FillFormat)Child<FillFormatImpl>(nameof(Fill));
        public LineFormat Line => (LineFormat)Child<LineFormatImpl>(nameof(Line));
        public TextFrame2 TextFrame2 => (TextFrame2)Child<TextFrame2Impl>(nameof(TextFrame2));
    }

    public partial class PlotAreaImpl : StandInObject, PlotArea
    {
        public double Height { get => Get<double>(nameof(Height)); set => Set(nameof(Height), value); }
        public double InsideLeft { get => Get<double>(nameof(InsideLeft)); set => Set(nameof(InsideLeft), value); }
        public double Left { get => Get<double>(nameof(Left)); set => Set(nameof(Left), value); }
        public XlChartElementPosition Position { get => Get<XlChartElementPosition>(nameof(Position)); set => Set(nameof(Position), value); }
        public double Top { get => Get<double>(nameof(Top)); set => Set(nameof(Top), value); }
        public double Width { get => Get<double>(nameof(Width)); set => Set(nameof(Width), value); }
    }

    public partial class LegendImpl : StandInObject, Legend
    {
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
        public double Height { get => Get<double>(nameof(Height)); set => Set(nameof(Height), value); }
        public bool IncludeInLayout { get => Get<bool>(nameof(IncludeInLayout)); set => Set(nameof(IncludeInLayout), value); }
        public double Left { get => Get<double>(nameof(Left)); set => Set(nameof(Left), value); }
        public XlLegendPosition Position { get => Get<XlLegendPosition>(nameof(Position)); set => Set(nameof(Position), value); }
        public double Top { get => Get<double>(nameof(Top)); set => Set(nameof(Top), value); }
        public double Width { get => Get<double>(nameof(Width)); set => Set(nameof(Width), value); }
    }

    public partial class LegendEntriesImpl : StandInObject, LegendEntries
    {
    }

    public partial class LegendEntryImpl : StandInObject, LegendEntry
    {
        public ChartFont Font => (ChartFont)Child<ChartFontImpl>(nameof(Font));
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
    }

    public partial class AxisImpl : StandInObject, Axis
    {
        public bool AxisBetweenCategories { get => Get<bool>(nameof(AxisBetweenCategories)); set => Set(nameof(AxisBetweenCategories), value); }
        public AxisTitle AxisTitle => (AxisTitle)Child<AxisTitleImpl>(nameof(AxisTitle));
        public XlTimeUnit BaseUnit { get => Get<XlTimeUnit>(nameof(BaseUnit)); set => Set(nameof(BaseUnit), value); }
        public bool BaseUnitIsAuto { get => Get<bool>(nameof(BaseUnitIsAuto)); set => Set(nameof(BaseUnitIsAuto), value); }
        public object CategoryNames { get => Get<object>(nameof(CategoryNames)); set => Set(nameof(CategoryNames), value); }
        public XlCategoryType CategoryType { get => Get<XlCategoryType>(nameof(CategoryType)); set => Set(nameof(CategoryType), value); }
        public XlAxisCrosses Crosses { get => Get<XlAxisCrosses>(nameof(Crosses)); set => Set(nameof(Crosses), value); }
        /// <summary>
        /// Setting CrossesAt leaves Crosses as it was here. The chart object model changes Crosses
        /// to xlAxisCrossesCustom.
        /// </summary>
        public double CrossesAt { get => Get<double>(nameof(CrossesAt)); set => Set(nameof(CrossesAt), value); }
        public XlDisplayUnit DisplayUnit { get => Get<XlDisplayUnit>(nameof(DisplayUnit)); set => Set(nameof(DisplayUnit), value); }
        public double DisplayUnitCustom { get => Get<double>(nameof(DisplayUnitCustom)); set => Set(nameof(DisplayUnitCustom), value); }
        public bool HasDisplayUnitLabel { get => Get<bool>(nameof(HasDisplayUnitLabel)); set => Set(nameof(HasDisplayUnitLabel), value); }
        public bool HasMajorGridlines { get => Get<bool>(nameof(HasMajorGridlines)); set => Set(nameof(HasMajorGridlines), value); }
        public bool HasMinorGridlines { get => Get<bool>(nameof(HasMinorGridlines)); set => Set(nameof(HasMinorGridlines), value); }
        public bool HasTitle { get => Get<bool>(nameof(HasTitle)); set => Set(nameof(HasTitle), value); }
        /// <summary>
        /// Setting MajorUnit leaves MajorUnitIsAuto unchanged here. The chart object model sets it
        /// to false.
        /// </summary>
        public double MajorUnit { get => Get<double>(nameof(MajorUnit)); set => Set(nameof(MajorUnit), value); }
        public bool MajorUnitIsAuto { get => Get<bool>(nameof(MajorUnitIsAuto)); set => Set(nameof(MajorUnitIsAuto), value); }
        /// <summary>
        /// Setting MaximumScale leaves MaximumScaleIsAuto unchanged here. The chart object model
        /// sets it to false.
        /// </summary>
        public double MaximumScale { get => Get<double>(nameof(MaximumScale)); set => Set(nameof(MaximumScale), value); }
        public bool MaximumScaleIsAuto { get => Get<bool>(nameof(MaximumScaleIsAuto)); set => Set(nameof(MaximumScaleIsAuto), value); }
        /// <summary>
        /// Setting MinimumScale leaves MinimumScaleIsAuto unchanged here. The chart object model
        /// sets it to false.
        /// </summary>
        public double MinimumScale { get => Get<double>(nameof(MinimumScale)); set => Set(nameof(MinimumScale), value); }
        public bool MinimumScaleIsAuto { get => Get<bool>(nameof(MinimumScaleIsAuto)); set => Set(nameof(MinimumScaleIsAuto), value); }
        public bool ReversePlotOrder { get => Get<bool>(nameof(ReversePlotOrder)); set => Set(nameof(ReversePlotOrder), value); }
        public XlTickLabelPosition TickLabelPosition { get => Get<XlTickLabelPosition>(nameof(TickLabelPosition)); set => Set(nameof(TickLabelPosition), value); }
        public TickLabels TickLabels => (TickLabels)Child<TickLabelsImpl>(nameof(TickLabels));
        public bool TickLabelSpacingIsAuto { get => Get<bool>(nameof(TickLabelSpacingIsAuto)); set => Set(nameof(TickLabelSpacingIsAuto), value); }
    }

    public partial class AxisTitleImpl : StandInObject, AxisTitle
    {
        public Application Application => App;
        public double Left { get => Get<double>(nameof(Left)); set => Set(nameof(Left), value); }
        public XlChartElementPosition Position { get => Get<XlChartElementPosition>(nameof(Position)); set => Set(nameof(Position), value); }
        public string Text { get => Get<string>(nameof(Text)); set => Set(nameof(Text), value); }
        public double Width => Get<double>(nameof(Width));
    }

    public partial class TickLabelsImpl : StandInObject, TickLabels
    {
        public string NumberFormat { get => Get<string>(nameof(NumberFormat)); set => Set(nameof(NumberFormat), value); }
        public object NumberFormatLocal { get => Get<object>(nameof(NumberFormatLocal)); set => Set(nameof(NumberFormatLocal), value); }
        public XlTickLabelOrientation Orientation { get => Get<XlTickLabelOrientation>(nameof(Orientation)); set => Set(nameof(Orientation), value); }
    }

    public partial class SeriesCollectionImpl : StandInObject, SeriesCollection
    {
    }

    public partial class SeriesImpl : StandInObject, Series
    {
        public XlAxisGroup AxisGroup { get => Get<XlAxisGroup>(nameof(AxisGroup)); set => Set(nameof(AxisGroup), value); }
        public ChartBorder Border => (ChartBorder)Child<ChartBorderImpl>(nameof(Border));
        public XlChartType ChartType { get => Get<XlChartType>(nameof(ChartType)); set => Set(nameof(ChartType), value); }
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
        public string Formula { get => Get<string>(nameof(Formula)); set => Set(nameof(Formula), value); }
        public bool HasDataLabels { get => Get<bool>(nameof(HasDataLabels)); set => Set(nameof(HasDataLabels), value); }
        public Interior Interior => (Interior)Child<InteriorImpl>(nameof(Interior));
        public int MarkerBackgroundColor { get => Get<int>(nameof(MarkerBackgroundColor)); set => Set(nameof(MarkerBackgroundColor), value); }
        public XlColorIndex MarkerForegroundColorIndex { get => Get<XlColorIndex>(nameof(MarkerForegroundColorIndex)); set => Set(nameof(MarkerForegroundColorIndex), value); }
        public int MarkerSize { get => Get<int>(nameof(MarkerSize)); set => Set(nameof(MarkerSize), value); }
        public XlMarkerStyle MarkerStyle { get => Get<XlMarkerStyle>(nameof(MarkerStyle)); set => Set(nameof(MarkerStyle), value); }
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
        public object Values { get => Get<object>(nameof(Values)); set => Set(nameof(Values), value); }
        public object XValues { get => Get<object>(nameof(XValues)); set => Set(nameof(XValues), value); }
    }

    public partial class PointImpl : StandInObject, Point
    {
        public DataLabel DataLabel => (DataLabel)Child<DataLabelImpl>(nameof(DataLabel));
        public bool HasDataLabel { get => Get<bool>(nameof(HasDataLabel)); set => Set(nameof(HasDataLabel), value); }
        public Interior Interior => (Interior)Child<InteriorImpl>(nameof(Interior));
        public double Left => Get<double>(nameof(Left));
        public int MarkerBackgroundColor { get => Get<int>(nameof(MarkerBackgroundColor)); set => Set(nameof(MarkerBackgroundColor), value); }
        public int MarkerForegroundColor { get => Get<int>(nameof(MarkerForegroundColor)); set => Set(nameof(MarkerForegroundColor), value); }
        public int MarkerSize { get => Get<int>(nameof(MarkerSize)); set => Set(nameof(MarkerSize), value); }
        public XlMarkerStyle MarkerStyle { get => Get<XlMarkerStyle>(nameof(MarkerStyle)); set => Set(nameof(MarkerStyle), value); }
        public double Top => Get<double>(nameof(Top));
    }

    public partial class DataLabelImpl : StandInObject, DataLabel
    {
        public bool AutoText { get => Get<bool>(nameof(AutoText)); set => Set(nameof(AutoText), value); }
        public ChartBorder Border => (ChartBorder)Child<ChartBorderImpl>(nameof(Border));
        public ChartFont Font => (ChartFont)Child<ChartFontImpl>(nameof(Font));
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
        public double Height => Get<double>(nameof(Height));
        public Interior Interior => (Interior)Child<InteriorImpl>(nameof(Interior));
        public double Left { get => Get<double>(nameof(Left)); set => Set(nameof(Left), value); }
        public string NumberFormat { get => Get<string>(nameof(NumberFormat)); set => Set(nameof(NumberFormat), value); }
        public XlDataLabelPosition Position { get => Get<XlDataLabelPosition>(nameof(Position)); set => Set(nameof(Position), value); }
        public bool ShowCategoryName { get => Get<bool>(nameof(ShowCategoryName)); set => Set(nameof(ShowCategoryName), value); }
        public bool ShowSeriesName { get => Get<bool>(nameof(ShowSeriesName)); set => Set(nameof(ShowSeriesName), value); }
        public bool ShowValue { get => Get<bool>(nameof(ShowValue)); set => Set(nameof(ShowValue), value); }
        public string Text { get => Get<string>(nameof(Text)); set => Set(nameof(Text), value); }
        public double Top { get => Get<double>(nameof(Top)); set => Set(nameof(Top), value); }
    }

    public partial class DataLabelsImpl : StandInObject, DataLabels
    {
        public object HorizontalAlignment { get => Get<object>(nameof(HorizontalAlignment)); set => Set(nameof(HorizontalAlignment), value); }
        public bool ShowCategoryName { get => Get<bool>(nameof(ShowCategoryName)); set => Set(nameof(ShowCategoryName), value); }
        public bool ShowSeriesName { get => Get<bool>(nameof(ShowSeriesName)); set => Set(nameof(ShowSeriesName), value); }
        public bool ShowValue { get => Get<bool>(nameof(ShowValue)); set => Set(nameof(ShowValue), value); }
    }

    public partial class ChartFontImpl : StandInObject, ChartFont
    {
        public object Bold { get => Get<object>(nameof(Bold)); set => Set(nameof(Bold), value); }
        public object Color { get => Get<object>(nameof(Color)); set => Set(nameof(Color), value); }
        public object ColorIndex { get => Get<object>(nameof(ColorIndex)); set => Set(nameof(ColorIndex), value); }
        public object FontStyle { get => Get<object>(nameof(FontStyle)); set => Set(nameof(FontStyle), value); }
        public object Italic { get => Get<object>(nameof(Italic)); set => Set(nameof(Italic), value); }
        public object Name { get => Get<object>(nameof(Name)); set => Set(nameof(Name), value); }
        public object Shadow { get => Get<object>(nameof(Shadow)); set => Set(nameof(Shadow), value); }
        public object Size { get => Get<object>(nameof(Size)); set => Set(nameof(Size), value); }
        public object Strikethrough { get => Get<object>(nameof(Strikethrough)); set => Set(nameof(Strikethrough), value); }
        public object Subscript { get => Get<object>(nameof(Subscript)); set => Set(nameof(Subscript), value); }
        public object Superscript { get => Get<object>(nameof(Superscript)); set => Set(nameof(Superscript), value); }
        public object Underline { get => Get<object>(nameof(Underline)); set => Set(nameof(Underline), value); }
    }

    public partial class ChartBorderImpl : StandInObject, ChartBorder
    {
        public object Color { get => Get<object>(nameof(Color)); set => Set(nameof(Color), value); }
        public object ColorIndex { get => Get<object>(nameof(ColorIndex)); set => Set(nameof(ColorIndex), value); }
        public object LineStyle { get => Get<object>(nameof(LineStyle)); set => Set(nameof(LineStyle), value); }
        public object Weight { get => Get<object>(nameof(Weight)); set => Set(nameof(Weight), value); }
    }

    public partial class InteriorImpl : StandInObject, Interior
    {
        public object Color { get => Get<object>(nameof(Color)); set => Set(nameof(Color), value); }
        public object ColorIndex { get => Get<object>(nameof(ColorIndex)); set => Set(nameof(ColorIndex), value); }
        public object InvertIfNegative { get => Get<object>(nameof(InvertIfNegative)); set => Set(nameof(InvertIfNegative), value); }
        public object PatternColor { get => Get<object>(nameof(PatternColor)); set => Set(nameof(PatternColor), value); }
        public object PatternColorIndex { get => Get<object>(nameof(PatternColorIndex)); set => Set(nameof(PatternColorIndex), value); }
    }

    public partial class ChartGroupsImpl : StandInObject, ChartGroups
    {
    }

    public partial class ChartGroupImpl : StandInObject, ChartGroup
    {
        public DownBars DownBars => (DownBars)Child<DownBarsImpl>(nameof(DownBars));
        public bool HasHiLoLines { get => Get<bool>(nameof(HasHiLoLines)); set => Set(nameof(HasHiLoLines), value); }
        public bool HasUpDownBars { get => Get<bool>(nameof(HasUpDownBars)); set => Set(nameof(HasUpDownBars), value); }
        public HiLoLines HiLoLines => (HiLoLines)Child<HiLoLinesImpl>(nameof(HiLoLines));
        public UpBars UpBars => (UpBars)Child<UpBarsImpl>(nameof(UpBars));
    }

    public partial class HiLoLinesImpl : StandInObject, HiLoLines
    {
        public ChartBorder Border => (ChartBorder)Child<ChartBorderImpl>(nameof(Border));
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
    }

    public partial class UpBarsImpl : StandInObject, UpBars
    {
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
    }

    public partial class DownBarsImpl : StandInObject, DownBars
    {
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
    }

    public partial class ColorFormatImpl : StandInObject, ColorFormat
    {
        public float Brightness { get => Get<float>(nameof(Brightness)); set => Set(nameof(Brightness), value); }
        public MsoThemeColorIndex ObjectThemeColor { get => Get<MsoThemeColorIndex>(nameof(ObjectThemeColor)); set => Set(nameof(ObjectThemeColor), value); }
        /// <summary>
        /// Setting RGB leaves Type as it was in this stub. In PowerPoint, setting RGB makes the
        /// color an RGB color.
        /// </summary>
        public int RGB { get => Get<int>(nameof(RGB)); set => Set(nameof(RGB), value); }
        public PpColorSchemeIndex SchemeColor { get => Get<PpColorSchemeIndex>(nameof(SchemeColor)); set => Set(nameof(SchemeColor), value); }
        public float TintAndShade { get => Get<float>(nameof(TintAndShade)); set => Set(nameof(TintAndShade), value); }
        public MsoColorType Type => Get<MsoColorType>(nameof(Type));
    }

    public partial class FillFormatImpl : StandInObject, FillFormat
    {
        public ColorFormat BackColor { get => (ColorFormat)Child<ColorFormatImpl>(nameof(BackColor)); set => Set(nameof(BackColor), value); }
        public ColorFormat ForeColor { get => (ColorFormat)Child<ColorFormatImpl>(nameof(ForeColor)); set => Set(nameof(ForeColor), value); }
        public MsoGradientColorType GradientColorType => Get<MsoGradientColorType>(nameof(GradientColorType));
        public MsoGradientStyle GradientStyle => Get<MsoGradientStyle>(nameof(GradientStyle));
        public int GradientVariant => Get<int>(nameof(GradientVariant));
        public MsoPatternType Pattern => Get<MsoPatternType>(nameof(Pattern));
        public MsoPresetGradientType PresetGradientType => Get<MsoPresetGradientType>(nameof(PresetGradientType));
        public float Transparency { get => Get<float>(nameof(Transparency)); set => Set(nameof(Transparency), value); }
        public MsoFillType Type => Get<MsoFillType>(nameof(Type));
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
    }

    public partial class LineFormatImpl : StandInObject, LineFormat
    {
        public MsoLineDashStyle DashStyle { get => Get<MsoLineDashStyle>(nameof(DashStyle)); set => Set(nameof(DashStyle), value); }
        public ColorFormat ForeColor { get => (ColorFormat)Child<ColorFormatImpl>(nameof(ForeColor)); set => Set(nameof(ForeColor), value); }
        public MsoLineStyle Style { get => Get<MsoLineStyle>(nameof(Style)); set => Set(nameof(Style), value); }
        public float Transparency { get => Get<float>(nameof(Transparency)); set => Set(nameof(Transparency), value); }
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
        public float Weight { get => Get<float>(nameof(Weight)); set => Set(nameof(Weight), value); }
    }

    public partial class ShadowFormatImpl : StandInObject, ShadowFormat
    {
        public float Blur { get => Get<float>(nameof(Blur)); set => Set(nameof(Blur), value); }
        public ColorFormat ForeColor { get => (ColorFormat)Child<ColorFormatImpl>(nameof(ForeColor)); set => Set(nameof(ForeColor), value); }
        public float OffsetX { get => Get<float>(nameof(OffsetX)); set => Set(nameof(OffsetX), value); }
        public float OffsetY { get => Get<float>(nameof(OffsetY)); set => Set(nameof(OffsetY), value); }
        public float Size { get => Get<float>(nameof(Size)); set => Set(nameof(Size), value); }
        public float Transparency { get => Get<float>(nameof(Transparency)); set => Set(nameof(Transparency), value); }
        public MsoShadowType Type { get => Get<MsoShadowType>(nameof(Type)); set => Set(nameof(Type), value); }
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
    }

    public partial class PictureFormatImpl : StandInObject, PictureFormat
    {
        public float Brightness { get => Get<float>(nameof(Brightness)); set => Set(nameof(Brightness), value); }
        public MsoPictureColorType ColorType { get => Get<MsoPictureColorType>(nameof(ColorType)); set => Set(nameof(ColorType), value); }
        public float Contrast { get => Get<float>(nameof(Contrast)); set => Set(nameof(Contrast), value); }
    }

    public partial class ThreeDFormatImpl : StandInObject, ThreeDFormat
    {
        public float BevelBottomDepth { get => Get<float>(nameof(BevelBottomDepth)); set => Set(nameof(BevelBottomDepth), value); }
        public float BevelBottomInset { get => Get<float>(nameof(BevelBottomInset)); set => Set(nameof(BevelBottomInset), value); }
        public MsoBevelType BevelBottomType { get => Get<MsoBevelType>(nameof(BevelBottomType)); set => Set(nameof(BevelBottomType), value); }
        public float BevelTopDepth { get => Get<float>(nameof(BevelTopDepth)); set => Set(nameof(BevelTopDepth), value); }
        public float BevelTopInset { get => Get<float>(nameof(BevelTopInset)); set => Set(nameof(BevelTopInset), value); }
        public MsoBevelType BevelTopType { get => Get<MsoBevelType>(nameof(BevelTopType)); set => Set(nameof(BevelTopType), value); }
        public ColorFormat ContourColor => (ColorFormat)Child<ColorFormatImpl>(nameof(ContourColor));
        public float ContourWidth { get => Get<float>(nameof(ContourWidth)); set => Set(nameof(ContourWidth), value); }
        public float Depth { get => Get<float>(nameof(Depth)); set => Set(nameof(Depth), value); }
        public ColorFormat ExtrusionColor => (ColorFormat)Child<ColorFormatImpl>(nameof(ExtrusionColor));
        public MsoExtrusionColorType ExtrusionColorType { get => Get<MsoExtrusionColorType>(nameof(ExtrusionColorType)); set => Set(nameof(ExtrusionColorType), value); }
        public float FieldOfView { get => Get<float>(nameof(FieldOfView)); set => Set(nameof(FieldOfView), value); }
        public float LightAngle { get => Get<float>(nameof(LightAngle)); set => Set(nameof(LightAngle), value); }
        public MsoTriState Perspective { get => Get<MsoTriState>(nameof(Perspective)); set => Set(nameof(Perspective), value); }
        public MsoPresetCamera PresetCamera => Get<MsoPresetCamera>(nameof(PresetCamera));
        public MsoPresetExtrusionDirection PresetExtrusionDirection => Get<MsoPresetExtrusionDirection>(nameof(PresetExtrusionDirection));
        public MsoLightRigType PresetLighting { get => Get<MsoLightRigType>(nameof(PresetLighting)); set => Set(nameof(PresetLighting), value); }
        public MsoPresetLightingDirection PresetLightingDirection { get => Get<MsoPresetLightingDirection>(nameof(PresetLightingDirection)); set => Set(nameof(PresetLightingDirection), value); }
        public MsoPresetLightingSoftness PresetLightingSoftness { get => Get<MsoPresetLightingSoftness>(nameof(PresetLightingSoftness)); set => Set(nameof(PresetLightingSoftness), value); }
        public MsoPresetMaterial PresetMaterial { get => Get<MsoPresetMaterial>(nameof(PresetMaterial)); set => Set(nameof(PresetMaterial), value); }
        public MsoPresetThreeDFormat PresetThreeDFormat => Get<MsoPresetThreeDFormat>(nameof(PresetThreeDFormat));
        public MsoTriState ProjectText { get => Get<MsoTriState>(nameof(ProjectText)); set => Set(nameof(ProjectText), value); }
        public float RotationX { get => Get<float>(nameof(RotationX)); set => Set(nameof(RotationX), value); }
        public float RotationY { get => Get<float>(nameof(RotationY)); set => Set(nameof(RotationY), value); }
        public float RotationZ { get => Get<float>(nameof(RotationZ)); set => Set(nameof(RotationZ), value); }
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
        public float Z { get => Get<float>(nameof(Z)); set => Set(nameof(Z), value); }
    }

    public partial class TextFrameImpl : StandInObject, TextFrame
    {
        public PpAutoSize AutoSize { get => Get<PpAutoSize>(nameof(AutoSize)); set => Set(nameof(AutoSize), value); }
        public MsoTriState WordWrap { get => Get<MsoTriState>(nameof(WordWrap)); set => Set(nameof(WordWrap), value); }
    }

    public partial class TextFrame2Impl : StandInObject, TextFrame2
    {
        public MsoAutoSize AutoSize { get => Get<MsoAutoSize>(nameof(AutoSize)); set => Set(nameof(AutoSize), value); }
        public TextColumn2 Column => Get<TextColumn2>(nameof(Column));
        public MsoHorizontalAnchor HorizontalAnchor { get => Get<MsoHorizontalAnchor>(nameof(HorizontalAnchor)); set => Set(nameof(HorizontalAnchor), value); }
        public float MarginBottom { get => Get<float>(nameof(MarginBottom)); set => Set(nameof(MarginBottom), value); }
        public float MarginLeft { get => Get<float>(nameof(MarginLeft)); set => Set(nameof(MarginLeft), value); }
        public float MarginRight { get => Get<float>(nameof(MarginRight)); set => Set(nameof(MarginRight), value); }
        public float MarginTop { get => Get<float>(nameof(MarginTop)); set => Set(nameof(MarginTop), value); }
        public MsoTextOrientation Orientation { get => Get<MsoTextOrientation>(nameof(Orientation)); set => Set(nameof(Orientation), value); }
        public object Parent => Owner;
        public ThreeDFormat ThreeD => (ThreeDFormat)Child<ThreeDFormatImpl>(nameof(ThreeD));
        public MsoVerticalAnchor VerticalAnchor { get => Get<MsoVerticalAnchor>(nameof(VerticalAnchor)); set => Set(nameof(VerticalAnchor), value); }
        public MsoPresetTextEffect WordArtFormat { get => Get<MsoPresetTextEffect>(nameof(WordArtFormat)); set => Set(nameof(WordArtFormat), value); }
        public MsoTriState WordWrap { get => Get<MsoTriState>(nameof(WordWrap)); set => Set(nameof(WordWrap), value); }
    }

    public partial class TextRangeImpl : StandInObject, TextRange
    {
    }

    public partial class ActionSettingsImpl : StandInObject, ActionSettings
    {
    }

    public partial class FontImpl : StandInObject, Font
    {
        public MsoTriState Bold { get => Get<MsoTriState>(nameof(Bold)); set => Set(nameof(Bold), value); }
        public ColorFormat Color => (ColorFormat)Child<ColorFormatImpl>(nameof(Color));
        public MsoTriState Emboss { get => Get<MsoTriState>(nameof(Emboss)); set => Set(nameof(Emboss), value); }
        public MsoTriState Italic { get => Get<MsoTriState>(nameof(Italic)); set => Set(nameof(Italic), value); }
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
        public MsoTriState Shadow { get => Get<MsoTriState>(nameof(Shadow)); set => Set(nameof(Shadow), value); }
        public float Size { get => Get<float>(nameof(Size)); set => Set(nameof(Size), value); }
        public MsoTriState Subscript { get => Get<MsoTriState>(nameof(Subscript)); set => Set(nameof(Subscript), value); }
        public MsoTriState Superscript { get => Get<MsoTriState>(nameof(Superscript)); set => Set(nameof(Superscript), value); }
        public MsoTriState Underline { get => Get<MsoTriState>(nameof(Underline)); set => Set(nameof(Underline), value); }
    }

    public partial class ParagraphFormatImpl : StandInObject, ParagraphFormat
    {
        public PpParagraphAlignment Alignment { get => Get<PpParagraphAlignment>(nameof(Alignment)); set => Set(nameof(Alignment), value); }
        public BulletFormat Bullet => (BulletFormat)Child<BulletFormatImpl>(nameof(Bullet));
        public MsoTriState LineRuleWithin { get => Get<MsoTriState>(nameof(LineRuleWithin)); set => Set(nameof(LineRuleWithin), value); }
        public float SpaceWithin { get => Get<float>(nameof(SpaceWithin)); set => Set(nameof(SpaceWithin), value); }
    }

    public partial class BulletFormatImpl : StandInObject, BulletFormat
    {
        public int Character { get => Get<int>(nameof(Character)); set => Set(nameof(Character), value); }
        public Font Font => (Font)Child<FontImpl>(nameof(Font));
        public int Number => Get<int>(nameof(Number));
        public float RelativeSize { get => Get<float>(nameof(RelativeSize)); set => Set(nameof(RelativeSize), value); }
        public int StartValue { get => Get<int>(nameof(StartValue)); set => Set(nameof(StartValue), value); }
        public PpNumberedBulletStyle Style { get => Get<PpNumberedBulletStyle>(nameof(Style)); set => Set(nameof(Style), value); }
        public PpBulletType Type { get => Get<PpBulletType>(nameof(Type)); set => Set(nameof(Type), value); }
        public MsoTriState UseTextColor { get => Get<MsoTriState>(nameof(UseTextColor)); set => Set(nameof(UseTextColor), value); }
        public MsoTriState UseTextFont { get => Get<MsoTriState>(nameof(UseTextFont)); set => Set(nameof(UseTextFont), value); }
    }

    public partial class SlidesImpl : StandInObject, Slides
    {
        public Application Application => App;
    }

    public partial class SlideImpl : StandInObject, Slide
    {
        public Application Application => App;
        public Comments Comments => (Comments)Child<CommentsImpl>(nameof(Comments));
        public Hyperlinks Hyperlinks => (Hyperlinks)Child<HyperlinksImpl>(nameof(Hyperlinks));
        public PpSlideLayout Layout { get => Get<PpSlideLayout>(nameof(Layout)); set => Set(nameof(Layout), value); }
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
        public SlideShowTransition SlideShowTransition => (SlideShowTransition)Child<SlideShowTransitionImpl>(nameof(SlideShowTransition));
        public Tags Tags => (Tags)Child<TagsImpl>(nameof(Tags));
        public CustomLayout CustomLayout { get => (CustomLayout)Child<CustomLayoutImpl>(nameof(CustomLayout)); set => Set(nameof(CustomLayout), value); }
    }

    public partial class SlideRangeImpl : StandInObject, SlideRange
    {
    }

    public partial class SlideShowTransitionImpl : StandInObject, SlideShowTransition
    {
        public MsoTriState Hidden { get => Get<MsoTriState>(nameof(Hidden)); set => Set(nameof(Hidden), value); }
    }

    public partial class ShapesImpl : StandInObject, Shapes
    {
    }

    public partial class PlaceholdersImpl : StandInObject, Placeholders
    {
    }

    public partial class PlaceholderFormatImpl : StandInObject, PlaceholderFormat
    {
        public PpPlaceholderType Type => Get<PpPlaceholderType>(nameof(Type));
    }

    public partial class GroupShapesImpl : StandInObject, GroupShapes
    {
    }

    public partial class ShapeImpl : StandInObject, Shape
    {
        public string AlternativeText { get => Get<string>(nameof(AlternativeText)); set => Set(nameof(AlternativeText), value); }
        public MsoAutoShapeType AutoShapeType { get => Get<MsoAutoShapeType>(nameof(AutoShapeType)); set => Set(nameof(AutoShapeType), value); }
        public FillFormat Fill => (FillFormat)Child<FillFormatImpl>(nameof(Fill));
        public GroupShapes GroupItems => (GroupShapes)Child<GroupShapesImpl>(nameof(GroupItems));
        /// <summary>
        /// Height and Width are stored apart here, even when LockAspectRatio is on. With the ratio
        /// locked, PowerPoint also scales the other dimension.
        /// </summary>
        public float Height { get => Get<float>(nameof(Height)); set => Set(nameof(Height), value); }
        public float Left { get => Get<float>(nameof(Left)); set => Set(nameof(Left), value); }
        public LineFormat Line => (LineFormat)Child<LineFormatImpl>(nameof(Line));
        public LinkFormat LinkFormat => (LinkFormat)Child<LinkFormatImpl>(nameof(LinkFormat));
        public MsoTriState LockAspectRatio { get => Get<MsoTriState>(nameof(LockAspectRatio)); set => Set(nameof(LockAspectRatio), value); }
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
        public OLEFormat OLEFormat => (OLEFormat)Child<OLEFormatImpl>(nameof(OLEFormat));
        public PictureFormat PictureFormat => (PictureFormat)Child<PictureFormatImpl>(nameof(PictureFormat));
        public float Rotation { get => Get<float>(nameof(Rotation)); set => Set(nameof(Rotation), value); }
        public ShadowFormat Shadow => (ShadowFormat)Child<ShadowFormatImpl>(nameof(Shadow));
        public Tags Tags => (Tags)Child<TagsImpl>(nameof(Tags));
        public TextFrame2 TextFrame2 => (TextFrame2)Child<TextFrame2Impl>(nameof(TextFrame2));
        public ThreeDFormat ThreeD => (ThreeDFormat)Child<ThreeDFormatImpl>(nameof(ThreeD));
        public float Top { get => Get<float>(nameof(Top)); set => Set(nameof(Top), value); }
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
        public float Width { get => Get<float>(nameof(Width)); set => Set(nameof(Width), value); }
    }

    public partial class ShapeRangeImpl : StandInObject, ShapeRange
    {
    }

    public partial class TagsImpl : StandInObject, Tags
    {
    }

    public partial class TableImpl : StandInObject, Table
    {
        public string AlternativeText { get => Get<string>(nameof(AlternativeText)); set => Set(nameof(AlternativeText), value); }
    }

    public partial class RowsImpl : StandInObject, Rows
    {
    }

    public partial class RowImpl : StandInObject, Row
    {
        public float Height { get => Get<float>(nameof(Height)); set => Set(nameof(Height), value); }
    }

    public partial class ColumnsImpl : StandInObject, Columns
    {
    }

    public partial class ColumnImpl : StandInObject, Column
    {
        public float Width { get => Get<float>(nameof(Width)); set => Set(nameof(Width), value); }
    }

    public partial class CellRangeImpl : StandInObject, CellRange
    {
    }

    public partial class CellImpl : StandInObject, Cell
    {
        public Borders Borders => (Borders)Child<BordersImpl>(nameof(Borders));
    }

    public partial class BordersImpl : StandInObject, Borders
    {
    }

    public partial class CommentsImpl : StandInObject, Comments
    {
    }

    public partial class CommentImpl : StandInObject, Comment
    {
        public string Text => Get<string>(nameof(Text));
    }

    public partial class HyperlinksImpl : StandInObject, Hyperlinks
    {
    }

    public partial class HyperlinkImpl : StandInObject, Hyperlink
    {
        public string Address { get => Get<string>(nameof(Address)); set => Set(nameof(Address), value); }
        public object Parent => Owner;
        public string ScreenTip { get => Get<string>(nameof(ScreenTip)); set => Set(nameof(ScreenTip), value); }
        public MsoTriState ShowAndReturn { get => Get<MsoTriState>(nameof(ShowAndReturn)); set => Set(nameof(ShowAndReturn), value); }
        public string SubAddress { get => Get<string>(nameof(SubAddress)); set => Set(nameof(SubAddress), value); }
        public string TextToDisplay { get => Get<string>(nameof(TextToDisplay)); set => Set(nameof(TextToDisplay), value); }
        public MsoHyperlinkType Type => Get<MsoHyperlinkType>(nameof(Type));
    }

    public partial class ActionSettingImpl : StandInObject, ActionSetting
    {
        public Hyperlink Hyperlink => (Hyperlink)Child<HyperlinkImpl>(nameof(Hyperlink));
    }

    public partial class LinkFormatImpl : StandInObject, LinkFormat
    {
        public PpUpdateOption AutoUpdate { get => Get<PpUpdateOption>(nameof(AutoUpdate)); set => Set(nameof(AutoUpdate), value); }
        public string SourceFullName { get => Get<string>(nameof(SourceFullName)); set => Set(nameof(SourceFullName), value); }
    }

    public partial class OLEFormatImpl : StandInObject, OLEFormat
    {
        public void Activate() => throw new NotSupportedException("The stand-in does not do OLEFormat.Activate.");
        public object Object => Get<object>(nameof(Object));
        public string ProgID => Get<string>(nameof(ProgID));
    }
}
