using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Text;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class wrapping Word.Chart interop class.
    /// </summary>
    public partial class ChartWrapper : ComWrapper<Microsoft.Office.Interop.Word.Chart>, IChart, IDisposable
    {
        /// <summary>
        /// Holds the chart area name after the first read. CreateWrapper clears it when a pooled
        /// wrapper is rebound to another chart.
        /// </summary>
        private string _name;

        /// <summary>
        /// Static factory method for <see cref="ChartWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartWrapper"/> wrapper</returns>
        public static ChartWrapper CreateWrapper(Microsoft.Office.Interop.Word.Chart wrappedObject)
        {
            // A recycled wrapper may still hold a cached _name from earlier use.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartWrapper)) as ChartWrapper;

            if (wrapper != null)
            {
                wrapper._name = null;
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartWrapper(Microsoft.Office.Interop.Word.Chart wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Gets <see cref="ChartDataWrapper"/> chengeable data used in chart,
        /// using <see cref="FENDALIO.ExcelWrappers.Workbook"/> model.
        /// </summary>
        public ChartDataWrapper ChartData
        {
            get
            {
                return ChartDataWrapper.CreateWrapper(WrappedObject.ChartData);
            }
        }

        /// <summary>
        /// Refreshes the chart.
        /// </summary>
        public void Refresh()
        {
            WrappedObject.Refresh();
        }

        /// <summary>
        /// Gets if chart has a title.
        /// </summary>
        /// <returns>result</returns>
        public bool HasTitle
        {
            get
            {
                return WrappedObject.HasTitle;
            }
            set
            {
                // Written only when it differs from the current value, to avoid an unneeded write.
                if (value != this.HasTitle)
                {
                    WrappedObject.HasTitle = value;
                }
            }
        }

        /// <summary>
        /// Gets chart title.
        /// </summary>
        public IChartTitle ChartTitle
        {
            get
            {
                // Returns null when there is no title, without asking Word for ChartTitle.
                if (!WrappedObject.HasTitle)
                {
                    return null;
                }

                return ChartTitleWrapper.CreateWrapper(WrappedObject.ChartTitle);
            }
        }

        /// <summary>
        /// Gets chart formatting and position.
        /// </summary>
        public IChartArea ChartArea
        {
            get
            {
                return ChartAreaWrapper.CreateWrapper(WrappedObject.ChartArea);
            }
        }

        /// <summary>
        /// Gets plot area property values.
        /// </summary>
        public IPlotArea PlotArea
        {
            get
            {
                return PlotAreaWrapper.CreateWrapper(WrappedObject.PlotArea);
            }
        }

        /// <summary>
        /// Gets chart OLE object name.
        /// </summary>
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    // Read only once; after that the cached value is returned.
                    using (var chartAreaWrapper = ChartAreaWrapper.CreateWrapper(this.WrappedObject.ChartArea))
                    {
                        _name = chartAreaWrapper.Name;
                    }
                }

                return _name;
            }
        }

        /// <summary>
        /// Gets chart data.
        /// </summary>
        public Workbook DataWorkBook
        {
            get
            {
                // Only the chart data wrapper is disposed; the returned workbook is owned by the
                // caller.
                using (ChartDataWrapper chartData = this.ChartData)
                {
                    return chartData.WorkBook;
                }
            }
        }

        /// <summary>
        /// Gets or sets chart type.
        /// </summary>
        public ExcelChartType XlChartType
        {
            get
            {
#pragma warning disable 612
                return (ExcelChartType)this.WrappedObject.ChartType;
#pragma warning restore 612
            }
            set
            {
#pragma warning disable 612
                WrappedObject.ChartType = (Microsoft.Office.Core.XlChartType)value;
#pragma warning restore 612
            }
        }

        /// <summary>
        /// Sets chart data source like Excel >Chart.SetSourceData(address).
        /// </summary>
        /// <param name="address">Range address in dend Excel file E.g.: "Sheet1!$A$3:$F$7"</param>
        public void SetSourceData(string address)
        {
            // Opens the chart's data workbook for the call and disposes it afterwards; that closes
            // Excel only if opening started it.
            using (this.DataWorkBook)
            {
                WrappedObject.SetSourceData(address, System.Type.Missing);
            }
        }

        /// <summary>
        /// Sets chart data source like Excel >Chart.SetSourceData(chartRange).
        /// </summary>
        /// <param name="chartRange">Range in dend Excel file. E.g.: <see cref="FENDALIO.ExcelWrappers.Range"/></param>
        public void SetSourceData(Range chartRange)
        {
            // Passes the range address in the form that ToString(null, false) produces.
            SetSourceData(chartRange.Address.ToString(null, false));
        }

        /// <summary>
        /// Gets <see cref="ApplicationWrapper"/> Application model.
        /// </summary>
        public ApplicationWrapper Application
        {
            get
            {
                var wrappedApplication = (Microsoft.Office.Interop.Word.Application)WrappedObject.Application;
                return ApplicationWrapper.CreateWrapper(wrappedApplication);
            }
        }

        /// <summary>
        /// Gets <see cref="ApplicationWrapper"/> Application model.
        /// </summary>
        public IOfficeApplication OfficeApplication
        {
            get { return this.Application; }
        }

        /// <summary>
        /// Sets whether specific label is visible.
        /// </summary>
        /// <param name="type">One of the constants of <see cref="Microsoft.Office.Core.MsoChartElementType"/></param>
        public void SetElement(Microsoft.Office.Core.MsoChartElementType type)
        {
            WrappedObject.SetElement(type);
        }

        /// <summary>
        /// Gets or sets the general type for the chart.
        /// </summary>
        public Microsoft.Office.Core.XlChartType ChartType
        {
            get
            {
                return WrappedObject.ChartType;
            }
            set
            {
                WrappedObject.ChartType = value;
            }
        }

        /// <summary>
        /// Returns an <see cref="IAxis"/> object that represents a single axis or a collection of axes on the chart.
        /// </summary>
        /// <param name="xlAxisType">
        /// Defines axis type. One of the values of <see cref="ExcelAxisType"/> enumeration
        /// </param>
        /// <param name="xlAxisGroup">
        /// Defines axis group. One of the values of <see cref="ExcelAxisGroup"/> enumeration.
        /// Applies to 2-D, area, bar, column, line, or radar charts only.
        /// </param>
        /// <returns>
        /// IAxis object that represents a single axis or a collection of axes on the chart
        /// </returns>
        public IAxis Axes(ExcelAxisType xlAxisType, ExcelAxisGroup xlAxisGroup)
        {
            // Maps the Office enums onto the Word enums by numeric cast, so both must keep the
            // same values.
            return this.Axes((WordEnums.ExcelAxisType)xlAxisType, (WordEnums.ExcelAxisGroup)xlAxisGroup);
        }

        public AxisWrapper Axes(WordEnums.ExcelAxisType xlAxisType, WordEnums.ExcelAxisGroup xlAxisGroup)
        {
            return AxisWrapper.CreateWrapper(WrappedObject.Axes(xlAxisType, xlAxisGroup) as Word.Axis);
        }

        public bool HasAxis(ExcelAxisType xlAxisType, ExcelAxisGroup xlAxisGroup)
        {
            return Convert.ToBoolean(WrappedObject.get_HasAxis((Microsoft.Office.Core.XlAxisType)xlAxisType, (Microsoft.Office.Core.XlAxisGroup)xlAxisGroup));
        }

        /// <summary>
        /// Saves chart as a file. The template can be applied to another chart.
        /// </summary>
        /// <param name="templateName">File name, including the path, under which to save the template</param>
        public void SaveChartTemplate(string templateName)
        {
            WrappedObject.SaveChartTemplate(templateName);
        }

        /// <summary>
        /// Applies the formatting from a specified file to the chart
        /// </summary>
        /// <param name="templateName">File name of the template to apply. A path must be included if the file
        /// is not in the default charts folder.</param>
        public void ApplyChartTemplate(string templateName)
        {
            WrappedObject.ApplyChartTemplate(templateName);
        }

        /// <summary>
        /// Gets legend object.
        /// </summary>
        public ILegend Legend
        {
            get { return LegendWrapper.CreateWrapper(this.WrappedObject.Legend); }
        }

        /// <summary>
        /// Indicates whether the chart legend is enabled.
        /// </summary>
        public bool HasLegend
        {
            get
            {
                return this.WrappedObject.HasLegend;
            }
            set
            {
                this.WrappedObject.HasLegend = value;
            }
        }

        /// <summary>
        /// Gets series collection in the chart.
        /// </summary>
        public ISeriesCollection SeriesCollection
        {
            // Missing as the index asks for the whole collection, not a single series.
            get { return SeriesCollectionWrapper.CreateWrapper((Word.SeriesCollection)WrappedObject.SeriesCollection(System.Type.Missing)); }
        }

        /// <summary>
        /// Defines the way series are organized in rows or columns.
        /// Values should be chosen between <see cref="ExcelRowCol"/> members.
        /// </summary>
        /// <exception cref="System.Runtime.InteropServices.COMException">
        /// This exception may be thrown if WPF Word Interop tries to access
        /// to missing or already closed ChartData.
        /// </exception>
        public ExcelRowCol PlotBy
        {
            get
            {
#pragma warning disable 612
                return (ExcelRowCol)WrappedObject.PlotBy;
#pragma warning restore 612
            }
            set
            {
                try
                {
#pragma warning disable 612
                    WrappedObject.PlotBy = (Word.XlRowCol)value;
#pragma warning restore 612
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // A failure to set PlotBy is logged and not rethrown, so the caller cannot
                    // tell that it did not apply.
                    Logger.Default.Error("PltoBy setting exception (possibly ChartData is not activated)" + e);
                }
            }
        }

        /// <summary>
        /// Gets or sets type of the category axis.
        /// </summary>
        public ExcelCategoryType XAxisCategoryType
        {
            get
            {
                // Always works on the primary category axis.
                return this.Axes(WordEnums.ExcelAxisType.xlCategory, WordEnums.ExcelAxisGroup.xlPrimary).XlCategoryType;
            }
            set
            {
                this.Axes(WordEnums.ExcelAxisType.xlCategory, WordEnums.ExcelAxisGroup.xlPrimary).XlCategoryType = value;
            }
        }

        /// <summary>
        /// Gets <see cref="ChartGroupsWrapper"/> wraper of
        /// group of lines (or whatever) in chart object
        /// </summary>
        public ChartGroupsWrapper ChartGroups
        {
            get
            {
                // Missing asks for all chart groups.
                return ChartGroupsWrapper.CreateWrapper((Word.ChartGroups)WrappedObject.get_ChartGroups(System.Type.Missing));
            }
        }

        /// <summary>
        /// Gets color of Up Down Bars in a chart if they exist
        /// </summary>
        /// <param name="upColor">Color of image Up bars</param>
        /// <param name="downColor">Color of image Down bars</param>
        /// <returns>Up Down Bars exist and colors are initialized</returns>
        public bool TryGetUpDownBarsColor(out int upColor, out int downColor)
        {
            using (var groupsWrapper = this.ChartGroups)
            {
                // Only the first group with up-down bars is read; any later groups are ignored.
                for (int i = 0; i < groupsWrapper.Count; i++)
                {
                    using (var groupWrapper = groupsWrapper[i])
                    {
                        if (groupWrapper.HasUpDownBars)
                        {
                            upColor = groupWrapper.UpBarsGetFillColor();
                            downColor = groupWrapper.DownBarsGetFillColor();
                            return true;
                        }
                    }
                }
            }

            // Both colours are 0 when no group has bars, so check the return value before using
            // them.
            upColor = downColor = 0;
            return false;
        }

        /// <summary>
        /// Gets color of Hi Low Lines in a chart if they exist
        /// </summary>
        /// <param name="color">Color line Hi Low Lines</param>
        /// <returns>Hi Low Lines exist and color is initialized</returns>
        public bool TryGetHiLoLinesColor(out int color)
        {
            using (var groupsWrapper = this.ChartGroups)
            {
                // Stops at the first group with high-low lines.
                for (int i = 0; i < groupsWrapper.Count; i++)
                {
                    using (var groupWrapper = groupsWrapper[i])
                    {
                        if (groupWrapper.HasHiLoLines)
                        {
                            using (var hiLoLinesWrapper = groupWrapper.HiLoLines)
                            using (var borderWrapper = hiLoLinesWrapper.Border)
                            {
                                // This is the border colour as Word returns it, not an ARGB value.
                                color = borderWrapper.Color;
                            }

                            return true;
                        }
                    }
                }
            }

            color = 0;
            return false;
        }

        /// <summary>
        /// Gets formulas collection used in chart
        /// </summary>
        /// <returns>Chart formulas collection</returns>
        public string TryGetFormulas(bool isAnyDummySeries)
        {
            try
            {
                StringBuilder result = new StringBuilder(4096);
                using (ISeriesCollection seriesCollection = this.SeriesCollection)
                {
                    int count = seriesCollection.Count;
                    if (isAnyDummySeries)
                    {
                        // When a dummy series is flagged, it is taken to be the last one and is
                        // left out.
                        count = count - 1;
                    }

                    for (int i = 0; i < count; i++)
                    {
                        using (var series = seriesCollection.Item(i))
                        {
                            if (series != null)
                            {
                                // Separators follow the loop index, so a null or empty series
                                // still leaves its "|". Three series with the middle one empty
                                // give "A||C".
                                if (i != 0)
                                {
                                    result.Append("|");
                                }

                                string formula = series.Formula;
                                if (!string.IsNullOrEmpty(formula))
                                {
                                    result.Append(formula);
                                }
                            }
                        }
                    }
                }

                return result.Length != 0 ? result.ToString() : "";
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // Any COM failure gives an empty string and drops the formulas already collected.
                return "";
            }
        }

        /// <summary>
        /// Sets Up Down Bars color in chart if they exist
        /// </summary>
        /// <param name="upColor">Fill color in ARGB format if Up Bars</param>
        /// <param name="downColor">Fill color in ARGB format if Down Bars</param>
        public void SetUpDownBarsColor(int upColor, int downColor)
        {
            using (var groupsWrapper = this.ChartGroups)
            {
                for (int i = 0; i < groupsWrapper.Count; i++)
                {
                    using (var groupWrapper = groupsWrapper[i])
                    {
                        // Only the first group with up-down bars is recoloured.
                        if (groupWrapper.HasUpDownBars)
                        {
                            groupWrapper.UpBarsSetFillColor(upColor);
                            groupWrapper.DownBarsSetFillColor(downColor);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets Hi Low Lines color in chart if they exist
        /// </summary>
        /// <param name="color">Color in ARGB format of the Hi Low Lines</param>
        public void SetHiLoLinesColor(int color)
        {
            using (var groupsWrapper = this.ChartGroups)
            {
                for (int i = 0; i < groupsWrapper.Count; i++)
                {
                    using (var groupWrapper = groupsWrapper[i])
                    {
                        if (groupWrapper.HasHiLoLines)
                        {
                            using (var hiLoLinesWrapper = groupWrapper.HiLoLines)
                            using (var borderWrapper = hiLoLinesWrapper.Border)
                            {
                                // Written to the border as given; it is not converted from ARGB.
                                borderWrapper.Color = color;
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plot visible cells only
        /// </summary>
        public bool PlotVisibleOnly
        {
            get { return WrappedObject.PlotVisibleOnly; }
            set { WrappedObject.PlotVisibleOnly = value; }
        }
    }
}
