/*
 * Links an Excel cell range to a Word table, or to a region inside one. Insert opens a background
 * Excel automation context and reads the source cells. It then either fills the table under the
 * current selection or first builds a new table at the selection and fills that. WriteIntoTable
 * and PopulateDataIntoExistingTable resize the table and write the text, then call SetLink.
 * SetLink records the link as tags on the table and as bookmarks on the top-left and bottom-right
 * anchor cells. Update finds those bookmarks again, deletes the old tags and rewrites the region,
 * so the row and column helpers grow or shrink the table by the size difference. The table, range
 * and document wrappers are kept as fields, replaced when a new table is made or the selection
 * moves, and released in DisposeImpl.
 */
using System;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.SystemConfiguration;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities.Helper;
using FENDALIO.WordLinking.DestinationWrappers;
using FENDALIO.WordLinking.PasteOptions;
using FENDALIO.WordLinking.Validators;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using MITEZA.WordLinking.HighlightLinkHelpers;
using MITEZA.Automators;
using MITEZA.Localization;

namespace FENDALIO.WordLinking.LinkDestinations
{
    /// <summary>
    /// The table constructor derives the range and document from the table, while the range
    /// constructor leaves _table null, so members that read _table (tags, validator, highlighting)
    /// need an instance built from a table.
    /// </summary>
    public class WordTableLinkDestination : WordBaseLinkDestination
    {
        /// <summary>
        /// Tag name under which SetLink stores the row and column distance between the anchor cells
        /// as a WordTableInfo string; Update deletes it before rewriting the region.
        /// </summary>
        internal const string MelmefenTableAnchorDistanceTag = "CIQAD";
        private TableWrapper _table;
        private DestinationRangeWrapper _range;
        private DocumentWrapper _doc;
        /// <summary>
        /// Set when the user answers No to the corrupted-table prompt, so later GoToSource calls on
        /// this instance skip validation and the prompt.
        /// </summary>
        private bool _userInsistsOnGoToSource = false;
        /// <summary>
        /// Built on first use by DestinationValidator for _table and disposed in DisposeImpl.
        /// </summary>
        private WordTableDestinationValidator _destinationValidator;

        public WordTableLinkDestination(LinkInfo li, TableWrapper table)
        {
            _table = table;
            // Only the top-level destination range derived from the table's range is kept; the
            // temporary Range wrapper is disposed here, while _range and _doc stay alive until
            // DisposeImpl.
            using (var range = _table.Range)
            {
                _range = DestinationRangeWrapper.GetTopLevelDestinationRangeWrapperFromRangeWrapper(range);
                _doc = _range.Document;
            }
            LinkInfo = li;
        }

        public WordTableLinkDestination(LinkInfo li, DestinationRangeWrapper range)
        {
            _range = range;
            _doc = _range.Document;
            LinkInfo = li;
        }

        public override DestinationType DestinationType
        {
            get
            {
                return DestinationType.WordTable;
            }
        }

        public override string DisplayName
        {
            get
            {
                // Precedence is custom name, then "Table : " plus the default name, then "Table "
                // plus the MELMEFENId tag that SetLink writes.
                if (LinkInfo.HasCustomDisplayName)
                {
                    return LinkInfo.DisplayName;
                }
                // The "MELMEFENId" tag is used only when there is neither a custom nor a default
                // display name.
                if (LinkInfo.DefaultDisplayName != "")
                {
                    return "Table : " + LinkInfo.DefaultDisplayName;
                }

                return "Table " + _table.Tags.GetTag("MELMEFENId");
            }
        }

        public override string DisplayLocation
        {
            get
            {
                // The location is computed once and cached in _displayLocation; later page changes
                // are not reflected until that field is cleared.
                if (_displayLocation != null)
                {
                    return _displayLocation;
                }

                // The header/footer check runs first, so such a link is never reported with a page
                // number.
                if (WordUtils.LinkIsWithinHeaderFooter(_range, DisplayName))
                {
                    _displayLocation = "Header/Footer";
                }
                else if ((bool)_range.GetInformation(WordInformation.WordInEndnote))
                {
                    // Inside an endnote the text shows the document's page-count statistic rather
                    // than the range's own active-end page number.
                    _displayLocation = "Page " + _doc.ComputeStatistics(WordStatistic.WordStatisticPages, true);
                }
                else
                {
                    _displayLocation = "Page " + _range.GetInformation(WordInformation.WordActiveEndPageNumber);
                }

                return _displayLocation;
            }
        }

        public override DocumentType DocumentType
        {
            get
            {
                return DocumentType.Word;
            }
        }

        public override string ObjectTagId
        {
            get
            {
                return _table.Tags.ObjectTagId;
            }
        }

        public override Validator DestinationValidator
        {
            get
            {
                // Built once for _table and reused; GoToSource calls Validate on this same
                // instance.
                if (_destinationValidator == null)
                {
                    _destinationValidator = new WordTableDestinationValidator(_table);
                }
                return _destinationValidator;
            }
        }

