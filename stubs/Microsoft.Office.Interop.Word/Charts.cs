// Stand-in for the Word primary interop assembly (Microsoft.Office.Interop.Word): the chart object
// model of a chart shape (chart, axes, series, points, labels, legend, chart data), with the members the callers use.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public interface Chart
    {
        object Application { get; }
        void ApplyChartTemplate(string FileName);
        object Axes(object Type = null, object AxisGroup = null);
        ChartArea ChartArea { get; }
        ChartData ChartData { get; }
        object get_ChartGroups(object Index = null);
        ChartTitle ChartTitle { get; }
        Microsoft.Office.Core.XlChartType ChartType { get; set; }
        object get_HasAxis(object Index1 = null, object Index2 = null);
        bool HasLegend { get; set; }
        bool HasTitle { get; set; }
        Legend Legend { get; }
        PlotArea PlotArea { get; }
        XlRowCol PlotBy { get; set; }
        bool PlotVisibleOnly { get; set; }
        void Refresh();
        void SaveChartTemplate(string FileName);
        SeriesCollection SeriesCollection(object Index = null);
        void SetElement(MsoChartElementType Element);
        void SetSourceData(string Source, object PlotBy = null);
    }

    public interface ChartData
    {
        void Activate();
        object Workbook { get; }
    }

    public interface ChartArea
    {
        ChartFormat Format { get; }
        string Name { get; }
        double Height { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        double Width { get; set; }
    }

    public interface ChartTitle
    {
        string Caption { get; set; }
        ChartFormat Format { get; }
    }

    public interface ChartFormat
    {
        FillFormat Fill { get; }
        LineFormat Line { get; }
        TextFrame2 TextFrame2 { get; }
    }

    public interface PlotArea
    {
        double Height { get; set; }
        double InsideLeft { get; set; }
        double Left { get; set; }
        XlChartElementPosition Position { get; set; }
        double Top { get; set; }
        double Width { get; set; }
    }

    public interface Legend
    {
        ChartFormat Format { get; }
        double Height { get; set; }
        bool IncludeInLayout { get; set; }
        double Left { get; set; }
        object LegendEntries(object Index = null);
        XlLegendPosition Position { get; set; }
        double Top { get; set; }
        double Width { get; set; }
    }

    public interface LegendEntries : System.Collections.IEnumerable
    {
        int Count { get; }
    }

    public interface LegendEntry
    {
        void Delete();
        ChartFont Font { get; }
        ChartFormat Format { get; }
    }

    public interface DisplayUnitLabel
    {
        string Formula { get; set; }
    }

    public interface Axis
    {
        bool AxisBetweenCategories { get; set; }
        AxisTitle AxisTitle { get; }
        XlTimeUnit BaseUnit { get; set; }
        bool BaseUnitIsAuto { get; set; }
        object CategoryNames { get; set; }
        WdCategoryType CategoryType { get; set; }
        WdAxisCrosses Crosses { get; set; }
        double CrossesAt { get; set; }
        void Delete();
        WdDisplayUnit DisplayUnit { get; set; }
        double DisplayUnitCustom { get; set; }
        bool HasDisplayUnitLabel { get; set; }
        bool HasMajorGridlines { get; set; }
        bool HasMinorGridlines { get; set; }
        bool HasTitle { get; set; }
        double MajorUnit { get; set; }
        bool MajorUnitIsAuto { get; set; }
        double MaximumScale { get; set; }
        bool MaximumScaleIsAuto { get; set; }
        double MinimumScale { get; set; }
        bool MinimumScaleIsAuto { get; set; }
        bool ReversePlotOrder { get; set; }
        WdTickLabelPosition TickLabelPosition { get; set; }
        TickLabels TickLabels { get; }
        bool TickLabelSpacingIsAuto { get; set; }
    }

    public interface AxisTitle
    {
        object Application { get; }
        double Left { get; set; }
        XlChartElementPosition Position { get; set; }
        string Text { get; set; }
        double Width { get; }
    }

    public interface TickLabels
    {
        string NumberFormat { get; set; }
        object NumberFormatLocal { get; set; }
        XlTickLabelOrientation Orientation { get; set; }
    }

    public interface SeriesCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        Series NewSeries();
        Series this[int Index] { get; }
    }

    public interface Series
    {
        XlAxisGroup AxisGroup { get; set; }
        ChartBorder Border { get; }
        XlChartType ChartType { get; set; }
        object DataLabels(object Index = null);
        void Delete();
        ChartFormat Format { get; }
        string Formula { get; set; }
        bool HasDataLabels { get; set; }
        Interior Interior { get; }
        int MarkerBackgroundColor { get; set; }
        XlColorIndex MarkerForegroundColorIndex { get; set; }
        int MarkerSize { get; set; }
        XlMarkerStyle MarkerStyle { get; set; }
        string Name { get; set; }
        object Points(object Index = null);
        object Values { get; set; }
        object XValues { get; set; }
    }

    public interface Point
    {
        DataLabel DataLabel { get; }
        bool HasDataLabel { get; set; }
        Interior Interior { get; }
        double Left { get; }
        int MarkerBackgroundColor { get; set; }
        int MarkerForegroundColor { get; set; }
        int MarkerSize { get; set; }
        XlMarkerStyle MarkerStyle { get; set; }
        void Select();
        double Top { get; }
    }

    public interface DataLabel
    {
        bool AutoText { get; set; }
        ChartBorder Border { get; }
        ChartFont Font { get; }
        ChartFormat Format { get; }
        double Height { get; }
        Interior Interior { get; }
        double Left { get; set; }
        string NumberFormat { get; set; }
        XlDataLabelPosition Position { get; set; }
        bool ShowCategoryName { get; set; }
        bool ShowSeriesName { get; set; }
        bool ShowValue { get; set; }
        string Text { get; set; }
        double Top { get; set; }
    }

    public interface DataLabels : System.Collections.IEnumerable
    {
        int Count { get; }
        object HorizontalAlignment { get; set; }
        bool ShowCategoryName { get; set; }
        bool ShowSeriesName { get; set; }
        bool ShowValue { get; set; }
    }

    public interface ChartFont
    {
        object Bold { get; set; }
        object Color { get; set; }
        object ColorIndex { get; set; }
        object FontStyle { get; set; }
        object Italic { get; set; }
        object Name { get; set; }
        object Shadow { get; set; }
        object Size { get; set; }
        object StrikeThrough { get; set; }
        object Subscript { get; set; }
        object Superscript { get; set; }
        object Underline { get; set; }
    }

    public interface ChartBorder
    {
        object Color { get; set; }
        object ColorIndex { get; set; }
        object LineStyle { get; set; }
        object Weight { get; set; }
    }

    public interface Interior
    {
        object Color { get; set; }
        object ColorIndex { get; set; }
        object InvertIfNegative { get; set; }
        object PatternColor { get; set; }
        object PatternColorIndex { get; set; }
    }

    public interface ChartGroups : System.Collections.IEnumerable
    {
        int Count { get; }
        ChartGroup this[int Index] { get; }
    }

    public interface ChartGroup
    {
        DownBars DownBars { get; }
        bool HasHiLoLines { get; set; }
        bool HasUpDownBars { get; set; }
        HiLoLines HiLoLines { get; }
        UpBars UpBars { get; }
    }

    public interface HiLoLines
    {
        ChartBorder Border { get; }
        ChartFormat Format { get; }
    }

    public interface UpBars
    {
        ChartFormat Format { get; }
        Interior Interior { get; }
    }

    public interface DownBars
    {
        ChartFormat Format { get; }
        Interior Interior { get; }
    }
}
