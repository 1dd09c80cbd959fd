using System;
using System.Collections.Generic;
using System.IO;
using MITEZA.Automators;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.PowerPointLinking.Validators;
using FENDALIO.ComWrappers;
using FENDALIO.Utilities;
using FENDALIO.ExcelLinking;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Logging;
using FENDALIO.PowerPointLinking.Interfaces;
using FENDALIO.Settings;
using FENDALIO.UsageTracking;
using PowerPointExp = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTViewType;

namespace FENDALIO.PowerPointLinking
{
    public class ChartLinkDestination : BasePowerPointLinkDestination
    {
        #region Constants
        const string DatatableName = "Table1";
        private const string CHARTING_SERIALIZATION_PREFIX = "CapIQChartStart|";
        private const string CHARTING_SERIALIZATION_SUFFIX = "|CapIQChartEnd";
        #endregion Constants

        #region Private Members
        private DestinationShapeWrapper _selectedShape;
        private DestinationShapeWrapper _destinationShape;
        private ChartWrapper _destinationChart;
        private SlideWrapper _parentSlide;
        private PowerPointChartDestinationValidator _destinationValidator;

        [System.ComponentModel.DefaultValue(false)]
        private bool _isUpdatingFromRibbon { get; set; }


        #region Internal Classes

        /// <summary>
        /// Tracks the InteractiveSetting of the Excel Application, and prevents
        /// focusing issues that arise when Excel is hidden while visible.
        /// </summary>
        private class ExcelInteractiveHelper : IDisposable
        {
            readonly Application _app;
            readonly bool _originalValue;

            public ExcelInteractiveHelper(Application app, bool interactiveSetting)
            {
                // State is captured only when the setting actually changes. If _app stays null,
                // Dispose restores nothing.
                if (app.Interactive != interactiveSetting)
                {
                    _app = app;
                    _originalValue = app.Interactive;
                    app.Interactive = interactiveSetting;
                }
            }

            #region IDisposable Members
            public void Dispose()
            {
                if (_app != null)
                {
                    _app.Interactive = _originalValue;
                }
            }
            #endregion
        }

        /// <summary>
        /// This helper class temporarily minimizes a normal or maximized Excel app
        /// and puts it back in the normal state when disposed.
        /// 
        /// MAKE SURE TO DISPOSE THIS AFTER YOU USE WorkbookCount!
        /// </summary>
        private class ExcelMinimizerHelper : IDisposable
        {
            readonly Application _app;
            readonly bool _isFullScreen;

            public ExcelMinimizerHelper(Application app)
            {
                // Only a normal or maximized Excel is minimized and remembered. An already
                // minimized window is left alone and Dispose does nothing.
                if (app.WindowState == OfficeWrapperEnums.ExcelWindowState.xlNormal ||
                    app.WindowState == OfficeWrapperEnums.ExcelWindowState.xlMaximized)
                {
                    // if app was either normal or maximized when this object is instantiated,
                    // minimize it.
                    _app = app;
                    _isFullScreen = app.DisplayFullScreen;
                    _app.WindowState = OfficeWrapperEnums.ExcelWindowState.xlMinimized;
                }
            }

            #region IDisposable Members
            public void Dispose()
            {
                if (_app != null)
                {
                    // Dispose restores to normal and not to a maximized state. Callers that need
                    // the exact prior state save and restore it themselves.
                    _app.WindowState = OfficeWrapperEnums.ExcelWindowState.xlNormal;
                    _app.DisplayFullScreen = _isFullScreen;
                }
            }
            #endregion
        }
        #endregion Internal Classes

        #endregion Private Members


        #region Public Members
        public override SlideWrapper ParentSlide // Here because we should maybe not want to use this
        {
            get { return _parentSlide; }
            set
            {
                throw new NotImplementedException("Not Implementing this because I don't think it should be accessed.");
            }
        }

        public DestinationShapeWrapper DestinationShape //needs to be its own shapewrapper because we cannot destroy the shape we select, as we pass it into the newly created chart shape's internals.
        {
            get
            {
                // The shape is resolved lazily from the chart's parent shape and cached. It stays
                // null when no chart exists yet.
                if (_destinationShape == null && _destinationChart != null)
                {
                    using (var cshape = _destinationChart.ParentShape)
                    {
                        _destinationShape = DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(cshape);
                    }
                }
                return _destinationShape;
            }
            set { _destinationShape = value; } // careful, could never use this if we don't have a reference to a valid DestinationShape
        }