        public override void HighlightLinkDestination()
        {
            var isValidLink = false;
            // The helper is told only whether the last ValidationResult was Valid; any error it
            // raises is logged and swallowed, so a failed highlight never stops the caller.
            isValidLink = ValidationResult == ValidationResult.Valid;

            try
            {
                HighlightLinkedItemsHelper.HighlightTableLinkDestination(_table, isValidLink);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
        }

        public override bool UnHighlightLinkDestination()
        {
            var isValidLink = false;
            isValidLink = ValidationResult == ValidationResult.Valid;

            try
            {
                // Returns the helper's answer, or false after logging when the helper throws.
                return HighlightLinkedItemsHelper.UnHighlightTabeLinkDestination(_table, isValidLink);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }

            return false;
        }

        public override bool IsLinkDestinationHighlighted(bool isRemoveCanExecuteAction)
        {
            // Unlike the other highlight calls, a fixed false is passed instead of the current
            // validation state, and exceptions are not caught here.
            return HighlightLinkedItemsHelper.IsTableLinkDestinationHighlighted(_table, false, isRemoveCanExecuteAction);
        }

        public override void Insert(bool withlink, float offset)
        {
            try
            {
                VisiblesRangeInfo visibleRange = null;
                // The background Excel context lives until the end of this using block, so both
                // the Excel reads and the Word write below run while it is open.
                using (BackGroundExcelComAutomator.CreateContext(false))
                {
                    // Makes sure an Excel application is running in the context before the link
                    // source and workbook are requested.
                    BackGroundExcelComAutomator.GetFromContext().GetOrOpenApplication(null);
                    string[,] contentText;
                    using (var sourceLink = ExcelLinkManager.GetRangeLinkSource(this))
                    {
                        if (withlink)
                        {
                            // LastUpdate is stamped only when the inserted content keeps its link.
                            LinkInfo.LastUpdate = System.DateTime.Now;
                        }

                        // When no link source is returned, the cached LinkInfo.RangeInfo.Text is
                        // used instead of reading the workbook, so insertion still works without
                        // the source.
                        if (sourceLink != null)
                        {
                            visibleRange = sourceLink.GetVisiblesRangeInfo();
                        }

                        var automator = BackGroundExcelComAutomator.GetFromContext();
                        if (sourceLink != null)
                        {
                            // The workbook is opened by LinkInfo's full file name, sheet and
                            // address; the worksheet and range wrappers are disposed as soon as
                            // the text grid has been read.
                            using (var ws = automator.GetOrOpenFile(LinkInfo.FullFileName, false).GetWorksheetByName(LinkInfo.Sheet))
                            using (var rng = ws.GetRange(LinkInfo.Address))
                            {
                                contentText = RangeInfo.GetContentTextForLink(visibleRange, LinkInfo, rng);
                            }
                        }
                        else
                        {
                            contentText = LinkInfo.RangeInfo.Text;
                        }

                    }
                    using (var docApplication = _range.Application)
                    {
                        // If the paste-as-table option accepts the current selection, the data
                        // goes into that table; otherwise a new table is first created at the
                        // selection.
                        if (WordPasteAsTableOption.Default.CanPasteInto(docApplication))
                        {
                            InsertIntoTable(withlink, contentText);
                        }
                        else
                        {
                            InsertAsNewTable(withlink, contentText);
                        }
                    }
                }
            }
            catch (RemoveTableLinkException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
        }

        public override void Update()
        {
            VisiblesRangeInfo visibleRange = null;

            // The anchor bookmark names are built from the table bookmark name; for a returned
            // name "X1" they are "_CIQTX1TL" for the top-left and "_CIQTX1BR" for the bottom-right
            // cell.
            var tableBookmarkName = WordUtils.FindTableBookmark(_range);
            var tllb = "_CIQT" + tableBookmarkName + "TL";
            var brlb = "_CIQT" + tableBookmarkName + "BR";

            // The display tag is read before the tags are deleted. It is passed to WriteIntoTable
            // as the unique id, so "MELMEFENId" is rewritten with its earlier value.
            var displayTag = WordUtils.GetDisplayTag(_doc, _table);

            RangeLinkSource rangeLinkSource;
            // LinkInfo is replaced by the refreshed one; the range link source is used only for
            // its visible-range info and is disposed right away.
            LinkInfo = ExcelLinkManager.GetUpdatedLinkInfo(this, out rangeLinkSource, false, LinkOperation.Update);
            if (rangeLinkSource != null)
            {
                visibleRange = rangeLinkSource.GetVisiblesRangeInfo();
                rangeLinkSource.Dispose();
            }

            string[,] contentText;
            // Update does not create a context with CreateContext as Insert does, so it works
            // against whichever background Excel context is current.
            using (var ws = BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(LinkInfo.FullFileName, false).GetWorksheetByName(LinkInfo.Sheet))
            using (var rng = ws.GetRange(LinkInfo.Address))
            {
                contentText = RangeInfo.GetContentTextForLink(visibleRange, LinkInfo, rng);
                
            }

            LinkInfo.LastUpdate = System.DateTime.Now;
            // All three tags are removed before WriteIntoTable so SetLink writes fresh values for
            // the link, the anchor distance and the id.
            _table.Tags.DeleteTag(LinkInfo.TagName);
            _table.Tags.DeleteTag(MelmefenTableAnchorDistanceTag);
            _table.Tags.DeleteTag("MELMEFENId");

            // The table is taken from the top-left anchor cell, so the write targets the table
            // that holds the linked region, and the bottom-right cell gives the old region size
            // that WriteIntoTable compares with the new content.
            using (var tllbCell = WordUtils.GetCellFromBookmark(tllb, _range))
            using (var brlbCell = WordUtils.GetCellFromBookmark(brlb, _range))
            using (var tllbTable = tllbCell.Table)
            {
                WriteIntoTable(tllbTable, contentText, tllbCell, brlbCell, true, displayTag, tableBookmarkName);
            }

        }

        public override void UpdateLinkInfo()
        {
            // Serialises LinkInfo into the table tag; _sourceValidator is cleared so a validator
            // built for the old link info is not reused.
            _table.Tags.SetTag(LinkInfo.TagName, LinkInfo.ToString());
            _sourceValidator = null;
        }

        public override void UpgradeLinkInfo()
        {
            // The "MELMEFENLink" tag is removed before the link is written under LinkInfo.TagName.
            _table.Tags.DeleteTag("MELMEFENLink");
            UpdateLinkInfo();
        }

        public override void Unlink()
        {
            // True is passed as the valid flag when removing the highlight, whatever the current
            // validation state, before the linked-table cleanup runs.
            HighlightLinkedItemsHelper.UnHighlightTabeLinkDestination(_table, true);

            WordUtils.CleanupLinkedTableObject(_table);
        }

        public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
        {
            // Navigation is direct when the user has already insisted on this instance or the
            // corrupted-table prompt is turned off in the registry settings.
            if (_userInsistsOnGoToSource || !RegistryOfficeSettings.Default.WordTableCorruptedPromptEnbled)
            {
                base.GoToSource(usageTrackingToken);
            }
            else
            {
                var validator = DestinationValidator;
                validator.Validate();
                // Only a WordTableIsCorrupted result leads to the prompt; every other result
                // navigates as usual.
                if (validator.Result != ValidationResult.WordTableIsCorrupted)
                {
                    base.GoToSource(usageTrackingToken);
                }
                else
                {
                    if (RegistryOfficeSettings.Default.WordTableCorruptedPromptEnbled)
                    {
                        DoNotShowAgainResult prompt = DoNotShowAgainPrompt.Show(ResourceStrings.Word_GoToSource_TableIsCorrupted, ResourceStrings.Word_GoToSource_TableCorruptedNotShowAgain);

                        // Yes turns the prompt off and calls again, which now takes the direct
                        // branch; YesDontShowAgain only turns the prompt off without navigating;
                        // No keeps the prompt on for other links but sets the flag on this
                        // instance and navigates; any other answer does nothing.
                        if (prompt == DoNotShowAgainResult.Yes)
                        {
                            RegistryOfficeSettings.Default.WordTableCorruptedPromptEnbled = false;
                            GoToSource(usageTrackingToken);
                        }
                        else if (prompt == DoNotShowAgainResult.YesDontShowAgain)
                        {
                            RegistryOfficeSettings.Default.WordTableCorruptedPromptEnbled = false;
                        }
                        else if (prompt == DoNotShowAgainResult.No)
                        {
                            _userInsistsOnGoToSource = true;
                            GoToSource(usageTrackingToken);
                        }
                    }
                }
            }
        }

        public override void GoToDestination()
        {
            // Collapse changes lr itself, so after the collapsed range is selected to move the
            // insertion point to the region, a fresh table and region range are fetched to select
            // the whole linked region.
            using (var t = _range.GetFirstTable())
            using (var lr = WordUtils.GetLinkedRegionRange(t))
            {
                if (lr != null)
                {
                    lr.Collapse();
                    lr.Select();
                }
                
            }
            using (var t = _range.GetFirstTable())
            using (var lr = WordUtils.GetLinkedRegionRange(t))
            {
                if (lr != null)
                {
                    lr.Select();
                }
            }
        }

        public override void ReadShapeCoordinates()
        {
            GetRangeCoordinates(_range);
        }

        public override ILinkDestination Clone()
        {
            // The cloned LinkInfo is paired with the same _table wrapper, and the constructor
            // derives the range and document from that table again.
            return new WordTableLinkDestination(LinkInfo.Clone(), _table);
        }

        public override void DisposeImpl()
        {
            // Each wrapper is disposed and nulled, so a second call skips the released objects;
            // the base cleanup runs last.
            if (_table != null)
            {
                _table.Dispose();
                _table = null;
            }
            if (_range != null)
            {
                _range.Dispose();
                _range = null;
            }
            if (_doc != null)
            {
                _doc.Dispose();
                _doc = null;
            }
            if (_destinationValidator != null)
            {
                _destinationValidator.Dispose();
                _destinationValidator = null;
            }
            base.DisposeImpl();
        }

        public void InsertAsNewTable(bool withlink, string[,] contentText)
        {
            // Builds a table sized to the content where the selection is, then hands over to
            // InsertIntoTable, which reads the table from the selection. The order matters:
            // measure the selection, clear it, move out of any existing table, create the table,
            // size it, select it, write.
            using (var activeWindow = _doc.ActiveWindow)
            {
                WordTableInfo.Dimensions selectionSize;
                using (var selection = activeWindow.Selection)
                {
                    // The size is read before ClearSelection, because clearing deletes the
                    // selected table or shape that supplies the width and height.
                    selectionSize = GetSelectionSize(selection);
                    ClearSelection(selection);
                }
                AdjustSelectionBetweenExistingTables(activeWindow);
                // GetUpperBound plus one gives the count in each dimension; a string[3,4] grid
                // yields a 3-row, 4-column table.
                var tllbRows = contentText.GetUpperBound(0) + 1;
                var tllbCols = contentText.GetUpperBound(1) + 1;

                using (var selection = activeWindow.Selection)
                using (var selRange = selection.Range)
                using (var tables = _doc.Tables)
                using (var table = tables.Add(selRange, tllbRows, tllbCols))
                {
                    using (var borders = table.Borders)
                    using (var cell = table.Cell(0, 0))
                    {
                        // The borders are toggled on the new table and its first cell is selected
                        // before sizing.
                        borders.Toggle();
                        cell.Select();
                    }
                    SetTableDimensions(table, selectionSize);
                    // Selecting the whole table makes InsertIntoTable find this table and take its
                    // entire-table branch.
                    table.Select();
                    // _range is pointed at the new table only when a range was already held; the
                    // old wrapper is disposed first.
                    if (_range != null)
                    {
                        _range.Dispose();
                        using (var rng = table.Range)
                        {
                            _range = DestinationRangeWrapper.GetTopLevelDestinationRangeWrapperFromRangeWrapper(rng);
                        }
                    }
                }
                InsertIntoTable(withlink, contentText);
            }
        }

        private void SetTableDimensions(TableWrapper table, WordTableInfo.Dimensions selectionDimensions)
        {
            try
            {
                // A zero width or height means the selection gave no size, so Word's default is
                // kept. Each dimension has its own try block, so a tolerated failure on width
                // still lets height be set; COM errors with other codes are rethrown.
                if (selectionDimensions.Width != 0)
                {
                    table.Width = selectionDimensions.Width;
                }
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode != unchecked((int)0x80048240))
                {
                    throw;
                }
            }

            try
            {
                if (selectionDimensions.Height != 0)
                {
                    table.Height = selectionDimensions.Height;
                }
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode != unchecked((int)0x80048240))
                {
                    throw;
                }
            }
        }

