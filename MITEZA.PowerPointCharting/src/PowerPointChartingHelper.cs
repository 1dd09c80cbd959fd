/*
 * Turns chart images into picture shapes on PowerPoint slides and tags each picture so it can be
 * found and replaced later. SVG charts are first rendered to a PNG at one fixed temporary path,
 * and InsertChartImage then adds that file as a picture, so each render must finish before its
 * insert. A new chart takes the box of the selected shape, which is deleted, or is centred on the
 * slide at 400 by 225. An edit finds the target presentation and slide from the JSON metadata,
 * deletes the old picture whose name and id match, moves the view to that slide and inserts again
 * at the old box. The metadata goes into the picture's alternative text after the prefix
 * "MITEZACharting-", which InsertChartImage and UpdateChartMetaData write and GetMetadataFromShape
 * strips.
 */
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using System;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace MITEZA.PowerPointCharting
{
    using FENDALIO.SystemConfiguration;
    using MITEZA.Charting;
    using FENDALIO.Utilities.Graphics;
    using MsoTriState = FENDALIO.PowerPointWrappers.EnumsWrapper.MsoTriState;
    using PPTSelectionType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType;

    /// <summary>
    /// Charting helper for PowerPoint.
    /// </summary>
    public sealed class PowerPointChartingHelper : ChartingHelper
    {
        /// <summary>
        /// Shared instance created when the class is first used; the constructor is public, so
        /// callers can still create other instances.
        /// </summary>
        private static readonly PowerPointChartingHelper _instance = new PowerPointChartingHelper();

        /// <summary>
        /// One fixed PNG path under the user's local app-data folder. SaveSvgToPngFile writes it
        /// and AddPicture reads it, so each new render overwrites the previous one.
        /// </summary>
        private string PowerPoint_TEMP_CHART_FULL_PATH = Path.Combine(UserData.UserLocalAppDataDirectory, "charting", "PowerPoint", "tempchart.png");

        public PowerPointChartingHelper()
        {
        }

        public static PowerPointChartingHelper Instance
        {
            get => _instance;
        }

        /// <summary>
        /// Inserts svg chart in PowerPoint
        /// </summary>
        /// <param name="app">PowerPoint application wrapper</param>
        /// <param name="svgData">SVG data for chart.</param>
        public void InsertSvgChart(ApplicationWrapper app, string svgData, string metaData)
        {
            //Save as png
            if (ImageHelper.SaveSvgToPngFile(svgData, this.PowerPoint_TEMP_CHART_FULL_PATH, out var originalWidth, out var originalHeight, out var maxWidth, out var maxHeight))
            {
                // 400 by 225 is a 16:9 default box, used only when no shape is selected; otherwise
                // the ref values are replaced by the selected shape's size.
                float width = 400, height = 225, left, top;

                //Get chart position and width and height to insert
                this.GetchartPositionToInsert(app, ref width, ref height, out left, out top);

                //Insert chart image in powerpoint
                this.InsertChartImage(app: app,
                                      metaData: metaData,
                                      originalWidth: originalWidth,
                                      originalHeight: originalHeight,
                                      importedImageWidth: width,
                                      importedImageHeight: height,
                                      left: left,
                                      top: top);
            }
        }

        /// <summary>
        /// Edit chart image in PowerPoint
        /// </summary>
        /// <param name="app">PowerPoint application wrapper</param>
        /// <param name="svgData">SVG data for chart.</param>
        public void EditChartImage(ApplicationWrapper app, string svgData, string metaData)
        {
            // The metadata must hold an applicationInfo object; each field below is read from it
            // as a string.
            dynamic _metadata = JsonUtilities.ParseJson<ExpandoObject>(metaData);
            string destFileId = _metadata.applicationInfo.fileId;
            string destFileName = _metadata.applicationInfo.fileName;
            string destChartId = _metadata.applicationInfo.chartId;
            string destChartName = _metadata.applicationInfo.chartName;
            string destPageId = _metadata.applicationInfo.pageId;
            string destPageName = _metadata.applicationInfo.pageName;

            float originalWidth, originalHeight, maxWidth, maxHeight, left, top;
            if (ImageHelper.SaveSvgToPngFile(svgData, this.PowerPoint_TEMP_CHART_FULL_PATH, out originalWidth, out originalHeight, out maxWidth, out maxHeight))
            {
                // The metadata fileId is compared with each open presentation's Name; the returned
                // wrapper is disposed when this block ends.
                using (PresentationWrapper destPresentation = this.GetPresentationByName(app, destFileId, false))
                {
                    // The slide is found by comparing each slide's SlideId, as text, with the
                    // metadata pageName.
                    using (SlideWrapper destSlide = this.GetSlideById(destPresentation, destPageName))
                    {
                        // The centred 400 by 225 box is only a fallback: DeleteExistingChart
                        // replaces top and left when it finds the old chart, and always sets width
                        // and height.
                        float width = 400, height = 225;
                        this.GetSlideCenterPosition(app, ref width, ref height, out left, out top);

                        //Delete existing chart.
                        DeleteExistingChart(destSlide, destChartName, destChartId, ref top, ref left, out width, out height);

                        // Select the view and slide.
                        this.ActivateViewAndSlide(app, destSlide.SlideNumber);

                        // The same metadata is passed on, so InsertChartImage takes its non-insert
                        // path and keeps the existing chartId as the picture's key.
                        this.InsertChartImage(app: app,
                                              metaData: metaData,
                                              originalWidth: originalWidth,
                                              originalHeight: originalHeight,
                                              importedImageWidth: width,
                                              importedImageHeight: height,
                                              left: left,
                                              top: top);
                    }
                }
            }
        }

        /// <summary>
        /// The second argument receives a slide number, the slide's position in the deck, which
        /// GotoSlide uses.
        /// </summary>
        private void ActivateViewAndSlide(ApplicationWrapper applicationWrapper, int slideId)
        {
            using (var window = applicationWrapper.ActiveWindow)
            {
                using (var view = window.View)
                {
                    using (var selection = window.Selection)
                    {
                        // The current selection is cleared before the view moves to the target
                        // slide.
                        selection.Unselect();
                        view.GotoSlide(slideId);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts Bitmap chart in PowerPoint
        /// </summary>
        /// <param name="app">PowerPoint application wrapper</param>
        /// <param name="bitmapData">Chart image data.</param>
        public void InsertBitmapChart(ApplicationWrapper app, object bitmapData)
        {
            // Save image and get image info in pixels.
            if (ImageHelper.SaveBitmapToFile(bitmapData, out var width, out var height))
            {
                // Insert Chart in available space in any case.
                this.InsertChartImage(app: app,
                                      metaData: "",
                                      originalWidth: width,
                                      originalHeight: height,
                                      importedImageWidth: width,
                                      importedImageHeight: height,
                                      left: 10,
                                      top: 10);
            }
        }

        /// <summary>
        /// With isInsert true, fileName is ignored and the active presentation is returned.
        /// Otherwise the first open presentation whose Name equals fileName is returned, or null if
        /// none matches.
        /// </summary>
        private PresentationWrapper GetPresentationByName(ApplicationWrapper app, string fileName, bool isInsert)
        {
            PresentationWrapper selectedPresentation = null;

            using (PresentationsWrapper presentations = app.Presentations)
            {
                if (isInsert)
                {
                    app.TryGetActivePresentation(out selectedPresentation);
                }
                else
                {
                    foreach (PresentationWrapper presWrapper in presentations)
                    {
                        if (presWrapper.Name == fileName)
                        {
                            selectedPresentation = presWrapper;
                            break;
                        }
                    }
                }
            }

            return selectedPresentation;
        }

        /// <summary>
        /// Gets slide dimensions.
        /// </summary>
        /// <param name="app">PowerPoint application</param>
        /// <returns>Image info containing dimensions.</returns>
        private ImageInfo GetSlideDimensions(ApplicationWrapper app)
        {
            ImageInfo slideDimensions;
            // Size is taken from the active presentation's page setup, not from any presentation
            // named in metadata.
            using (PresentationWrapper presentation = app.ActivePresentation)
            {
                using (PageSetupWrapper pageSetup = presentation.PageSetup)
                {
                    slideDimensions = new ImageInfo() { Width = pageSetup.SlideWidth, Height = pageSetup.SlideHeight };
                }
            }
            return slideDimensions;
        }

        /// <summary>
        /// Chooses where a new chart goes. With a shape selected, the chart takes that shape's
        /// exact box and the shape is removed from the slide. With nothing selected, the given size
        /// is kept and centred.
        /// </summary>
        private void GetchartPositionToInsert(ApplicationWrapper app, ref float width, ref float height, out float left, out float top)
        {
            using (var selectedShape = this.GetSelectedShape(app))
            {
                if (selectedShape == null)
                {
                    // GetSelectedShape returns null when the selection has no shape range or it is
                    // empty.
                    this.GetSlideCenterPosition(app, ref width, ref height, out left, out top);
                }
                else
                {
                    left = selectedShape.Left;
                    top = selectedShape.Top;
                    width = selectedShape.Width;
                    height = selectedShape.Height;

                    // Delete shape from slide.
                    selectedShape.Delete();
                }
            }
        }

        /// <summary>
        /// Computes the slide center based on slide and chart image dimensions.
        /// </summary>
        /// <param name="app">PowerPoint application.</param>
        /// <param name="width">Chart image width.</param>
        /// <param name="height">Chart image height.</param>
        /// <param name="left">Left coordinate of image (out).</param>
        /// <param name="top">top coordinate of image (out).</param>
        private void GetSlideCenterPosition(ApplicationWrapper app, ref float width, ref float height, out float left, out float top)
        {
            // Centres a box of the given size. For a 960 by 540 slide and a 400 by 225 box: left =
            // (960 - 400) / 2 = 280, top = (540 - 225) / 2 = 157.5. Width and height are read but
            // left unchanged.
            var slideDimensions = this.GetSlideDimensions(app);
            left = (slideDimensions.Width - width) / 2;
            top = (slideDimensions.Height - height) / 2;
        }

        /// <summary>
        /// Compares each SlideId, turned to text, with slideId. The match is cloned because the
        /// using block disposes every enumerated slide, the match included. The clone is owned by
        /// the caller. Null is returned if no slide matches.
        /// </summary>
        private SlideWrapper GetSlideById(PresentationWrapper presentation, string slideId)
        {
            SlideWrapper selectedSlide = null;

            using (SlidesWrapper slides = presentation.Slides)
            {
                foreach (SlideWrapper slide in slides)
                {
                    using (slide)
                    {
                        if (slide.SlideId.ToString() == slideId)
                        {
                            selectedSlide = slide.Clone();
                            break;
                        }
                    }
                }
            }

            return selectedSlide;
        }

        /// <summary>
        /// The insert path is chosen by applicationInfo.pageId. Blank means the active presentation
        /// and active slide and a new GUID key. Otherwise the presentation is matched by fileId and
        /// the slide by pageId, and the existing chartId is kept, so a later DeleteExistingChart
        /// can still match the picture.
        /// </summary>
        private void InsertChartImage(ApplicationWrapper app, string metaData, float originalWidth, float originalHeight, float importedImageWidth, float importedImageHeight, float top = 10, float left = 10)
        {
            string destApplicationName;

            dynamic _metadata = JsonUtilities.ParseJson<ExpandoObject>(metaData);

            SlideWrapper destSlide;
            bool isInsert = string.IsNullOrWhiteSpace(_metadata.applicationInfo.pageId);

            destApplicationName = _metadata.applicationInfo.fileId;
            using (PresentationWrapper destPresentation = this.GetPresentationByName(app, destApplicationName, isInsert))
            {
                // The active slide and the looked-up slide are both disposed by the using block
                // that follows.
                destSlide = isInsert ? app.ActiveSlideWrapper : this.GetSlideById(destPresentation, _metadata.applicationInfo.pageId);

                using (destSlide)
                {
                    using (var _ = destSlide.Shapes)
                    {
                        using (var picShape = destSlide.AddPicture(this.PowerPoint_TEMP_CHART_FULL_PATH, left, top, importedImageWidth, importedImageHeight))
                        {
                            // A metadata chartName, when present, becomes the shape name;
                            // otherwise the name PowerPoint gave the new picture stays.
                            // DeleteExistingChart later matches on this name.
                            picShape.Name = !string.IsNullOrEmpty(_metadata.applicationInfo.chartName) ? _metadata.applicationInfo.chartName : picShape.Name;
                            // Size is set again after AddPicture, and the aspect ratio is locked
                            // only afterwards, so the picture keeps exactly the requested box.
                            picShape.Width = importedImageWidth;
                            picShape.Height = importedImageHeight;
                            picShape.LockAspectRatio = MsoTriState.msoCTrue;
                            // A new GUID on insert, or the existing chartId on edit, becomes the
                            // chart's key in the stored metadata.
                            string metadataKey = isInsert ? Guid.NewGuid().ToString() : _metadata.applicationInfo.chartId;

                            // Application, presentation and slide names are each passed twice to
                            // the base UpdateChartMetadata, one copy in each of two paired slots.
                            var destPresentationName = destPresentation.Name;
                            var destPageName = destSlide.Name;

                            // The "MITEZACharting-" prefix must match the splitter in
                            // GetMetadataFromShape, or the chart is no longer recognised.
                            picShape.AlternativeText = "MITEZACharting-" + this.UpdateChartMetadata(metaData, app.Name, app.Name, destPresentationName, destPresentationName, destPageName, destPageName, metadataKey, picShape.Name, _metadata.operationType);

                            // The new picture is left selected, so IsMITEZAChartSelected reports
                            // it right after insertion.
                            picShape.Select();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets PowerPoint page shape top and left. This acts as point to store chart in page.
        /// </summary>
        /// <param name="app">PowerPoint application.</param>
        /// <param name="left">Coordinates left (out).</param>
        /// <param name="top">Coordinates top (out).</param>
        private void GetPositionToAddChart(ApplicationWrapper app, out float left, out float top)
        {
            // Default anchor when nothing usable is selected: top 200, left 100.
            top = 200;
            left = 100;

            using (var window = app.ActiveWindow)
            {
                using (var selection = window.Selection)
                {
                    if (selection != null)
                    {
                        if (selection.Type == PPTSelectionType.ppSelectionShapes)
                        {
                            // GetPosition disposes the shape it is given.
                            var shape = this.GetSelectedShape(app);

                            if (shape != null)
                            {
                                using (shape)
                                {
                                    this.GetPosition(shape, out top, out left);
                                }
                            }
                        }
                        else if (selection.Type == PPTSelectionType.ppSelectionText)
                        {
                            // When text is being edited, the shape holding the text frame supplies
                            // the anchor point.
                            using (var textRange = selection.TextRange)
                            {
                                using (var tFrame = textRange.ParentTextFrame)
                                {
                                    using (var shape = tFrame.ParentShape)
                                    {
                                        top = shape.Top;
                                        left = shape.Left;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete exisiting chart from PowerPoint.
        /// </summary>
        /// <param name="slideWrapper">Slide</param>
        /// <param name="chartName">chart name.</param>
        /// <param name="chartId">Chart id.</param>
        /// <param name="top">Coordinates top (ref).</param>
        /// <param name="left">Coordinates left (ref).</param>
        private void DeleteExistingChart(SlideWrapper slideWrapper, string chartName, string chartId, ref float top, ref float left, out float shapeWidth, out float shapeHeight)
        {
            // Default size returned when no chart matches; top and left then keep the caller's
            // values.
            shapeWidth = 400;
            shapeHeight = 225;

            using (ShapesWrapper shapes = slideWrapper.Shapes)
            {
                foreach (ShapeWrapper shape in shapes)
                {
                    using (shape)
                    {
                        var metadata = this.GetMetadataFromShape(shape);
                        // A shape matches only if its name equals chartName and the id that
                        // GetChartGuid reads from its stored metadata equals chartId. Shapes
                        // without the prefix yield empty metadata.
                        if (shape.Name == chartName && chartId == this.GetChartGuid(metadata))
                        {
                            // Get shape position.
                            top = shape.Top;
                            // The old chart's box is captured before deletion so the replacement
                            // can be placed exactly where it was.
                            left = shape.Left;
                            shapeWidth = shape.Width;
                            shapeHeight = shape.Height;

                            // Delete shape from slide.
                            shape.Delete();
                            // Only the first matching shape is deleted, and the loop stops right
                            // after the deletion.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same check as the overload below, with the metadata discarded.
        /// </summary>
        public bool IsMITEZAChartSelected(ApplicationWrapper app)
        {
            string metaDataStr;
            return this.IsMITEZAChartSelected(app, out metaDataStr);
        }

        /// <summary>
        /// True only when a shape is selected and its alternative text, after the prefix is
        /// stripped, is not blank. metaData gets that stripped JSON, or an empty string.
        /// </summary>
        public bool IsMITEZAChartSelected(ApplicationWrapper app, out string metaData)
        {
            metaData = string.Empty;
            bool chartSelected = false;
            using (ShapeWrapper selectedShape = this.GetSelectedShape(app))
            {
                if (selectedShape != null)
                {
                    metaData = this.GetMetadataFromShape(selectedShape);
                    if (!string.IsNullOrWhiteSpace(metaData))
                    {
                        chartSelected = true;
                    }
                }
                return chartSelected;
            }
        }

        /// <summary>
        /// Returns the alternative text after the "MITEZACharting-" prefix. Returns an empty string
        /// for a null shape or text without the prefix, so any other shape counts as not a chart.
        /// </summary>
        public string GetMetadataFromShape(ShapeWrapper shape)
        {
            var metaData = string.Empty;
            var splitter = "MITEZACharting-";

            if (shape != null)
            {
                string metaDataTemp = shape.AlternativeText;
                if (metaDataTemp.StartsWith(splitter))
                {
                    metaData = metaDataTemp.Substring(splitter.Length);
                }

            }

            return metaData;
        }

        /// <summary>
        /// Returns a clone of the shape at index 0 of the selected range, so only one shape of a
        /// multi-selection is used. The original wrapper is disposed here, and the caller owns and
        /// must dispose the clone.
        /// </summary>
        public ShapeWrapper GetSelectedShape(ApplicationWrapper app)
        {
            ShapeWrapper selectedShape = null;
            using (DocumentWindowWrapper window = app.ActiveWindow)
            {
                using (SelectionWrapper selectedShape_Wrapper = window.Selection)
                {
                    if (selectedShape_Wrapper.HasShapeRange())
                    {
                        using (ShapeRangeWrapper selectedShapeRange = selectedShape_Wrapper.ShapeRange)
                        {
                            if (selectedShapeRange.Count > 0)
                            {
                                using (ShapeWrapper shape = selectedShapeRange[0])
                                {
                                    selectedShape = shape.Clone();
                                }
                            }
                        }
                    }
                }
            }
            return selectedShape;
        }

        /// <summary>
        /// Get the LEFT and TOP position of the shape 
        /// </summary>
        private void GetPosition(ShapeWrapper shape, out float top, out float left)
        {
            top = 200;
            left = 100;
            using (shape)
            {
                if (shape != null)
                {
                    top = shape.Top;
                    left = shape.Left;
                }
            }
        }


        /// <summary>
        /// Rebuilds the selected shape's metadata with the active presentation name, the active
        /// slide's SlideId in both page slots and a fresh GUID as key. It also stores the shape's
        /// current name and size, then writes the result back to the alternative text. With no
        /// active presentation or slide, the metadata is returned unchanged.
        /// </summary>
        public string UpdateChartMetaData(string metaData, ApplicationWrapper app, string chartOperation, string launchChartBuilderActionCommand = null)
        {
            var updatedJSON = metaData;
            var shapeName = string.Empty;

            PresentationWrapper activePresentation = null;

            if (app.TryGetActivePresentation(out activePresentation))
            {
                using (activePresentation)
                {
                    using (var activeSlide = app.ActiveSlideWrapper)
                    {
                        if (activeSlide != null)
                        {
                            using (var selectedChart = GetSelectedShape(app))
                            {
                                // This is the base UpdateChartMetadata, which also takes width,
                                // height and an optional command; it is a different method from
                                // this UpdateChartMetaData.
                                updatedJSON = base.UpdateChartMetadata(metaData,
                                                                              app.Name,
                                                                              app.Name,
                                                                              activePresentation.Name,
                                                                              activePresentation.Name,
                                                                              activeSlide.SlideId.ToString(),
                                                                              activeSlide.SlideId.ToString(),
                                                                              Guid.NewGuid().ToString(),
                                                                              selectedChart.Name,
                                                                              chartOperation.ToString(),
                                                                              selectedChart.Width,
                                                                              selectedChart.Height,
                                                                              launchChartBuilderActionCommand);

                                // Uses the same prefix that GetMetadataFromShape strips, so the
                                // shape is recognised as a chart afterwards.
                                selectedChart.AlternativeText = $"MITEZACharting-{updatedJSON}";
                            }
                        }
                    }
                }
            }

            return updatedJSON;
        }
    }
}