        public override DestinationType DestinationType
        {
            get
            {
                return DestinationType.Chart;
            }
        }

        public override string DisplayName
        {
            get
            {
                if (LinkInfo.HasCustomDisplayName)
                {
                    return LinkInfo.DisplayName;
                }
                else if (LinkInfo.DefaultDisplayName != "")
                {
                    return "Chart : " + LinkInfo.DefaultDisplayName;
                }
                return "Chart : " + _selectedShape.Name;  // add better naming options later as chart names in excel isnt advertised, we could pick something better, like number of rows/cols pulled
            }
        }

        public override string DisplayLocation
        {
            get
            {
                string loc = "Slide " + ParentSlide.SlideNumber;

                try
                {
                    using (var shapesWrapper = ParentSlide.Shapes)
                    using (var placesWrapper = shapesWrapper.Placeholders)
                    {
                        if ((placesWrapper != null) && (placesWrapper.Count > 0))
                        {
                            using (var shapeWrapper = placesWrapper[0])
                            using (var textWrapper = shapeWrapper.TextFrame)
                            using (var rangeWrapper = textWrapper.TextRange)
                            {
                                loc += ": " + rangeWrapper.Text + " ";
                            }
                        }
                    }
                }
                catch (Exception) { } // shapes can easily go missing throw this catch in]

                return loc;

            }
        }

        public override DocumentType DocumentType
        {
            get
            {
                return DocumentType.PowerPoint;
            }
        }

        /// <summary>
        /// Gets the chart destination validator for indicating changes to chart properties.
        /// </summary>
        public override Validator DestinationValidator
        {
            get
            {
                if (_destinationValidator == null)
                {
                    _destinationValidator = new PowerPointChartDestinationValidator(_destinationChart);
                }
                return _destinationValidator;
            }
        }

        #endregion

        #region PublicConstructors
        /// <summary>
        /// Constructs the chart destination from an existing shape
        /// </summary>
        /// <param name="li"></param>
        /// <param name="sh"></param>
        public ChartLinkDestination(LinkInfo li, DestinationShapeWrapper sh) : base()
        {
            _selectedShape = sh;  // hold on to selected shape until we know we've safed ourself and valid and we should destroy it.

            if (_selectedShape.HasChart) //chart doesnt work prior to PPT 2010.
            {
                _destinationChart = _selectedShape.Chart;
                using (var chartShape = _destinationChart.ParentShape)
                {
                    // The PresCenter marker is removed from the alternative text before linking so
                    // that its metadata does not interfere with reading the chart range.
                    if (!String.IsNullOrEmpty(chartShape.AlternativeText) && IsPresCenterChart(chartShape)) // indicator of charhelper stuff. this has been copied from ToolboxShape.cs
                    {
                        // if we are a PC chart, we should clear our shape, otherwise complex charts may not GetUsedRange
                        ClearPresCenterChartMetadata(chartShape);
                        chartShape.Select(OfficeWrapperEnums.TriState.msoFalse);
                    }
                }
            }
            try
            {
                _parentSlide = sh.ParentSlide;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // This COM error from reading the parent slide is ignored, which leaves
                // _parentSlide null. Any other COM error is rethrown.
                if (e.ErrorCode == unchecked((int)0x800A01A8))
                {  // probably called in a context where parent slide property is not available, only for native charts
                    // ignore exception
                }
                else
                {
                    throw;
                }
            }
            // LinkInfo is assigned last, after the shape, chart and slide fields are set.
            LinkInfo = li; // we want to do this last when all our objects are guarenteeed to be valid (one fo the fields is the textframewrapper
        }

        public ChartLinkDestination(LinkInfo li, SlideWrapper sl)
            : base()
        {
            _parentSlide = sl;
            LinkInfo = li;
        }

        /// <summary>
        /// Constructs the chart destination from an existing chart
        /// note sometimes we want a destination without a shape when we DONT have a selected item
        /// </summary>
        /// <param name="li"></param>
        /// <param name="ch"></param>
        /// <param name="sl"></param>
        /// <param name="sh"></param>
        public ChartLinkDestination(LinkInfo li, ChartWrapper ch, SlideWrapper sl, DestinationShapeWrapper sh)
            : base()
        {
            _selectedShape = sh;
            _destinationChart = ch;
            _parentSlide = sl;
            LinkInfo = li;
        }
        #endregion PublicConstructors