        public void InsertIntoTable(bool withlink, string[,] contentText)
        {
            // Works on the first table of the current selection and validates it before writing. A
            // failed paste check or merged-cell check throws RemoveTableLinkException with an
            // empty message for send-to actions; otherwise the method returns with nothing
            // written.
            using (var activeWindow = _doc.ActiveWindow)
            using (var selection = activeWindow.Selection)
            using (var tables = selection.GetTables())
            using (var table = tables[0])
            using (var wordTableValidator = new WordTableDestinationValidator(table))
            {
                if (!wordTableValidator.ValidatePasteIntoTable())
                {
                    if (IsSendToAction)
                    {
                        throw new RemoveTableLinkException("");
                    }

                    return;
                }
                else if (!wordTableValidator.ValidateMergedCells())
                {
                    if (IsSendToAction)
                    {
                        throw new RemoveTableLinkException("");
                    }

                    return;
                }

                using (var cells = selection.Cells)
                using (var cell = cells[0])
                {
                    // A partial selection is written from its first selected cell with no
                    // bottom-right anchor, id or destination id; a fully selected table is
                    // reshaped to the content size and filled from its first cell.
                    if (!WordBasePasteOption.IsEntireTableSelected(selection))
                    {
                        WriteIntoTable(table, contentText, cell, null, withlink, null, null);
                    }
                    else
                    {
                        var tllbRows = contentText.GetUpperBound(0) + 1;
                        var tllbCols = contentText.GetUpperBound(1) + 1;

                        PopulateDataIntoExistingTable(table, contentText, tllbRows, tllbCols, cell);
                    }
                }
            }
        }

