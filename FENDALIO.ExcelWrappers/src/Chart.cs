using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Policy;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.OfficeWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities.Helper;
using FENDALIO.WindowsHelper;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

using FENDALIO.Utilities;
using Clipboard = System.Windows.Forms.Clipboard;
using XlChartItem = FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlChartItem;
using XlChartLocation = FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlChartLocation;
using XlMouseButton = FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlMouseButton;

namespace FENDALIO.ExcelWrappers
{ 
    /// <summary>
    /// Class that represents a Excel Chart and wraps the corresponding COM instance
    /// </summary>
    public class Chart : ComWrapper<Microsoft.Office.Interop.Excel.Chart>, IChart
    {
        /// <summary>
        /// Joins series formulas in TryGetFormulas; GetSeriesSourceRanges splits on it, so both
        /// must use the same character.
        /// </summary>
        private const char FormulasSeparator = '|';

        public delegate void OnSelectEventDelegate(XlChartItem ElementID, int Arg1, int Arg2);
        public event OnSelectEventDelegate OnSelectEvent;

        public delegate void OnMouseMoveEventDelegate(XlMouseButton button, int shift, int x, int y);

        public event OnMouseMoveEventDelegate OnMouseMoveEvent;

        /// <summary>
        /// Creates or re-acquires a Chart from its COM Wrapper pool
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Excel.Chart that wraps a COM Object</param>
        public static Chart CreateWrapper(Microsoft.Office.Interop.Excel.Chart wrappedObject)
        {
            Chart wrapper = WrapperPoolsManager.GetWrapper(typeof (Chart)) as Chart;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Chart(wrappedObject);
            }
            return wrapper;
        }

