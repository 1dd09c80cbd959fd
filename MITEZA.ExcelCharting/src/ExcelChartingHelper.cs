/*
 * Places charts rendered as SVG or bitmap into Excel workbooks as pictures and tracks them through
 * metadata kept in each picture's alternative text. Every insert path first writes the image to
 * one shared temporary PNG, works out where and how large the picture should be, and then calls
 * InsertChartImage, which adds the picture, names it, stamps updated metadata and selects it.
 * Editing finds the old picture by name and GUID, deletes it and reuses its bounds. The
 * "MITEZACharting-" prefix on the alternative text is what the selection checks look for to tell
 * these pictures apart from other shapes.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;

using FENDALIO;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using MITEZA.Charting;

namespace MITEZA.ExcelCharting
{
    /// <summary>
    /// Singleton: the private constructor means every caller shares _instance and the two temp
    /// paths below.
    /// </summary>
    public sealed class ExcelChartingHelper : ChartingHelper
    {
        private static readonly ExcelChartingHelper _instance = new ExcelChartingHelper();
        public static ExcelChartingHelper Instance => _instance;
        /// <summary>
        /// Every render overwrites this one PNG, and InsertChartImage reads it back right after, so
        /// a render and its insert must not be interleaved with another render.
        /// </summary>
        public string EXCEL_TEMP_CHART_FULL_PATH = Path.Combine(FENDALIO.SystemConfiguration.UserData.UserLocalAppDataDirectory, "charting", "Excel", "tempchart.png");
        public string EXCEL_TEMP_REPORT_FULL_PATH = Path.Combine(FENDALIO.SystemConfiguration.UserData.UserLocalAppDataDirectory, "charting", "Excel", "tempchart.xlsx");
        private ExcelChartingHelper() { }
        /// <summary>
        /// Falls back to a 400x225 picture at top 200, left 100; a selected cell moves it, and a
        /// selected shape, picture, chart or text box is replaced by the chart at that object's
        /// bounds.
        /// </summary>
        public void InsertSvgChart(Application app, string svgData, string metaData)
        {
            Logger.Default.Debug("InsertChart Call Initiated from Presenter API");

            // If the SVG cannot be saved as PNG, nothing is inserted and no error reaches the
            // caller.
            if (ImageHelper.SaveSvgToPngFile(svgData, EXCEL_TEMP_CHART_FULL_PATH, out float importedImageWidth, out float importedImageHeight, out float originalWidth, out float originalHeight))
            {
                float importedImageLeft, importedImageTop;
                float originalImageWidth = 400;
                float originalImageHeight = 225;
                // For example, with cell B5 selected the chart goes to B5's top-left at 400x225,
                // while with a 300x150 shape selected that shape is deleted and the chart takes
                // its place and size.
                GetPositionToAddChart(app, ref originalImageWidth, ref originalImageHeight, out importedImageLeft, out importedImageTop);
                // The rendered size fills InsertChartImage's originalWidth/originalHeight slots
                // and the target size fills its importedImageWidth/importedImageHeight slots; the
                // picture is sized only from the latter.
                InsertChartImage(app, metaData, importedImageWidth, importedImageHeight, originalImageWidth, originalImageHeight, importedImageTop, importedImageLeft);
            }
        }

        /// <summary>
        /// Re-renders a chart at a caller-given position, with its size taken from the metadata
        /// rather than from the selection.
        /// </summary>
        public void ResizeChart(Application app, string svgData, string metaData, float top, float left)
        {
            if (ImageHelper.SaveSvgToPngFile(svgData, EXCEL_TEMP_CHART_FULL_PATH, out float importedImageWidth, out float importedImageHeight, out float originalWidth, out float originalHeight))
            {
                // Arguments go in height-then-width order; whatever values come back become the
                // size of the new picture.
                ReadChartDimensionsFromMetadata(metaData, ref originalHeight, ref originalWidth);
                InsertChartImage(app, metaData, importedImageWidth, importedImageHeight, originalWidth, originalHeight, top, left);
            }
        }

        /// <summary>
        /// Replaces an existing chart picture in place: the workbook, sheet, chart name and chart
        /// id all come from the applicationInfo section of the metadata.
        /// </summary>
        public void EditChartImage(Application app, string svgData, string metaData)
        {
            dynamic svitem = JsonUtilities.ParseJson<System.Dynamic.ExpandoObject>(metaData);

            string fileId = svitem.applicationInfo.fileId;
            string workbookName = svitem.applicationInfo.fileName;
            string chartId=svitem.applicationInfo.chartId;
            string chartName=svitem.applicationInfo.chartName;
            string pageId=svitem.applicationInfo.pageId;
            string pageName=svitem.applicationInfo.pageName;
            if (ImageHelper.SaveSvgToPngFile(svgData, EXCEL_TEMP_CHART_FULL_PATH, out float importedImageWidth, out float importedImageHeight, out float originalWidth, out float originalHeight))
            {
                // isInsert is false here, so the workbook is found by name rather than taken from
                // the active one; a missing workbook or sheet means nothing is deleted or
                // inserted.
                using (var workBook = this.GetWorkbookByName(app, workbookName, false))
                { 
                    using (var workSheet = workBook?.GetWorksheetByName(pageName))
                    {
                        if (workSheet != null)
                        {
                            float top, left, shapeWidth, shapeHeight;
                            // Passes the removed picture's bounds on to the new one; if no shape
                            // matches, DeleteExistingChart's defaults of 400x225 at top 200, left
                            // 100 are used instead.
                            DeleteExistingChart(workSheet, chartName, chartId, out top, out left, out shapeWidth, out shapeHeight);
                            // Because the metadata has a non-blank pageName, InsertChartImage
                            // treats this as an existing chart and keeps its chartId.
                            InsertChartImage(app, metaData, importedImageWidth, importedImageHeight, shapeWidth, shapeHeight, top, left);
                        } 
                    }
                }
            }
        }
 
        /// <summary>
        /// Inserts a bitmap chart at top 10, left 10, sized to the bitmap's own pixel width and
        /// height.
        /// </summary>
        public void InsertBitmapChart(Application app, object bitmapData)
        {
            if (ImageHelper.SaveBitmapToFile(bitmapData, out int w, out int h))
            {
                InsertChartImage(app, "", w, h, w, h, 10, 10);
            }
        }

        /// <summary>
        /// isInsert picks the active workbook; otherwise the workbook is looked up by name among
        /// the open workbooks. The result starts as null and is whatever the Try call leaves, so
        /// callers must handle null.
        /// </summary>
        private Workbook GetWorkbookByName(Application app, string workBookName, bool isInsert)
        {
            Workbook workbook = null;
            using (var wbs = app.Workbooks)
            {
                if (isInsert)
                {
                    app.TryGetActiveWorkbook(out workbook, false);
                }
                else
                {
                    wbs.TryGetWorkbook(workBookName, out workbook);
                }
            }
            return workbook;
        }

        /// <summary>
        /// Adds the temp PNG as a picture and marks it as a chart. A blank applicationInfo.pageName
        /// means a new chart: it goes on the active sheet of the active workbook and gets a fresh
        /// GUID. Otherwise the named workbook and sheet are used and the existing chartId is kept.
        /// The picture is sized from importedImageWidth and importedImageHeight.
        /// </summary>
        private void InsertChartImage(Application app, string metaData, float originalWidth, float originalHeight,
                                        float importedImageWidth, float importedImageHeight, float top = 10, float left = 10)
        {
            dynamic svitem = JsonUtilities.ParseJson<System.Dynamic.ExpandoObject>(metaData);
            bool isNewChart = string.IsNullOrWhiteSpace(svitem.applicationInfo.pageName);
            string workbookName = svitem.applicationInfo.fileName;
            Logger.Default.Debug("InsertChart image to workbook Initiated from Presenter API");
            using (var workBook = this.GetWorkbookByName(app, workbookName, isNewChart))
            {
                Worksheet sheetName = isNewChart ? workBook.ActiveSheet : workBook.GetWorksheetByName(svitem.applicationInfo.pageName);

                using (var worksheet = sheetName)
                {
                    using (var shapes = worksheet.Shapes)
                    {
                        // Width and height are set again after the add so the final size matches
                        // the requested size.
                        using (Shape shape = shapes.AddPicture(EXCEL_TEMP_CHART_FULL_PATH, left, top, importedImageWidth, importedImageHeight, false, true))
                        {
                            // An empty chartName keeps the name Excel gave the picture; that name
                            // is then written into the metadata so later lookups by name match.
                            shape.Name = !string.IsNullOrEmpty(svitem.applicationInfo.chartName) ? svitem.applicationInfo.chartName : shape.Name;
                            shape.Width = importedImageWidth;
                            shape.Height = importedImageHeight;
                            string chartGuid = isNewChart ? Guid.NewGuid().ToString() : svitem.applicationInfo.chartId;

                            string metadata = UpdateChartMetadata(metaData, app.Name, app.Name, workBook.Name, workBook.Name, worksheet.MITEZAWorksheetGuid, worksheet.Name,
                                                    chartGuid, shape.Name, svitem.applicationInfo.operationType);

                            // The "MITEZACharting-" prefix must match the one
                            // GetMetadataFromShape strips. Without it, the picture is not
                            // recognised as a chart by IsMITEZAChartSelected or
                            // DeleteExistingChart.
                            shape.AlternativeText = "MITEZACharting-" + metadata;
                            // Selecting the new picture lets IsMITEZAChartSelected and
                            // UpdateChartMetaData find it straight away.
                            shape.Select();
                            Logger.Default.Debug("Chart inserted to workbook from Presenter API");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the selection in a fixed order: cell range, shape range, picture, active chart,
        /// text box, then a drawing shape by name. The first match wins. A range supplies only the
        /// position; the other kinds also supply the width and height and are deleted so the chart
        /// replaces them.
        /// </summary>
        private void GetPositionToAddChart(Application app, ref float width, ref float height, out float left, out float top)
        {
            // Defaults used when nothing is selected or no branch matches; width and height then
            // keep the caller's values.
            top = 200;
            left = 100;
            using (var selection = app.Selection)
            {
                if (selection != null)
                {
                    Range range = null;
                    if (selection.IsXlRange() && selection.TryGetRange(out range))
                    {
                        using (range)
                        {
                            GetPosition(range, out top, out left);
                            return;
                        }
                    }
                    // Takes the bounds from the first item of the shape range only and deletes
                    // just that shape.
                    if (selection.TryGetShapeRange(out ShapeRange shapeRange))
                    {
                        using (shapeRange)
                        {
                            using (var selectedShape = shapeRange[0])
                            {
                                top = selectedShape.Top;
                                left = selectedShape.Left;
                                width = selectedShape.Width;
                                height = selectedShape.Height;
                                selectedShape.Delete();
                                return;
                            }
                        }
                    }
                    if (selection.IsXlPicture())
                    {
                        Picture selectedPicture = null;
                        if (selection.TryGetPicture(out selectedPicture))
                        {
                            using (selectedPicture)
                            {
                                top = (float)selectedPicture.Top;
                                left = (float)selectedPicture.Left;
                                width = (float)selectedPicture.Width;
                                height = (float)selectedPicture.Height;
                                selectedPicture.Delete();
                                return;
                            }
                        }
                    }
                    else if (GetChartObject(app, out Chart chart))
                    {
                        using (chart)
                        {
                            using (var chartArea = (ChartArea)chart.ChartArea)
                            {
                                top = (float)chartArea.Top;
                                left = (float)chartArea.Left;
                                width = (float)chartArea.Width;
                                height = (float)chartArea.Height;
                                chartArea.Delete();
                                return;
                            }
                        }
                    }
                    else if (selection.IsXlTextBox())
                    {
                        TextBox textbox = null;
                        if (selection.TryGetTextBox(out textbox))
                        {
                            using (textbox)
                            {
                                top = (float)textbox.Top;
                                left = (float)textbox.Left;
                                width = (float)textbox.Width;
                                height = (float)textbox.Height;
                                textbox.Delete();
                                return;
                            }
                        }
                    }
                    else
                    {
                        using (Shape selectedShape = selection.GetSelectedDrawingShapeByName())
                        {
                            if (selectedShape != null)
                            {
                                top = selectedShape.Top;
                                left = selectedShape.Left;
                                width = selectedShape.Width;
                                height = selectedShape.Height;
                                selectedShape.Delete();
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from GetActiveChart counts as no active chart, so this never throws.
        /// </summary>
        private bool GetChartObject(Application app, out Chart chart)
        {
            bool result = false;
            try
            {
                chart = app.GetActiveChart();
                result = true;
            }
            catch
            {
                chart = null;
            }

            return result;
        }

        /// <summary>
        /// Deletes only the first shape whose name equals chartName and whose metadata GUID equals
        /// chartId, and returns its bounds. Both must match, so a renamed picture or a copy
        /// carrying another GUID is left alone.
        /// </summary>
        private void DeleteExistingChart(Worksheet sheet, string chartName, string chartId, out float top, out float left, out float shapeWidth, out float shapeHeight)
        {
            top = 200;
            left = 100;
            shapeWidth = 400;
            shapeHeight = 225;
            using (var shapes = sheet.Shapes)
            {
                foreach (Shape shape in shapes)
                {
                    // Each enumerated shape is disposed after its check, including the one that
                    // was deleted.
                    using (shape)
                    {
                        string chartInfo = GetMetadataFromShape(shape);
                        if (shape.Name == chartName && chartId == GetChartGuid(chartInfo))
                        {
                            top = shape.Top;
                            left = shape.Left;
                            shapeWidth = shape.Width;
                            shapeHeight = shape.Height;
                            shape.Delete();
                            break;
                        }
                    }
                }
            }
        }

        public bool IsMITEZAChartSelected(Application app)
        {
            string metaData;
            return IsMITEZAChartSelected(app, out metaData);
        }

        /// <summary>
        /// True only when the selection is a single picture whose alternative text holds non-blank
        /// text after the prefix; metaData returns that text, or empty.
        /// </summary>
        public bool IsMITEZAChartSelected(Application app, out string metaData)
        {
            metaData = string.Empty;
            bool isMITEZAChart = false;
            using (Shape imageShape = GetSelectedChartImage(app))
            {
                metaData = GetMetadataFromShape(imageShape);
                if (!string.IsNullOrWhiteSpace(metaData))
                {
                    isMITEZAChart = true;
                }
                return isMITEZAChart;
            }
        }

        /// <summary>
        /// Returns the alternative text minus the prefix, or empty when the shape is null or the
        /// prefix is missing. For example, "MITEZACharting-{...}" gives "{...}", while
        /// "MITEZACharting-" alone gives empty, so it is not treated as a chart.
        /// </summary>
        public string GetMetadataFromShape(Shape shape)
        {
            string chartInfo = string.Empty;
            if (shape != null)
            {
                string metadata = shape.AlternativeText;
                if (metadata.StartsWith("MITEZACharting-"))
                    chartInfo = metadata.Substring("MITEZACharting-".Length);
            }
            return chartInfo;
        }

        /// <summary>
        /// Returns a clone of the selected picture's shape only when its shape range holds exactly
        /// one shape; otherwise it returns null. The caller owns the clone and must dispose it.
        /// </summary>
        public Shape GetSelectedChartImage(Application app)
        {
            Shape imageShape = null;
            using (var selection = app.Selection)
            {
                if (selection.TryGetPicture(out Picture picture))
                {
                    using (picture)
                    {
                        using (var shapeRange = picture.ShapeRange)
                        {
                            if (shapeRange.Count == 1)
                            {
                                using (var first = shapeRange.First())
                                {
                                    imageShape = first.Clone();
                                }
                            }
                        }
                    }
                }
            }
            return imageShape;
        }

        /// <summary>
        /// Uses the top-left of the range's first cell, or top 200, left 100 when there is no range
        /// or cell.
        /// </summary>
        private void GetPosition(Range range, out float top, out float left)
        {
            top = 200;
            left = 100;
            using (range)
            {
                if (range != null)
                {
                    using (var cell = range.First())
                    {
                        if (cell != null)
                        {
                            top = cell.Top;
                            left = cell.Left;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects a single chart picture to be selected in the active workbook. Its metadata is
        /// rebuilt with the active sheet, a new GUID on every call and the picture's current size,
        /// then written back to its alternative text with the prefix.
        /// </summary>
        public string UpdateChartMetaData(string metaData, Application app, string chartOperation, string launchChartBuilderActionCommand = null)
        {
            string updatedMetaData = metaData;
            using (var workbook = app.GetActiveWorkbook(false))
            {
                using (var activeSheet = workbook.ActiveSheet)
                {
                    using (var shape = GetSelectedChartImage(app))
                    {

                        updatedMetaData = this.UpdateChartMetadata(metaData, app.Name, app.Name, workbook.Name, workbook.Name, activeSheet.MITEZAWorksheetGuid, activeSheet.Name,
                                                                 Guid.NewGuid().ToString(), shape.Name, chartOperation, shape.Width, shape.Height, launchChartBuilderActionCommand);
                        shape.AlternativeText = "MITEZACharting-" + updatedMetaData;
                    }
                }
            }
            return updatedMetaData;
        }        
    }
}