        private void PopulateDataIntoExistingTable(TableWrapper table,
            string[,] contentText,
            int rowCount, int colCount,
            CellWrapper anchorCell)
        {
            // Rows are trimmed or added so the table has exactly rowCount rows: 5 rows with 3
            // needed calls DeleteRows(4, 2), and 3 rows with 5 needed calls InsertRowsBelow(2, 3).
            using (var rows = table.Rows)
            {
                if (rows.Count > rowCount)
                {
                    rows.DeleteRows(rowCount + 1, rows.Count - rowCount);
                }
                else if (rowCount > rows.Count)
                {
                    table.InsertRowsBelow(rowCount - rows.Count, rows.Count);
                }
            }

            using (var cols = table.Columns)
            {
                // Columns are matched the same way; 2 columns with 4 needed calls
                // InsertColumnsRight(2, 1).
                if (cols.Count > colCount)
                {
                    cols.DeleteColumns(colCount + 1, cols.Count - colCount);
                }
                else if (colCount > cols.Count)
                {
                    table.InsertColumnsRight(colCount - cols.Count, cols.Count - 1);
                }
            }

            // After reshaping, the grid fills the table from cell (0, 0), and the link spans the
            // whole table, from (0, 0) to (rowCount - 1, colCount - 1).
            table.FillInRegion(0, 0, rowCount, colCount, contentText);
            SetLink(table, null, null, 0, 0, rowCount - 1, colCount - 1);
        }

