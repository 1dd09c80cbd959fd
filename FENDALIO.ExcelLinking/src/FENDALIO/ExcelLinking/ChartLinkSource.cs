/*
 * Wraps an Excel chart as a link source that is exported as a metafile picture. One constructor
 * builds a new LinkInfo from a chart, either embedded or on a chart sheet: it attaches a GUID to
 * the chart and records the series address, sheet, name, path and display name. The other
 * constructor resolves an existing LinkInfo back to a chart inside a given workbook, for updating.
 * Export copies the chart picture, saves the metafile into an ImageInfo, adjusts its size,
 * restores the previous selection and clears the clipboard. ChartExport runs Export with screen
 * updating off and the window zoom at 100. Dispose releases the held chart and chart sheet.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using FENDALIO.Logging;
using MITEZA.Linking;
using FENDALIO.Linking;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;
using FENDALIO.Utilities.Graphics;
using FENDALIO.WindowsHelper;
using MITEZA.WindowsHelper;
using FENDALIO.Settings;
using MITEZA.Utilities;
using FENDALIO.OfficeWrappers;
using FENDALIO.Linking.Api;

using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;

namespace FENDALIO.ExcelLinking
{
    public class ChartLinkSource : ILinkSource
    {
        #region Member Variables

        /// <summary>
        /// True only when built from an existing LinkInfo; Export then accepts no destination other
        /// than ClipboardImage.
        /// </summary>
        readonly bool _usedForUpdate;
        /// <summary>
        /// Chart this source works on and disposes; in the create constructor it is the result of
        /// chart.Clone().
        /// </summary>
        Chart _origChart = null;
        /// <summary>
        /// Set only for chart-sheet sources in the update constructor, and disposed together with
        /// the chart.
        /// </summary>
        Chartsheet _origChartsheet = null;
        readonly LinkInfo _linkInfo;
        /// <summary>
        /// Read by Export only when _usedForUpdate is true.
        /// </summary>
        readonly DestinationType _destinationType;
        #endregion

        #region Properties
        public LinkInfo LinkInfo
        {
            get { return this._linkInfo; }
        }

        public Chart Chart
        {
            get { return this._origChart; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Create the source from a Chart range.
        /// </summary>
        /// <param name="chart"></param>
        public ChartLinkSource(Chart chart)
        {
            this._usedForUpdate = false;
            // The cast of -1 marks that no destination was given; Export never reads it on this
            // path because _usedForUpdate is false.
            this._destinationType = (DestinationType)(-1);

            this._linkInfo = new LinkInfo();
            this._origChart = chart.Clone();

            this._linkInfo.SourceType = SourceType.ExcelChart;
            // Address holds the chart's series source ranges, which the update constructor passes
            // to GetEmbeddedChart to find the chart again.
            this._linkInfo.Address = this._origChart.GetSeriesSourceRanges();

            // A null ChartObject is treated as a chart with no host worksheet, so Sheet stays
            // unset; the update constructor relies on that empty Sheet to look the chart up as a
            // chart sheet.
            using (ChartObject chartObject = this._origChart.ChartObject)
            {
                if (chartObject != null)
                {
                    // The GUID is attached before it is read back, so SourceObjectGuid is never
                    // taken from a chart without metadata.
                    this.EnsureAttachedGuid(this._origChart);
                    this._linkInfo.SourceObjectGuid = LinkingMetadataHelper.GetAttachedChartGuid(this._origChart);

                    using (Worksheet worksheet = chartObject.Worksheet)
                    using (Workbook workbook = worksheet.Workbook)
                    {
                        using (Names names = workbook.Names)
                        {
                            this._linkInfo.WorkbookNameRangeCount = names.Count;
                        }

                        this._linkInfo.Sheet = worksheet.Name;

                        using (Range topLeft = chartObject.TopLeftCell)
                        using (Range bottomRight = chartObject.BottomRightCell)
                        {
                            // Joins four fields with underscores; the update constructor splits
                            // Name on '_' and treats any result with more than one part as this
                            // composite form.
                            this._linkInfo.Name = string.Format("{0}_{1}_{2}_{3}", chartObject.Name, topLeft, bottomRight, chart.ChartType);
                        }

                        this._linkInfo.Path = workbook.Path;
                        this._linkInfo.FileName = workbook.Name;
                    }
                }
                else
                {
                    using (Workbook workbook = this._origChart.Workbook)
                    {
                        this._linkInfo.Name = chart.Name;
                        this._linkInfo.Path = workbook.Path;
                        this._linkInfo.FileName = workbook.Name;
                    }
                }
            }

            this.SetLinkInfoDisplayName();
        }

        /// <summary>
        /// Create the source for updating an existing link.
        /// </summary>
        /// <param name="li"></param>
        public ChartLinkSource(LinkInfo li, DestinationType destinationType, Workbook wb)
        {
            this._usedForUpdate = true;
            this._destinationType = destinationType;
            this._linkInfo = li;

            // When the link points elsewhere and the open workbook lives on a cloud path, only
            // Path is redirected to that workbook.
            if (li.FullFileName != wb.FullName && CloudFileHelper.IsCloudPath(wb.FullName))
                _linkInfo.Path = wb.Path;

            // An empty Sheet matches the chart-sheet case of the create constructor, so the chart
            // is looked up by name among chart sheets.
            if (string.IsNullOrEmpty(li.Sheet))
            {
                Chartsheet chartsheet = wb.GetChartsheetByName(li.Name);
                this._origChart = chartsheet.Chart();

                // We need to keep the specific instance of the chartsheet we obtained the chart from
                // alive as long as we are using the chart object
                this._origChartsheet = wb.GetChartsheetByName(li.Name);
                this._origChart = this._origChartsheet.Chart();
            }
            else
            {
                using (Worksheets worksheets = wb.Worksheets)
                using (Worksheet ws = worksheets[li.Sheet])
                {
                    // A plain chart name without underscores yields one part and is found by name
                    // and GUID; composite names are matched by their parts, the address and the
                    // GUID.
                    string[] parts = li.Name.Split('_');
                    if (parts.Length == 1) // Chart is from Excel 2010 or older
                    {
                        this._origChart = ws.GetEmbeddedChart(li.Name, li.SourceObjectGuid);
                    }
                    else // Chart is from Excel 2013 or later
                    {
                        this._origChart = ws.GetEmbeddedChart(parts, li.Address, li.SourceObjectGuid);
                    }
                }
            }

            // A custom display name is kept and copied into DefaultDisplayName; otherwise both are
            // rebuilt from the chart's title or name.
            if (!this._linkInfo.HasCustomDisplayName)
            {
                this.SetLinkInfoDisplayName();
            }
            else
            {
                this._linkInfo.DefaultDisplayName = this.LinkInfo.DisplayName;
            }

            // The GUID and series address are refreshed from the located chart, so the stored link
            // reflects the chart's current data ranges.
            this.EnsureAttachedGuid(this._origChart);
            this._linkInfo.SourceObjectGuid = LinkingMetadataHelper.GetAttachedChartGuid(this._origChart);
            this._linkInfo.Address = this._origChart.GetSeriesSourceRanges();
        }

        /// <summary>
        /// Sets the embedded chart to the given size in points and returns its previous size so the
        /// caller can restore it; returns null when no chart is held.
        /// </summary>
        public ImageInfo UpdateChartToPPtShape(float width, float heigth)
        {
            ImageInfo oldChartImageInfo = null;
            // set copied chart size same as that of ppt shape
            if (this._origChart != null)
            {
                using (ChartObject chartObject = this._origChart.ChartObject)
                {
                    oldChartImageInfo = new ImageInfo() {Width = (float)chartObject.Width, Height = (float)chartObject.Height};
                    chartObject.Width = width;
                    chartObject.Height = heigth;
                }
            }

            return oldChartImageInfo;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Both references are nulled after disposal, so a second call does nothing; a chart sheet
        /// that is already disposed is skipped.
        /// </summary>
        public void Dispose()
        {
            if (this._origChart != null)
            {
                this._origChart.Dispose();
                this._origChart = null;
            }

            if (this._origChartsheet != null && !this._origChartsheet.Disposed)
            {
                this._origChartsheet.Dispose();
                this._origChartsheet = null;
            }
        }
        #endregion

        #region Non-Public Methods
        /// <summary>
        /// Creates a new GUID when the chart has no linking metadata or its GUID is not unique; it
        /// always writes to _origChart, which both callers pass in.
        /// </summary>
        private void EnsureAttachedGuid(Chart chart)
        {
            if (!LinkingMetadataHelper.HasLinkingMetadata(chart) || !LinkingMetadataHelper.HasUniqueGUID(chart))
            {
                Guid chartGuid = Guid.NewGuid();
                LinkingMetadataHelper.SetAttachedChartGuid(this._origChart, chartGuid);
            }
        }

        /// <summary>
        /// Copies the chart and saves the picture to file.
        /// </summary>
        public LinkInfo Export(bool copy = false)
        {
            double width = 0;
            double height = 0;

            // An update source can only be exported as a clipboard image; any other destination
            // throws before Excel is touched.
            if (this._usedForUpdate && (this._destinationType != DestinationType.ClipboardImage))
            {
                throw new InvalidOperationException("Charts can only be Updated as a Picture.");
            }
            
            using (Application excelApp = this._origChart.Application)
            using (ChartObject chartObject = this._origChart.ChartObject)
            {
                object selection = null;

                using (Selection s = excelApp.Selection)
                {
                    if (s != null)
                    {
                        // The current selection is captured so it can be re-selected by late
                        // binding once the picture has been copied.
                        selection = s.GetUnsafeSelection();
                    }

                    if (chartObject != null)
                    {
                        width = chartObject.Width;
                        height = chartObject.Height;
                    }

                    // we need to copy new size of chart for update scenario
                    if (this._usedForUpdate && (this._linkInfo.ImageInfo != null) && chartObject != null &&
                            UserOfficeSettings.Default.ImageSizingUpdateOption == FENDALIO.Presentation.Settings.ImageSizingUpdateOption.FromSource)
                    {
                        chartObject.Width = this._linkInfo.ImageInfo.Width;
                        chartObject.Height = this._linkInfo.ImageInfo.Height;
                    }

                    ImageInfo imageInfo;

                    if (chartObject != null)
                    {
                        using (Worksheet worksheet = chartObject.Worksheet)
                        {
                            this._linkInfo.Sheet = worksheet.Name;
                        }
                    }

                    // SaveMetafile reads the copied picture, so CopyChartPicture must run before
                    // it, and again before the retry.
                    this.CopyChartPicture();

                    try
                    {
                        if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                            TraceLogger.Instance.Get(TraceCategory.Excel).TraceEvent(TraceEventType.Verbose, (int)EventTypeId.LanbeLio_Client_Presentation_Excel_ExcelLinkManager_Copy2k7, new ClipboardState().ToString("Excel.ChartLinkSource::Copy2K7() - ClipboardHelper.SaveMetafile(" + excelApp.Handle + "," + this._linkInfo.SourceId + ")"));
                        imageInfo = SaveMetafile(excelApp.Handle);
                    }
                    catch (Win32Exception) //Catch an Access denied error and retry with a deep copy. This gets hit when a remote session drops.
                    {
                        this.CopyChartPicture();
                        imageInfo = SaveMetafile(excelApp.Handle);
                    }

                    // size of new image on clipboard will be same as native chart size. We need to create relative scale so that it looks OK in ppt. 
                    if (imageInfo != null)
                    {
                        // Only when a previous ImageInfo exists: FromSource keeps the stored size,
                        // otherwise the chart's size from before any resize is used. Example: with
                        // a chart of 480x288 and a stored size of 400x240, FromSource gives
                        // 400x240; otherwise the result is 480x288. On a first copy the metafile's
                        // own size is kept.
                        if (this._linkInfo != null && this._linkInfo.ImageInfo != null)
                        {
                            if (UserOfficeSettings.Default.ImageSizingUpdateOption == FENDALIO.Presentation.Settings.ImageSizingUpdateOption.FromSource)
                            {
                                imageInfo.Width = this._linkInfo.ImageInfo.Width;
                                imageInfo.Height = this._linkInfo.ImageInfo.Height;
                            }
                            else if (chartObject != null)
                            {
                                imageInfo.Width = (float)width;
                                imageInfo.Height = (float)height;
                            }
                        }
                    }

                    excelApp.CutCopyMode = OfficeWrapperEnums.ExcelCutCopyMode.Off;

                    try
                    {
                        if (selection != null && chartObject != null)
                        {
                            // Select is invoked through reflection because the selection is an
                            // untyped COM object; a failure is logged and the export still
                            // completes.
                            selection.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, selection, null);
                        }
                    }
                    catch (TargetInvocationException ex)
                    {
                        Logger.Default.Error(ex);
                    }

                    // We need to call it here so that we can 
                    // restore the same chart size
                    if (this._usedForUpdate && (this._linkInfo.ImageInfo != null) && chartObject != null)
                    {
                        chartObject.Width = width;
                        chartObject.Height = height;
                    }

                    // The new image size replaces the stored one, so the next update resizes
                    // against this export.
                    this._linkInfo.ImageInfo = imageInfo;

                    ClipboardWrapper.Clear();

                }

                // The name count is taken from the active workbook, not from the chart's workbook.
                using (Workbook workbook = excelApp.GetActiveWorkbook(false))
                using (Names names = workbook.Names)
                {
                    this._linkInfo.WorkbookNameRangeCount = names.Count;
                }
            }
            return this._linkInfo;
        }

        private void CopyChartPicture()
        {
            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                TraceLogger.Instance.Get(TraceCategory.Excel).TraceEvent(TraceEventType.Verbose, 28, new ClipboardState().ToString("Excel.ChartLinkSource::Copy2K7() - Chart.CopyPicture()"));

            // Excel 2007: the chart needs to be copied first, else Excel fails
            this._origChart.CopyPicture(CoreSettings.Instance.CopyType, OfficeWrapperEnums.ExcelCopyPictureFormat.Metafile, CoreSettings.Instance.CopyType);
        }

        private ImageInfo SaveMetafile(IntPtr appHandle)
        {
            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                TraceLogger.Instance.Get(TraceCategory.Excel).TraceEvent(TraceEventType.Verbose, (int)EventTypeId.LanbeLio_Client_Presentation_Excel_ExcelLinkManager_Copy2k7, new ClipboardState().ToString("Excel.ChartLinkSource::Copy2K7() - ClipboardHelper.SaveMetafile(" + appHandle + "," + this._linkInfo.SourceId + ")"));
            // The metafile is saved under this link's SourceId.
            return ClipboardWrapper.SaveMetafile(appHandle, this._linkInfo.SourceId);
        }
        /// <summary>
        /// Export for chart link sources uses an older methodology that ensures that the chart object dimensions 
        /// are preserved when the export is performed.
        /// </summary>
        /// <returns></returns>
        public LinkInfo ChartExport()
        {
            // Returns null only if Export throws; the finally block still restores the settings.
            LinkInfo newLinkInfo = null;
            using (Application app = this.Chart.Application)
            using (Window activeWindow = app.GetActiveWindow())
            {
                bool screenUpdating = app.ScreenUpdating;
                // The zoom is rounded to an integer here, so a fractional zoom comes back rounded
                // after the export.
                int originalZoom = Convert.ToInt32(activeWindow.Zoom);

                try
                {
                    app.ScreenUpdating = false;
                    // Zoom is forced to 100 so the chart's dimensions in the copied picture are
                    // not scaled by the window zoom.
                    activeWindow.Zoom = 100;
                    newLinkInfo = this.Export(false);
                }
                finally
                {
                    // If we shrink/expand chart with Zoom, the chart size will 
                    // change, so restore the zoom to the original one
                    activeWindow.Zoom = originalZoom;
                    app.ScreenUpdating = screenUpdating;
                }
            }
            return newLinkInfo;
        }

        private void SetLinkInfoDisplayName()
        {
            // The chart title is preferred; a chart with no title falls back to its name.
            if (this._origChart.HasTitle)
            {
                this._linkInfo.DisplayName = this._origChart.GetChartTitle();
            }
            else
            {
                this._linkInfo.DisplayName = this._origChart.Name;
            }
            this._linkInfo.DefaultDisplayName = this._linkInfo.DisplayName;
        }
        #endregion
    }
}
