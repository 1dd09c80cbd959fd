/*
 * Renders SVG chart data to a PNG at one fixed temporary path, then places that image in a Word
 * document as a floating picture. A new picture either replaces the current selection (one
 * floating shape, one inline shape, the first table, or selected text) or replaces an existing
 * chart found by document name, shape name and chart GUID. AddShape is the shared last step: it
 * reads the temporary PNG, names the shape, refreshes the metadata with a new GUID and stores it
 * in the alternative text after the "MITEZACharting-" prefix. GetMetadataFromShape and
 * IsMITEZAChartSelected read that prefix back. The undo-record pair can bracket these edits.
 */
using System;
using System.Dynamic;
using System.IO;
using System.Linq; 
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Word;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using FENDALIO.WordWrappers;
using MITEZA.Charting;



namespace MITEZA.WordCharting
{
    /// <summary>
    /// Singleton helper that renders SVG chart data to a PNG and places it in Word documents as a
    /// floating picture whose alternative text carries the chart metadata after the
    /// "MITEZACharting-" prefix.
    /// </summary>
    public sealed class WordChartingHelper : ChartingHelper
    {
        #region St: ChartImage Methods



        /// <summary>
        /// Created once when the type is first used and handed out only through Instance.
        /// </summary>
        private static readonly WordChartingHelper _instance = new WordChartingHelper();
        /// <summary>
        /// Every render overwrites this single file and AddShape reads it back, so a successful
        /// SaveSvgToPngFile must come right before each AddShape call.
        /// </summary>
        private string Word_TEMP_CHART_FULL_PATH = Path.Combine(UserData.UserLocalAppDataDirectory, "charting", "Word","tempchart.png");

        public static WordChartingHelper Instance
        {
            get
            {
                return _instance;
            }
        }