        public void WriteIntoTable(TableWrapper table, string[,] contentText, CellWrapper anchorCellTl, CellWrapper anchorCellBr, bool withlink, string uniqueId,
            string destinationId)
        {
            // Anchor positions come from the cells' row and column indexes, and the new region
            // size comes from the grid bounds.
            var topLeftAnchorRowPos = anchorCellTl.RowIndex;
            var topLeftAnchorColPos = anchorCellTl.ColumnIndex;

            var newRegionRowSize = contentText.GetUpperBound(0) + 1;
            var newRegionColSize = contentText.GetUpperBound(1) + 1;

            // With no bottom-right cell both positions are -1, which selects the branch that only
            // grows the table.
            var brAnchorRowPos = anchorCellBr != null ? anchorCellBr.RowIndex : -1;
            var brAnchorColPos = anchorCellBr != null ? anchorCellBr.ColumnIndex : -1;

            // These are the bottom-right cell of the new region: a top-left anchor at (2, 1) with
            // 3 rows and 2 columns of content gives (4, 2).
            var nextTLAnchorRowPos = topLeftAnchorRowPos + newRegionRowSize - 1;
            var nextTLAnchorColPos = topLeftAnchorColPos + newRegionColSize - 1;

            if (brAnchorRowPos != -1)
            {
                // The old region runs from the top-left to the bottom-right anchor, both included.
                // Rows 2 to 4 give an old size of 3, and 5 new rows give rowDiff = 2, which
                // MoreThanTwoRowLinkedRegionLogic inserts below row 3.
                var oldLinkedRegionRowSize = brAnchorRowPos - topLeftAnchorRowPos + 1;
                var oldLinkedRegionColSize = brAnchorColPos - topLeftAnchorColPos + 1;

                var rowDiff = newRegionRowSize - oldLinkedRegionRowSize;
                var colDiff = newRegionColSize - oldLinkedRegionColSize;

                RunRowLinkedRegionLogic(table, oldLinkedRegionRowSize,
                    rowDiff, topLeftAnchorRowPos, brAnchorRowPos);
                RunColumnLinkedRegionLogic(table, oldLinkedRegionColSize,
                    colDiff, topLeftAnchorColPos, brAnchorColPos);
            }
            else
            {
                using (var cols = table.Columns)
                using (var rows = table.Rows)
                {
                    // The difference is how far the content would run past the table's end. In a
                    // 4-row table anchored at row 2, 3 content rows give 3 - 4 + 2 = 1 extra row,
                    // added at the last row index; zero or negative differences leave the table as
                    // it is.
                    var rowDiff = newRegionRowSize - rows.Count + topLeftAnchorRowPos;
                    var colDiff = newRegionColSize - cols.Count + topLeftAnchorColPos;
                    if (rowDiff > 0)
                    {
                        TwoRowLinkedRegionLogic(table, rowDiff, rows.Count - 1);
                    }
                    if (colDiff > 0)
                    {
                        TwoColumnLinkedRegionLogic(table, colDiff, cols.Count - 1);
                    }
                }
            }

            // The text is written only after the rows and columns are adjusted, so the target
            // cells exist; bookmarks and tags are written only when withlink is set.
            table.FillInRegion(topLeftAnchorRowPos, topLeftAnchorColPos, newRegionRowSize, newRegionColSize, contentText);
            if (withlink)
            {
                destinationId = SetLink(table, uniqueId, destinationId, topLeftAnchorRowPos, topLeftAnchorColPos, nextTLAnchorRowPos, nextTLAnchorColPos);
            }
        }

        private string SetLink(TableWrapper table, string uniqueId, string destinationId, int anchorTopLeftCellRow, int anchorTopLeftCellCol,
            int nextAnchorBottomRightCellRow, int nextAnchorBottomRightCellColumn)
        {
            // LinkInfo is written to the table tag before the anchor bookmarks are created. The
            // bookmarks use the table's ObjectTagId, or the destinationId passed in when that is
            // null.
            table.Tags.SetTag(LinkInfo.TagName, LinkInfo.ToString());
            using (var tableTlCell = table.Cell(anchorTopLeftCellRow, anchorTopLeftCellCol))
            using (var tableBrCell = table.Cell(nextAnchorBottomRightCellRow, nextAnchorBottomRightCellColumn))
            {
                destinationId = WordUtils.CreateAnchorCellBookmarks(tableTlCell, tableBrCell, table.Tags.ObjectTagId ?? destinationId);
            }
            // The stored distance is the offset between the anchors, so anchors (2, 1) and (4, 2)
            // store (2, 1).
            var wordTableInfo = new WordTableInfo(nextAnchorBottomRightCellRow - anchorTopLeftCellRow,
                                      nextAnchorBottomRightCellColumn - anchorTopLeftCellCol);
            table.Tags.SetTag(MelmefenTableAnchorDistanceTag, wordTableInfo.ToString());
            // An existing id, such as the display tag passed by Update, is kept; otherwise the
            // document supplies the next tag.
            table.Tags.SetTag("MELMEFENId", uniqueId ?? WordUtils.GetNextTag(_doc));

            return destinationId;
        }

