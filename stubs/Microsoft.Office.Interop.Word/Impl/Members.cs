// Stand-in for Word's objects (Microsoft.Office.Interop.Word): the plain members of the classes behind the interfaces.
// A property keeps the value set on it and gives it back; an object property gives the one child object
// that belongs to its owner; a method the stand-in cannot carry out says so.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public partial class ApplicationClass : StandInObject, Application
    {
        public string Caption { get => Get<string>(nameof(Caption)); set => Set(nameof(Caption), value); }
        public WdAlertLevel DisplayAlerts { get => Get<WdAlertLevel>(nameof(DisplayAlerts)); set => Set(nameof(DisplayAlerts), value); }
        public Template NormalTemplate => (Template)Child<TemplateImpl>(nameof(NormalTemplate));
        public Options Options => (Options)Child<OptionsImpl>(nameof(Options));
        public bool ScreenUpdating { get => Get<bool>(nameof(ScreenUpdating)); set => Set(nameof(ScreenUpdating), value); }
        public UndoRecord UndoRecord => (UndoRecord)Child<UndoRecordImpl>(nameof(UndoRecord));
        public WdWindowState WindowState { get => Get<WdWindowState>(nameof(WindowState)); set => Set(nameof(WindowState), value); }
    }

    public partial class DocumentsImpl : StandInObject, Documents
    {
        public Application Application => App;
    }

    public partial class DocumentImpl : StandInObject, Document
    {
        public Application Application => App;
        public bool Final { get => Get<bool>(nameof(Final)); set => Set(nameof(Final), value); }
        public PageSetup PageSetup => (PageSetup)Child<PageSetupImpl>(nameof(PageSetup));
        public bool Saved { get => Get<bool>(nameof(Saved)); set => Set(nameof(Saved), value); }
    }

    public partial class TemplateImpl : StandInObject, Template
    {
        public bool Saved { get => Get<bool>(nameof(Saved)); set => Set(nameof(Saved), value); }
    }

    public partial class OptionsImpl : StandInObject, Options
    {
        public bool Pagination { get => Get<bool>(nameof(Pagination)); set => Set(nameof(Pagination), value); }
        public WdWrapTypeMerged PictureWrapType { get => Get<WdWrapTypeMerged>(nameof(PictureWrapType)); set => Set(nameof(PictureWrapType), value); }
    }

    public partial class UndoRecordImpl : StandInObject, UndoRecord
    {
    }

    public partial class ProtectedViewWindowImpl : StandInObject, ProtectedViewWindow
    {
        public string Caption => Get<string>(nameof(Caption));
    }

    public partial class WindowsImpl : StandInObject, Windows
    {
    }

    public partial class WindowImpl : StandInObject, Window
    {
        public Application Application => App;
        public bool EnvelopeVisible { get => Get<bool>(nameof(EnvelopeVisible)); set => Set(nameof(EnvelopeVisible), value); }
        public Panes Panes => (Panes)Child<PanesImpl>(nameof(Panes));
        public View View => (View)Child<ViewImpl>(nameof(View));
        public bool Visible { get => Get<bool>(nameof(Visible)); set => Set(nameof(Visible), value); }
        public WdWindowState WindowState { get => Get<WdWindowState>(nameof(WindowState)); set => Set(nameof(WindowState), value); }
    }

    public partial class PanesImpl : StandInObject, Panes
    {
    }

    public partial class PaneImpl : StandInObject, Pane
    {
    }

    public partial class ViewImpl : StandInObject, View
    {
        public bool FullScreen { get => Get<bool>(nameof(FullScreen)); set => Set(nameof(FullScreen), value); }
        public bool ReadingLayout { get => Get<bool>(nameof(ReadingLayout)); set => Set(nameof(ReadingLayout), value); }
        public WdSeekView SeekView { get => Get<WdSeekView>(nameof(SeekView)); set => Set(nameof(SeekView), value); }
        public WdSpecialPane SplitSpecial { get => Get<WdSpecialPane>(nameof(SplitSpecial)); set => Set(nameof(SplitSpecial), value); }
        public WdViewType Type { get => Get<WdViewType>(nameof(Type)); set => Set(nameof(Type), value); }
    }

    public partial class SelectionImpl : StandInObject, Selection
    {
    }

    public partial class ChartImpl : StandInObject, Chart
    {
        public ChartArea ChartArea => (ChartArea)Child<ChartAreaImpl>(nameof(ChartArea));
        public ChartData ChartData => (ChartData)Child<ChartDataImpl>(nameof(ChartData));
        public ChartTitle ChartTitle => (ChartTitle)Child<ChartTitleImpl>(nameof(ChartTitle));
        public Microsoft.Office.Core.XlChartType ChartType { get => Get<Microsoft.Office.Core.XlChartType>(nameof(ChartType)); set => Set(nameof(ChartType), value); }
        public bool HasLegend { get => Get<bool>(nameof(HasLegend)); set => Set(nameof(HasLegend), value); }
        public bool HasTitle { get => Get<bool>(nameof(HasTitle)); set => Set(nameof(HasTitle), value); }
        public Legend Legend => (Legend)Child<LegendImpl>(nameof(Legend));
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
        public string Name => Get<string>(nameof(Name));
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

    public partial class DisplayUnitLabelImpl : StandInObject, DisplayUnitLabel
    {
        public string Formula { get => Get<string>(nameof(Formula)); set => Set(nameof(Formula), value); }
    }

    public partial class AxisImpl : StandInObject, Axis
    {
        public bool AxisBetweenCategories { get => Get<bool>(nameof(AxisBetweenCategories)); set => Set(nameof(AxisBetweenCategories), value); }
        public AxisTitle AxisTitle => (AxisTitle)Child<AxisTitleImpl>(nameof(AxisTitle));
        public XlTimeUnit BaseUnit { get => Get<XlTimeUnit>(nameof(BaseUnit)); set => Set(nameof(BaseUnit), value); }
        public bool BaseUnitIsAuto { get => Get<bool>(nameof(BaseUnitIsAuto)); set => Set(nameof(BaseUnitIsAuto), value); }
        public object CategoryNames { get => Get<object>(nameof(CategoryNames)); set => Set(nameof(CategoryNames), value); }
        public WdCategoryType CategoryType { get => Get<WdCategoryType>(nameof(CategoryType)); set => Set(nameof(CategoryType), value); }
        public WdAxisCrosses Crosses { get => Get<WdAxisCrosses>(nameof(Crosses)); set => Set(nameof(Crosses), value); }
        public double CrossesAt { get => Get<double>(nameof(CrossesAt)); set => Set(nameof(CrossesAt), value); }
        public WdDisplayUnit DisplayUnit { get => Get<WdDisplayUnit>(nameof(DisplayUnit)); set => Set(nameof(DisplayUnit), value); }
        public double DisplayUnitCustom { get => Get<double>(nameof(DisplayUnitCustom)); set => Set(nameof(DisplayUnitCustom), value); }
        public bool HasDisplayUnitLabel { get => Get<bool>(nameof(HasDisplayUnitLabel)); set => Set(nameof(HasDisplayUnitLabel), value); }
        public bool HasMajorGridlines { get => Get<bool>(nameof(HasMajorGridlines)); set => Set(nameof(HasMajorGridlines), value); }
        public bool HasMinorGridlines { get => Get<bool>(nameof(HasMinorGridlines)); set => Set(nameof(HasMinorGridlines), value); }
        public bool HasTitle { get => Get<bool>(nameof(HasTitle)); set => Set(nameof(HasTitle), value); }
        public double MajorUnit { get => Get<double>(nameof(MajorUnit)); set => Set(nameof(MajorUnit), value); }
        public bool MajorUnitIsAuto { get => Get<bool>(nameof(MajorUnitIsAuto)); set => Set(nameof(MajorUnitIsAuto), value); }
        public double MaximumScale { get => Get<double>(nameof(MaximumScale)); set => Set(nameof(MaximumScale), value); }
        public bool MaximumScaleIsAuto { get => Get<bool>(nameof(MaximumScaleIsAuto)); set => Set(nameof(MaximumScaleIsAuto), value); }
        public double MinimumScale { get => Get<double>(nameof(MinimumScale)); set => Set(nameof(MinimumScale), value); }
        public bool MinimumScaleIsAuto { get => Get<bool>(nameof(MinimumScaleIsAuto)); set => Set(nameof(MinimumScaleIsAuto), value); }
        public bool ReversePlotOrder { get => Get<bool>(nameof(ReversePlotOrder)); set => Set(nameof(ReversePlotOrder), value); }
        public WdTickLabelPosition TickLabelPosition { get => Get<WdTickLabelPosition>(nameof(TickLabelPosition)); set => Set(nameof(TickLabelPosition), value); }
        public TickLabels TickLabels => (TickLabels)Child<TickLabelsImpl>(nameof(TickLabels));
        public bool TickLabelSpacingIsAuto { get => Get<bool>(nameof(TickLabelSpacingIsAuto)); set => Set(nameof(TickLabelSpacingIsAuto), value); }
    }

    public partial class AxisTitleImpl : StandInObject, AxisTitle
    {
        /// <summary>
        /// Unlike the Application members of the other classes here, which give App, this reads a
        /// stored value and has no setter; Word gives its Application object here.
        /// </summary>
        public object Application => Get<object>(nameof(Application));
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
        /// <summary>
        /// Word works out a point's Left and Top from the chart layout; here both only read a
        /// stored value, and neither has a setter.
        /// </summary>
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
        public object StrikeThrough { get => Get<object>(nameof(StrikeThrough)); set => Set(nameof(StrikeThrough), value); }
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
        public Interior Interior => (Interior)Child<InteriorImpl>(nameof(Interior));
    }

    public partial class DownBarsImpl : StandInObject, DownBars
    {
        public ChartFormat Format => (ChartFormat)Child<ChartFormatImpl>(nameof(Format));
        public Interior Interior => (Interior)Child<InteriorImpl>(nameof(Interior));
    }

    public partial class RangeImpl : StandInObject, Range
    {
        public Application Application => App;
        public Hyperlinks Hyperlinks => (Hyperlinks)Child<HyperlinksImpl>(nameof(Hyperlinks));
        public object Style { get => Get<object>(nameof(Style)); set => Set(nameof(Style), value); }
    }

    public partial class WordsImpl : StandInObject, Words
    {
    }

    public partial class StoryRangesImpl : StandInObject, StoryRanges
    {
    }

    public partial class BookmarksImpl : StandInObject, Bookmarks
    {
    }

    public partial class BookmarkImpl : StandInObject, Bookmark
    {
    }

    public partial class FieldsImpl : StandInObject, Fields
    {
    }

    public partial class FieldImpl : StandInObject, Field
    {
        public Range Code { get => (Range)Child<RangeImpl>(nameof(Code)); set => Set(nameof(Code), value); }
        public Range Result { get => (Range)Child<RangeImpl>(nameof(Result)); set => Set(nameof(Result), value); }
    }

    public partial class ContentControlsImpl : StandInObject, ContentControls
    {
    }

    public partial class ContentControlImpl : StandInObject, ContentControl
    {
        public void Delete(bool DeleteContents = false) => throw new NotSupportedException("The stand-in does not do ContentControl.Delete.");
        public Range Range => (Range)Child<RangeImpl>(nameof(Range));
    }

    public partial class HyperlinksImpl : StandInObject, Hyperlinks
    {
    }

    public partial class HyperlinkImpl : StandInObject, Hyperlink
    {
        public string Address { get => Get<string>(nameof(Address)); set => Set(nameof(Address), value); }
        public void Delete() => throw new NotSupportedException("The stand-in does not do Hyperlink.Delete.");
        public Range Range => (Range)Child<RangeImpl>(nameof(Range));
        public string TextToDisplay { get => Get<string>(nameof(TextToDisplay)); set => Set(nameof(TextToDisplay), value); }
    }

    public partial class FootnotesImpl : StandInObject, Footnotes
    {
    }

    public partial class FootnoteImpl : StandInObject, Footnote
    {
        public Range Range => (Range)Child<RangeImpl>(nameof(Range));
    }

    public partial class EndnotesImpl : StandInObject, Endnotes
    {
    }

    public partial class EndnoteImpl : StandInObject, Endnote
    {
        public Range Range => (Range)Child<RangeImpl>(nameof(Range));
    }

    public partial class SectionsImpl : StandInObject, Sections
    {
    }

    public partial class SectionImpl : StandInObject, Section
    {
    }

    public partial class HeadersFootersImpl : StandInObject, HeadersFooters
    {
    }

    public partial class HeaderFooterImpl : StandInObject, HeaderFooter
    {
        public bool Exists { get => Get<bool>(nameof(Exists)); set => Set(nameof(Exists), value); }
        public bool LinkToPrevious { get => Get<bool>(nameof(LinkToPrevious)); set => Set(nameof(LinkToPrevious), value); }
        public Shapes Shapes => (Shapes)Child<ShapesImpl>(nameof(Shapes));
    }

    public partial class PageSetupImpl : StandInObject, PageSetup
    {
        public float BottomMargin { get => Get<float>(nameof(BottomMargin)); set => Set(nameof(BottomMargin), value); }
        public int DifferentFirstPageHeaderFooter { get => Get<int>(nameof(DifferentFirstPageHeaderFooter)); set => Set(nameof(DifferentFirstPageHeaderFooter), value); }
        public float LeftMargin { get => Get<float>(nameof(LeftMargin)); set => Set(nameof(LeftMargin), value); }
        public int OddAndEvenPagesHeaderFooter { get => Get<int>(nameof(OddAndEvenPagesHeaderFooter)); set => Set(nameof(OddAndEvenPagesHeaderFooter), value); }
        public float PageHeight { get => Get<float>(nameof(PageHeight)); set => Set(nameof(PageHeight), value); }
        public float PageWidth { get => Get<float>(nameof(PageWidth)); set => Set(nameof(PageWidth), value); }
        public float RightMargin { get => Get<float>(nameof(RightMargin)); set => Set(nameof(RightMargin), value); }
        public float TopMargin { get => Get<float>(nameof(TopMargin)); set => Set(nameof(TopMargin), value); }
    }

    public partial class StylesImpl : StandInObject, Styles
    {
    }

    public partial class StyleImpl : StandInObject, Style
    {
        public Font Font { get => (Font)Child<FontImpl>(nameof(Font)); set => Set(nameof(Font), value); }
        public string NameLocal { get => Get<string>(nameof(NameLocal)); set => Set(nameof(NameLocal), value); }
        public TableStyle Table => (TableStyle)Child<TableStyleImpl>(nameof(Table));
        public WdStyleType Type => Get<WdStyleType>(nameof(Type));
    }

    public partial class FontImpl : StandInObject, Font
    {
        public int AllCaps { get => Get<int>(nameof(AllCaps)); set => Set(nameof(AllCaps), value); }
        public WdAnimation Animation { get => Get<WdAnimation>(nameof(Animation)); set => Set(nameof(Animation), value); }
        public int Bold { get => Get<int>(nameof(Bold)); set => Set(nameof(Bold), value); }
        public WdColor Color { get => Get<WdColor>(nameof(Color)); set => Set(nameof(Color), value); }
        public int DoubleStrikeThrough { get => Get<int>(nameof(DoubleStrikeThrough)); set => Set(nameof(DoubleStrikeThrough), value); }
        public int Emboss { get => Get<int>(nameof(Emboss)); set => Set(nameof(Emboss), value); }
        public int Engrave { get => Get<int>(nameof(Engrave)); set => Set(nameof(Engrave), value); }
        public FillFormat Fill => (FillFormat)Child<FillFormatImpl>(nameof(Fill));
        public int Hidden { get => Get<int>(nameof(Hidden)); set => Set(nameof(Hidden), value); }
        public int Italic { get => Get<int>(nameof(Italic)); set => Set(nameof(Italic), value); }
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
        public int Outline { get => Get<int>(nameof(Outline)); set => Set(nameof(Outline), value); }
        public Shading Shading => (Shading)Child<ShadingImpl>(nameof(Shading));
        public int Shadow { get => Get<int>(nameof(Shadow)); set => Set(nameof(Shadow), value); }
        public float Size { get => Get<float>(nameof(Size)); set => Set(nameof(Size), value); }
        public int StrikeThrough { get => Get<int>(nameof(StrikeThrough)); set => Set(nameof(StrikeThrough), value); }
        public WdUnderline Underline { get => Get<WdUnderline>(nameof(Underline)); set => Set(nameof(Underline), value); }
    }

    public partial class ParagraphFormatImpl : StandInObject, ParagraphFormat
    {
        public WdParagraphAlignment Alignment { get => Get<WdParagraphAlignment>(nameof(Alignment)); set => Set(nameof(Alignment), value); }
        public float LeftIndent { get => Get<float>(nameof(LeftIndent)); set => Set(nameof(LeftIndent), value); }
        public float LineSpacing { get => Get<float>(nameof(LineSpacing)); set => Set(nameof(LineSpacing), value); }
        public WdLineSpacing LineSpacingRule { get => Get<WdLineSpacing>(nameof(LineSpacingRule)); set => Set(nameof(LineSpacingRule), value); }
        public float RightIndent { get => Get<float>(nameof(RightIndent)); set => Set(nameof(RightIndent), value); }
        public Shading Shading => (Shading)Child<ShadingImpl>(nameof(Shading));
        public float SpaceAfter { get => Get<float>(nameof(SpaceAfter)); set => Set(nameof(SpaceAfter), value); }
        public float SpaceBefore { get => Get<float>(nameof(SpaceBefore)); set => Set(nameof(SpaceBefore), value); }
    }

    public partial class ShadingImpl : StandInObject, Shading
    {
        public WdColor BackgroundPatternColor { get => Get<WdColor>(nameof(BackgroundPatternColor)); set => Set(nameof(BackgroundPatternColor), value); }
        public WdColor ForegroundPatternColor { get => Get<WdColor>(nameof(ForegroundPatternColor)); set => Set(nameof(ForegroundPatternColor), value); }
        public WdTextureIndex Texture { get => Get<WdTextureIndex>(nameof(Texture)); set => Set(nameof(Texture), value); }
    }

    public partial class TablesImpl : StandInObject, Tables
    {
    }

    public partial class TableImpl : StandInObject, Table
    {
        public Borders Borders { get => (Borders)Child<BordersImpl>(nameof(Borders)); set => Set(nameof(Borders), value); }
        public string Descr { get => Get<string>(nameof(Descr)); set => Set(nameof(Descr), value); }
        public object Style { get => Get<object>(nameof(Style)); set => Set(nameof(Style), value); }
        public string Title { get => Get<string>(nameof(Title)); set => Set(nameof(Title), value); }
    }

    public partial class RowsImpl : StandInObject, Rows
    {
        public WdRowHeightRule HeightRule { get => Get<WdRowHeightRule>(nameof(HeightRule)); set => Set(nameof(HeightRule), value); }
        public float VerticalPosition { get => Get<float>(nameof(VerticalPosition)); set => Set(nameof(VerticalPosition), value); }
        public int WrapAroundText { get => Get<int>(nameof(WrapAroundText)); set => Set(nameof(WrapAroundText), value); }
    }

    public partial class RowImpl : StandInObject, Row
    {
        public Borders Borders { get => (Borders)Child<BordersImpl>(nameof(Borders)); set => Set(nameof(Borders), value); }
        public float Height { get => Get<float>(nameof(Height)); set => Set(nameof(Height), value); }
        public Shading Shading => (Shading)Child<ShadingImpl>(nameof(Shading));
    }

    public partial class ColumnsImpl : StandInObject, Columns
    {
        public WdPreferredWidthType PreferredWidthType { get => Get<WdPreferredWidthType>(nameof(PreferredWidthType)); set => Set(nameof(PreferredWidthType), value); }
    }

    public partial class ColumnImpl : StandInObject, Column
    {
        public float Width { get => Get<float>(nameof(Width)); set => Set(nameof(Width), value); }
    }

    public partial class CellsImpl : StandInObject, Cells
    {
        public void Split(ref object NumRows, ref object NumColumns, ref object MergeBeforeSplit) => throw new NotSupportedException("The stand-in does not do Cells.Split.");
    }

    public partial class CellImpl : StandInObject, Cell
    {
        public Borders Borders { get => (Borders)Child<BordersImpl>(nameof(Borders)); set => Set(nameof(Borders), value); }
        public Shading Shading => (Shading)Child<ShadingImpl>(nameof(Shading));
    }

    public partial class BordersImpl : StandInObject, Borders
    {
        public int Enable { get => Get<int>(nameof(Enable)); set => Set(nameof(Enable), value); }
        public bool Shadow { get => Get<bool>(nameof(Shadow)); set => Set(nameof(Shadow), value); }
    }

    public partial class BorderImpl : StandInObject, Border
    {
        public WdColor Color { get => Get<WdColor>(nameof(Color)); set => Set(nameof(Color), value); }
        public WdLineStyle LineStyle { get => Get<WdLineStyle>(nameof(LineStyle)); set => Set(nameof(LineStyle), value); }
        public WdLineWidth LineWidth { get => Get<WdLineWidth>(nameof(LineWidth)); set => Set(nameof(LineWidth), value); }
        public bool Visible { get => Get<bool>(nameof(Visible)); set => Set(nameof(Visible), value); }
    }

    public partial class TableStyleImpl : StandInObject, TableStyle
    {
        public WdRowAlignment Alignment { get => Get<WdRowAlignment>(nameof(Alignment)); set => Set(nameof(Alignment), value); }
        public int AllowBreakAcrossPage { get => Get<int>(nameof(AllowBreakAcrossPage)); set => Set(nameof(AllowBreakAcrossPage), value); }
        public bool AllowPageBreaks { get => Get<bool>(nameof(AllowPageBreaks)); set => Set(nameof(AllowPageBreaks), value); }
        public Borders Borders { get => (Borders)Child<BordersImpl>(nameof(Borders)); set => Set(nameof(Borders), value); }
        public float BottomPadding { get => Get<float>(nameof(BottomPadding)); set => Set(nameof(BottomPadding), value); }
        public int ColumnStripe { get => Get<int>(nameof(ColumnStripe)); set => Set(nameof(ColumnStripe), value); }
        public int Creator => Get<int>(nameof(Creator));
        public float LeftIndent { get => Get<float>(nameof(LeftIndent)); set => Set(nameof(LeftIndent), value); }
        public float LeftPadding { get => Get<float>(nameof(LeftPadding)); set => Set(nameof(LeftPadding), value); }
        public float RightPadding { get => Get<float>(nameof(RightPadding)); set => Set(nameof(RightPadding), value); }
        public int RowStripe { get => Get<int>(nameof(RowStripe)); set => Set(nameof(RowStripe), value); }
        public Shading Shading => (Shading)Child<ShadingImpl>(nameof(Shading));
        public float Spacing { get => Get<float>(nameof(Spacing)); set => Set(nameof(Spacing), value); }
        public WdTableDirection TableDirection { get => Get<WdTableDirection>(nameof(TableDirection)); set => Set(nameof(TableDirection), value); }
        public float TopPadding { get => Get<float>(nameof(TopPadding)); set => Set(nameof(TopPadding), value); }
    }

    public partial class ConditionalStyleImpl : StandInObject, ConditionalStyle
    {
        public Borders Borders { get => (Borders)Child<BordersImpl>(nameof(Borders)); set => Set(nameof(Borders), value); }
        public float BottomPadding { get => Get<float>(nameof(BottomPadding)); set => Set(nameof(BottomPadding), value); }
        public int Creator => Get<int>(nameof(Creator));
        public Font Font { get => (Font)Child<FontImpl>(nameof(Font)); set => Set(nameof(Font), value); }
        public float LeftPadding { get => Get<float>(nameof(LeftPadding)); set => Set(nameof(LeftPadding), value); }
        public float RightPadding { get => Get<float>(nameof(RightPadding)); set => Set(nameof(RightPadding), value); }
        public Shading Shading => (Shading)Child<ShadingImpl>(nameof(Shading));
        public float TopPadding { get => Get<float>(nameof(TopPadding)); set => Set(nameof(TopPadding), value); }
    }

    public partial class InlineShapesImpl : StandInObject, InlineShapes
    {
    }

    public partial class InlineShapeImpl : StandInObject, InlineShape
    {
        public string AlternativeText { get => Get<string>(nameof(AlternativeText)); set => Set(nameof(AlternativeText), value); }
        public float Height { get => Get<float>(nameof(Height)); set => Set(nameof(Height), value); }
        public MsoTriState LockAspectRatio { get => Get<MsoTriState>(nameof(LockAspectRatio)); set => Set(nameof(LockAspectRatio), value); }
        public TextEffectFormat TextEffect => (TextEffectFormat)Child<TextEffectFormatImpl>(nameof(TextEffect));
        public string Title { get => Get<string>(nameof(Title)); set => Set(nameof(Title), value); }
        public float Width { get => Get<float>(nameof(Width)); set => Set(nameof(Width), value); }
    }

    public partial class TextEffectFormatImpl : StandInObject, TextEffectFormat
    {
        public string Text { get => Get<string>(nameof(Text)); set => Set(nameof(Text), value); }
    }

    public partial class ShapesImpl : StandInObject, Shapes
    {
    }

    public partial class CanvasShapesImpl : StandInObject, CanvasShapes
    {
    }

    public partial class ShapeRangeImpl : StandInObject, ShapeRange
    {
    }

    public partial class ShapeImpl : StandInObject, Shape
    {
        public string AlternativeText { get => Get<string>(nameof(AlternativeText)); set => Set(nameof(AlternativeText), value); }
        public CanvasShapes CanvasItems => (CanvasShapes)Child<CanvasShapesImpl>(nameof(CanvasItems));
        public FillFormat Fill => (FillFormat)Child<FillFormatImpl>(nameof(Fill));
        public float Height { get => Get<float>(nameof(Height)); set => Set(nameof(Height), value); }
        public float Left { get => Get<float>(nameof(Left)); set => Set(nameof(Left), value); }
        public LineFormat Line => (LineFormat)Child<LineFormatImpl>(nameof(Line));
        public MsoTriState LockAspectRatio { get => Get<MsoTriState>(nameof(LockAspectRatio)); set => Set(nameof(LockAspectRatio), value); }
        public string Name { get => Get<string>(nameof(Name)); set => Set(nameof(Name), value); }
        public OLEFormat OLEFormat => (OLEFormat)Child<OLEFormatImpl>(nameof(OLEFormat));
        public PictureFormat PictureFormat => (PictureFormat)Child<PictureFormatImpl>(nameof(PictureFormat));
        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get => Get<WdRelativeHorizontalPosition>(nameof(RelativeHorizontalPosition)); set => Set(nameof(RelativeHorizontalPosition), value); }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get => Get<WdRelativeVerticalPosition>(nameof(RelativeVerticalPosition)); set => Set(nameof(RelativeVerticalPosition), value); }
        public float Rotation { get => Get<float>(nameof(Rotation)); set => Set(nameof(Rotation), value); }
        public ShadowFormat Shadow => (ShadowFormat)Child<ShadowFormatImpl>(nameof(Shadow));
        public float Top { get => Get<float>(nameof(Top)); set => Set(nameof(Top), value); }
        public float Width { get => Get<float>(nameof(Width)); set => Set(nameof(Width), value); }
        public WrapFormat WrapFormat => (WrapFormat)Child<WrapFormatImpl>(nameof(WrapFormat));
    }

    public partial class TextFrameImpl : StandInObject, TextFrame
    {
    }

    public partial class WrapFormatImpl : StandInObject, WrapFormat
    {
        public int AllowOverlap { get => Get<int>(nameof(AllowOverlap)); set => Set(nameof(AllowOverlap), value); }
        public float DistanceBottom { get => Get<float>(nameof(DistanceBottom)); set => Set(nameof(DistanceBottom), value); }
        public float DistanceLeft { get => Get<float>(nameof(DistanceLeft)); set => Set(nameof(DistanceLeft), value); }
        public float DistanceRight { get => Get<float>(nameof(DistanceRight)); set => Set(nameof(DistanceRight), value); }
        public float DistanceTop { get => Get<float>(nameof(DistanceTop)); set => Set(nameof(DistanceTop), value); }
        public WdWrapSideType Side { get => Get<WdWrapSideType>(nameof(Side)); set => Set(nameof(Side), value); }
        public WdWrapType Type { get => Get<WdWrapType>(nameof(Type)); set => Set(nameof(Type), value); }
    }

    public partial class OLEFormatImpl : StandInObject, OLEFormat
    {
        public string ProgID => Get<string>(nameof(ProgID));
    }

    public partial class PictureFormatImpl : StandInObject, PictureFormat
    {
        public float Brightness { get => Get<float>(nameof(Brightness)); set => Set(nameof(Brightness), value); }
        public float Contrast { get => Get<float>(nameof(Contrast)); set => Set(nameof(Contrast), value); }
    }

    public partial class ColorFormatImpl : StandInObject, ColorFormat
    {
        public int RGB { get => Get<int>(nameof(RGB)); set => Set(nameof(RGB), value); }
    }

    public partial class FillFormatImpl : StandInObject, FillFormat
    {
        public ColorFormat BackColor => (ColorFormat)Child<ColorFormatImpl>(nameof(BackColor));
        public ColorFormat ForeColor => (ColorFormat)Child<ColorFormatImpl>(nameof(ForeColor));
        public MsoPatternType Pattern => Get<MsoPatternType>(nameof(Pattern));
        public float Transparency { get => Get<float>(nameof(Transparency)); set => Set(nameof(Transparency), value); }
        public MsoFillType Type => Get<MsoFillType>(nameof(Type));
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
    }

    public partial class LineFormatImpl : StandInObject, LineFormat
    {
        public MsoLineDashStyle DashStyle { get => Get<MsoLineDashStyle>(nameof(DashStyle)); set => Set(nameof(DashStyle), value); }
        public ColorFormat ForeColor => (ColorFormat)Child<ColorFormatImpl>(nameof(ForeColor));
        public MsoLineStyle Style { get => Get<MsoLineStyle>(nameof(Style)); set => Set(nameof(Style), value); }
        public float Transparency { get => Get<float>(nameof(Transparency)); set => Set(nameof(Transparency), value); }
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
        public float Weight { get => Get<float>(nameof(Weight)); set => Set(nameof(Weight), value); }
    }

    public partial class ShadowFormatImpl : StandInObject, ShadowFormat
    {
        public float Blur { get => Get<float>(nameof(Blur)); set => Set(nameof(Blur), value); }
        public ColorFormat ForeColor => (ColorFormat)Child<ColorFormatImpl>(nameof(ForeColor));
        public float OffsetX { get => Get<float>(nameof(OffsetX)); set => Set(nameof(OffsetX), value); }
        public float OffsetY { get => Get<float>(nameof(OffsetY)); set => Set(nameof(OffsetY), value); }
        public float Size { get => Get<float>(nameof(Size)); set => Set(nameof(Size), value); }
        public float Transparency { get => Get<float>(nameof(Transparency)); set => Set(nameof(Transparency), value); }
        public MsoShadowType Type { get => Get<MsoShadowType>(nameof(Type)); set => Set(nameof(Type), value); }
        public MsoTriState Visible { get => Get<MsoTriState>(nameof(Visible)); set => Set(nameof(Visible), value); }
    }
}
