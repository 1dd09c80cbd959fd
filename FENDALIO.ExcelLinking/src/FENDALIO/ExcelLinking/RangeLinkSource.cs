/*
 * Turns an Excel range into link data: it records where the range lives, then captures a picture
 * of it through the clipboard along with its text, optionally recoloring fonts and fills first.
 * Either constructor leaves a LinkInfo and a live source Range, and Export then drives the work:
 * it changes Excel's screen state for the duration, lifts autofilters while keeping their hidden
 * rows and columns hidden, and picks a plain or a formatted capture. The formatted path backs up
 * the range's formats and per-cell font colors to a hidden scratch sheet, applies the configured
 * colors, captures, then copies everything back and deletes that sheet. The private fields carry
 * state between these steps, so the backup must come before FormatRange and the restore must
 * follow the capture.
 */
namespace FENDALIO.ExcelLinking
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;

    using FENDALIO.Collections;
    using FENDALIO.ComWrappers;
    using FENDALIO.ExcelUndo.AutoFilter;
    using FENDALIO.ExcelWrappers;
    using FENDALIO.ExcelWrappers.Utils;
    using FENDALIO.Interfaces;
    using FENDALIO.Linking;
    using FENDALIO.Linking.Helper;
    using FENDALIO.Logging;
    using FENDALIO.Notification;
    using FENDALIO.Notification.ToastNotification;
    using FENDALIO.OfficeWrappers;
    using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
    using FENDALIO.Settings;
    using FENDALIO.Utilities;
    using FENDALIO.Utilities.Graphics;
    using FENDALIO.Utilities.Helper;
    using FENDALIO.WindowsHelper;

    using MITEZA.Linking;
    using MITEZA.Localization;
    using MITEZA.WindowsHelper;

    using Application = FENDALIO.ExcelWrappers.Application;
    using Worksheet = FENDALIO.ExcelWrappers.Worksheet;
    using Workbook = FENDALIO.ExcelWrappers.Workbook;
    using Range = FENDALIO.ExcelWrappers.Range;
    using Font = FENDALIO.ExcelWrappers.Font;
    using TextInfo = FENDALIO.Linking.TextInfo;

    /// <summary>
    /// Implements the ILinkSource contract over an Excel range.
    /// </summary>
    public class RangeLinkSource : ILinkSource, IDisposable
    {
        private const int CellCountWarningThreshold = 2500;
        /// <summary>
        /// ColorIndex value that the color readers treat as "the range has no single color", which
        /// makes GetColorIndexesForRangeRecursive split the range into columns and then cells.
        /// </summary>
        private const int NullColorIndex = -1;
        /// <summary>
        /// Maximum length kept for a link name; longer names are cut to this many characters and
        /// get "..." appended, so a stored name is at most 103 characters.
        /// </summary>
        private const int RangeNameCharLimit = 100;
        /// <summary>
        /// Name handed to GetScratchSheet for the sheet that holds the formatting backup during a
        /// formatted capture; RestoreFormatting deletes that sheet again.
        /// </summary>
        public const string ScratchSheetHiddenWorksheetName = "MELMEFEN_LinkingScratchSheet";

        /// <summary>
        /// True only when built from an existing LinkInfo; it skips pushing and popping Excel state
        /// in Export and, together with _destinationType, decides whether RangeInfo is rebuilt and
        /// whether formatting is applied.
        /// </summary>
        private readonly bool _usedForUpdate;
        /// <summary>
        /// Read only when _usedForUpdate is true; a PresentationChart destination is the one update
        /// case that rebuilds RangeInfo and allows recoloring.
        /// </summary>
        private readonly DestinationType _destinationType;
        /// <summary>
        /// Workbook and range wrappers are owned by this object and released in Dispose.
        /// </summary>
        private Workbook _workbook;
        private Range _sourceRange;
        private LinkInfo _linkInfo;
        /// <summary>
        /// Font color to the list of A1 cell addresses that had that color, filled by
        /// PersistColorInfo before recoloring and replayed by RestoreRangeColors afterwards so each
        /// cell gets its original font color back.
        /// </summary>
        private readonly Dictionary<Color, List<string>> _colorsToCellsAddressess = new SerializableDictionary<Color, List<string>>();

        /// <summary>
        /// Gridline setting of the source sheet's window captured in PersistFormatting, because
        /// FormatRange may change it; RestoreFormatting puts it back only if it differs.
        /// </summary>
        private bool _persistDisplayGridlines;
        /// <summary>
        /// Scratch-sheet range sized like the source, starting at A1; RestoreFormatting copies
        /// formats from it back onto the source and uses it to find the scratch sheet to delete.
        /// </summary>
        private Range _persistFormattingRange;
        /// <summary>
        /// Relative address of the scratch sheet's first cell, used as the anchor when mapping
        /// source cells to their backup copies.
        /// </summary>
        private string _scratchRangeFirstCellAddress;
        /// <summary>
        /// Recolor settings loaded by SetReColorProperties; FormattingRequired and FormatRange read
        /// them, so they must be loaded first.
        /// </summary>
        private LinkingFontColors _linkingFontColors;
        private LinkingFillColors _linkingFillColors;
        
        /// <summary>
        /// Workbook color palette captured before recoloring; SetPreserveColorIndexes may overwrite
        /// palette slots, and RestoreFormatting writes this back when it is not null.
        /// </summary>
        private object colorPalette = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeLinkSource"/> class.
        /// </summary>
        /// <param name="sourceRange">The excel range that will be linked.</param>
        public RangeLinkSource(Range sourceRange)
        {
            // Cloned so this object owns its own wrapper and can dispose it without affecting the
            // caller's range.
            _sourceRange = sourceRange.Clone();

            using (Worksheet srcSheet = _sourceRange.Worksheet)
            {
                _workbook = srcSheet.Workbook;
                _usedForUpdate = false;
                // A placeholder destination; it is never read because _usedForUpdate is false for
                // links created from a fresh range.
                _destinationType = (DestinationType)(-1);
                // Must run after _workbook is set, since it reads the workbook's path, name and
                // names collection.
                PopulateLinkInfo();
            }
        }

        /// <summary>
        /// Builds a source for updating an existing link: the stored LinkInfo is used to locate the
        /// range again in the given workbook, and its fields are refreshed from what is found.
        /// </summary>
        public RangeLinkSource(LinkInfo li, DestinationType destinationType, Workbook wb)
        {
            _usedForUpdate = true;
            _destinationType = destinationType;
            _linkInfo = li;
            _workbook = wb;

            // create the source range.
            PopulateRange();
        }

        // IDisposable
        public void Dispose()
        {
            // The workbook wrapper is disposed here whichever constructor supplied it, so a caller
            // passing one in hands that wrapper over to this object.
            if (_workbook != null)
            {
                _workbook.Dispose();
                _workbook = null;
            }

            if (_sourceRange != null)
            {
                _sourceRange.Dispose();
                _sourceRange = null;
            }

            if (_persistFormattingRange != null)
            {
                _persistFormattingRange.Dispose();
                _persistFormattingRange = null;
            }
        }

        public static bool CheckRangeCountWarningThreshold(Range sourceRange)
        {
            var result = true;
            int rangeCount = 0;

            using (Areas areas = sourceRange.Areas)
            {
                foreach (Range nextRange in areas)
                {
                    using (nextRange)
                    {
                        rangeCount += nextRange.Count;
                    }
                }
            }

            return result;
        }

        public LinkInfo LinkInfo
        {
            get { return _linkInfo; }
        }

        #region ILinkSource Members

        /// <summary>
        /// Exports this source as linkinfo along with info, screenshots, and visible data.
        /// </summary>
        public LinkInfo Export(bool copy = false)
        {
            using (Application app = _workbook.Application)
            {
                ExcelState excelState = null;
                Range hiddenRowsInSourceRange = null;
                Range hiddenColumnsInSourceRange = null;
                try
                {
                    // A workbook with protected structure ends the export before any Excel state
                    // is changed, returning null after a persistent toast; callers must handle the
                    // null.
                    if (_workbook.ProtectStructure)
                    {
                        var message = string.Format(ResourceStrings.UpdateLinkOnWorkbookProtectStructure, _workbook.Name);
                        ToastNotificationManager.Instance.Show(message, ToastNotificationType.Persistent);
                        return null;
                    }

                    // save the excel screen states...
                    if (!_usedForUpdate)
                    {
                        // New links capture with screen updating, alerts, background error
                        // checking and comment indicators off in normal view, keeping the
                        // selection; Push applies these and remembers the previous values.
                        excelState = new FENDALIO.ExcelWrappers.ExcelState(_workbook)
                                         {
                                             ActiveWindowView = ExcelState.ExcelWindowView.xlNormalView,
                                             ScreenUpdating = ExcelState.ExcelStatus.xlOff,
                                             DisplayAlerts = ExcelState.ExcelStatus.xlOff,
                                             BackgroundErrorChecking = ExcelState.ExcelStatus.xlOff,
                                             DisplayCommentIndicator = ExcelState.ExcelCommentDisplayMode.xlNoIndicator,
                                             MaintainSelection = true
                                         };
                        // When copying, calculation is set to manual so recalculation does not run
                        // during the capture; Pop restores the previous mode.
                        if (copy)
                        {
                            excelState.Calculation = ExcelState.ExcelCalculationStatus.xlCalculationManual;
                        }

                        // Paired with Pop in the finally block, which runs only under the same
                        // !_usedForUpdate condition.
                        excelState.Push();
                    }

                    using (var sourceSheet = _sourceRange.Worksheet)
                    {
                        AutoFilterBackup afBackup = null;
                        // Hidden rows and columns are collected before the filters are backed up
                        // and deactivated, so the set reflects what the filtered sheet was hiding.
                        if (sourceSheet.IsAutoFilterMode)
                        {
                            hiddenRowsInSourceRange = GetHiddenRowsInSourceRange(_sourceRange);
                            hiddenColumnsInSourceRange = GetHiddenColumnsInSourceRange(_sourceRange);
                            Algorithm.Try(() =>
                                {
                                    // make a backup of the filters
                                    afBackup = AutoFilterBackup.Create(sourceSheet);
                                    sourceSheet.DeactivateAutoFilters();
                                });
                        }

                        // New links always rebuild RangeInfo; updates rebuild it for every
                        // destination except a presentation chart, where the stored RangeInfo is
                        // kept.
                        if (!_usedForUpdate)
                        {
                            // create the rangeinfo.
                            _linkInfo.RangeInfo = new RangeInfo(_sourceRange);
                        }
                        else if (_destinationType != DestinationType.PresentationChart)
                        {
                            _linkInfo.RangeInfo = new RangeInfo(_sourceRange);
                        }

                        //// we want the fully qualified source for the whole range and..
                        _sourceRange.Address.Format = Address.CellFormat.Absolute;
                        // The address is taken in absolute form and stored again here, so a range
                        // that moved since creation gets its current location.
                        _linkInfo.Address = _sourceRange.Address.ToString(_sourceRange.Address, false);

                        // hide again the rows and columns that were hidden in the source range
                        if (hiddenRowsInSourceRange != null)
                        {
                            // Rows and columns hidden by the filter are hidden again so the
                            // picture and text taken next are captured with them hidden, as they
                            // were on screen.
                            hiddenRowsInSourceRange.TrySetEntireRowHidden(true);
                        }

                        if (hiddenColumnsInSourceRange != null)
                        {
                            hiddenColumnsInSourceRange.TrySetEntireColumnHidden(true);
                        }

                        // Reloads the recolor settings on every export so FormattingRequired and
                        // FormatRange see the current settings rather than those from
                        // construction.
                        SetReColorProperties();

                        // check if formatting is required. If not, we can just continue...
                        if (FormattingRequired())
                        {
                            // The formatted path backs up formats, recolors, captures and
                            // restores; the plain path captures the range as it stands.
                            SetFormattedRangeInfo(app, sourceSheet);
                        }
                        else
                        {
                            SetRangeLinkInfo(app, _sourceRange);
                        }

                        // unhide the rows and columns again...
                        if (hiddenRowsInSourceRange != null)
                        {
                            // These rows and columns are unhidden before the filters are restored,
                            // which then reapply their own hiding.
                            hiddenRowsInSourceRange.TrySetEntireRowHidden(false);
                        }

                        if (hiddenColumnsInSourceRange != null)
                        {
                            hiddenColumnsInSourceRange.TrySetEntireColumnHidden(false);
                        }

                        if (afBackup != null)
                        {
                            // Filter restore failures go through Algorithm.Try, and the backup
                            // reference is dropped once used.
                            Algorithm.Try(() =>
                              {
                                  afBackup.Restore(sourceSheet);
                              });

                            afBackup = null;
                        }


                        using (var name = _workbook.Names)
                        {
                            // Records how many defined names the workbook has at export time.
                            _linkInfo.WorkbookNameRangeCount = name.Count;
                        }
                    }
                }
                catch (COMException e)
                {
                    // Cut/copy mode is cleared first so Excel does not stay in copy mode after a
                    // failed capture.
                    TurnOffCutCopyMode();
                    // Only this error code with the CopyPicture message (the form SetRangeLinkInfo
                    // rethrows) becomes a message box and a null result; every other COM error
                    // propagates after cut/copy mode is cleared.
                    if (e.ErrorCode == -2146827284 && !string.IsNullOrEmpty(e.Message) && e.Message.Contains("CopyPicture method of Range class failed"))
                    {
                        OfficeMessageBox.Instance.Show(ResourceStrings.Excel_Copy_CopyFailed);
                        return null;
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    // restore the screen and stuff...
                    if (!_usedForUpdate && excelState != null)
                    {
                        // Restores the screen, alert, calculation and view state pushed above,
                        // whether the export succeeded, returned null or threw.
                        excelState.Pop();
                    }

                    if (hiddenRowsInSourceRange != null)
                    {
                        hiddenRowsInSourceRange.Dispose();
                    }

                    if (hiddenColumnsInSourceRange != null)
                    {
                        hiddenColumnsInSourceRange.Dispose();
                    }
                }

                // Returns the same LinkInfo instance this object holds, filled in by the steps
                // above.
                return _linkInfo;
            }
        }

        #endregion

        /// <summary>
        /// Fills a new LinkInfo from the live range: workbook path and file name, sheet name,
        /// absolute address, a name derived from the range, the workbook's name count and a display
        /// name.
        /// </summary>
        private void PopulateLinkInfo()
        {
            using (Worksheet wksht = _sourceRange.Worksheet)
            {
                // SourceType is always Excel for this source.
                _linkInfo = new LinkInfo { Path = _workbook.Path, SourceType = SourceType.Excel, Sheet = wksht.Name };

                //// we want the fully qualified source for the whole range and..
                _sourceRange.Address.Format = Address.CellFormat.Absolute;
                _linkInfo.Address = _sourceRange.Address.ToString(_sourceRange.Address, false);
                _linkInfo.FileName = _workbook.Name;
                _linkInfo.Name = _sourceRange.GetNameFromRange();

                using (var name = _workbook.Names)
                {
                    _linkInfo.WorkbookNameRangeCount = name.Count;
                }

                // Example: a 130-character name becomes its first 100 characters plus "...", 103
                // characters in all.
                if (_linkInfo.Name.Length > RangeNameCharLimit)
                {
                    _linkInfo.Name = _linkInfo.Name.Substring(0, RangeNameCharLimit) + "...";
                }

                // Runs last because it reads _sourceRange and writes into the LinkInfo just built.
                SetLinkInfoDisplayName();
            }
        }

        /// <summary>
        /// Updates a stored LinkInfo from the range found in the workbook; loadNewName controls
        /// whether the name is re-derived from the range or the stored name is kept.
        /// </summary>
        private void RefreshLinkInfo(bool loadNewName)
        {
            using (Worksheet sourceSheet = _sourceRange.Worksheet)
            {
                //If our path is not a valid cloud path that means the file has been moved to local,
                //then we need change the source path to local
                if (!CloudLinking.IsLinkPathCloudEnabled(FENDALIO.Linking.Helper.LinkingPathHelper.Combine(LinkInfo.Path, LinkInfo.FileName)))
                {
                    // When the stored path plus file name is not a cloud-enabled link path, the
                    // path is replaced with the workbook's current path; a cloud path is left as
                    // stored.
                    LinkInfo.Path = _workbook.Path;
                }

                _linkInfo.SourceType = SourceType.Excel;
                _linkInfo.Sheet = sourceSheet.Name;

                //// we want the fully qualified source for the whole range and..
                _sourceRange.Address.Format = Address.CellFormat.Absolute;
                _linkInfo.Address = _sourceRange.Address.ToString(_sourceRange.Address, false);
                _linkInfo.FileName = _workbook.Name;

                // The name is re-derived only when the caller passes true; otherwise the stored
                // name is kept but still cut to the length limit below.
                if (loadNewName)
                {
                    _linkInfo.Name = _sourceRange.GetNameFromRange();
                }

                if (_linkInfo.Name.Length > RangeNameCharLimit)
                {
                    _linkInfo.Name = _linkInfo.Name.Substring(0, RangeNameCharLimit) + "...";
                }

                // A custom display name is kept and becomes the default as well; otherwise the
                // display name is recomputed from the first cell.
                if (!_linkInfo.HasCustomDisplayName)
                {
                    SetLinkInfoDisplayName();
                }
                else
                {
                    _linkInfo.DefaultDisplayName = LinkInfo.DisplayName;
                }
            }
        }

        /// <summary>
        /// Locates the range for an update; it may run only once per object, which the exception
        /// below enforces.
        /// </summary>
        private void PopulateRange()
        {
            if (_sourceRange != null)
            {
                throw new Exception("Source Range has already been populated!");
            }

            bool hasNameBeenChanged;

            // hasNameBeenChanged comes back from the lookup, and RefreshLinkInfo is told to reload
            // the name only when it is false.
            _sourceRange = ExcelUtils.GetRange(_workbook, _linkInfo, false, out hasNameBeenChanged);

            // refresh stuff in the link info.
            RefreshLinkInfo(!hasNameBeenChanged);
        }

        #region Range info, image, and text methods...

        /// <summary>
        /// Decides whether the formatted capture path runs: shared and structure-protected
        /// workbooks are refused with a one-time toast each, updates qualify only for presentation
        /// charts, and otherwise a font or fill recolor option must be on.
        /// </summary>
        private bool FormattingRequired()
        {
            var warningMessage = string.Empty;

            // We do not support linking to shared workbooks
            if (_workbook.MultiUserEditing)
            {
                warningMessage = ResourceStrings.Linking_SharedWorkbook_Not_Supported;

                // DisplayedMessageTracker keeps each warning to a single toast while the flag
                // stays set, even across many exports.
                if (!DisplayedMessageTracker.Instance.SharedWorkbookWarningDisplayed)
                {
                    ToastNotificationManager.Instance.Show(warningMessage, ToastNotificationType.Persistent);
                    DisplayedMessageTracker.Instance.SharedWorkbookWarningDisplayed = true;
                }

                return false;
            }

            // Apply no formatting when the workbook structure is protected
            if (_workbook.ProtectStructure)
            {
                warningMessage = string.Format(ResourceStrings.General_Linking_FormattingNotAppliedToProtectedWorkbook, _workbook.Name);

                if (!DisplayedMessageTracker.Instance.ProtectedWorkbookWarningDisplayed)
                {
                    ToastNotificationManager.Instance.Show(warningMessage, ToastNotificationType.Persistent);
                    DisplayedMessageTracker.Instance.ProtectedWorkbookWarningDisplayed = true;
                }

                return false;
            }

            //On update, formatting is only applied for a presentation chart
            if ((_usedForUpdate) && (_destinationType != DestinationType.PresentationChart))
            {
                return false;
            }

            // Both settings objects may be null, in which case that option counts as off; true if
            // either recolor option is on.
            if ((_linkingFontColors != null && _linkingFontColors.FontColorOption) || (_linkingFillColors != null && _linkingFillColors.FillColorOption))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adapter with swapped parameter order for the plain capture path.
        /// </summary>
        private void SetRangeLinkInfo(Application app, Range range)
        {
            this.SetRangeLinkInfo(range, app);
        }

        /// <summary>
        /// Reads the CoreSettings for various properties and asigns them to local variables.
        /// </summary>
        private void SetReColorProperties()
        {
            _linkingFontColors = CoreSettings.Instance.RecolorFontColorsProperty;
            _linkingFillColors = CoreSettings.Instance.RecolorFillColorsProperty;
        }

        private void SetFormattedRangeInfo(Application app, Worksheet sourceSheet)
        {
            // The active sheet is remembered because the backup and restore steps activate other
            // sheets; it is activated again in the finally block.
            using (ISheet sheet = app.GetActiveSheet())
            {
                PersistFormatting(app, sourceSheet);
                try
                {
                    FormatRange(_sourceRange, app, sourceSheet);
                    SetRangeLinkInfo(_sourceRange, app);
                }
                finally
                {
                    // Runs even when recoloring or capture throws, so the source gets its formats
                    // and colors back and the scratch sheet is deleted.
                    RestoreFormatting(app, sourceSheet);
                    sheet.Activate();
                }
            }
        }

        /// <summary>
        /// Makes a copy of the source range and saves them to a new worksheet.
        /// </summary>
        private void PersistFormatting(Application app, Worksheet sourceSheet)
        {
            // copy formatting ranges to regular worksheet
            using (Worksheet scratchSheet = _workbook.GetScratchSheet(ScratchSheetHiddenWorksheetName))
            {
                // The first cell's address is stored as the anchor for mapping source cells to
                // their copies on the scratch sheet.
                using (Range firstCell = scratchSheet.GetFirstCell())
                {
                    _scratchRangeFirstCellAddress = firstCell.Address.CellPart(true);

                    using (Workbook workbook = sourceSheet.Workbook)
                    {
                        // The palette is saved before any color work because
                        // SetPreserveColorIndexes may write into it.
                        SaveColorPalette(workbook);
                    }

                    ////Backup source formatting.
                    CopyRangeFormatting(_sourceRange, firstCell, sourceSheet, scratchSheet);
                    // A second format copy runs only when the range's font color index is null,
                    // meaning cells differ in font color.
                    BackupSourceDataWithFormatting(_sourceRange, sourceSheet, scratchSheet);

                    // remember the range where formatting has been saved.
                    _persistFormattingRange = GetMatchedSizeRange(_sourceRange, scratchSheet);
                }
            }

            //Build a list of colors to string of cell addresses. 
            PersistColorInfo();

            // Gridlines are a window setting, so the source sheet is activated first to read the
            // value from the window showing it.
            sourceSheet.Activate();
            using (Window window = app.GetActiveWindow())
            {
                _persistDisplayGridlines = window.DisplayGridlines;
            }
        }

        /// <summary>
        /// Holds the palette object as returned; RestoreColorPalette writes it back only when it is
        /// not null.
        /// </summary>
        private void SaveColorPalette(Workbook wb)
        {
            this.colorPalette = wb.GetColorPalette();
        }

        /// <summary>
        /// Copies the source range again and pastes only its formats at the scratch sheet's first
        /// cell; this happens only when the font is null or its color index is null.
        /// </summary>
        private void BackupSourceDataWithFormatting(Range sourceRange, Worksheet sourceSheet, Worksheet scratchSheet)
        {
            using (Font font = sourceRange.Font)
            {
                // A null font wrapper is treated the same as a mixed font color.
                if (font == null || (font.IsColorIndexNull()))
                {
                    CopyRangeWithRetry(sourceRange, sourceSheet, 5);

                    using (Range destinationCellRange = scratchSheet.GetFirstCell())
                    {
                        destinationCellRange.PasteSpecial(ExcelPasteType.xlPasteFormats, ExcelPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies each recorded font color to all cells that had it, using one union range per
        /// color so each color takes one font write.
        /// </summary>
        private void RestoreRangeColors(bool restoreOnlyCellsWithUndefinedColor)
        {
            using (Worksheet worksheet = _sourceRange.Worksheet)
            {
                foreach (var kvp in _colorsToCellsAddressess)
                {
                    Color color = kvp.Key;
                    List<string> cellAddressList = kvp.Value;
                    SetColorToRanges(color, cellAddressList, worksheet);
                }
            }
        }

        /// <summary>
        /// Joins the addresses into a single union range and sets its font color once; an empty
        /// list sets nothing. Example: "A1", "B2", "C3" make A1, then A1∪B2, then that union with
        /// C3.
        /// </summary>
        private static void SetColorToRanges(Color storedColor, List<string> addressList, Worksheet worksheet)
        {
            List<Range> rangeList = new List<Range>();

            try
            {
                Range unionRange = null;
                for (int i = 0; i < addressList.Count; i++)
                {
                    if (unionRange == null)
                    {
                        Range nextUnionRange = worksheet.GetRange(addressList[i]);
                        unionRange = nextUnionRange;

                        rangeList.Add(nextUnionRange);
                    }
                    else
                    {
                        Range newRange = worksheet.GetRange(addressList[i]);
                        // Every range created, including each intermediate union, is added to
                        // rangeList so all of them are released in the finally block.
                        Range nextUnionRange = Range.Union(unionRange, newRange);
                        unionRange = nextUnionRange;

                        rangeList.Add(newRange);
                        rangeList.Add(nextUnionRange);
                    }
                }

                if (unionRange != null)
                {
                    using (Font font = unionRange.Font)
                    {
                        font.Color = storedColor;
                    }

                    rangeList.Add(unionRange);
                }
            }
            finally
            {
                // Releases every wrapper created above, even if a GetRange, Union or color write
                // throws.
                DisposableListManager.DisposeAndClear(rangeList);
            }
        }

        private void CopyDataWithFormattingFromScratchSheet(List<string> cellsList)
        {
            int offsetFromRowIndex, offsetFromColIndex;
            ExcelAddinUtils.GetDifferenceBetweenCellAddresses(_sourceRange.Address.CellPart(true), _scratchRangeFirstCellAddress, out offsetFromRowIndex, out offsetFromColIndex);
            int shiftedRow = 0;
            int shiftedCol = 0;

            using (Worksheet scratchWorksheet = _persistFormattingRange.Worksheet)
            using (Worksheet sourceSheet = _sourceRange.Worksheet)
            {
                for (int i = 0; i < cellsList.Count; i++)
                {
                    ExcelAddinUtils.ShiftCellAddress(cellsList[i], offsetFromRowIndex, offsetFromColIndex, ref shiftedRow, ref shiftedCol);
                    using (Range originRange = scratchWorksheet.GetCellRange(shiftedRow, shiftedCol))
                    using (Range destinationRange = sourceSheet.GetRange(cellsList[i]))
                    {
                        CopyRangeWithRetry(originRange, scratchWorksheet, 5);
                        destinationRange.Select();
                        sourceSheet.Paste();
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the Mapping of colors to cell address
        /// </summary>
        private void PersistColorInfo()
        {
            // Builds the color-to-addresses map by reading font colors as a row-by-column array
            // and turning each position back into an A1 address relative to the range's first
            // cell.
            int sourceRangeRowCount = _sourceRange.RowCount;
            int sourceRangeColumnCount = _sourceRange.ColumnCount;

            // A range whose address yields no tokens records no colors, and RestoreRangeColors
            // then has nothing to reapply.
            if (_sourceRange.Address.TokenizedAddressList.Count == 0)
            {
                return;
            }

            // Only the first address token is used for the origin, so addresses are computed as if
            // the range were one block starting there.
            int startingRowIndex = int.Parse(_sourceRange.Address.TokenizedAddressList[0].LowRow);
            int startingColIndex = ExcelAddinUtils.ExcelColumnNameToNumber(_sourceRange.Address.TokenizedAddressList[0].LowCol);
            
            var colorArray = GetColorIndexesForRange(_sourceRange);
            
            for (var rowIndex = 0; rowIndex < sourceRangeRowCount; rowIndex++)
            {
                for (var colIndex = 0; colIndex < sourceRangeColumnCount; colIndex++)
                {
                    Color color = colorArray[rowIndex, colIndex];
                    if (_colorsToCellsAddressess.ContainsKey(color))
                    {
                        // Example: for B2:C3, startingRow is 2 and startingCol is 2, so
                        // colorArray[0,1] maps to column name 1+2 and row 0+2, giving "C2".
                        _colorsToCellsAddressess[color].Add(string.Format("{0}{1}", ExcelAddinUtils.GetExcelColumnName(colIndex + startingColIndex), rowIndex + startingRowIndex));
                    }
                    else
                    {
                        _colorsToCellsAddressess.Add(color, new List<string> { string.Format("{0}{1}", ExcelAddinUtils.GetExcelColumnName(colIndex + startingColIndex), rowIndex + startingRowIndex) });
                    }
                }
            }
        }

        ///<summary>
        /// Perfoms Matrix transpose of an array of Color
        ///</summary>
        /// <param Name="array"> </param>
        /// <returns>Transposed Matrix</returns>
        private Color[,] TransposeArray(Color[][] array)
        {
            // Turns the column-major jagged array from the recursive reader into a [row, column]
            // array. Example: two columns of three colors give a 3-by-2 result where [r,c] is
            // array[c][r]; an empty input gives a 0-by-0 array.
            var ax = array.Length;
            var ay = (ax > 0) ? array[0].Length : 0;
            var transarray = new Color[ay,ax];

            for(var x=0; x<ay; x++)
                for(var y=0; y<ax; y++)
                {
                    transarray[x,y] = array[y][x];
                }
            return transarray;
        }

        /// <summary>
        /// Returns the font colors of the range in a 2D array
        /// </summary>
        /// <param Name="range"> Excel Source Range</param>
        /// <returns> 2D array of the font colors, indexed by row and column</returns>
        private Color[,] GetColorIndexesForRange(Range range)
        {
            // The recursive reader returns colors per column, and the transpose lets
            // PersistColorInfo index them as [row, column].
            Color[][] rangeColorIndexes = GetColorIndexesForRangeRecursive(range);
            return TransposeArray(rangeColorIndexes);
        }

        /// <summary>
        /// Returns one color array per column: when the whole range has a single font color it
        /// fills every slot with it; otherwise it recurses into each column, and for a single
        /// column reads each cell's color.
        /// </summary>
        private Color[][] GetColorIndexesForRangeRecursive(Range range)
        {

            var rangeRowCount = range.RowCount;
            var rangeColumnCount = range.ColumnCount;
            Color[][] colors = new Color[rangeColumnCount][];

            using (var excelfont = range.Font)
            {
                // A color index other than the mixed marker means every cell shares
                // excelfont.Color, so no per-cell reads are needed.
                if (excelfont.ColorIndex != NullColorIndex)
                {
                    for (int xCount = 0; xCount < rangeColumnCount; xCount++)
                    {
                        colors[xCount] = new Color[rangeRowCount];
                        for (int yCount = 0; yCount < rangeRowCount; yCount++)
                        {
                            colors[xCount][yCount] = excelfont.Color;
                        }
                    }
                    return colors;
                }
            }
            // Example: a 3-row by 2-column range with mixed colors recurses into each column; each
            // call returns one array of 3 colors, taken here as its element 0.
            if (rangeColumnCount > 1)
            {
                for (var i = 0; i < rangeColumnCount; i++)
                {
                    using (var columns = range.Columns)
                    using (var column = columns[i])
                    {
                        // A single column yields a one-element outer array, so [0] is that
                        // column's colors.
                        colors[i] = GetColorIndexesForRangeRecursive(column)[0];
                    }
                }
            }
            else
            {
                colors[0] = new Color[rangeRowCount];
                for (var j = 0; j < rangeRowCount; j++)
                {
                    using (var c = range.Cells)
                    using (var cell = c[j])
                    using (var excelFont = cell.Font)
                    {
                        // A cell whose own color index is the mixed marker has several colors
                        // within its text; with table text formatting enabled, the first
                        // character's font color stands for the cell.
                        if (excelFont.ColorIndex == NullColorIndex && UserOfficeSettings.Default.IsTableTextFormattingEnabled)
                        {
                            using(var characters = cell.GetCharacters(1, 1))
                                colors[0][j] = characters.Font.Color;
                        }
                        else
                        {
                            colors[0][j] = excelFont.Color;
                        }

                    }
                }
            }

            return colors;
        }

        private void SafeRenameSheet(Worksheet sheet, string ScratchSheetHiddenWorksheetName)
        {
            try
            {
                sheet.Name = ScratchSheetHiddenWorksheetName;
            }
            catch (Exception ex)
            {
                TraceLogger.Instance.Get(TraceCategory.Linking).TraceEvent(TraceEventType.Error, 112, ex.Message);
            }
        }

        // restore formatting in source by copying over formatting from scratch worksheet.
        private void RestoreFormatting(Application app, Worksheet sourceSheet)
        {
            // The scratch sheet and its workbook are reached through _persistFormattingRange, so
            // PersistFormatting must have set it first.
            using (Worksheet scratchSheet = _persistFormattingRange.Worksheet)
            using (Workbook workbook = scratchSheet.Workbook)
            {
                RestoreColorPalette(workbook);
                // Format paste brings back formats from the backup; the per-cell font colors
                // recorded earlier are then written on top of them.
                CopyRangeFormatting(_persistFormattingRange, _sourceRange, scratchSheet, sourceSheet);
                bool restoreOnlyCellsWithUndefinedColor = RegistryOfficeSettings.Default.SpeedUpCopyWithLinkColoring;
                RestoreRangeColors(restoreOnlyCellsWithUndefinedColor);
                //Restore previous states
                app.DisplayAlerts = false;
                // Alerts are off so Excel deletes the scratch sheet without asking for
                // confirmation.
                scratchSheet.Delete();
                // The source sheet is activated so the active window read next is the one whose
                // gridlines were saved.
                sourceSheet.Activate();
                using (Window window = app.GetActiveWindow())
                {
                    if (window.DisplayGridlines != _persistDisplayGridlines)
                    {
                        window.DisplayGridlines = _persistDisplayGridlines;
                    }
                }
            }
        }

        private void RestoreColorPalette(Workbook wb)
        {
            if (this.colorPalette != null)
            {
                wb.SetColorPalette(this.colorPalette);
            }
        }

        #endregion

        /// <summary>
        /// Applies the configured recolor to the range and the gridline preference to its window; a
        /// protected sheet is temporarily set to allow cell formatting and its original setting is
        /// put back in the finally block.
        /// </summary>
        private void FormatRange(Range range, Application app, Worksheet sourceSheet)
        {
            //Save the Worksheet protection setting
            using (Protection originalSheetProtection = sourceSheet.Protection)
            {
                // Saved before any change so the finally block can put back exactly the original
                // AllowFormattingCells value.
                bool originalAllowFormattingCellsSetting = originalSheetProtection.AllowFormattingCells;
                bool isOriginalWorksheetProtected = sourceSheet.ProtectContents;

                try
                {
                    if (isOriginalWorksheetProtected)
                    {
                        // Reprotects the sheet allowing cell formatting, which lets the color
                        // writes below succeed on protected content.
                        sourceSheet.ProtectAllowingFormattingCells(true);
                    }

                    if (_linkingFontColors.FontColorOption || _linkingFillColors.FillColorOption)
                    {
                        // Two cases follow: mixed colors with a preserve option get per-cell
                        // recoloring through palette indexes, and everything else gets one
                        // whole-range write per option unless the current color is on the preserve
                        // list.
                        using (Font font = range.Font)
                        using (Interior interior = range.Interior)
                        {
                            //Check if any font/fill color is "Mixed" by checking for Null
                            //and verify if Preserve option is selected.
                            if ((font == null || interior == null ||
                                (font.IsColorIndexNull()) ||
                                (interior.IsColorIndexNull())) &&
                                (_linkingFontColors.PreserveFontColorOption || _linkingFillColors.PreserveFillColorOption))
                            {
                                try
                                {
                                    using (var workbook = sourceSheet.Workbook)
                                    {
                                        int[] preserveColorIndex, preserveFillColorIndex;
                                        int defaultFontColor;
                                        int defaultFillColor;

                                        // Resolves palette indexes for the preserve lists and the
                                        // target colors, adding colors to the palette where they
                                        // are missing.
                                        SetPreserveColorIndexes(workbook, out preserveColorIndex, out preserveFillColorIndex, out defaultFontColor, out defaultFillColor);

                                        // Recolors cell by cell, applying the font and fill
                                        // targets while leaving cells whose colors match the
                                        // preserve indexes.
                                        range.NativeImportsColorFontForEachCellInRange(_linkingFontColors.FontColorOption, defaultFontColor, preserveColorIndex,
                                                                                             _linkingFillColors.FillColorOption, defaultFillColor, preserveFillColorIndex, true);
                                    }
                                    
                                }
                                catch (Exception ex)
                                {
                                    // A failure here is logged and not rethrown, so the capture
                                    // continues with whatever colors the range has.
                                    Logger.Default.Error(ex, "Changing the text color on copy failed");
                                }
                            }
                            else
                            {
                                // apply font color if option selected
                                if (_linkingFontColors.FontColorOption && !IsRangeFontColorPreserveColor(font.Color))
                                {
                                    // Skipped when the range's current font color is one of the
                                    // preserved colors.
                                    font.Color = _linkingFontColors.FontColorValue;
                                }

                                // apply fill color if option selected
                                if (_linkingFillColors.FillColorOption && !IsRangeFillColorPreserveColor(interior.Color))
                                {
                                    interior.Color = _linkingFillColors.FillColorValue;
                                }
                            }
                        }

                    }

                    // Gridline preference from user settings is applied only when that formatting
                    // option is enabled, and only written when it differs.
                    if (UserOfficeSettings.Default.IsTableGridlinesFormattingEnabled)
                    {
                        // set gridline options
                        sourceSheet.Activate();
                        using (Window window = app.GetActiveWindow())
                        {
                            if (UserOfficeSettings.Default.TableGridlinesOn != window.DisplayGridlines)
                            {
                                window.DisplayGridlines = UserOfficeSettings.Default.TableGridlinesOn;
                            }
                        }
                    }
                }
                finally
                {
                    if (isOriginalWorksheetProtected)
                    {
                        // Restores protection with the original AllowFormattingCells value,
                        // whether formatting succeeded or threw.
                        sourceSheet.ProtectAllowingFormattingCells(originalAllowFormattingCellsSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search of the preserved font colors using Color equality; an empty list returns
        /// false.
        /// </summary>
        private bool IsRangeFontColorPreserveColor(Color fontColor)
        {
            for (int i = 0; i < _linkingFontColors.PreserveFontColorList.Count; ++i)
            {
                if (fontColor == _linkingFontColors.PreserveFontColorList[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same check as IsRangeFontColorPreserveColor, against the preserved fill colors.
        /// </summary>
        private bool IsRangeFillColorPreserveColor(System.Drawing.Color fillColor)
        {
            for (int i = 0; i < _linkingFillColors.PreserveFillColorList.Count; ++i)
            {
                if (fillColor == _linkingFillColors.PreserveFillColorList[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves palette indexes for both preserve lists and both target colors, sharing one
        /// index counter and one list of taken indexes so a palette slot written for one color is
        /// not reused for another.
        /// </summary>
        private void SetPreserveColorIndexes(Workbook workbook, out int[] fontColors, out int[] fillColors, out int defaultFontColor, out int defaultFillColor)
        {
            int index = 1;
            var exceptionIndex = new List<int>();

            // Order matters: font preserve colors claim slots first, then fill, then the two
            // target colors.
            fontColors = GetPreserveColorIndexs(workbook, _linkingFontColors.PreserveFontColorList, ref index, ref exceptionIndex);
            fillColors = GetPreserveColorIndexs(workbook, _linkingFillColors.PreserveFillColorList, ref index, ref exceptionIndex);

            defaultFontColor = GetDefaultColor(workbook, _linkingFontColors.FontColorValue, ref index, ref exceptionIndex);
            defaultFillColor = GetDefaultColor(workbook, _linkingFillColors.FillColorValue, ref index, ref exceptionIndex);
        }

        /// <summary>
        /// Maps each color to a palette index: an existing match is used and marked as taken, a
        /// missing color is written into the next free slot from index. Example: red found at 3 and
        /// a missing custom color give [3, 1], with 3 taken and index moving to 2.
        /// </summary>
        private int[] GetPreserveColorIndexs(Workbook workbook, List<Color> preserveColors, ref int index, ref List<int> exceptionIndex)
        {
            var colorIndexs = new int[preserveColors.Count];

            for (int i = 0; i < preserveColors.Count; ++i)
            {
                int colorValue = workbook.GetColorIndex(preserveColors[i]);

                // A negative result from GetColorIndex means the color is not in the palette.
                if (colorValue < 0)
                {
                    while (exceptionIndex.Contains(index))
                    {
                        ++index;
                    }

                    workbook.SetColor(index, preserveColors[i]);

                    colorIndexs[i] = index;

                    ++index;
                }
                else
                {
                    colorIndexs[i] = colorValue;

                    // Recording matched indexes keeps later missing colors from being written into
                    // slots that already hold a needed color.
                    exceptionIndex.Add(colorValue);
                }
            }

            return colorIndexs;
        }

        /// <summary>
        /// Same lookup-or-claim rule as GetPreserveColorIndexs for a single target color, returning
        /// its palette index.
        /// </summary>
        private int GetDefaultColor(Workbook workbook, Color fontColor, ref int index, ref List<int> exceptionIndex)
        {
            int defaultColor = workbook.GetColorIndex(fontColor);

            if (defaultColor < 0)
            {
                while (exceptionIndex.Contains(index))
                {
                    ++index;
                }

                workbook.SetColor(index, fontColor);

                int retValue = index;

                ++index;

                return retValue;
            }

            // A found color's index is marked taken so later calls sharing this list skip that
            // slot.
            exceptionIndex.Add(defaultColor);

            return defaultColor;
        }

        /// <summary>
        /// Copies the range as a picture and sets the image and text info of the link info.
        /// </summary>
        /// <param Name="range"> Source Range to take copy from.</param>
        /// <param Name="app">Application.</param>
        private void SetRangeLinkInfo(Range range, Application app)
        {
            ImageInfo imageInfo = null;
            bool displayGridlines;
            // The window's gridline setting is read first so the finally block can restore it
            // after the capture may have changed it.
            using (Window activeWindow = app.ActiveWindow)
            {
                displayGridlines = activeWindow.DisplayGridlines;
            }

            bool displayWarnings = true;    //Save the original Display warning information in
            try
            {
                // With the gridlines setting enabled, the capture uses the configured gridline
                // visibility rather than the window's own.
                if (CoreSettings.Instance.GridLinesEnabled)
                {
                    using (Window activeWindow = app.ActiveWindow)
                    {
                        activeWindow.DisplayGridlines = CoreSettings.Instance.GridLinesOn;
                    }
                }
                // Alerts are saved and turned off only after the copy succeeds; if it throws,
                // displayWarnings stays true and the finally block sets alerts to true.
                CopyRangeToClipboardAsPicture(range);
                displayWarnings = app.DisplayAlerts;
                app.DisplayAlerts = false;

                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                {
                    TraceLogger.Instance.Get(TraceCategory.UI).TraceEvent(TraceEventType.Verbose, (int)ExcelEventID.SetRangeLinkInfo, new ClipboardState().ToString(@"Excel.RangeLinkSource::SetRangeLinkInfo() - ClipboardHelper.SaveMetafile(" + app.Handle + "," + _linkInfo.SourceId + ")"));
                }
                // Reads the clipboard picture into a file keyed by SourceId; a null result leaves
                // the previous ImageInfo in place.
                imageInfo = ClipboardWrapper.SaveMetafile(app.Handle, _linkInfo.SourceId);
                if (imageInfo != null)
                {
                    _linkInfo.ImageInfo = imageInfo;
                }
            }
            catch (Exception ex)
            {
                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                {
                    TraceLogger.Instance.Get(TraceCategory.UI).TraceEvent(TraceEventType.Verbose, (int)ExcelEventID.SetRangeLinkInfo, ex.ToString());
                }

                // The wrapper turns Excel's failed CopyPicture into its own exception; it goes back
                // to Export as that COM error, so Export's copy-failure handling runs.
                if (ex is CopyPictureFailedException)
                {
                    throw new COMException(ex.Message, -2146827284);
                }
            }
            finally
            {
                //Restore the DisplayAlert to original
                app.CutCopyMode = 0;
                app.DisplayAlerts = displayWarnings;
                using (Window activeWindow = app.ActiveWindow)
                {
                    activeWindow.DisplayGridlines = displayGridlines;
                }

                // Runs in finally, so text info is set even when the picture capture failed.
                SetTextInfo(range, _linkInfo);
            }
        }

        private void SetTextInfo(Range range, LinkInfo linkinfo)
        {
            // TextInfo is built from the range and its text also stored as LinkedText.
            linkinfo.TextInfo = new TextInfo(range);
            if (linkinfo.TextInfo != null)
            {
                linkinfo.LinkedText = linkinfo.TextInfo.Text;
            }

            // LinkedText is written to a temp file keyed by SourceId, and the file path is kept on
            // the TextInfo.
            string filePath = TempFileManager.Instance.SaveText(linkinfo.LinkedText, linkinfo.SourceId);

            if (linkinfo.TextInfo != null)
            {
                linkinfo.TextInfo.FileName = filePath;
            }
        }

        private void CopyRangeToClipboardAsPicture(Range r)
        {
            // Only these two clipboard copy failures are retried; any other exception is not
            // retried.
            bool exTypeToRetry(Exception e)
            {
                return e is CopyPictureFailedException || e is CannotCopyRangeToClipboardException;
            }
            // The retry limit comes from registry settings.
            Algorithm.Retry(() => r.CopyPicture(CoreSettings.Instance.CopyType, ExcelCopyPictureFormat.xlPicture), (Func<Exception, bool>)exTypeToRetry, 10, 100, RegistryOfficeSettings.Default.RetryCopyMax, null, true);
        }

        /// <summary>
        /// Clears Excel's cut/copy mode through a wrapper obtained from the workbook and disposed
        /// right away.
        /// </summary>
        private void TurnOffCutCopyMode()
        {
            using (var application = _workbook.Application)
            {
                application.CutCopyMode = 0;
            }
        }

        /// <summary>
        /// This copies source to the clipboard and pastes only formats onto dest.
        /// </summary>
        private void CopyRangeFormatting(Range source, Range dest, Worksheet sourceSheet, Worksheet destSheet)
        {
            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
            {
                TraceLogger.Instance.Get(TraceCategory.UI).TraceEvent(TraceEventType.Verbose, (int)ExcelEventID.CopyRangeFormatting, new ClipboardState().ToString(@"Excel.RangeLinkSource::CopyRangeFormatting() - Range.Copy() -> Range.PasteSpecial(xlPasteFormats,xlPasteSpecialOperationNone)"));
            }

            // Copies source and pastes only formats onto dest; when dest's sheet is protected it
            // is temporarily set to allow cell formatting, and the original setting is restored in
            // the finally block.
            using (Protection protection = destSheet.Protection)
            {
                bool wasProtected = destSheet.ProtectContents;
                bool wasAllowFormattingCell = protection.AllowFormattingCells;
                try
                {
                    if (wasProtected)
                    {
                        destSheet.ProtectAllowingFormattingCells(true);
                        // On the protected path the source sheet is activated before copying.
                        sourceSheet.Activate();
                    }

                    // Up to five copy attempts; the last failure is wrapped in a general
                    // Exception, which none of the catches below handle, so it propagates.
                    CopyRangeWithRetry(source, sourceSheet, 5);
                    
                    // dest is the Range Or Cell where you wanna paste formatting
                    dest.PasteSpecial(ExcelPasteType.xlPasteFormats, ExcelPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                }
                catch(System.InvalidOperationException e)
                {
                    // A failed PasteSpecial is logged with the destination address and swallowed;
                    // other invalid-operation errors propagate.
                    if (e.Message.Equals("PasteSpecial method of Range class failed",StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Default.Error(e, $"PasteSpecial method failed for the destination range: {dest.Address.ToString(false, false)}");
                    }
                    else throw;
                }
                catch (COMException ex)
                {
                    // When the paste hits an array formula, the recorded font colors are reapplied
                    // to the source so the cells get their colors back despite the failed paste.
                    if (ex.Message == "You cannot change part of an array.")
                    {
                        RestoreRangeColors(RegistryOfficeSettings.Default.SpeedUpCopyWithLinkColoring);
                    }
                    //Do not break the functionality here try to update the rest of the data.
                    else
                    {
                        // Any other COM error is logged and swallowed so the rest of the export
                        // continues.
                        Logger.Default.Error(ex, "You can workaround this error by turning off the PresCenter formatting options in Settings.");
                    }
                }
                finally
                {
                    if (wasProtected)
                    {
                        destSheet.ProtectAllowingFormattingCells(wasAllowFormattingCell);
                    }
                }
            }
        }

        #region Range copy helper methods.

        /// <summary>
        /// Calls WrappedCopyRange until it succeeds, up to maxRetries attempts. Example with 5:
        /// failures on attempts 1 to 4 are swallowed, a failure on attempt 5 is rethrown wrapped;
        /// with 0 no copy happens.
        /// </summary>
        private void CopyRangeWithRetry(Range source, Worksheet sourceSheet, int maxRetries)
        {
            for (var retryCount = 1; retryCount <= maxRetries; retryCount++)
            {
                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                {
                    TraceLogger.Instance.Get(TraceCategory.UI).TraceEvent(TraceEventType.Verbose, (int)ExcelEventID.CopyRangeWithRetry, new ClipboardState().ToString(@"Excel.RangeLinkSource::CopyRangeFormatting() - Range.CopyPicture() - Try #" + retryCount));
                }

                try
                {
                    WrappedCopyRange(source, sourceSheet);
                }
                catch (Exception ex)
                {
                    if (retryCount >= maxRetries)
                    {
                        throw new Exception("RangeLinkSource - CopyRangeWithRetry failed", ex);
                    }
                    continue;
                }
                // The first successful copy ends the loop.
                break;
            }
        }

        /// <summary>
        /// Copies source to the clipboard with its hidden rows and columns temporarily shown, so
        /// the copy includes them, and hides them again in the finally block.
        /// </summary>
        private void WrappedCopyRange(Range source, Worksheet sourceSheet)
        {
            Range hiddenRowsInSourceRange = null;
            Range hiddenColumnsInSourceRange = null;

            try
            {
                // The hidden scratch sheet the formats are restored from cannot be activated; its
                // range is copied without it.
                if (sourceSheet.Visible == ExcelSheetVisibility.xlSheetVisible)
                {
                    sourceSheet.Activate();
                }

                // Hidden rows are collected only when the range reports having any, and are
                // unhidden before the copy.
                if (source.HasHiddenRows)
                {
                    hiddenRowsInSourceRange = GetHiddenRowsInSourceRange(source);
                    if (hiddenRowsInSourceRange != null)
                    {
                        hiddenRowsInSourceRange.TrySetEntireRowHidden(false);
                    }
                }

                if (source.HasHiddenColumns)
                {
                    hiddenColumnsInSourceRange = GetHiddenColumnsInSourceRange(source);
                    if (hiddenColumnsInSourceRange != null)
                    {
                        hiddenColumnsInSourceRange.TrySetEntireColumnHidden(false);
                    }
                }

                // Copy happens while the rows and columns are unhidden.
                source.Copy();
            }
            finally
            {
                //Re-Hiding the Rows Updated in if condition, earlier this was not happening.
                if (hiddenRowsInSourceRange != null)
                {
                    // Hidden again and released even if the copy threw, so the sheet keeps its
                    // original visibility.
                    hiddenRowsInSourceRange.TrySetEntireRowHidden(true);
                    hiddenRowsInSourceRange.Dispose();
                }

                if (hiddenColumnsInSourceRange != null)
                {
                    hiddenColumnsInSourceRange.TrySetEntireColumnHidden(true);
                    hiddenColumnsInSourceRange.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the union of the range's hidden rows, or null when none are hidden; the caller
        /// owns and must dispose the returned range.
        /// </summary>
        private Range GetHiddenRowsInSourceRange(Range sourceRange)
        {
            Range hiddenRows = null;
            using (Range rows = sourceRange.Rows)
            {
                for (int i = 0; i < rows.Count; ++i)
                {
                    Range hiddenRow = rows[i];
                    if (hiddenRow.Hidden)
                    {
                        if (hiddenRows == null)
                        {
                            // The first hidden row is kept as is; later ones are joined into a new
                            // union and both inputs are released. Example: with rows 2 and 4
                            // hidden, the result is one range covering both.
                            hiddenRows = hiddenRow;
                        }
                        else
                        {
                            Range tmp = Range.Union(hiddenRows, hiddenRow);
                            hiddenRows.Dispose();
                            hiddenRow.Dispose();
                            hiddenRows = tmp;
                        }
                    }
                    else
                    {
                        hiddenRow.Dispose();
                    }
                }

                // Rows that are not hidden are disposed in the loop, so only the returned union
                // stays alive.
                return hiddenRows;
            }
        }

        /// <summary>
        /// Returns the union of the range's hidden columns, or null when none are hidden; the
        /// caller disposes the result.
        /// </summary>
        private Range GetHiddenColumnsInSourceRange(Range sourceRange)
        {
            Range hiddenColumns = null;

            // Returns null without iterating when the range reports no hidden columns.
            if (sourceRange.HasHiddenColumns)
            {
                using (Range columns = sourceRange.Columns)
                {
                    for (int i = 0; i < sourceRange.ColumnCount; ++i)
                    {
                        Range hiddenColumn = columns[i];
                        if (hiddenColumn.Hidden)
                        {
                            if (hiddenColumns == null)
                            {
                                hiddenColumns = hiddenColumn;
                            }
                            else
                            {
                                Range tmp = Range.Union(hiddenColumns, hiddenColumn);
                                hiddenColumns.Dispose();
                                hiddenColumn.Dispose();
                                hiddenColumns = tmp;
                            }
                        }
                        else
                        {
                            hiddenColumn.Dispose();
                        }
                    }
                }
            }

            return hiddenColumns;
        }

        #endregion

        /// <summary>
        /// Builds a range on the scratch sheet starting at A1 with the same number of rows and
        /// columns as source.
        /// </summary>
        private Range GetMatchedSizeRange(Range source, Worksheet scratchSheet)
        {
            Range retRange = null;

            using (var application = _workbook.Application)
            using (var rangeColumns = source.Columns)
            using (var rangeRows = source.Rows)
            {
                int columnCount = rangeColumns.Count;
                int rowCount = rangeRows.Count;
                // Example: a 3-row by 4-column source gives "R3C4", which ConvertFormula turns
                // into the A1 reference for the cell D3, so the result covers A1 to D3.
                string sR1C1 = "R" + rowCount.ToString() + "C" + columnCount.ToString();
                string sA1 = application.ConvertFormula(sR1C1, ExcelReferenceStyle.xlR1C1, ExcelReferenceStyle.xlA1);
                retRange = scratchSheet.GetRange("A1", sA1);
            }

            return retRange;
        }

        /// <summary>
        /// Returns visible-range info only when the source sheet is in autofilter mode and the
        /// range has visible cells; otherwise null.
        /// </summary>
        public VisiblesRangeInfo GetVisiblesRangeInfo()
        {
            VisiblesRangeInfo rangeinfo = null;
            // The source range is located on first use, so this works even before PopulateRange
            // has run.
            if (_sourceRange == null)
            {
                bool hasRangeBeenRenamed;
                _sourceRange = ExcelUtils.GetRange(_workbook, _linkInfo, false, out hasRangeBeenRenamed);
            }

            using (var sourceSheet = _sourceRange.Worksheet)
            {
                // Without autofilter mode this returns null without reading visible cells.
                if (sourceSheet.IsAutoFilterMode)
                {
                    using (var visibleCells = _sourceRange.SpecialCells(ExcelCellType.xlCellTypeVisible))
                    {
                        if (visibleCells != null)
                        {
                            rangeinfo = new VisiblesRangeInfo(_sourceRange);
                        }
                    }
                }
            }

            return rangeinfo;
        }

        /// <summary>
        /// Sets DisplayName and DefaultDisplayName from the range's first cell.
        /// </summary>
        private void SetLinkInfoDisplayName()
        {
            using (var cell = _sourceRange.GetCell(1, 1))
            {
                string displayName = string.Empty;

                try
                {
                    // Only a formula longer than 255 characters becomes the display name; a
                    // shorter or empty formula leaves it empty.
                    if (cell.CellFormula.Length > 255)
                    {
                        displayName = cell.CellFormula;
                    }
                }
                catch (COMException)
                {
                    //Some cell formats can raise this.
                    try
                    {
                        // If reading the formula throws a COM error, the cell's text is used, and
                        // an empty name if that also fails.
                        displayName = cell.GetCellText();
                    }
                    catch (COMException)
                    {
                        //May raise when parent corrupt
                        displayName = "";
                    }
                }

                // DefaultDisplayName is copied from DisplayName so both start with the same value.
                LinkInfo.DisplayName = displayName;
                _linkInfo.DefaultDisplayName = LinkInfo.DisplayName;
            }
        }
    }

}