        private void RunColumnLinkedRegionLogic(TableWrapper table,
            int existingLinkedRegionColSize,
            int colDiff,
            int anchorTopLeftCellCol,
            int currentAnchorBottomRightCellCol)
        {
            // Chooses a resize strategy by the old region width: 1, 2 or more columns. Any other
            // size, including zero or less, takes the default branch.
            switch (existingLinkedRegionColSize)
            {
                case 1:
                    SingleColumnLinkedRegionLogic(table, colDiff, anchorTopLeftCellCol);
                    break;
                case 2:
                    TwoColumnLinkedRegionLogic(table, colDiff, anchorTopLeftCellCol);
                    break;
                default:
                    MoreThanTwoColumnLinkedRegionLogic(table, colDiff, currentAnchorBottomRightCellCol, existingLinkedRegionColSize);
                    break;
            }
        }

        private void RunRowLinkedRegionLogic(TableWrapper table,
            int existingLinkedRegionRowSize,
            int rowDiff,
            int anchorTopLeftCellRow,
            int currentAnchorBottomRightCellRow)
        {
            // Chooses a resize strategy by the old region height: 1, 2 or more rows. Any other
            // size takes the default branch.
            switch (existingLinkedRegionRowSize)
            {
                case 1:
                    SingleRowLinkedRegionLogic(table, rowDiff, anchorTopLeftCellRow);
                    break;
                case 2:
                    TwoRowLinkedRegionLogic(table, rowDiff, anchorTopLeftCellRow);
                    break;
                default:
                    MoreThanTwoRowLinkedRegionLogic(table, rowDiff, currentAnchorBottomRightCellRow, existingLinkedRegionRowSize);
                    break;
            }
        }

        public void SingleRowLinkedRegionLogic(TableWrapper table, int rowDiff, int anchorTopLeftCellRow)
        {
            // Only growth is handled; a one-row region is not shrunk here.
            if (rowDiff > 0)
            {
                using (var rows = table.Rows)
                {
                    // A table with a single row gets its rows one at a time, with event handling
                    // disabled and horizontal borders made visible after each insert. The finally
                    // block turns event handling back on even if an insert fails.
                    if (rows.Count == 1)
                    {
                        try
                        {
                            GlobalSettings.Instance.DisableEventHandling();
                            for (int i = 1; i <= rowDiff; ++i)
                            {
                                table.InsertRowsBelow(1, 0);
                                table.Borders[WordBorderType.WordBorderHorizontal].Visible = true;
                            }
                        }
                        finally
                        {
                            GlobalSettings.Instance.EnableEventHandling();
                        }
                    }
                    else if (anchorTopLeftCellRow == 0)
                    {
                        // A region at the first row gets its new rows above row index 1, and a
                        // region on the last row gets them below the row before it; otherwise they
                        // go below the anchor row.
                        table.InsertRowsAbove(rowDiff, 1);
                    } 
                    else if (anchorTopLeftCellRow + 1 == rows.Count)
                    {
                        table.InsertRowsBelow(rowDiff, anchorTopLeftCellRow - 1);
                    }
                    else
                    {
                        table.InsertRowsBelow(rowDiff, anchorTopLeftCellRow);
                    }
                }
            }
        }

        public void TwoRowLinkedRegionLogic(TableWrapper table, int rowDiff, int anchorTopLeftCellRow)
        {
            using (var rows = table.Rows)
            {
                if (rowDiff > 0)
                {
                    // Growth goes below row 1 in a two-row table, below the anchor when it is the
                    // last row, and otherwise above the row after the anchor.
                    if (rows.Count == 2)
                    {
                        table.InsertRowsBelow(rowDiff, 1);
                    }
                    else if (anchorTopLeftCellRow + 1 == rows.Count)
                    {
                        table.InsertRowsBelow(rowDiff, anchorTopLeftCellRow);
                    }
                    else
                    {
                        table.InsertRowsAbove(rowDiff, anchorTopLeftCellRow + 1);
                    }
                }
                else if (rowDiff < 0)
                {
                    // For shrinking, the difference is made positive. Rows are deleted at the
                    // anchor when it is the last row of a table that has more than two rows, and
                    // otherwise at the row after it. WriteIntoTable also calls this with the last
                    // row index as the anchor.
                    rowDiff = rowDiff * -1;
                    if (anchorTopLeftCellRow == rows.Count - 1 && rows.Count != 2)
                    {
                        table.DeleteRows(rowDiff, anchorTopLeftCellRow);
                    }
                    else
                    {
                        table.DeleteRows(rowDiff, anchorTopLeftCellRow + 1);
                    }
                }
                //else do nothing
            }
        }