        #region PublicMethods
        #region BaseMethodOverrides

        /// <summary>
        /// Gets a Worksheet (if possible a new one) for use as the ChartsSourceData worksheet.
        /// </summary>
        /// <param name="sheets"></param>
        /// <param name="worksheet">
        /// If from add, it will be a new worksheet for ChartData
        /// If from Item it will be the first existing worksheet
        /// </param>
        /// <returns></returns>
        private bool GetChartDataWorksheet(Worksheets sheets, out Worksheet worksheet)
        {
            // A new sheet is tried first. A COM error, such as a rejected call, falls back to the
            // first existing sheet and returns false, so callers know that sheet may hold old
            // tables.
            worksheet = null;
            try
            {
                worksheet = sheets.AddEmptySheet();
                return true;
            }
            catch (System.Runtime.InteropServices.COMException) { }
            // could throw RPC_E_CALLREJECTED etc
            worksheet = sheets[0]; // from Item
            return false;
        }

        public override void Update()
        {
            LinkInfo = ExcelLinkManager.GetUpdatedLinkInfo(this, false);
            // The ribbon flag switches on the pie-chart series name handling in SetSourceData. It
            // is set only around UpdateImpl and reset afterwards. It is not reset if UpdateImpl
            // throws.
            _isUpdatingFromRibbon = true;
            UpdateImpl();
            _isUpdatingFromRibbon = false;
            TagLinkInfo(DestinationShape);
        }

        public override void Insert(bool withLink, float offset)
        {
            using (BackGroundExcelComAutomator.CreateContext(false))
            {
                Application excelApp = BackGroundExcelComAutomator.GetFromContext().GetOrOpenApplication();
                using (ApplicationWrapper ap = ParentSlide.Application) // app should never be null, otherwise we are running an offline context
                using (var window = ap.ActiveWindow)
                {
                    PowerPointExp wasNormal = window.ViewType;
                    // Slide sorter view is switched to normal view for the chart work and restored
                    // at the end.
                    if (wasNormal == PowerPointExp.ppViewSlideSorter)
                    {
                        window.ViewType = PowerPointExp.ppViewNormal;
                    }
                    if (_selectedShape == null) // no chart formatting with shape, just grab our chart from user and new data.
                    {
                        using (ExcelMinimizerHelper min = new ExcelMinimizerHelper(excelApp))
                        {
                            using (ShapesWrapper shapes = _parentSlide.Shapes)
                            using (ShapeWrapper shape = shapes.AddChart())  // this should work because app is guarenteed to be not null
                            {
                                _destinationChart = shape.Chart;
                            } // min will restore excel windows here.
                        }
                        // Each unit of offset shifts the new chart by 10 points right and down. An
                        // offset of 2 moves it by 20 points.
                        if (offset > 0)
                        {
                            DestinationShape.Left = DestinationShape.Left + offset * 10;
                            DestinationShape.Top = DestinationShape.Top + offset * 10;
                        }
                    }
                    else if (_selectedShape.HasChart) // it is a chart shape, but not created from excel. 
                    {
                        // Excel seems to rescale charts if new data changes their dimensions too much, tests show using temp template 
                        // with new shape size works better.
                        string tempPath = Path.GetTempPath();
                        string tempFile = tempPath + Guid.NewGuid().ToString() + ".crtx";

                        float width = _selectedShape.Width;
                        float height = _selectedShape.Height;
                        float left = _selectedShape.Left + offset * 10;
                        float top = _selectedShape.Top + offset * 10;
                        try
                        {
                            using (ChartWrapper copyFrom = _selectedShape.Chart)
                            {
                                copyFrom.SaveChartTemplate(tempFile);
                            }
                            using (ExcelMinimizerHelper min = new ExcelMinimizerHelper(excelApp))
                            using (ShapesWrapper shapes = _parentSlide.Shapes)
                            {
                                ShapeWrapper shape = shapes.AddChart(OfficeWrapperEnums.ExcelChartType.Default, left, top, width, height);
                                _destinationChart = shape.Chart;
                                try
                                {
                                    // A failed template apply is logged and skipped, which leaves
                                    // a default chart at the saved size.
                                    _destinationChart.ApplyChartTemplate(tempFile);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Default.Error(ex.Message);
                                    // can't find a way to determine a specific error at this point, so just continue on and do our best with the new chart
                                }
                            } // min will restore windows here.
                            // for some reason, template takes size of old chart
                            if (Math.Abs(offset) < float.Epsilon) // offset is =0 only for the update case
                            {
                                _selectedShape.Delete();
                            }
                        }
                        finally
                        {
                            if (File.Exists(tempFile))
                            {
                                File.Delete(tempFile);
                            }
                        }
                    }
                    else if (SelectedItemIsNativeChart()) // check for native charts which are odd in that they are special ole shapes and not regular. (weird isnt it.)
                    {
                        float width = _selectedShape.Width;
                        float height = _selectedShape.Height;
                        float left = _selectedShape.Left + offset * 10;
                        float top = _selectedShape.Top + offset * 10;
                        using (ExcelMinimizerHelper min = new ExcelMinimizerHelper(excelApp))
                        using (ShapesWrapper shapes = _parentSlide.Shapes)
                        {
                            ShapeWrapper shape = shapes.AddChart(OfficeWrapperEnums.ExcelChartType.Default, left, top, width, height);
                            _destinationChart = shape.Chart;
                            if (Math.Abs(offset) < float.Epsilon) // offset is =0 only for the update case
                            {
                                _selectedShape.Delete();
                            }
                        } // dispose of min restores excel
                    }
                    else // some other object/selection type is chosen, lets just delete and create a new one in its place
                    {
                        float width = _selectedShape.Width;
                        float height = _selectedShape.Height;
                        float left = _selectedShape.Left + offset * 10;
                        float top = _selectedShape.Top + offset * 10;

                        using (ExcelMinimizerHelper min = new ExcelMinimizerHelper(excelApp))
                        {
                            // The old shape is deleted before the new chart is added, and the new
                            // chart is brought to the front afterwards.
                            _selectedShape.Delete();
                            using (ShapesWrapper shapes = _parentSlide.Shapes)
                            using (ShapeWrapper shape = shapes.AddChart(OfficeWrapperEnums.ExcelChartType.Default, left, top, width, height))
                            {
                                _destinationChart = shape.Chart;
                            }
                            DestinationShape.ZOrder(OfficeWrapperEnums.ZOrderCmd.msoBringToFront);
                        } // min will restore excel windows here.
                    }

                    // The source and tags are written before UpdateImpl, so the data fill reads
                    // the current LinkInfo. Each insert with a link gets a fresh shape-name GUID.
                    if (withLink)
                    {
                        UpdateSource();
                        TagLinkInfo(DestinationShape);
                        DestinationShape.SetTag("MELMEFENShapeNameTag", Guid.NewGuid().ToString());
                        using (PresentationWrapper activePres = ap.ActivePresentation)
                        using (PresentationLinkManager presLinkManager = new PresentationLinkManager(activePres))
                        {
                            presLinkManager.SetDisplayTag(DestinationShape, LinkInfo);
                        }
                    }
                    UpdateImpl();

                    if (wasNormal == PowerPointExp.ppViewSlideSorter)
                    {
                        ap.ActiveWindow.ViewType = wasNormal;
                    }
                }
            }
        }