        /// <summary>
        /// Private constructor.
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Excel.Chart that wraps a COM Object</param>
        private Chart(Microsoft.Office.Interop.Excel.Chart wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Creates a new wrapper for the same Microsoft.Office.Interop.Excel.IChart COM object as this
        /// wrapper instance. Increments the COM reference count, so the new wrapper needs to be Disposed
        /// </summary>
        /// <returns>Returns a new wrapper for the same Microsoft.Office.Interop.Excel.IChart COM object as this wrapper instance</returns>
        public Chart Clone()
        {
            // The new wrapper holds its own COM reference and must be disposed by the caller.
            return CreateWrapper((Microsoft.Office.Interop.Excel.Chart)WrappedObject.IncrementRuntimeCallableWrapperReferenceCount());
        }

        /// <summary>
        /// Redraws the chart
        /// </summary>
        public void Refresh()
        {
            (WrappedObject as _Chart).Refresh();
        }

        private void OnSelect(int ElementID, int Arg1, int Arg2)
        {
            // The event is raised only when someone has subscribed; the raw id is cast to the
            // wrapper enum.
            if (OnSelectEvent != null)
                OnSelectEvent((XlChartItem)ElementID, Arg1, Arg2);
        }

        private void OnMouseMove(int Button, int Shift, int x, int y)
        {
            if (OnMouseMoveEvent != null)
                OnMouseMoveEvent((XlMouseButton) Button, Shift, x, y);
        }

        /// <summary>
        /// Copies the chart as a picture to the clipboard
        /// </summary>
        /// <param name="copyType">Copy Format e.g. as on Screen</param>
        /// <param name="xlpicture">What is copied: bitmap, metafile or both</param>
        /// <param name="size">The size of the chart</param>
        public void CopyPicture(ExcelPictureAppearance copyType, ExcelCopyPictureFormat xlpicture, ExcelPictureAppearance size)
        {
            // Only clipboard copy failures are retried; any other exception propagates at once.
            Func<Exception, bool> exTypeToRetry = f => (f is CopyPictureFailedException) || (f is CannotCopyRangeToClipboardException);

            using (ChartObject chartObject = ChartObject)
            {
                // The size of an embedded chart is captured before copying and restored afterwards,
                // even when every retry fails, because the copy can leave the chart object resized.
                double h = chartObject == null ? 0 : chartObject.Height;
                double w = chartObject == null ? 0 : chartObject.Width;

                try
                {
                    // Retry count and delays come from registry settings, so behaviour can differ
                    // per machine.
                    Algorithm.Retry(() => (WrappedObject as _Chart).CopyPicture((Microsoft.Office.Interop.Excel.XlPictureAppearance)copyType, (Microsoft.Office.Interop.Excel.XlCopyPictureFormat)xlpicture, size),
                                    exTypeToRetry, 10, 100,
                                    RegistryOfficeSettings.Default.RetryCopyMax);
                }
                finally
                {
                    if (chartObject != null)
                    {
                        chartObject.Height = h;
                        chartObject.Width = w;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the chart object that owns a chart
        /// </summary>
        public ChartObject ChartObject
        {
            get
            {
                // A chart's parent is a ChartObject only when it is embedded; a chart sheet's
                // parent is the workbook, so null is returned there.
                object chartObjectObj = (WrappedObject as _Chart).Parent;
                if (!(chartObjectObj is Microsoft.Office.Interop.Excel.ChartObject))
                {
                    // The unused parent reference is released so it does not keep the COM object
                    // alive.
                    chartObjectObj.SafeComRelease();
                    return null;
                }
                return ExcelWrappers.ChartObject.CreateWrapper((Microsoft.Office.Interop.Excel.ChartObject) chartObjectObj);
            }
        }

        /// <summary>
        /// Returns the workbook that owns a chart
        /// </summary>
        public Workbook Workbook
        {
            get
            {
                // Non-null only for chart sheets, whose parent is the workbook; embedded charts
                // return null.
                object cObj = (WrappedObject as _Chart).Parent;
                if (!(cObj is Microsoft.Office.Interop.Excel.Workbook))
                {
                    cObj.SafeComRelease();
                    return null;
                }
                return ExcelWrappers.Workbook.CreateWrapper((Microsoft.Office.Interop.Excel.Workbook)cObj, false);
            }
        }

        /// <summary>
        ///  Turns on or off a chart element used when a chart type has multiple 
        ///  elements that can be turned on or off.
        /// </summary>
        /// <param name="type">Chart type</param>
        public void SetElement(MsoChartElementType type)
        {
            (WrappedObject as _Chart).SetElement(type);
        }

        /// <summary>
        /// Returns an Application object representing the Microsoft Excel application.
        /// </summary>
        public Application Application
        {
            get
            {
                return ExcelWrappers.Application.CreateWrapper((WrappedObject as _Chart).Application);
            }
        }

        /// <summary>
        /// Returns an IOfficeApplication object representing the Microsoft Excel application.
        /// </summary>
        public IOfficeApplication OfficeApplication
        {
            get
            {
                return Application;
            }
        }

        /// <summary>
        /// Type of the chart
        /// </summary>
        public ExcelChartType ChartType
        {
            get
            {
                return (OfficeWrapperEnums.ExcelChartType)(WrappedObject as _Chart).ChartType;
            }
            set
            {
                (WrappedObject as _Chart).ChartType = (Microsoft.Office.Interop.Excel.XlChartType)value;
            }
        }

        /// <summary>
        /// The chart area of the chart
        /// </summary>
        /// <returns>The chart area</returns>
        public IChartArea ChartArea
        {
            get { return ExcelWrappers.ChartArea.CreateWrapper((WrappedObject as _Chart).ChartArea); }
        }

        /// <summary>
        /// The plot area of the chart
        /// </summary>
        public IPlotArea PlotArea
        {
            get
            {
                return ExcelWrappers.PlotArea.CreateWrapper((WrappedObject as _Chart).PlotArea);
            }
        }

        /// <summary>
        /// The source data for a chart
        /// </summary>
        /// <param name="chartRange">Range to set as the set range</param>
        /// <param name="p">How the data should e interpreted e.g. Column</param>
        public void SetSourceData(Range chartRange, object p)
        {
            (WrappedObject as _Chart).SetSourceData(chartRange == null ? null : chartRange.GetUnsafeRange(), p);
        }

        /// <summary>
        /// The source data for a chart
        /// </summary>
        /// <param name="chartRange">Range to set as the set range</param>
        public void SetSourceData(Range chartRange)
        {
            (WrappedObject as _Chart).SetSourceData(chartRange == null ? null : chartRange.GetUnsafeRange(), Type.Missing);
        }

        /// <summary>
        /// The source data for a chart, given by its address (e.g. "Sheet1!$A$1:$B$4")
        /// </summary>
        public void SetSourceData(string address)
        {
            (WrappedObject as _Chart).SetSourceData(WrappedObject.Application.get_Range(address, Type.Missing), Type.Missing);
        }

        public IAxis Axes(OfficeWrapperEnums.ExcelAxisType type, OfficeWrapperEnums.ExcelAxisGroup group)
        {
            return ExcelWrappers.Axis.CreateWrapper((Microsoft.Office.Interop.Excel.Axis)(WrappedObject as _Chart).Axes((Microsoft.Office.Interop.Excel.XlAxisType)type, (Microsoft.Office.Interop.Excel.XlAxisGroup)group));
        }

        public bool HasAxis(OfficeWrapperEnums.ExcelAxisType xlAxisType, OfficeWrapperEnums.ExcelAxisGroup xlAxisGroup)
        {
            return Convert.ToBoolean((WrappedObject as _Chart).get_HasAxis((Microsoft.Office.Interop.Excel.XlAxisType)xlAxisType, (Microsoft.Office.Interop.Excel.XlAxisGroup)xlAxisGroup));
        }

        /// <summary>
        /// The chart's title text
        /// </summary>
        public IChartTitle ChartTitle
        {
            get
            {
                try
                {
                    // Any failure reading the title, including a missing title, yields null
                    // instead of an exception.
                    return (HasTitle ? ExcelWrappers.ChartTitle.CreateWrapper((WrappedObject as _Chart).ChartTitle) : null);
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Name of the chart
        /// </summary>
        public string Name
        {
            get { return (WrappedObject as _Chart).Name; }
            set { (WrappedObject as _Chart).Name = value; }
        }

        /// <summary>
        /// The legend
        /// </summary>
        /// <returns>The legend of the chart</returns>
        public ILegend Legend
        {
            get { return ExcelWrappers.Legend.CreateWrapper((WrappedObject as _Chart).Legend); }
        }

        /// <summary>
        /// Does the chart contain a title
        /// </summary>
        public bool HasTitle
        {
            get
            {
                return (WrappedObject as _Chart).HasTitle;
            }
            set
            {
                (WrappedObject as _Chart).HasTitle = value;
            }
        }

        /// <summary>
        /// The series collection of the chart
        /// </summary>
        /// <returns>Series Collection of the chart</returns>
        public ISeriesCollection SeriesCollection
        {
            get { return ExcelWrappers.SeriesCollection.CreateWrapper((Microsoft.Office.Interop.Excel.SeriesCollection)(WrappedObject as _Chart).SeriesCollection(Type.Missing)); }
        }

        /// <summary>
        /// Does the chart contain a legend
        /// </summary>
        public bool HasLegend
        {
            get
            {
                return (WrappedObject as _Chart).HasLegend;
            }
            set
            {
                (WrappedObject as _Chart).HasLegend = value;
            }
        }

        /// <summary>
        /// Returns the workbook that cotains the data that has been
        /// used to generate the graph
        /// </summary>
        public Workbook DataWorkBook
        {
            get
            {
                using (Application application = Application)
                {
                    (WrappedObject as _Chart).Activate();
                    return application.GetActiveWorkbook(false);
                }
            }
        }

        public ChartGroups ChartGroups
        {
            get
            {
                return ExcelWrappers.ChartGroups.CreateWrapper((Microsoft.Office.Interop.Excel.ChartGroups)(WrappedObject as _Chart).ChartGroups(Type.Missing));
            }
        }

        public ExcelChartType XlChartType
        {
            get
            {
                return (OfficeWrapperEnums.ExcelChartType)(WrappedObject as _Chart).ChartType;
            }
            set
            {
                (WrappedObject as _Chart).ChartType = (Microsoft.Office.Interop.Excel.XlChartType)value;
            }
        }

        /// <summary>
        /// Gets the title of the chart
        /// </summary>
        /// <returns>The title if it exists or Null if not</returns>
        public string GetChartTitle()
        {
            if (HasTitle)
            {
                using (IChartTitle chartTitle = ChartTitle)
                {
                    // HasTitle is checked first because ChartTitle returns null when there is no
                    // title.
                    return chartTitle.Caption;
                }
            }
            return null;
        }
        public void SetChartTitle(string title)
        {
            // A chart without a title gives null here, so the title must exist before this is
            // called.
            using (IChartTitle chartTitle = ChartTitle)
            {
                chartTitle.Caption = title;
            }
        }

        public void SetChartType(Microsoft.Office.Interop.Excel.XlChartType type)
        {
            ChartType = (ExcelChartType)type;
        }

        public void SetChartType(ExcelChartType type)
        {
            ChartType = type;
        }

        public void SaveChartTemplate(string templateName)
        {
            (WrappedObject as _Chart).SaveChartTemplate(templateName);
        }

        public void ApplyChartTemplate(string templateName)
        {
            (WrappedObject as _Chart).ApplyChartTemplate(templateName);
        }

        /// <summary>
        ///  Is the chart visible
        /// </summary>
        public bool Visible
        {
            get
            {
                // Compared as integers because the interop Visible property is a raw numeric
                // value.
                return (int)Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible == (sbyte)(WrappedObject as _Chart).Visible;
            }
            set
            {
                (WrappedObject as _Chart).Visible = value ? Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible : Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
            }
        }

        public ExcelRowCol PlotBy
        {
            get
            {
                return (ExcelRowCol)(WrappedObject as _Chart).PlotBy;
            }
            set
            {
                (WrappedObject as _Chart).PlotBy = value;
            }

        }

        public List<string> GetAllSeriesFormulasForThisChart()
        {
            List<string> formulaSeriesList = new List<string>();
            using (ISeriesCollection seriesCollection = SeriesCollection)
            {
                if (seriesCollection != null && seriesCollection.Count > 0)
                {
                    // Indexes start at 0 here, so Item is taken to be zero-based.
                    for (int i = 0; i < seriesCollection.Count; i++)
                    {
                        using (ISeries series = seriesCollection.Item(i))
                        {
                            if (series != null && !string.IsNullOrEmpty(series.Formula))
                            {
                                formulaSeriesList.Add(series.Formula);
                            }
                        }
                    }
                }
            }
            return formulaSeriesList;
        }

        /// <summary>
        /// Attempts to find a bar and get it's up and down color
        /// </summary>
        /// <param name="upColor">Output up color</param>
        /// <param name="downColor">Output down color</param>
        /// <returns>True if found, false if not</returns>
        public bool TryGetUpDownBarsColor(out int upColor, out int downColor)
        {
            using (ExcelWrappers.ChartGroups chartGroups = ChartGroups)
            {
                for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; ++chartGroupIndex)
                {
                    using (ChartGroup chartGroup = chartGroups[chartGroupIndex])
                    {
                        if (chartGroup.HasUpDownBars)
                        {
                            upColor = chartGroup.UpBarsGetFillColor();
                            downColor = chartGroup.DownBarsGetFillColor();
                            return true;
                        }
                    }
                }
                // Outputs must be assigned on every path; zero means no up/down bars were found.
                upColor = downColor = 0;
            }
            return false;
        }

        /// <summary>
        /// Attempts to find HiLo and get it's up and down color
        /// </summary>
        /// <param name="color">Output color</param>
        /// <returns>True if found, false if not</returns>
        public bool TryGetHiLoLinesColor(out int color)
        {
            using (ExcelWrappers.ChartGroups chartGroups = ChartGroups)
            {
                for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; ++chartGroupIndex)
                {
                    using (ChartGroup chartGroup = chartGroups[chartGroupIndex])
                    {
                        if (chartGroup.HasHiLoLines)
                        {
                            using (HiLoLines hilodLines = chartGroup.HiLoLines)
                            using (Border border = hilodLines.Border)
                                color = border.Color;
                            return true;
                        }
                    }
                }
                // Zero means no hi-lo lines were found, not that the colour is black.
                color = 0;
            }
            return false;
        }

        /// <summary>
        ///  Try to retrieve the formulas for a Chart
        /// </summary>
        /// <returns>The series formulas separated by '|', or an empty string if there are none or an error occurs.</returns>
        /// <param name="isAnyDummySeries">Whether the Series has any dummy series then ignore the last item in the series.</param>
        public string TryGetFormulas(bool isAnyDummySeries)
        {
            try
            {
                // Only the first group with up/down bars is read, and only the first one is
                // written by SetUpDownBarsColor.
                StringBuilder resultsBuilder = new StringBuilder(4096);
                using (ISeriesCollection seriesCollection = SeriesCollection)
                {
                    int seriesLength = seriesCollection.Count;
                    // The dummy series is assumed to be the last one and is left out.
                    if (isAnyDummySeries)
                        seriesLength--;

                    for (int seriesIndex = 0; seriesIndex < seriesLength; seriesIndex++)
                        using (ISeries series = seriesCollection.Item(seriesIndex))
                            if (series != null)
                            {
                                // The separator is added before every series after the first, even
                                // if a formula is empty, so positions stay aligned with series
                                // indexes.
                                if (seriesIndex != 0)
                                    resultsBuilder.Append(FormulasSeparator);
                                string formula = series.Formula;
                                if (!string.IsNullOrEmpty(formula))
                                    resultsBuilder.Append(formula);
                            }
                }

                // A COM failure part way through gives an empty string, not the formulas already
                // gathered.
                return resultsBuilder.Length != 0 ? resultsBuilder.ToString() : "";
            
            }
            catch (COMException)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the range in the source sheet saved in prexisting formula function accessible through the formula bar in excel
        /// </summary>
        /// <returns></returns>
        public string GetSeriesSourceRanges()
        {
            bool isAnyDummySeries = false;
            string[] formulas = TryGetFormulas(isAnyDummySeries).Split(FormulasSeparator);
            string srcRanges = null;
            // Captures the third argument of the series formula, which holds the values range.
            Regex fmtRegex = new Regex(@".*\([^,]*,[^,]*,([^,]*)");
            for (int i = 0; i < formulas.Length; ++i)
            {
                Match m = fmtRegex.Match(formulas[i]);
                // Every split piece gets a separator, so the result ends with ';'; a failed match
                // adds an empty group, leaving just ';'.
                if (m != null) srcRanges += m.Groups[1] + ";";
            }

            // Null only when there are no formulas to split, which cannot happen since Split
            // always returns at least one item.
            return srcRanges;
        }

        /// <summary>
        /// Sets the up and down bars color
        /// </summary>
        /// <param name="upColor">Color for up bars</param>
        /// <param name="downColor">Color for down bars</param>
        public void SetUpDownBarsColor(int upColor, int downColor)
        {
            using (ExcelWrappers.ChartGroups chartGroups = ChartGroups)
            {
                for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; ++chartGroupIndex)
                {
                    using (ChartGroup chartGroup = chartGroups[chartGroupIndex])
                    {
                        // Only the first chart group with up/down bars is recoloured.
                        if (chartGroup.HasUpDownBars)
                        {
                            chartGroup.UpBarsSetFillColor(upColor);
                            chartGroup.DownBarsSetFillColor(downColor);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Hi Lo Lines color
        /// </summary>
        /// <param name="color">color for Hi Lo lines</param>
        public void SetHiLoLinesColor(int color)
        {
            using (ExcelWrappers.ChartGroups chartGroups = ChartGroups)
            {
                for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; ++chartGroupIndex)
                {
                    using (ChartGroup chartGroup = chartGroups[chartGroupIndex])
                    {
                        // Only the first chart group with hi-lo lines is recoloured.
                        if (chartGroup.HasHiLoLines)
                        {
                            using (HiLoLines hiloLines = chartGroup.HiLoLines)
                            using (Border border = hiloLines.Border)
                                border.Color = color;
                            return;
                        }
                    }
                }
            }
            
        }

        public void GetChartElement(int x, int y, ref int ElementID, ref int Arg1, ref int Arg2)
        {
            (WrappedObject as _Chart).GetChartElement(x, y, ref ElementID, ref Arg1, ref Arg2);
        }

        public Chart Location(XlChartLocation location, string name)
        {
            // Moving a chart returns a different COM chart, so the caller must use and dispose the
            // returned wrapper.
            return CreateWrapper((WrappedObject as _Chart).Location((Microsoft.Office.Interop.Excel.XlChartLocation)location, name));
        }
        
        public bool PlotVisibleOnly
        {
            get
            {
                return (WrappedObject as _Chart).PlotVisibleOnly;
            }
            set
            {
                (WrappedObject as _Chart).PlotVisibleOnly = value;
            }
        }
    }
}