        public void MoreThanTwoRowLinkedRegionLogic(TableWrapper table, int rowDiff, int currentAnchorBottomRightCellRow, int existingLinkedRegionRowSize)
        {
            if (rowDiff > 0)
            {
                // Growth inserts rowDiff rows below the row before the bottom-right anchor, with
                // no check on table size.
                table.InsertRowsBelow(rowDiff, currentAnchorBottomRightCellRow - 1);
            }
            else if (rowDiff < 0)
            {
                rowDiff = rowDiff * -1;
                using (var rows = table.Rows)
                {
                    // If the bottom-right anchor is not the table's last row, rows are deleted at
                    // the anchor.
                    if (currentAnchorBottomRightCellRow + 1 != rows.Count)
                    {
                        table.DeleteRows(rowDiff, currentAnchorBottomRightCellRow);
                    }
                    else
                    {
                        // When the region would drop to one row, one row fewer is deleted first
                        // and the last one goes through the two-row logic. A 3-row region whose
                        // bottom-right anchor is row 4, the last row, shrinking by 2 deletes 1 row
                        // at index 3, then calls TwoRowLinkedRegionLogic(-1, 2).
                        if ((existingLinkedRegionRowSize - rowDiff) == 1)
                        {
                            table.DeleteRows(rowDiff - 1, currentAnchorBottomRightCellRow - 1);
                            TwoRowLinkedRegionLogic(table, -1, currentAnchorBottomRightCellRow - rowDiff);
                        }
                        else
                        {
                            table.DeleteRows(rowDiff, currentAnchorBottomRightCellRow - 1);
                        }
                    }
                }
            }
            //else do nothing
        }

        public void SingleColumnLinkedRegionLogic(TableWrapper table, int colDiff, int anchorTopLeftCellCol)
        {
            // Mirrors the single-row logic: only growth is handled, and a one-column table gets
            // its columns one at a time with vertical borders made visible, while event handling
            // is off.
            if (colDiff > 0)
            {
                using (var cols = table.Columns)
                {
                    if (cols.Count == 1)
                    {
                        try
                        {
                            GlobalSettings.Instance.DisableEventHandling();
                            for (int i = 1; i <= colDiff; ++i)
                            {
                                table.InsertColumnsRight(1, 0);
                                table.Borders[WordBorderType.WordBorderVertical].Visible = true;
                            }
                        }
                        finally
                        {
                            GlobalSettings.Instance.EnableEventHandling();
                        }
                    }
                    else if (anchorTopLeftCellCol == 0)
                    {
                        // A region at the first column gets its new columns left of index 1, and a
                        // region on the last column gets them right of the column before it;
                        // otherwise they go right of the anchor.
                        table.InsertColumnsLeft(colDiff, 1);
                    }
                    else if (anchorTopLeftCellCol + 1 == cols.Count)
                    {
                        table.InsertColumnsRight(colDiff, anchorTopLeftCellCol - 1);
                    }
                    else
                    {
                        table.InsertColumnsRight(colDiff, anchorTopLeftCellCol);
                    }
                }
            }
        }

        public void TwoColumnLinkedRegionLogic(TableWrapper table, int colDiff, int anchorTopLeftCellCol)
        {
            using (var cols = table.Columns)
            {
                // Growth goes right of column 0 in a two-column table, right of the anchor when it
                // is the last column, and otherwise left of the column after the anchor.
                if (colDiff > 0)
                {
                    if (cols.Count == 2)
                    {
                        table.InsertColumnsRight(colDiff, 0);
                    }
                    else if (anchorTopLeftCellCol + 1 == cols.Count)
                    {
                        table.InsertColumnsRight(colDiff, anchorTopLeftCellCol);
                    }
                    else
                    {
                        table.InsertColumnsLeft(colDiff, anchorTopLeftCellCol + 1);
                    }
                }
                else if (colDiff < 0)
                {
                    // For shrinking, columns are deleted at the anchor when it is the last column
                    // of a table that has more than two columns, and otherwise at the column after
                    // it.
                    colDiff = colDiff * -1;
                    if (anchorTopLeftCellCol == cols.Count - 1 && cols.Count != 2)
                    {
                        table.DeleteColumns(colDiff, anchorTopLeftCellCol);
                    }
                    else
                    {
                        table.DeleteColumns(colDiff, anchorTopLeftCellCol + 1);
                    }
                }
                //else do nothing
            }
        }