         /// <summary>
         /// The branches are tried in a fixed order: exactly one floating shape, then exactly one
         /// inline shape when the selection type says so, then a table, and otherwise the plain
         /// selection. Each branch ends in one AddShape call. If the PNG cannot be saved, nothing
         /// is inserted.
         /// </summary>
         public void  InsertSvgChart(ApplicationWrapper app, string svgData, string metaData)
        {
            // metaData must be JSON with an applicationInfo object. Members are read through
            // dynamic binding, so a missing member fails at run time rather than giving null.
            dynamic parsed = JsonUtilities.ParseJson<ExpandoObject>(metaData);
            bool isPageIdMissing = String.IsNullOrWhiteSpace(parsed.applicationInfo.pageId);
            string fileId = parsed.applicationInfo.fileId;
            
            float imgWidth;
            float imgHeight;
            float chartWidth;
            float chartHeight;
            
            // Only the success flag is used here; the four size outputs are not read afterwards.
            if (ImageHelper.SaveSvgToPngFile(svgData, Word_TEMP_CHART_FULL_PATH, out chartWidth, out chartHeight,out imgWidth, out imgHeight))
            {
                using (DocumentWrapper document = app.ActiveDocument)
                {
                    using (SelectionWrapper selection = app.Selection)
                    {
                        using (PageSetupWrapper setup = document.PageSetup)
                        {
                            // ShapeRange is read only when HasShapeRange reports one, so a text
                            // selection gives a count of 0.
                            int count = selection.HasShapeRange() ? selection.ShapeRange.Count : 0;
                            int countInline = 0;
                            using(InlineShapesWrapper inlineShapes = selection.InlineShapes)
                            {
                                countInline = inlineShapes.Count;
                            }

                            // Only a single floating shape is replaced; two or more skip both
                            // branches and fall through to the plain-selection path.
                            if (count == 1)
                            {
                                using (FloatingShapeWrapper floatingShape = selection.ShapeRange[0])
                                {                            
                                    using (RangeWrapper range = floatingShape.Range)
                                    {
                                        float left = floatingShape.Left;
                                        float top = floatingShape.Top;
                                        // The shape's own Left/Top are already relative to the
                                        // same anchor, so they are used as they are.
                                        // The new picture is added before the old shape is
                                        // deleted, so the old shape's range is still valid to
                                        // anchor to.
                                        AddShape(app, metaData, parsed, document, top, left, floatingShape.Width, floatingShape.Height, range);
                                        floatingShape.Delete();
                                        return;
                                    }
                                }
                            }
                            else if (countInline == 1 && selection.Type == WordSelectionType.wdSelectionInlineShape)
                            {
                                using (InlineShapeWrapper inlineshape = selection.InlineShapes[0])
                                {
                                    using (RangeWrapper range = inlineshape.Range)
                                    {
                                        // Subtracting the margins turns page-relative positions
                                        // into offsets from the margin edge. For example, a shape
                                        // 100 points from the page edge with a 72-point left
                                        // margin gives left = 28.
                                        float selectionLeft = (float)range.GetInformation(WordInformation.wdHorizontalPositionRelativeToPage);
                                        float selectionTop = (float)range.GetInformation(WordInformation.wdVerticalPositionRelativeToPage);
                                        float left = selectionLeft - setup.LeftMargin;
                                        float top = selectionTop - setup.TopMargin;
                                        // The new picture takes the inline shape's size and is
                                        // anchored to its range before that shape is deleted.
                                        AddShape(app, metaData, parsed, document, top, left, inlineshape.Width, inlineshape.Height, range);
                                        inlineshape.Delete();
                                        return;
                                    }
                                }
                            }
                            // Fallback path, reached when no single shape was replaced. It uses a
                            // default size of 400 by 225, a 16:9 proportion.
                            using (RangeWrapper selectionRange = selection.Range)
                            {
                                // Positions relative to the text boundary are used as they are,
                                // with no margin correction.
                                float selectionLeft = (float)selectionRange.GetInformation(WordInformation.wdHorizontalPositionRelativeToTextBoundary);
                                float selectionTop = (float)selectionRange.GetInformation(WordInformation.wdVerticalPositionRelativeToTextBoundary);
                                float left = selectionLeft;
                                float top = selectionTop;

                                // Only the first table in the selection is used. Its position is
                                // measured from the table's own range before the table is deleted,
                                // because the range is gone afterwards.
                                if (selection.IsWithinTable)
                                {
                                    using (TablesWrapper tables = selection.GetTables())
                                    {
                                        using (TableWrapper table = tables[0])
                                        {
                                            using (RangeWrapper range = table.Range)
                                            {
                                                selectionLeft = (float)range.GetInformation(WordInformation.wdHorizontalPositionRelativeToPage);
                                                selectionTop = (float)range.GetInformation(WordInformation.wdVerticalPositionRelativeToPage);
                                                left = selectionLeft - setup.LeftMargin;
                                                top = selectionTop - setup.TopMargin;
                                                table.Delete();
                                                // The anchor is the selection's range rather than
                                                // the deleted table's range.
                                                AddShape(app, metaData, parsed, document, top, left, 400, 225, selectionRange);
                                                return;
                                            }
                                        }
                                    }
                                }
                                // Only a text selection has its content removed; an insertion
                                // point or other selection types keep their content, and the
                                // picture is added beside it.
                                if (selection.Type == WordSelectionType.wdSelectionNormal)
                                {
                                    selection.Delete();
                                    selectionRange.Select();
                                }
                                AddShape(app, metaData, parsed, document, top, left, 400, 225, selectionRange);
                                return;
                            }
                        }
                    }
                }
            }                       
        }