        private bool SelectedItemIsNativeChart()
        {
            using (OLEFormatWrapper ole = _selectedShape.OLEFormat)
            {
                if (_selectedShape.Type == OfficeWrapperEnums.ShapeType.msoEmbeddedOLEObject)
                {
                    // Embedded objects count only for the Excel 2007+ ProgIDs. Linked OLE objects
                    // also accept the legacy Excel.Sheet.8.
                    if (ole.ProgID == "Excel.SheetMacroEnabled.12"
                        || ole.ProgID == "Excel.Sheet.12")
                    {
                        return true;
                    }
                }
                if (_selectedShape.Type == OfficeWrapperEnums.ShapeType.msoLinkedOLEObject)        // Excel Files linked or unlinked.
                {
                    if (ole.ProgID == "Excel.SheetMacroEnabled.12"
                        || ole.ProgID == "Excel.Sheet.8"
                        || ole.ProgID == "Excel.Sheet.12")
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public override void UpdateLinkInfo()
        {
            DestinationShape.SetTag(LinkInfo.TagName, LinkInfo.ToString());
            _sourceValidator = null;
        }

        public override void UpgradeLinkInfo()
        {
            // The legacy "MELMEFENLink" tag is removed before the current tag is written.
            _selectedShape.DeleteTag("MELMEFENLink");
            UpdateLinkInfo();
        }

        public override void Unlink()
        {
            _selectedShape.DeleteTag(LinkInfo.TagName);
            _selectedShape.DeleteTag("MELMEFENId");
        }

        public override void GoToDestination()
        {
            GoToParentSlide();
            try
            {
                // This falls back to the destination shape when the selected shape can no longer
                // be selected, for example after it was deleted on replace.
                _selectedShape.Select(OfficeWrapperEnums.TriState.msoTrue);
            }
            catch
            {
                DestinationShape.Select(OfficeWrapperEnums.TriState.msoTrue); //go there
            }
        }

        public override ILinkDestination Clone()
        {
            // The clone gets wrappers of its own, so disposing either one leaves the other's in use.
            ChartWrapper chart = null;
            if (_destinationChart != null)
            {
                using (var parentShape = _destinationChart.ParentShape)
                {
                    chart = parentShape.Chart;
                }
            }

            return new ChartLinkDestination(LinkInfo.Clone(), chart, _parentSlide?.Clone(),
                _selectedShape == null ? null : DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(_selectedShape));
        }

        #endregion BaseMethodOverrides

        #endregion PublicMethods

        #region Private Methods

        /// <summary>
        /// Create a new chart data worksheet and fix chart's data
        /// source to it
        /// </summary>
        private void UpdateImpl()
        {
            // This stays false unless GetWorkbook reports that activating chart data opened a
            // workbook, so the finally block only closes what this call opened.
            bool closeOnCleanup = false;
            try
            {
                GetWorkbook(out Workbook wkb, out closeOnCleanup);

                using (wkb)
                using (var sheets = wkb.Worksheets)
                {
                    Worksheet sh = null;
                    // False means a new sheet could not be added and the first existing sheet is
                    // reused. The old list objects on that sheet must then be removed first.
                    bool newWorksheet = GetChartDataWorksheet(sheets, out sh);
                    try
                    {
                        CreateDataTableOnNewSheet(sh, newWorksheet);
                    }
                    finally
                    {
                        sh?.Dispose();
                    }
                } // cleanup embedded workbooks data
            }
            finally
            {
                // A workbook that was opened only to reach chart data is closed here. If the first
                // Close fails with 0x800A03EC, the data is activated and Close is tried again. If
                // that also fails with 0x800A03EC, the workbook's windows are minimized and hidden
                // instead of closed.
                if (closeOnCleanup)
                {
                    using (var chartData = _destinationChart.ChartData)
                    //Closing a workbook can fail, so workaround would be opening the worbook again after activating it and then closing it.
                    {
                        // The workbook is fetched once and discarded before the real Close, to
                        // make sure the workbook object is available first.
                        _ = chartData.Workbook;
                        try
                        {
                            using (Workbook workBook = chartData.Workbook)
                                workBook.Close();
                        }
                        catch (System.Runtime.InteropServices.COMException ex)
                        {
                            Logger.Default.Error("ChartLinkDestination: CloseOnCleanup");
                            Logger.Default.Error(ex);
                            if (ex.ErrorCode == unchecked((int)0x800A03EC)) // probably call was made before workbook open and initialized properly
                            {
                                try
                                {
                                    chartData.Activate();
                                    using (Workbook workBook = chartData.Workbook)
                                        workBook.Close();

                                }
                                catch (System.Runtime.InteropServices.COMException e1)
                                {
                                    if (e1.ErrorCode == unchecked((int)0x800A03EC))
                                    {
                                        // Another workaround for activate failing would be to hide all visible workbooks.
                                        Workbook workbook = null;
                                        try
                                        {
                                            workbook = chartData.Workbook;
                                            using (var windows = workbook.Windows)
                                            foreach (Window window in windows)
                                            using (window)
                                            {
                                                window.WindowState = OfficeWrapperEnums.ExcelWindowState.xlMinimized;
                                                window.Visible = false;
                                            }
                                        }
                                        finally
                                        {
                                            workbook?.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

 /// <summary>
 /// chart should always use the new dataTable from the current datasource
 /// NOTE THIS LEAVES dataTableSheet excel app as the active sheet.
 /// </summary>
 /// <param name="sh"></param>
 /// <param name="workingOnNewSheet"></param>
        private void CreateDataTableOnNewSheet(Worksheet sh, bool workingOnNewSheet)
        {
            using (Range range = sh.GetRange("A1"))
            {
                if (!workingOnNewSheet)
                {
                    // get rid of any lingering listobjects
                    using (var objects = sh.ListObjects)
                    {
                        foreach (ListObject l in objects)
                        {
                            using (l)
                            {
                                l.Delete();
                            }
                        }
                    }
                }

                //create a new dataTable from sourceData
                using (var dataTable = CreateDataTableFromRange(range))
                {
                    // The filter buttons and table style are cleared, and a thin continuous border
                    // is added, so the data sheet looks plain.
                    dataTable.ShowAutoFilter = false; // removes table clicker
                    dataTable.TableStyle = "";

                    BorderStyle bs = new BorderStyle(OfficeWrapperEnums.ExcelLineStyle.LineContinuous, OfficeWrapperEnums.ExcelBorderWeight.BorderThin, 5);
                    using (var newRange = dataTable.Range)
                    {
                        bs.PopulateRangeFromBorder(newRange);
                    }
                }
            }
        }

        private ListObject CreateDataTableFromRange(Range dataRange) 
        {
            // temporarily truncate dataRange to just 1 cell, init with empty string.
            dataRange.Resize(1, 1, out Range singleCell);
            using (singleCell)
            {
                VisiblesRangeInfo visiblesRangeInfo = null;
                using (RangeLinkSource source = ExcelLinkManager.GetRangeLinkSource(this))
                {
                    if (source != null)
                    {
                        visiblesRangeInfo = source.GetVisiblesRangeInfo();
                    }
                }
                // Visible-only range info from a live source comes first. The stored LinkInfo
                // range data is the fallback, used when the source cannot be reached, for example
                // when its workbook is closed.
                if (visiblesRangeInfo == null)
                {
                    dataRange.Resize(LinkInfo.RangeInfo.RowCount, LinkInfo.RangeInfo.ColCount);
                    // use the range info to fill out our datatable so partial updates don't just get clean slates, this is backup for wkbs not open when we update
                    LinkInfo.RangeInfo.WriteToRange(dataRange);
                }
                else
                {
                    dataRange.Resize(visiblesRangeInfo.RowCount, visiblesRangeInfo.ColCount);
                    // use the range info to fill out our datatable so partial updates don't just get clean slates, this is backup for wkbs not open when we update
                    visiblesRangeInfo.WriteToRange(dataRange);
                }
                using (var sheet = dataRange.Worksheet)
                using (var sheets = sheet.ListObjects)
                {
                    ListObject dataTable;
                    // The single cell was checked before the range was written. If A1 was empty,
                    // the table is added over the written range and A1 then gets a space so it is
                    // not left blank. Otherwise the source is set from the table's own range after
                    // the table is added.
                    if (singleCell.IsEmpty())
                    {
                        SetSourceData(dataRange);
                        dataTable = sheets.Add(dataRange, OfficeWrapperEnums.ExcelYesNoGuess.xlGuess);
                        dataTable.Name = DatatableName;
                        singleCell.SetValue(" ", true);
                    }
                    else
                    {
                        dataTable = sheets.Add(dataRange, OfficeWrapperEnums.ExcelYesNoGuess.xlGuess);
                        dataTable.Name = DatatableName;
                        using (Range r = dataTable.Range)
                        {
                            SetSourceData(r);
                        }
                    }

                    return dataTable;
                }
            }
        }

        private void SetSourceData(Range rangeSource) // for cleaning up a PPresCenter chart
        {
            // PlotBy is read before SetSourceData and written back after it, because setting the
            // source data can flip the series orientation.
            OfficeWrapperEnums.ExcelRowCol rowsOrCols = _destinationChart.PlotBy;

            try
            {
                String sourceData = rangeSource.Address.ToString(false, false);

                using (SeriesCollectionWrapper pSeriesCollection = (SeriesCollectionWrapper)_destinationChart.SeriesCollection)
                {
                    if (pSeriesCollection.Count > 0)
                    {
                        using (SeriesWrapper pBaseSeries = (SeriesWrapper)pSeriesCollection.Item(0))
                        {
                            //keep track of the old values if we are updating from the ribbon
                            string oldSeries = null;
                            // This applies only to pie charts during a ribbon update. The old
                            // series formula is captured before SetSourceData replaces it, and its
                            // workbook part (the text between "SERIES(" and "!") is swapped for
                            // the new sheet name.
                            if (_isUpdatingFromRibbon && _destinationChart.ChartType == Microsoft.Office.Core.XlChartType.xlPie)
                            {
                                // get the old series to steal the file name for Pie type charts
                                oldSeries = pBaseSeries.Formula;

                                //parse this sucker yuk
                                System.Text.RegularExpressions.Regex regex
                                    = new System.Text.RegularExpressions.Regex(@"(?<=SERIES\()(.*?)(?=!)");
                                string oldWorkbookName = regex.Match(oldSeries).Groups[1].Value;
                                string newWorkbookName = rangeSource.WorksheetName;

                                oldSeries = oldSeries.Replace(oldWorkbookName, newWorkbookName);
                            }

                            _destinationChart.SetSourceData(sourceData);


                            // The Name, XValues and Values groups of the rewritten formula are
                            // reapplied to the first series. The match requires the formula to end
                            // in ",1)"; any other shape leaves the series as SetSourceData made
                            // it.
                            if (_isUpdatingFromRibbon && _destinationChart.ChartType == Microsoft.Office.Core.XlChartType.xlPie)
                            {
                                // replace the name because we want to have the wrappper have the old workbook name to match what we are currently targetting
                                // the closeOnCleanup will actually do the job
                                System.Text.RegularExpressions.Regex regex
                                    = new System.Text.RegularExpressions.Regex(@"(?<=\=SERIES\()(?'Name'[^,]+),(?'XValues'[^,]+),(?'Values'[^,]+)(?=,1\))");
                                var groups = regex.Match(oldSeries);
                                if (groups.Success)
                                {
                                   pBaseSeries.Name = "=" + groups.Groups["Name"];
                                   pBaseSeries.ValuesRangeValue = "=" + groups.Groups["Values"];
                                   pBaseSeries.XValuesRangeValue = "=" + groups.Groups["XValues"];
                                }
                            }


                            _destinationChart.PlotBy = rowsOrCols;
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                switch (e.ErrorCode)
                {
                    // A server fault from chart calls is swallowed so the update continues. Every
                    // other COM error propagates.
                    case unchecked((int)0x80010105): // RPC_E_SERVERFAULT, some chart functions fail here
                                                     //no op
                        break;
                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Get a workbook object to work with, providing specialized settings for opening and closing.
        /// CloseOnCleanup should be called after we return workbookObject, as it's Workbook Index may change.
        /// </summary>
        /// <param name="wkb">out workbook to hold new one</param>
        /// <param name="closeOnCleanup">if a new workbook is opened, set this to true </param>
        private void GetWorkbook(out Workbook wkb, out bool closeOnCleanup)
        {
            wkb = null;
            closeOnCleanup = false;

            Application excelApp = BackGroundExcelComAutomator.GetFromContext().GetOrOpenApplication();

            wkb = null;
            closeOnCleanup = false;
            // The workbook will be hidden after activation when Excel is meant to close on dispose
            // or is already invisible, so a background Excel never becomes visible.
            bool closeApp = excelApp.CloseOnDispose || !excelApp.Visible;
            using (var wkbs = excelApp.Workbooks)
            {
                // This count is taken before Activate. CheckWorkbookCloseOnCleanup compares
                // against it to find out whether Activate opened a workbook.
                int startCount = wkbs.Count;
                using (var chartData = _destinationChart.ChartData)
                using (new ExcelInteractiveHelper(excelApp, false))
                {
                    {
                        // The window state is saved before the minimizer runs because the
                        // minimizer always restores to normal. Setting it back afterwards returns
                        // a minimized or maximized Excel to its true prior state.
                        OfficeWrapperEnums.ExcelWindowState state = excelApp.WindowState;
                        using (new ExcelMinimizerHelper(excelApp)) // this helper supports edge cases of linking from minimized Excel application and preventing only one new Excell.exe process appearing in task manager
                        {
                            try
                            {
                                chartData.Activate();
                            }
                            catch (System.Runtime.InteropServices.COMException e)
                            {
                                // For this error the link source path is reset from LinkInfo and
                                // Activate is retried once through Algorithm.Try.
                                if (e.ErrorCode == unchecked((int)0x80048007))  // RPC_E_CALL_COMPLETE, need to delay release of the source wkb, try reseting sourceelepath to prevent stale cache issues.
                                {
                                    _destinationShape.LinkFormat.SourceFullName = LinkInfo.FullFileName;
                                    Algorithm.Try(chartData.Activate);
                                }
                                else
                                {
                                    throw;
                                }
                            }
                            if (closeApp)
                            {
                                excelApp.Visible = false;
                            }
                        } // Dispose minimizer, restoring previous window state
                        // This runs after the minimizer has disposed, so the minimizer's restore
                        // to normal is overridden by the state captured before it.
                        excelApp.WindowState = state;
                    } // Dispose interactive helper, restoring previous Interactive setting

                    // This must run after Activate, because Activate is what may open the workbook
                    // that gets counted.
                    closeOnCleanup = CheckWorkbookCloseOnCleanup(startCount, wkbs, chartData);

                    wkb = chartData.Workbook; // modern dynamicPI wont let us close the same workbook multiple times.
                }
            }
        }

        /// <summary>
        /// Determines if the Activate of ChartData caused the opening of a new Workbook, requiring closing on cleanup.
        /// </summary>
        /// <param name="initialCount">Excel.Workbooks Count property before Activate is called</param>
        /// <param name="wkbs">Excell.Workbooks object</param>
        /// <param name="chartData">Excel.ChartData object from activated Chart</param>
        /// <returns>True if we can't find workbook in list, false if we can (or can't tell because its embedded chart)</returns>
        private static bool CheckWorkbookCloseOnCleanup(int initialCount, Workbooks wkbs, ChartDataWrapper chartData)
        {
            // The result is true when the workbook count changed. It is also set true when a
            // workbook outside PowerPoint is found by its full name.
            bool closeOnCleanup = !(wkbs.Count == initialCount); // didn't open a new file
            using (var workBook = chartData.Workbook)
            {
                Workbook currentWorkbook = null;

                try
                {
                    // Tries to grab the workbook based on it's full name. (Charts embedded in PowerPoint's cannot use this, they lock after activate)
                    // If the workbook was locked because we pulled Activate above, then this call will bring the currentWorkbook to a non-null state, 
                    // which allows us to CloseOnCleanup. 
                    String detect = "in Microsoft PowerPoint";
                    // Full names containing this text belong to data embedded in PowerPoint, so
                    // they are never looked up by name in the Workbooks list.
                    if (workBook.FullName.IndexOf(detect) < 0) //These full names reference the doc instead of the workbook
                    {
                        wkbs.TryGetWorkbook(workBook.FullName, out currentWorkbook); // This, or BW Activate above, was causing lock. 
                        if (currentWorkbook != null)
                        {
                            closeOnCleanup = true;
                        }
                    }

                }
                finally
                {
                    currentWorkbook?.Dispose();
                }
            }
            return closeOnCleanup;
        }
        #endregion Private Methods

        
        /// <summary>
        /// Check if a given shape is a PresCenter chart
        /// </summary>
        /// <param name="shape">ShapeWrapper to check</param>
        /// <returns></returns>
        private static bool IsPresCenterChart(ShapeWrapper shape)
        {
            return shape.AlternativeText.Contains(CHARTING_SERIALIZATION_PREFIX);
        }

        /// <summary>
        /// Given a spChart ShapeWrapper, clear out its alt text that denotes it to be a PresCenter chart
        /// </summary>
        /// <param name="shape">shapewrapper    to clear</param>
        private static void ClearPresCenterChartMetadata(ShapeWrapper shape)
        {
            if (IsPresCenterChart(shape))
            {
                // kill off the alt text, else subsequent charts will be created which don't keep a "refreshable" link to financials
                int altTextIndex = shape.AlternativeText.IndexOf(CHARTING_SERIALIZATION_PREFIX);
                // Length spans from the prefix start to the end of the first suffix, so prefix,
                // payload and suffix go together. With the prefix at 10 and the suffix at 40, the
                // length is 40 + 13 - 10 = 43. This assumes a suffix follows the prefix; if the
                // suffix is absent IndexOf returns -1 and the length goes wrong.
                int indexLength = shape.AlternativeText.IndexOf(CHARTING_SERIALIZATION_SUFFIX) + CHARTING_SERIALIZATION_SUFFIX.Length - altTextIndex;
                shape.AlternativeText = shape.AlternativeText.Remove(altTextIndex, indexLength);
            }
        }

        #region IDispose Methods
        public override void DisposeImpl()
        {
            if (_parentSlide != null)
            {
                _parentSlide.Dispose();
                _parentSlide = null;
            }
            if (_selectedShape != null)
            {
                _selectedShape.Dispose();
                _selectedShape = null;
            }
            if (_destinationShape != null)
            {
                _destinationShape.Dispose();
                _destinationShape = null;
            }
            if (_destinationChart != null)
            {
                _destinationChart.Dispose();
                _destinationChart = null;
            }
            base.DisposeImpl();
        }
 

        #endregion IDispose Methods
    }
}
