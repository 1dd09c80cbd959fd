/*
 * Carries out a chart action in Excel, chosen by the operation string and the report URL: it
 * inserts an SVG chart, edits the existing chart image, or downloads a report workbook and copies
 * its data into the sheet named in the chart metadata. On the download path, the report opens
 * through a background automator. The existing chart shape's position is recorded and the shape
 * deleted, the report's cells are pasted at the same address, and ResizeChart then places the
 * chart at the recorded top and left. After whichever branch runs, an async "invalidateRibbon"
 * message goes to the UI bridge. CleanUp disposes the workbook captured in the constructor.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.Automators;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelCharting;
using MITEZA.UiOfficeComBridge;
using System;
using System.Runtime.InteropServices;

namespace MITEZA.ExcelCharting.AutomationAction
{
    public class ExportChartAutomationAction : OfficeAutomationAction
    {
        #region Private Variables
        /// <summary>
        /// Reference to the host Excel application; the workbook and the UI bridge are both derived
        /// from it in the constructor.
        /// </summary>
        protected Application _app;
        /// <summary>
        /// The active workbook at construction time, not at run time; it is disposed in CleanUp.
        /// </summary>
        protected Workbook _workbook;

        private string _svgData;
        private string _metaData;
        private string _reportURL;
        private string _chartOperation;
        private ExcelUiComBridge _bridge;
        
        /// <summary>
        /// Position of the existing chart shape, filled by GetCurrentChartDimensions; if no chart
        /// shape is found it stays 0 and ResizeChart receives 0,0.
        /// </summary>
        private float left = 0;
        private float top = 0;

        /// <summary>
        /// Fixed top-left corner of the copied block, completed with the bottom-right corner of the
        /// report's used range.
        /// </summary>
        string startRange = "A35:";
        #endregion
        #region Constructor
        public ExportChartAutomationAction(Application app,string svgData, string metaDataJson,string reportURL, string chartOperationType) : base("ExportChart","CHARTING",true, true, true, true,true)
        {
            _app = app;
            _workbook = _app.GetActiveWorkbook(false);

            _svgData = svgData;
            _metaData = metaDataJson;
            _reportURL = reportURL;
            _chartOperation = chartOperationType;
            _bridge = new ExcelUiComBridge(app);

        }
        #endregion

        #region Protected Methods Overrides
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            // Compares against the enum's name as a string; any other value falls to the edit or
            // download branch, depending on whether a report URL was given.
            if (_chartOperation == ChartOperationType.Insert.ToString())
            {
                ExcelChartingHelper.Instance.InsertSvgChart(_app, _svgData, _metaData);
            }
            else if (string.IsNullOrEmpty(_reportURL))
            {
                ExcelChartingHelper.Instance.EditChartImage(_app, _svgData, _metaData);
            }
            else
            {
                DownloadReport();

            }
            string requestID = Guid.NewGuid().ToString(); // Workaround to send async message to UI
            _bridge.InvokeAsyncAction("invalidateRibbon", requestID);


        }
        #endregion

        private void DownloadReport()
        {
            Uri uri = new Uri(_reportURL);
            string filePath = ExcelChartingHelper.Instance.EXCEL_TEMP_REPORT_FULL_PATH;

            // The sheet is refreshed only when the download reports success; otherwise nothing
            // changes, but the ribbon is still invalidated.
            if(Settings.HTTPWebRequestClient.DownloadFile(uri, filePath))
            {
                RefreshChartData(filePath);
            }

        }

        private void RefreshChartData(string filePath)
        {

            // Alerts and screen updating are switched off for the copy and restored in the finally
            // block, together with hiding the progress bar.
            _app.DisplayAlerts = false;
            _app.ScreenUpdating = false;
            // Data is always read from the sheet with this name in the downloaded report.
            string sheetName = "Pane 1";
            try
            {

                string sourceSheetName = ExcelChartingHelper.Instance.GetPageName(_metaData);
                //getting instance for backgroundExcelAutomator
                using (AutomationContextManager context = new AutomationContextManager())
                {
                    // This must run before GetFromContext so the report opens in the background
                    // automator rather than in the user's instance.
                    context.SetActiveFor(typeof(Automators.BackGroundExcelComAutomator));

                    using (Workbook backGroundWorkBook = Automators.BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(filePath))
                    {
                        using (var backGroundSheets = backGroundWorkBook.Worksheets)
                        using (Worksheet backGroundSheet = backGroundSheets[sheetName])
                        using (Worksheet worksheet = _workbook.GetWorksheetByName(sourceSheetName))
                        {
                            // Records the chart's position and deletes the chart before the data
                            // is pasted; the Shapes collection is disposed inside that method.
                            GetCurrentChartDimensions(worksheet.Shapes);
                            using (var usedRangeOfBackGroundSheets = backGroundSheet.UsedRange)
                            {
                                Address address = usedRangeOfBackGroundSheets.Address;
                                // If RangePart is "A1:H60", the end cell "H60" is kept and the
                                // address becomes "A35:H60".
                                string cellsAddress = startRange + address.RangePart.ToString().Split(':')[1];
                                using (Range sourceRange = backGroundSheet.GetRange(cellsAddress))
                                using (Range destinationRange = worksheet.GetRange(cellsAddress))
                                {
                                    sourceRange.Copy();
                                    // The data is pasted at the same address as the source so the
                                    // destination layout matches the report.
                                    worksheet.Paste(destinationRange);
                                    // Clears copy mode so Excel leaves its pending-copy state
                                    // after the paste.
                                    _app.CutCopyMode = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelCutCopyMode.False;
                                }
                            }

                        }


                    }
                }


                // Runs after all report objects are disposed and places the chart at the top and
                // left captured before deletion.
                ExcelChartingHelper.Instance.ResizeChart(_app, _svgData, _metaData, top, left);

            }
            finally
            {

                ExcelChartingHelper.Instance.OnOFFProgressBar(false,"");
                _app.ScreenUpdating = true;
                _app.DisplayAlerts = true;
            }
        }

        private void GetCurrentChartDimensions(Shapes activeSheetShapes)
        {
            using (Shapes sheetShapes = activeSheetShapes)
            {
                foreach (Shape shape in sheetShapes)
                {
                    // Each shape is disposed at the end of its iteration, including the one that
                    // triggers the break.
                    using (shape)
                    {
                        string currentChartmetadata = ExcelChartingHelper.Instance.GetMetadataFromShape(shape);
                        // A non-empty metadata string marks a chart created by this add-in; only
                        // the first match is recorded and deleted.
                        if (!string.IsNullOrEmpty(currentChartmetadata))
                        {
                            // found MITEZA chart
                            left = shape.Left;
                            top = shape.Top;
                            shape.Delete();
                            break;
                        }
                    }

                }
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();
            if(_workbook != null)
            {
                _workbook.Dispose();
            }
        }
    }
}