        /// <summary>
        /// Replaces an existing chart in place: the document is found by pageName and the shape by
        /// chartName plus the chart GUID in its alternative text. If either is not found, the
        /// method returns without a change. The old shape's position and size carry over, and the
        /// old shape is deleted only after the new one exists.
        /// </summary>
        public void EditChartImage(ApplicationWrapper app, String svgData, String metaData)
        {
            dynamic parsed =  JsonUtilities.ParseJson<ExpandoObject>(metaData);
            string chartId = parsed.applicationInfo.chartId;
            string chartName = parsed.applicationInfo.chartName;
            string pageId = parsed.applicationInfo.pageId;
            string pageName = parsed.applicationInfo.pageName;
            float imgWidth;
            float imgHeight;
            float chartWidth;
            float chartHeight;
            if (ImageHelper.SaveSvgToPngFile(svgData, Word_TEMP_CHART_FULL_PATH, out chartWidth, out chartHeight,out imgWidth, out imgHeight))
            {
                // false selects the name search instead of the active document.
                using (DocumentWrapper document = GetDocumentByName(app, pageName, false))
                {
                    if (document == null)
                    {
                        return;
                    }
                    using (FloatingShapeWrapper shape = GetshapeById(document, chartName, chartId))
                    {
                        if (shape == null)
                        {
                            return;
                        }
                        using (RangeWrapper range = shape.Range)
                        {
                            AddShape(app, metaData, parsed, document, shape.Top, shape.Left, shape.Width, shape.Height, range);
                            shape.Delete();
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the temporary PNG at the given position and size, anchored to the given range.
        /// Because a new GUID is generated on each call, every insert or edit leaves a fresh chart
        /// id, and that id is what GetshapeById later matches on.
        /// </summary>
        private void AddShape(ApplicationWrapper app, string metaData, dynamic parsed, DocumentWrapper document, float top, float left, float width, float height, RangeWrapper anchor)
        {
            using (FloatingShapesWrapper shapes = document.Shapes)
            {
                using (FloatingShapeWrapper shape = shapes.AddPicture(Word_TEMP_CHART_FULL_PATH,   false, true,  left,   top, width, height, anchor))
                {
                    // An empty chartName keeps the name Word assigned to the new shape. This read
                    // happens before parsed is reassigned below.
                    shape.Name = string.IsNullOrEmpty(parsed.applicationInfo.chartName) ? shape.Name : parsed.applicationInfo.chartName;
                    string metadata = Guid.NewGuid().ToString();
                    // parsed is reused to hold the returned metadata, which is then appended to
                    // the prefix. The original metaData string, not the parsed object, is passed
                    // in along with the operationType.
                    parsed = UpdateChartMetadata(metaData, app.Name, app.Name, document.Name, document.Name, document.Name, document.Name, metadata, shape.Name, parsed.operationType);
                    shape.AlternativeText = "MITEZACharting-" +parsed;
                    // Leaving the new picture selected lets IsMITEZAChartSelected and
                    // UpdateChartMetaData find it straight away.
                    shape.Select();
                }
            }
        }

        /// <summary>
        /// With isInsert true, the active document is returned. Otherwise the first open document
        /// whose Name equals fileName is returned, or null if none matches. The caller owns and
        /// disposes the result.
        /// </summary>
        private DocumentWrapper GetDocumentByName(ApplicationWrapper app, string fileName, bool isInsert)
        {
            DocumentWrapper document = null;
            using (DocumentsWrapper documents = app.Documents)
            {
                if (isInsert)
                {
                    document = app.ActiveDocument;
                }
                else
                {
                    foreach (DocumentWrapper doc in documents)
                    {
                        using (doc)
                        {
                            if (doc.Name == fileName)
                            {
                                // A clone is kept because the using statement disposes each loop
                                // wrapper, including the matching one.
                                document = doc.Clone();
                                break;
                            }
                        }
                    }
                }
                return document;
            }
        }

        /// <summary>
        /// Both the shape name and the GUID read from the alternative text must match. Shapes that
        /// do not match are disposed as the loop passes them. The match is returned undisposed for
        /// the caller to own, or null if none is found.
        /// </summary>
        private FloatingShapeWrapper GetshapeById(DocumentWrapper document, string shapeName, String shapeGuid)
        {
            FloatingShapeWrapper shape = null;
            using (FloatingShapesWrapper shapes = document.Shapes)
            {
                foreach (FloatingShapeWrapper item in shapes)
                {
                    string metadata = GetMetadataFromShape(item);
                    if (item.Name.ToString() == shapeName && shapeGuid == GetChartGuid(metadata))
                    {
                        shape = item;
                        break;
                    }
                    else
                    {
                        item.Dispose();
                    }
                }
                return shape;
            }
        }

        public bool IsMITEZAChartSelected(ApplicationWrapper app)
        {
            string metaData;
            // Same check as the overload, with the metadata thrown away.
            return IsMITEZAChartSelected(app, out metaData);
        }
        /// <summary>
        /// Returns true only when exactly one floating shape is selected and its alternative text
        /// has the prefix followed by non-blank text. metaData is set to that text, or left empty.
        /// </summary>
        public bool IsMITEZAChartSelected(ApplicationWrapper app, out String metaData)
        {
            metaData = string.Empty;
            bool ret = false;
            using (FloatingShapeWrapper shape = GetSelectedShape(app))
            {
                if (shape != null)
                {
                    metaData = GetMetadataFromShape(shape);
                    if (!string.IsNullOrWhiteSpace(metaData))
                    {
                        ret = true;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// get chart metadata from the alternative text of the shape
        /// </summary>
        public string GetMetadataFromShape(FloatingShapeWrapper shape)
        {
            // Returns an empty string for a null shape or for text without the prefix; text that
            // is only the prefix also gives an empty string.
            string metaData = string.Empty;
            if (shape != null)
            {
                string altText = shape.AlternativeText;
                if (altText.StartsWith("MITEZACharting-"))
                {
                    metaData = altText.Substring("MITEZACharting-".Length);
                }
            }
            return metaData;
        }

        /// <summary>
        /// get the selected shape object
        /// </summary>
        public FloatingShapeWrapper GetSelectedShape(ApplicationWrapper app)
        {
            // Returns null unless the selection holds exactly one floating shape. The returned
            // wrapper belongs to the caller, as the using statements at the call sites show.
            FloatingShapeWrapper shapeObj = null;
            using (DocumentWrapper document = app.ActiveDocument)
            {
                using (SelectionWrapper selection = document.Selection)
                {
                    if (selection.HasShapeRange())
                    {
                        using (FloatingShapeRangeWrapper shapeRange = selection.ShapeRange)
                        {
                            if(shapeRange.Count==1)
                            {
                                using(var shape = shapeRange[0])
                                {
                                    // The returned wrapper is fetched separately from the one in
                                    // the using block, so it stays usable after that block
                                    // disposes its own copy.
                                    shapeObj = shapeRange[0];
                                }
                            }
                        }
                    }
                }
                return shapeObj;
            }
        }

        /// <summary>
        /// Update Chart Metadata
        /// </summary>
        public string UpdateChartMetaData(string metaData, ApplicationWrapper app, string chartOperation, string launchChartBuilderActionCommand = null)
        {
            // Requires exactly one selected floating shape, because shape is used without a null
            // check. The metadata is rebuilt with a new GUID plus the shape's current width and
            // height, written back to the alternative text, and returned.
            string updatedChartMetaData = metaData;
            using (DocumentWrapper document = app.ActiveDocument)
            {
                using (FloatingShapeWrapper shape = GetSelectedShape(app))
                {
                    updatedChartMetaData = UpdateChartMetadata(metaData,  app.Name, app.Name, document.Name,document.Name, document.Name, document.Name, Guid.NewGuid().ToString(), shape.Name, chartOperation.ToString(), shape.Width, shape.Height, launchChartBuilderActionCommand);
                    shape.AlternativeText = "MITEZACharting-" + updatedChartMetaData;
                    return updatedChartMetaData;
                }
            }
            
        }
 


        /// <summary>
        /// Custom undo records are started only on Office 2010 or later; on older versions no
        /// grouping happens. Pair each call with EndUndoRecordForWord.
        /// </summary>
        public void StartUndoRecordForWord(ApplicationWrapper wordApp)
        {
            if (wordApp.MsoVersion >= FENDALIO.SystemConfiguration.MsoVersion.Office2010)
            {
                using (UndoRecordWrapper undoRecord = wordApp.UndoRecord)
                {
                    undoRecord.StartCustomRecord();
                }
            }
        }

        public void EndUndoRecordForWord(ApplicationWrapper wordApp)
        {
            // Uses the same version test as the start call, so a start and an end are always both
            // made or both skipped.
            if (wordApp.MsoVersion >= FENDALIO.SystemConfiguration.MsoVersion.Office2010)
            {
                using (UndoRecordWrapper undoRecord = wordApp.UndoRecord)
                {
                    undoRecord.EndCustomRecord();
                }
            }
        }

        #endregion
    }
}