        public void MoreThanTwoColumnLinkedRegionLogic(TableWrapper table, int colDiff,
            int currentAnchorBottomRightCellCol, int existingLinkedRegionColSize)
        {
            if (colDiff > 0)
            {
                // Growth inserts colDiff columns right of the column before the bottom-right
                // anchor.
                table.InsertColumnsRight(colDiff, currentAnchorBottomRightCellCol - 1);
            }
            else if (colDiff < 0)
            {
                using (var cols = table.Columns)
                {
                    colDiff = colDiff * -1;
                    // If the bottom-right anchor is not the table's last column, columns are
                    // deleted at the anchor; otherwise the deletion happens one column earlier.
                    if (currentAnchorBottomRightCellCol + 1 != cols.Count)
                    {
                        table.DeleteColumns(colDiff, currentAnchorBottomRightCellCol);
                    }
                    else
                    {
                        // When the region would drop to one column, one column fewer is deleted
                        // first and the last one goes through the two-column logic with a
                        // difference of -1.
                        if ((existingLinkedRegionColSize - colDiff) == 1)
                        {
                            table.DeleteColumns(colDiff - 1, currentAnchorBottomRightCellCol - 1);
                            TwoColumnLinkedRegionLogic(table, -1, currentAnchorBottomRightCellCol - colDiff);
                        }
                        else
                        {
                            table.DeleteColumns(colDiff, currentAnchorBottomRightCellCol - 1);
                        }
                    }
                }
            }
            //else do nothing
        }

        private void ClearSelection(SelectionWrapper selection)
        {
            // Only one kind of clearing happens: a fully selected table is deleted, otherwise the
            // first selected inline shape, otherwise the selected content.
            if (WordBasePasteOption.IsEntireTableSelected(selection))
            {
                using (var tables = selection.Tables)
                using (var table = tables[0])
                {
                    table.Delete();
                }
                return;
            }
            if (selection.Type == WordSelectionType.WordSelectionInlineShape)
            {
                using (var inlineShapes = selection.InlineShapes)
                using (var inlineShape = inlineShapes[0])
                {
                    inlineShape.Delete();
                }
                return;
            }
            selection.Delete();
        }

        private void AdjustSelectionBetweenExistingTables(WindowWrapper activeWindow)
        {
            using (var selection = activeWindow.Selection)
            using (var selRange = selection.Range)
            {
                // A selection inside a table is moved below that table first, so the new table is
                // not created inside it.
                if (selection.IsWithinTable)
                {
                    using (var tables = selection.GetTables())
                    using (var table = tables[0])
                    {
                        table.MoveSelectionBelowTable();
                    }
                }
                // When the range follows a table, a paragraph is typed and _range is re-pointed at
                // the next range and selected. The new table then starts in its own paragraph
                // rather than directly after the existing one.
                if (selRange.IsFollowsTable)
                {
                    selection.TypeParagraph();
                    if (_range != null)
                    {
                        _range.Dispose();
                    }
                    using (var nextRange = selRange.Next())
                    {
                        _range = DestinationRangeWrapper.GetTopLevelDestinationRangeWrapperFromRangeWrapper(nextRange);
                        _range.Select();
                    }
                }
            }
        }

        private WordTableInfo.Dimensions GetSelectionSize(SelectionWrapper selection)
        {
            var selectionDimensions = new WordTableInfo.Dimensions(0, 0);
            // Text-like selections, and row selections that do not cover a whole table, give no
            // size (0, 0), so SetTableDimensions leaves the defaults.
            if (selection.Type == WordSelectionType.WordNoSelection ||
                selection.Type == WordSelectionType.WordSelectionColumn ||
                selection.Type == WordSelectionType.WordSelectionIP ||
                selection.Type == WordSelectionType.WordSelectionNormal ||
                selection.Type == WordSelectionType.WordSelectionBlock ||
                selection.Type == WordSelectionType.WordSelectionFrame ||
                (selection.Type == WordSelectionType.WordSelectionRow && !WordBasePasteOption.IsEntireTableSelected(selection)))
            {
                return selectionDimensions;
            }

            // A single inline or floating shape supplies both width and height; selections with
            // more than one shape give no size.
            if (selection.Type == WordSelectionType.WordSelectionInlineShape)
            {
                using (var inlineShapes = selection.InlineShapes)
                {
                    if (inlineShapes.Count == 1)
                    {
                        using (var inlineShape = inlineShapes[0])
                        {
                            selectionDimensions.Width = inlineShape.Width;
                            selectionDimensions.Height = inlineShape.Height;
                        }
                    }
                }
                return selectionDimensions;
            }
            if (selection.Type == WordSelectionType.WordSelectionShape)
            {
                using (var shapeRange = selection.ShapeRange)
                {
                    if (shapeRange.Count == 1)
                    {
                        using (var floatingShape = shapeRange[0])
                        {
                            selectionDimensions.Width = floatingShape.Width;
                            selectionDimensions.Height = floatingShape.Height;
                        }
                    }
                }
                return selectionDimensions;
            }

            // A row selection covering the whole table supplies only the table's width, and height
            // stays 0; any other selection type returns (0, 0).
            if (selection.Type == WordSelectionType.WordSelectionRow && WordBasePasteOption.IsEntireTableSelected(selection))
            {
                using (var tables = selection.Tables)
                using (var table = tables[0])
                {
                    selectionDimensions.Width = table.Width;
                }
            }
            return selectionDimensions;
        }
    }
}
