/*
 * Places spreadsheet range content into a PowerPoint table and keeps it in sync. Insert reads the
 * cell text from the workbook through a background Excel session, or from text cached in LinkInfo
 * when no source is found. It then writes into the selected cells, refits an existing table shape
 * or adds a new table, and when linking it stores tags for the link and for the block's size and
 * corner anchors. Update reads that state back through _tableInfo, rereads the range, resizes only
 * the linked block with UpdateTable and rewrites marks and tags. The destination shape is resolved
 * lazily from the table and cached until Invalidate or a new table clears it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Notification;
using FENDALIO.OfficeWrappers;
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointLinking.Validators;
using FENDALIO.PowerPointWrappers;
using FENDALIO.PowerPointWrappers.Utils;
using FENDALIO.Settings;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Graphics;
using MITEZA.Automators;
using MITEZA.Localization;
using Application = FENDALIO.PowerPointWrappers.ApplicationWrapper;


namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// Links a spreadsheet range to a PowerPoint table. The table may be one the link created or
    /// one the range was pasted into. The linked block is bounded by two marked cells,
    /// _upperLeftAnchor and _bottomRightAnchor. Its size and position are also stored in the
    /// MELMEFEN_PPT_TABLE tag, so later updates can resize only that block.
    /// </summary>
    public class TableLinkDestination : BasePowerPointLinkDestination
    {
        /// <summary>
        /// Slide that holds the table. It is set by each constructor, read lazily from _shape by
        /// ParentSlide when null, and disposed in DisposeImpl.
        /// </summary>
        private FENDALIO.PowerPointWrappers.SlideWrapper _destinationSlide;
        private FENDALIO.PowerPointWrappers.TableWrapper _destinationTable;

        /// <summary>
        /// Cached slide width and height from the active presentation's page setup. Insert uses it
        /// to centre a new table, and CheckIfShapesareNotOverLapping uses it as the bounds limit.
        /// </summary>
        private ImageInfo _slideDimensions;
        /// <summary>
        /// Inclusive corner cells of the linked block, 1-based as PopulateDataIntoExistingTable's
        /// (1,1) shows. Insert and Update mark both in the table and save them in _tableInfo.
        /// </summary>
        private CellPosition _bottomRightAnchor;
        private CellPosition _upperLeftAnchor;

        /// <summary>
        /// Parsed form of the MELMEFEN_PPT_TABLE tag. Validate refreshes it only once it exists,
        /// and Update needs it set before it runs, because it reads the anchors and counts from it.
        /// </summary>
        private PowerPointTableInfo _tableInfo;
        /// <summary>
        /// Built on first read of DestinationValidator and dropped by Invalidate.
        /// </summary>
        private PowerPointTableDestinationValidator _destinationValidator;

        public const string MELMEFEN_TABLE_TAG_NAME = "MELMEFEN_PPT_TABLE";

        /// <summary>
        /// Tag name under which a linked Insert stores a fresh GUID for the shape. Unlink removes
        /// it.
        /// </summary>
        public const string MELMEFENShapeNameTag = "MELMEFENShapeNameTag";

        /// <summary>
        /// Cache filled by the DestinationShape getter. Insert clears it after adding a table so
        /// the next read resolves the new table's shape.
        /// </summary>
        private DestinationShapeWrapper _destinationShape;

        private Application _application;
        /// <summary>
        /// Wraps an existing shape. The table wrapper is taken only when the shape holds a table,
        /// so a placeholder shape leaves _destinationTable null until Insert adds one.
        /// </summary>
        public TableLinkDestination( LinkInfo li, FENDALIO.PowerPointWrappers.DestinationShapeWrapper sh)
        {
            _shape = sh;
            if (_shape.HasTable)
            {
                _destinationTable = sh.Table;
            }

            _destinationSlide = sh.ParentSlide;
            _application = sh.Application;
            // Runs after _destinationSlide is set, so ParentSlide inside GetSlideDimensions
            // returns that slide without touching _shape.
            GetSlideDimensions();
            
            LinkInfo = li;
        }
        /// <summary>
        /// Used when nothing is selected on the slide: _shape stays null, which makes Insert add a
        /// new table centred on the slide.
        /// </summary>
        public TableLinkDestination(LinkInfo li, FENDALIO.PowerPointWrappers.SlideWrapper sl)
        {
            _destinationSlide = sl;

            _application = sl.Application;
            GetSlideDimensions();

            LinkInfo = li;
        }

        /// <summary>
        /// Used by Clone, which hands it wrappers of its own. It does not read slide dimensions, so
        /// _slideDimensions stays null on a clone.
        /// </summary>
        public TableLinkDestination(LinkInfo li, FENDALIO.PowerPointWrappers.TableWrapper table,
            FENDALIO.PowerPointWrappers.SlideWrapper slide, FENDALIO.PowerPointWrappers.DestinationShapeWrapper shape)
        {
            _shape = shape;

            _destinationSlide = slide;
            _destinationTable = table;
            _application = slide.Application;
            LinkInfo = li;
        }

        /// <summary>
        /// Resolves the top-level shape that owns the table and caches it. It stays null while
        /// there is no table, so callers before Insert on a non-table shape get null.
        /// </summary>
        public FENDALIO.PowerPointWrappers.DestinationShapeWrapper DestinationShape
        {
            get
            {
                if (_destinationShape == null && _destinationTable != null)
                {
                    using (var ps = _destinationTable.ParentShape)
                    {
                        _destinationShape = DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(ps);
                    }
                }

                return _destinationShape;
            }
        }

        /// <summary>
        /// Returns the cached slide, or reads it from _shape. If that read throws, the shape is cut
        /// and pasted onto the active slide, _shape is replaced by the pasted shape's top-level
        /// wrapper, and the active slide becomes the parent.
        /// </summary>
        public override FENDALIO.PowerPointWrappers.SlideWrapper ParentSlide
        {
            get
            {
                try
                {
                    if (_destinationSlide == null)
                    {
                        // With neither a slide nor a shape there is nothing to derive the slide
                        // from.
                        if (_shape == null)
                            return null;
                        _destinationSlide = _shape.ParentSlide;
                    }
                }
                catch (Exception)
                {
                    _shape.Cut();
                    using (var pasteSlide = _application.ActiveSlideWrapper)
                    {
                        using (var shapes = pasteSlide.Shapes)
                        {
                            using (var pasted = shapes.Paste())
                            {
                                _shape = DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(pasted[0]);
                            }
                        }
                    }
                    _destinationSlide = _application.ActiveSlideWrapper;
                }
                return _destinationSlide;
            }
            set {
                _destinationSlide = value;
            }
        }

        public override DestinationType DestinationType
        {
            get { return DestinationType.PowerPointTable; }
        }

        /// <summary>
        /// Picks, in order, the custom display name, then "Table : " plus the default name when
        /// that is not empty, then the shape's own name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (this.LinkInfo.HasCustomDisplayName)
                {
                    return this.LinkInfo.DisplayName;
                }

                 if (this.LinkInfo.DefaultDisplayName != "")
                 {
                     return "Table : " + this.LinkInfo.DefaultDisplayName;
                 }

                 return _shape.Name;
            }
        }

        /// <summary>
        /// Builds "Slide N" and, when the slide has placeholders, appends the first one's text, for
        /// example "Slide 3: Quarterly results ". Any exception while reading the placeholder
        /// leaves just the slide number.
        /// </summary>
        public override string DisplayLocation
        {
            get {
                string displayLocation =  "Slide " + ParentSlide.SlideNumber.ToString();

                try
                {
                    using (FENDALIO.PowerPointWrappers.ShapesWrapper shapes = ParentSlide.Shapes)
                    {
                        using (FENDALIO.PowerPointWrappers.PlaceholdersWrapper phs = shapes.Placeholders)
                        {
                            if (phs != null && phs.Count > 0)
                            {
                                using (
                                    FENDALIO.PowerPointWrappers.ShapeWrapper phShp =
                                        phs[0])
                                {
                                    using (
                                        FENDALIO.PowerPointWrappers.TextFrameWrapper phtf =
                                            phShp.TextFrame)
                                    {
                                        using (
                                            FENDALIO.PowerPointWrappers.TextRangeWrapper tr =
                                                phtf.TextRange)
                                        {
                                            displayLocation = displayLocation + ": " + tr.Text + " ";
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception)
                {
                }


                return displayLocation;
                
            }
        }

        public override DocumentType DocumentType
        {
            get { return DocumentType.PowerPoint; }
        }
       
         /// <summary>
         /// On first access, parses the table tag of the destination shape into _tableInfo and
         /// builds the validator from the table and that info. Later accesses return the same
         /// validator.
         /// </summary>
         public override Validator DestinationValidator
        {
            get
            {
                if (_destinationValidator == null)
                {
                    _tableInfo = new PowerPointTableInfo(this.DestinationShape.GetTag(MELMEFEN_TABLE_TAG_NAME));
                    _destinationValidator = new PowerPointTableDestinationValidator(_destinationTable, _tableInfo);
                }

                return _destinationValidator;
            }
        }

        /// <summary>
        /// When table info already exists, it is re-read from the tag and pushed into the validator
        /// before the base validation runs, so tag changes made since the last call are seen.
        /// Without table info, the DestinationValidator getter builds it from the tag.
        /// </summary>
        public override ValidationResult Validate()
        {
            if (_tableInfo != null)
            {
                _tableInfo.Update(this.DestinationShape.GetTag(MELMEFEN_TABLE_TAG_NAME));
                (DestinationValidator as PowerPointTableDestinationValidator).PowerPointTableInfo = _tableInfo;
            }
            
            return base.Validate();
        }

        /// <summary>
        /// Runs only once per instance. It reads the page setup of the application's active
        /// presentation, not necessarily of the presentation that owns the slide.
        /// </summary>
        private void GetSlideDimensions()
        {
            if (_slideDimensions != null)
                return;

            using (Application app = ParentSlide.Application)
            {
                using (PresentationWrapper presentation = app.ActivePresentation)
                {
                    using (PageSetupWrapper pageSetup = presentation.PageSetup)
                    {
                        _slideDimensions = new ImageInfo {Width = pageSetup.SlideWidth, Height = pageSetup.SlideHeight};
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the destination with the range content and, when withLink is true, tags it as a
        /// link. The offset shifts the table by ten points per unit, so repeated inserts do not
        /// land on the same spot. The whole method runs inside its own background Excel context.
        /// </summary>
        public override void Insert(bool withLink, float offset)
        {
            Application app = _application;

            using (BackGroundExcelComAutomator.CreateContext(false))
            {
                BackGroundExcelComAutomator.GetFromContext().GetOrOpenApplication(null);
                VisiblesRangeInfo visiblesRangeInfo = null;

                string[,] contentText;
                using (RangeLinkSource source = ExcelLinkManager.GetRangeLinkSource(this ))
                {
                    // Visible-range info is only available from a live source. Without a source,
                    // the text cached in LinkInfo.RangeInfo is used instead of the workbook.
                    if (source != null)
                        visiblesRangeInfo = source.GetVisiblesRangeInfo();

                    BackGroundExcelComAutomator automator = BackGroundExcelComAutomator.GetFromContext();
                    if (source != null)
                    {
                        using (Worksheet spreadsheet =
                            automator.GetOrOpenFile(LinkInfo.FullFileName, false).GetWorksheetByName(LinkInfo.Sheet))
                        {
                            using (var cells = spreadsheet.GetRange(this.LinkInfo.Address))
                            {
                                contentText = RangeInfo.GetContentTextForLink(visiblesRangeInfo, LinkInfo, cells);
                            }
                        }
                    }
                    else
                    {
                        contentText = LinkInfo.RangeInfo.Text;
                    }
                }

                // contentText is indexed [row, col], as WriteAsNewTable and WriteIntoTable show.
                int rowCount = contentText.GetUpperBound(0) + 1;
                int colCount = contentText.GetUpperBound(1) + 1;

                // Paste-into mode writes into the cells of an existing table starting at its first
                // selected cell. A failed validation silently abandons the insert, except for
                // send-to actions, which raise RemoveTableLinkException so the caller can drop the
                // link.
                if (SelectionExtender.IsPasteInto(_application))
                {
                    var validator = new PowerPointTableDestinationValidator(_destinationTable);
                    if (!validator.ValidatePasteIntoTable())
                    {
                        if (this.IsSendToAction)
                        {
                            throw new RemoveTableLinkException("");
                        }

                        return;
                    }


                    try
                    {
                        // Screen updating is off while cells and rows change and is restored in
                        // the finally block even when writing throws.
                        app.ScreenUpdating = false;
                        // The selection's first cell becomes the block's upper-left anchor.
                        // WriteIntoTable grows the table if the content runs past its edges.
                        _upperLeftAnchor = _destinationTable.GetFirstSelection();
                        WriteIntoTable(_upperLeftAnchor, contentText);
                        // The anchor is inclusive. A block starting at (2,3) with 4 rows and 5
                        // columns ends at (5,7).
                        _bottomRightAnchor = new CellPosition(_upperLeftAnchor.Row + rowCount - 1,
                            _upperLeftAnchor.Col + colCount - 1);

                        // Marks both corners in the table so the block can be located later, for
                        // example by anchor validation in GoToSource.
                        _destinationTable.AddMark(_upperLeftAnchor);
                        _destinationTable.AddMark(_bottomRightAnchor);

                        using (ShapeWrapper shape = _destinationTable.ParentShape)
                        {
                            shape.Width = shape.Width;
                        }
                    }
                    finally
                    {
                        app.ScreenUpdating = true;
                    }
                }
                else
                {
                    // Without a shape to replace, the -1 geometry goes to AddTable and addToCenter
                    // moves the new table to the slide's centre afterwards.
                    bool addToCenter = false;
                    float left = -1;
                    float top = -1;
                    float width = -1;
                    float height = -1;

                    if (_shape != null)
                    {
                        left = _shape.Left;
                        top = _shape.Top;
                        width = _shape.Width;
                        height = _shape.Height;
                    }
                    else
                        addToCenter = true;

                    // An existing table shape is refitted in place; the paste-into check is
                    // skipped for send-to actions.
                    if (_shape != null && _shape.Type == OfficeWrapperEnums.ShapeType.Table)
                    {
                        var validator = new PowerPointTableDestinationValidator(_destinationTable);
                        if (!IsSendToAction && !validator.ValidatePasteIntoTable())
                            return;
                        PopulateDataIntoExistingTable(contentText, rowCount, colCount);
                    }
                    else
                    {
                        // A non-table shape only supplies position and size: it is deleted and a
                        // new table is added with its geometry.
                        if (_shape != null)
                        {
                            _shape.Delete();
                            _shape.Dispose();
                            _shape = null;
                        }

                        using (ShapesWrapper shapes = _destinationSlide.Shapes)
                        {
                            _destinationTable = shapes.AddTable(rowCount, colCount, left, top, width, height);
                        }

                        // The cached destination shape belonged to the previous shape, so it is
                        // dropped to make DestinationShape resolve the new table.
                        if (_destinationShape != null)
                        {
                            _destinationShape.Dispose();
                            _destinationShape = null;
                        }

                        // Centring example: slide width 960 and table width 400 give left 280;
                        // with offset 1 the table moves to 290, and top follows the same rule with
                        // heights.
                        if (addToCenter)
                        {
                            this.DestinationShape.Left = ((_slideDimensions.Width - this.DestinationShape.Width) / 2) +
                                                         offset*10;
                            this.DestinationShape.Top = ((_slideDimensions.Height - this.DestinationShape.Height) / 2) +
                                                        offset*10;
                        }
                        else
                        {
                            this.DestinationShape.Left = this.DestinationShape.Left + offset*10;
                            this.DestinationShape.Top = this.DestinationShape.Top + offset*10;
                        }

                        // A new table holds exactly the content, so the lower-right anchor is
                        // (rowCount, colCount), for example (3,4) for three rows and four columns.
                        _upperLeftAnchor = new CellPosition();
                        _bottomRightAnchor = new CellPosition(rowCount, colCount);
                        WriteAsNewTable(contentText);
                    }

                    _destinationTable.AddMark(_upperLeftAnchor);
                    _destinationTable.AddMark(_bottomRightAnchor);
                    // For send-to actions the table is nudged away from any shape at the same
                    // rounded position. If nudging pushes it off the slide, the new table is
                    // deleted and ExcelToPptException is thrown; otherwise the nudged position is
                    // applied.
                    if (IsSendToAction)
                    {
                        float leftPos = this.DestinationShape.Left;
                        float topPos = this.DestinationShape.Top;
                        if (this.CheckIfShapesareNotOverLapping(ref leftPos, ref topPos))
                        {

                            this.DestinationShape.Delete();
                            this.DestinationShape.Dispose();
                            throw new ExcelToPptException("Pasted table exceeding the slide boundaries");
                        }
                        this.DestinationShape.Left = leftPos;
                        this.DestinationShape.Top = topPos;
                    }
                }

                // Linking writes the source side first, then the link info tag, a new GUID under
                // the shape-name tag, and the table info that Update and Validate later read back.
                if (withLink)
                {
                    UpdateSource();
                    TagLinkInfo(this.DestinationShape);
                    this.DestinationShape.SetTag(MELMEFENShapeNameTag, Guid.NewGuid().ToString());

                    using (app.ActivePresentation)
                    {
                        _tableInfo = new PowerPointTableInfo(rowCount, colCount, _upperLeftAnchor,
                            _bottomRightAnchor);
                    }

                    // This tag string is what PowerPointTableInfo parses in DestinationValidator,
                    // Validate and GoToSource.
                    this.DestinationShape.SetTag(MELMEFEN_TABLE_TAG_NAME, _tableInfo.ToString());
                }
            }
        }

        /// <summary>
        /// Resizes an existing table to exactly rowCount by colCount. Extra rows and columns are
        /// deleted from the end and missing ones are added, then the content is written from cell
        /// (1,1). Example: a 5-row table with 3 rows of content loses 2 rows starting at row 4.
        /// </summary>
        private void PopulateDataIntoExistingTable(string[,] contentText, int rowCount, int colCount)
        {
            using (RowsWrapper rows = _destinationTable.Rows)
            {
                if (rows.Count > rowCount)
                {
                    rows.DeleteRows(rowCount + 1, rows.Count - rowCount);
                }
                else if (rowCount > rows.Count)
                {
                    rows.AddRows(rowCount - rows.Count);
                }
            }

            using (ColumnsWrapper columns = _destinationTable.Columns)
            {
                if (columns.Count > colCount)
                {
                    columns.DeleteColumns(colCount + 1, columns.Count - colCount);
                }
                else if (colCount > columns.Count)
                {
                    columns.AddColumns(colCount - columns.Count);
                }
            }
            // A table that already carries both the link tag and the table tag loses its old marks
            // and link tags before the new content goes in, so stale anchors and ids do not
            // survive.
            if (_shape.ContainsTag(LinkInfo.TagName) && _shape.ContainsTag(MELMEFEN_TABLE_TAG_NAME))
            {
                _destinationTable.ClearMarkAnchor();
                _shape.DeleteTag(LinkInfo.TagName);
                _shape.DeleteTag("MELMEFENId");
                _shape.DeleteTag(MELMEFEN_TABLE_TAG_NAME);
            }
            WriteIntoTable(new CellPosition(1, 1), contentText);
            // Anchors span the whole table, for example (1,1) to (3,4) for 3 by 4 content.
            _upperLeftAnchor = new CellPosition(1, 1);
            _bottomRightAnchor = new CellPosition(_upperLeftAnchor.Row + rowCount - 1, _upperLeftAnchor.Col + colCount - 1); 
        }

        /// <summary>
        /// Moves the proposed position 10 points right and down for each other shape whose position
        /// rounds to the same whole numbers, and rechecks all shapes recursively after each move.
        /// The flag becomes true when a move would push the table past the slide's bottom or right
        /// edge.
        /// </summary>
        private bool CheckIfShapesareNotOverLapping(ref float leftPos, ref float topPos)
        {
            bool positionEnd = false;
            using (ShapesWrapper ss = this.ParentSlide.Shapes)
            {
                foreach (ShapeWrapper shape in ss)
                {
                    using (ShapeWrapper ps = _destinationTable.ParentShape)
                    {
                        using (shape)
                        {
                            if (shape.Name != this.DestinationShape.Name)
                            {
                                // Convert.ToInt32 rounds to the nearest whole number, so 100.4 and
                                // 100.0 both compare as 100 and count as the same spot.
                                if (Convert.ToInt32(leftPos) == Convert.ToInt32(shape.Left) &&
                                    Convert.ToInt32(topPos) == Convert.ToInt32(shape.Top))
                                {
                                    leftPos = leftPos + 10f;
                                    topPos = topPos + 10f;
                                    // Bounds use the table's parent shape size against the cached
                                    // slide size, for example top 500 plus height 80 exceeds a
                                    // 540-high slide.
                                    if (topPos + ps.Height > _slideDimensions.Height ||
                                        (leftPos + ps.Width) > _slideDimensions.Width)
                                    {
                                        positionEnd = true;
                                        continue;
                                    }
                                    // After a move the full shape list is scanned again, because
                                    // the new position may now coincide with a shape already
                                    // passed.
                                    positionEnd = this.CheckIfShapesareNotOverLapping(ref leftPos, ref topPos);
                                }
                            }
                        }
                    }
                }
            }
            return positionEnd;
        }
        /// <summary>
        /// Refreshes a linked block using the anchors and sizes saved in _tableInfo, so _tableInfo
        /// must be set, by Insert or DestinationValidator, before calling. Unlike Insert, it
        /// creates no background Excel context of its own and takes the automator from the current
        /// one.
        /// </summary>
        public override void Update()
        {
            _upperLeftAnchor = _tableInfo.UpperLeftAnchor;
            _bottomRightAnchor = _tableInfo.LowerRightAnchor;
            string[,] contentText;
            VisiblesRangeInfo visiblesRangeInfo = null;
            RangeLinkSource src;
            // The link info is replaced with the updated one. The returned source only supplies
            // visible-range info and is disposed right after.
            LinkInfo = ExcelLinkManager.GetUpdatedLinkInfo(this, out src);
            if (src != null)
            {
                visiblesRangeInfo = src.GetVisiblesRangeInfo();
                src.Dispose();
            }

            using (Worksheet spreadsheet =
                BackGroundExcelComAutomator.GetFromContext()
                    .GetOrOpenFile(LinkInfo.FullFileName, false).GetWorksheetByName(LinkInfo.Sheet))
            {
                using (var cells = spreadsheet.GetRange(this.LinkInfo.Address))
                {
                    contentText = RangeInfo.GetContentTextForLink(visiblesRangeInfo, LinkInfo, cells);
                }
            }

            // The stored row and column counts describe the old block, so UpdateTable can grow or
            // shrink only that block and leave surrounding cells alone.
            UpdateTable(_upperLeftAnchor, _tableInfo.RowCount, _tableInfo.ColCount, contentText);
            _destinationTable.AddMark(_upperLeftAnchor);

            // Example: upper-left (2,3) and 4 by 5 content give upper bounds 3 and 4, so the
            // lower-right anchor becomes (5,7).
            _bottomRightAnchor.Row = _upperLeftAnchor.Row + contentText.GetUpperBound(0);
            _bottomRightAnchor.Col = _upperLeftAnchor.Col + contentText.GetUpperBound(1);
            _destinationTable.AddMark(_bottomRightAnchor);

            // The stored info is brought up to the new content size and anchors before being
            // written back, so the next Update starts from this block.
            _tableInfo.RowCount = contentText.GetUpperBound(0) + 1;
            _tableInfo.ColCount = contentText.GetUpperBound(1) + 1;
            _tableInfo.UpperLeftAnchor = _upperLeftAnchor;
            _tableInfo.LowerRightAnchor = _bottomRightAnchor;

            TagLinkInfo(this.DestinationShape);
            DestinationShape.SetTag(MELMEFEN_TABLE_TAG_NAME, _tableInfo.ToString());
        }

        /// <summary>
        /// Writes the current link info to the destination shape's tag. The source validator is
        /// cleared so it is rebuilt against the new info.
        /// </summary>
        public override void UpdateLinkInfo()
        {
            DestinationShape.SetTag(LinkInfo.TagName, LinkInfo.ToString());
            _sourceValidator = null;
        }

        /// <summary>
        /// Removes the MELMEFENLink tag from _shape, then writes the link info under
        /// LinkInfo.TagName.
        /// </summary>
        public override void UpgradeLinkInfo()
        {
            _shape.DeleteTag("MELMEFENLink");
            this.UpdateLinkInfo();
        }

        /// <summary>
        /// Drops every cached value derived from tags or shapes, so the next DestinationValidator
        /// or DestinationShape access reads them again.
        /// </summary>
        public override void Invalidate()
        {
            _tableInfo = null;
            _destinationValidator = null;
            _sourceValidator = null;
            if (_destinationShape != null)
            {
                _destinationShape.Dispose();
                _destinationShape = null;
            }
        }

        /// <summary>
        /// Removes the link, shape-name, id and table tags and clears the table's marks. The cell
        /// contents stay in the table.
        /// </summary>
        public override void Unlink()
        {
            _shape.DeleteTag(LinkInfo.TagName);
            _shape.DeleteTag(MELMEFENShapeNameTag);
            _shape.DeleteTag("MELMEFENId");
            _destinationTable.ClearMarkAnchor();
            _shape.DeleteTag(MELMEFEN_TABLE_TAG_NAME);
        }

        /// <summary>
        /// Activates the slide, then selects the wrapped shape or, when there is none, the shape
        /// resolved from the table.
        /// </summary>
        public override void GoToDestination()
        {
            GoToParentSlide();
            if (_shape != null)
            {
                _shape.Select();
            }
            else
            {
                this.DestinationShape.Select();
            }
        }

        public override FENDALIO.Linking.Interfaces.ILinkDestination Clone()
        {
            // The clone gets wrappers of its own, so disposing either one leaves the other's in use.
            FENDALIO.PowerPointWrappers.TableWrapper table = null;
            // A clone made before any table exists gets a null table wrapper.
            if (_destinationTable != null)
            {
                using (var parentShape = _destinationTable.ParentShape)
                {
                    table = parentShape.Table;
                }
            }

            return new FENDALIO.PowerPointLinking.TableLinkDestination(LinkInfo.Clone(), table, _destinationSlide.Clone(),
                _shape == null ? null : DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(_shape));
        }

        /// <summary>
        /// Re-reads the table tag and checks that the marked anchors still match it before
        /// navigating to the source. When the anchors fail and the corrupted-table prompt is
        /// disabled, navigation goes ahead without asking.
        /// </summary>
        public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
        {
            _tableInfo = new PowerPointTableInfo(this.DestinationShape.GetTag(MELMEFEN_TABLE_TAG_NAME));
            var destinationValidator = new PowerPointTableDestinationValidator(_destinationTable, _tableInfo);
            if (destinationValidator.ValidateAnchors())
            {
                base.GoToSource(usageTrackingToken);
            }
            else
            {
                // The prompt's answer decides whether navigation proceeds and whether the prompt
                // stays enabled. A result matching none of the three checks returns without
                // navigating.
                if (UserOfficeSettings.Default.PowerPointTableCorruptedPromptEnbled)
                {
                    DoNotShowAgainResult dnsa = DoNotShowAgainPrompt.Show(
                                  @ResourceStrings.PowerPoint_GoToSource_TableIsCorrupted,
                                  @ResourceStrings.PowerPoint_GoToSource_TableCorruptedNotShowAgain);
                    
                    if (dnsa == DoNotShowAgainResult.NoAndDoNotShowAgain)
                    {
                        UserOfficeSettings.Default.PowerPointTableCorruptedPromptEnbled = false;
                        base.GoToSource(usageTrackingToken);
                        return;
                    }
                    if (dnsa == DoNotShowAgainResult.YesAndDoNotShowAgain)
                    {
                        UserOfficeSettings.Default.PowerPointTableCorruptedPromptEnbled = false;
                        return;
                    }
                    if (dnsa == DoNotShowAgainResult.Yes)
                    {
                        base.GoToSource(usageTrackingToken);
                        return;
                    }
                }
                else
                {
                    base.GoToSource(usageTrackingToken);
                }
            }
        }


        /// <summary>
        /// Writes every non-null entry, trimmed, into a freshly added table, whose size was made to
        /// match the text in Insert. Array index [row, col] maps to 1-based cell (row+1, col+1).
        /// </summary>
        private void WriteAsNewTable(string[,] text)
        {
            // These are upper bounds, not counts, which is why the loops below use <=.
            int rowCount = text.GetUpperBound(0);
            int colCount = text.GetUpperBound(1);

            for (int row = 0; row <= rowCount; row++)
            {
                for (int col = 0; col <= colCount; col++)
                {
                    if (text[row, col] != null)
                    {
                        using (var cell = _destinationTable.Cell(row + 1, col + 1))
                        {
                            using (var cellShape = cell.Shape)
                            {
                                using (var tr = cellShape.TextFrame)
                                {
                                    using (var range = tr.TextRange)
                                    {
                                        range.Text = text[row, col].Trim();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grows the table when content starting at pos runs past the last row or column, then
        /// writes the cells, skipping null entries as WriteAsNewTable does.
        /// </summary>
        private void WriteIntoTable(CellPosition pos, string[,] text)
        {
            using (RowsWrapper rows = _destinationTable.Rows)
            {
                using (ColumnsWrapper columns = _destinationTable.Columns)
                {
                    // Rows available from the anchor to the table's bottom. Example: a 5-row table
                    // with the anchor on row 4 leaves 2, so 4 rows of text need 2 more.
                    int rowCountInDestination = rows.Count - pos.Row + 1;
                    int colCountInDestination = columns.Count - pos.Col + 1;
                    int rowCountInText = text.GetUpperBound(0) + 1;
                    int colCountInText = text.GetUpperBound(1) + 1;

                    if (rowCountInDestination < rowCountInText)
                    {
                        // Tables of one or two rows get the missing rows through the count-only
                        // AddRows overload.
                        if (rows.Count == 1 || rows.Count == 2)
                        {
                            rows.AddRows(rowCountInText - rowCountInDestination);
                        }
                        else
                        {
                            // With three or more rows, AddRows gets the last row's index and
                            // CutRowTo then runs from the block's last existing row to the new
                            // last row; with the numbers above these are AddRows(5, 2) and
                            // CutRowTo(5, rows.Count).
                            rows.AddRows(rows.Count, rowCountInText - rowCountInDestination);
                            rows.CutRowTo(pos.Row + rowCountInDestination - 1, rows.Count);
                        }
                    }

                    if (colCountInDestination < colCountInText)
                    {
                        if (columns.Count == 1 || columns.Count == 2)
                        {
                            columns.AddColumns(colCountInText - colCountInDestination);
                        }
                        else
                        {
                            columns.AddColumns(columns.Count, colCountInText - colCountInDestination);
                            columns.CutColumnTo(pos.Col + colCountInDestination - 1, columns.Count);
                        }
                    }

                    // Null entries are skipped, so cells with nothing to write keep their current
                    // text.
                    for (int row = 0; row < rowCountInText; row++)
                    {
                        for (int col = 0; col < colCountInText; col++)
                        {
                            if (text[row, col] != null)
                            {
                                WriteIntoCell(pos.Row + row, pos.Col + col, text[row, col].Trim());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the linked block from its stored size to the content size and then writes the
        /// content. Rows and columns follow the same rules: the deleted or inserted index depends
        /// on whether the block fills the table, sits at its end, or has one, two or more rows.
        /// </summary>
        private void UpdateTable(CellPosition pos, int tableInfoRowCount, int tableInfoColCount, string[,] text)
        {
            int contentRows = text.GetUpperBound(0) + 1;
            int contentCols = text.GetUpperBound(1) + 1;

            using (RowsWrapper rows = _destinationTable.Rows)
            {
                if (tableInfoRowCount > contentRows) // delete rows
                {
                    // The block fills the whole table height. Example: 4 rows with the anchor at 1
                    // and 1 new row give DeleteRows(2, 3); 2 new rows give DeleteRows(2, 2).
                    if (tableInfoRowCount == rows.Count) // delete starting at last row
                    {
                        if (contentRows == 1)
                        {
                            rows.DeleteRows(pos.Row + contentRows, tableInfoRowCount - contentRows);
                        }
                        else
                        {
                            rows.DeleteRows(pos.Row + contentRows - 1, tableInfoRowCount - contentRows);
                        }
                    }
                    else if (pos.Row == (rows.Count - tableInfoRowCount + 1) && pos.Row != 1)
                    {
                        // Reached when the block ends on the table's last row and does not start
                        // at row 1. Example: 8 rows, a 3-row block at row 6 and 1 new row give
                        // DeleteRows(6, 2).
                        rows.DeleteRows(pos.Row + contentRows - 1, tableInfoRowCount - contentRows);
                    }
                    else
                    {
                        // Otherwise the rows just past the new block's end are deleted. Example:
                        // 10 rows, a 5-row block at row 2 and 3 new rows give DeleteRows(5, 2).
                        rows.DeleteRows(pos.Row + contentRows, tableInfoRowCount - contentRows);
                    }
                }
                else if (tableInfoRowCount < contentRows) // add rows
                {
                    // A one-row block adds rows after the anchor at row 1, before it at the last
                    // row, and at the anchor elsewhere, each followed by a CutRowTo except the row
                    // 1 case.
                    if (tableInfoRowCount == 1)
                    {
                        if (rows.Count > 1)
                        {
                            if (pos.Row == 1)
                            {
                                rows.AddRows(pos.Row + 1, contentRows - tableInfoRowCount);
                            }
                            else if (pos.Row == rows.Count)
                            {
                                rows.AddRows(pos.Row - 1, contentRows - tableInfoRowCount);
                                rows.CutRowTo(pos.Row - 1, rows.Count - 1);
                            }
                            else
                            {
                                rows.AddRows(pos.Row, contentRows - tableInfoRowCount);
                                rows.CutRowTo(pos.Row, contentRows + pos.Row - 1);
                            }
                        }
                        else
                        {
                            rows.AddRows(pos.Row, contentRows - tableInfoRowCount);
                            rows.CutRowTo(pos.Row, pos.Row + contentRows - 1);
                        }
                    }
                    else if (tableInfoRowCount == 2)
                    {
                        // A two-row block sitting on the last two rows of a longer table inserts
                        // at its first row and cuts; any other position adds rows after the
                        // block's first row.
                        if (pos.Row == rows.Count - 1 && rows.Count > 2)
                        {
                            rows.AddRows(pos.Row, contentRows - tableInfoRowCount);
                            rows.CutRowTo(pos.Row, rows.Count - 1);
                        }
                        else
                        {
                            rows.AddRows(pos.Row + 1, contentRows - tableInfoRowCount);
                        }
                    }
                    else
                    {
                        // Blocks of three or more insert at their second-to-last row. Example:
                        // anchor 2, 4 stored rows and 6 new rows give AddRows(4, 2) and
                        // CutRowTo(4, 6).
                        rows.AddRows(pos.Row + tableInfoRowCount - 2, contentRows - tableInfoRowCount);
                        rows.CutRowTo(pos.Row + tableInfoRowCount - 2, pos.Row + contentRows - 2);
                    }
                }
            }

            using (ColumnsWrapper columns = _destinationTable.Columns)
            {
                if (tableInfoColCount > contentCols) // delete cols
                {
                    // The shape width is saved before columns are deleted and restored afterwards,
                    // so the table keeps its overall width.
                    var shapeWidth = _shape.Width;
                    if (tableInfoColCount == columns.Count)
                    {
                        if (contentCols == 1)
                        {
                            columns.DeleteColumns(pos.Col + contentCols, tableInfoColCount - contentCols);
                        }
                        else
                        {
                            columns.DeleteColumns(pos.Col + contentCols - 1, tableInfoColCount - contentCols);
                        }
                    }
                    else if (pos.Col == (columns.Count - tableInfoColCount + 1) && pos.Col != 1)
                    {
                        columns.DeleteColumns(pos.Col + contentCols - 1, tableInfoColCount - contentCols);
                    }
                    else
                    {
                        columns.DeleteColumns(pos.Col + contentCols, tableInfoColCount - contentCols);
                    }

                    _shape.Width = shapeWidth;
                }
                else if (tableInfoColCount < contentCols) // add cols
                {
                    // Column additions follow the same cases and index arithmetic as the row
                    // additions above, using pos.Col and the column count.
                    if (tableInfoColCount == 1)
                    {
                        if (columns.Count > 1)
                        {
                            if (pos.Col == 1)
                            {
                                columns.AddColumns(pos.Col + 1, contentCols - tableInfoColCount);
                            }
                            else if (pos.Col == columns.Count)
                            {
                                columns.AddColumns(pos.Col - 1, contentCols - tableInfoColCount);
                                columns.CutColumnTo(pos.Col - 1, columns.Count - 1);
                            }
                            else
                            {
                                columns.AddColumns(pos.Col, contentCols - tableInfoColCount);
                                columns.CutColumnTo(pos.Col, contentCols + pos.Col - 1);
                            }
                        }
                        else
                        {
                            columns.AddColumns(pos.Col, contentCols - tableInfoColCount);
                            columns.CutColumnTo(pos.Col, pos.Col + contentCols - 1);
                        }
                    }
                    else if (tableInfoColCount == 2)
                    {
                        if (pos.Col == columns.Count - 1 && columns.Count > 2)
                        {
                            columns.AddColumns(pos.Col, contentCols - tableInfoColCount);
                            columns.CutColumnTo(pos.Col, columns.Count - 1);
                        }
                        else
                        {
                            columns.AddColumns(pos.Col + 1, contentCols - tableInfoColCount);
                        }
                    }
                    else
                    {
                        columns.AddColumns(pos.Col + tableInfoColCount - 2, contentCols - tableInfoColCount);
                        columns.CutColumnTo(pos.Col + tableInfoColCount - 2, pos.Col + contentCols - 2);
                    }
                }
            }

            // Content is written only after both dimensions are resized, so every target cell
            // exists; null entries are skipped.
            for (int row = 0; row < contentRows; row++)
            {
                for (int col = 0; col < contentCols; col++)
                {
                    if (text[row, col] != null)
                    {
                        WriteIntoCell(pos.Row + row, pos.Col + col, text[row, col].Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Writes one cell, taking merged cells into account.
        /// </summary>
        private void WriteIntoCell(int row, int column, string text)
        {
            using (var cell = _destinationTable.Cell(row, column))
            {
                using (var cellShape = cell.Shape)
                {
                    using (var tr = cellShape.TextFrame)
                    {
                        using (var range = tr.TextRange)
                        {
                            string currentCellValue = range.Text;
                            // A cell merged with the cell above but not with the one to its left
                            // adds its value on a new line below the text already there.
                            if (_destinationTable.IsUpMerged(row, column) &&
                                !_destinationTable.IsLeftMerged(row, column))
                            {
                                //PowerPoint stores data into the merged cell in top-right.
                                range.Text = currentCellValue + "\n" + text;
                            }
                            else if (_destinationTable.IsLeftMerged(row, column))
                            {
                                // A cell merged with the cell to its left joins non-empty values
                                // with a space. An empty new value leaves the existing text as it
                                // is.
                                if (!string.IsNullOrEmpty(currentCellValue) && !string.IsNullOrEmpty(text))
                                {
                                    range.Text = currentCellValue + " " + text;
                                }
                                else if (string.IsNullOrEmpty(currentCellValue) && !string.IsNullOrEmpty(text))
                                {
                                    range.Text = text;
                                }
                            }
                            else if (string.Compare(currentCellValue, text, StringComparison.Ordinal) != 0)
                            {
                                // Plain cells are only written when the text differs under an
                                // ordinal comparison, so identical text is left untouched.
                                range.Text = text;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases every wrapper this instance holds, then lets the base class dispose its own
        /// state.
        /// </summary>
        public override void DisposeImpl()
        {
            if (_destinationSlide != null)
            {
                _destinationSlide.Dispose();
                _destinationSlide = null;
            }
            if (_destinationTable != null)
            {
                _destinationTable.Dispose();
                _destinationTable = null;
            }

            if (_destinationShape != null)
            {
                _destinationShape.Dispose();
                _destinationShape = null;
            }

            if (_shape != null)
            {
                _shape.Dispose();
            }

            if (_application != null)
            {
                _application.Dispose();
                _application = null;
            }
            base.DisposeImpl();
        }
    }
}
