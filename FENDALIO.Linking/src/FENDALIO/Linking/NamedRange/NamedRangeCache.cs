using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FENDALIO.Linking.NamedRange
{
    /// <summary>
    /// Per-workbook list of tagged named ranges, keyed by workbook full name. Each pair is (range
    /// address, range name), and one address can map to several names. It is a process-wide
    /// singleton on a plain Dictionary with no locking, so callers must stay on one thread.
    /// </summary>
    public class NamedRangeCache
    {
        private static readonly Lazy<NamedRangeCache> Lazy =
            new Lazy<NamedRangeCache>(() => new NamedRangeCache());

        /// <summary>
        /// Keyed by Workbook.FullName, so a workbook saved under a new name gets a new key, and its
        /// old entry stays until OnWorkbookClose or Flush.
        /// </summary>
        private readonly Dictionary<string, List<KeyValuePair<string, string>>> _items;

        private const string HiddenCacheSheetName = "_MELMEFEN_NamedRangeCache";
        /// <summary>
        /// If the stored format changes, change this tag as well so old sheets are rejected and
        /// rebuilt by a full scan.
        /// </summary>
        private const string HiddenCacheHeader = "MELMEFEN_NAMED_RANGE_CACHE_V1";
        private const int HiddenCacheHeaderRow = 1;
        private const int HiddenCacheDataStartRow = 2;
        /// <summary>
        /// The address comes first, so the first tab splits the cell. A tab inside the name stays
        /// in the name, and a tab inside the address would break the split.
        /// </summary>
        private const char CacheEntryDelimiter = '\t';

        public Dictionary<string, List<KeyValuePair<string, string>>> Items => _items;

        public static NamedRangeCache Instance => Lazy.Value;

        private NamedRangeCache()
        {
            _items = new Dictionary<string, List<KeyValuePair<string, string>>>();
        }

        /// <summary>
        /// Encodes a range address for storage in a cell by doubling single quotes.
        /// </summary>
        /// <param name="rangeAddress">The range address to encode.</param>
        /// <returns>The escaped range address.</returns>
        private static string EscapeRangeAddress(string rangeAddress)
            => rangeAddress.Replace("'", "''");

        /// <summary>
        /// Decodes a range address that was escaped with <see cref="EscapeRangeAddress"/>.
        /// </summary>
        /// <param name="rangeAddress">The escaped range address.</param>
        /// <returns>The original unescaped range address.</returns>
        private static string UnescapeRangeAddress(string rangeAddress)
            => rangeAddress.Replace("''", "'");

        /// <summary>
        /// Attempts to load all named range cache entries from the hidden
        /// <c>_MELMEFEN_NamedRangeCache</c> worksheet. If the sheet does not
        /// exist, has an unexpected schema version or holds no entries,
        /// returns <c>false</c> so
        /// <see cref="BuildCache"/> falls back to a full scan.
        /// </summary>
        /// <param name="wb">The workbook to read the cache from.</param>
        /// <returns><c>true</c> if the cache was successfully loaded.</returns>
        public bool TryLoadFromHiddenWorksheet(Workbook wb)
        {
            try
            {
                using (var worksheets = wb.Worksheets)
                {
                    if (!worksheets.TryGetSheetByName(HiddenCacheSheetName, out var sheet))
                    {
                        return false;
                    }

                    using (sheet)
                    {
                        // Validate schema version in A1
                        using (var headerRange = sheet.GetRange("A" + HiddenCacheHeaderRow))
                        {
                            // Any value other than this exact string, including a number or a
                            // blank cell, rejects the whole sheet.
                            if (!string.Equals(
                                    headerRange.Value as string ?? string.Empty,
                                    HiddenCacheHeader,
                                    StringComparison.Ordinal))
                            {
                                return false;
                            }
                        }

                        var loadedItems = new List<KeyValuePair<string, string>>();
                        int row = HiddenCacheDataStartRow;

                        while (true)
                        {
                            using (var cell = sheet.GetRange("A" + row))
                            {
                                string cellValue = cell.Value as string ?? string.Empty;
                                // The first empty cell in column A ends the list, so the entries
                                // must stay contiguous from row 2.
                                if (string.IsNullOrEmpty(cellValue))
                                {
                                    break;
                                }

                                int separatorIndex = cellValue.IndexOf(CacheEntryDelimiter);
                                // A cell with no tab, an empty address (tab at index 0) or an
                                // empty name (tab last) is skipped, and reading goes on.
                                if (separatorIndex > 0 && separatorIndex < cellValue.Length - 1)
                                {
                                    string rangeAddress = UnescapeRangeAddress(cellValue.Substring(0, separatorIndex));
                                    string rangeName = cellValue.Substring(separatorIndex + 1);
                                    loadedItems.Add(new KeyValuePair<string, string>(rangeAddress, rangeName));
                                }
                            }

                            row++;
                        }

                        // A sheet with a header but no valid rows triggers a rescan, so a workbook
                        // with no tagged names is scanned again on every open.
                        if (loadedItems.Count == 0)
                        {
                            return false; // Empty cache — run a full scan instead
                        }

                        string wbFullName = wb.FullName;
                        // An entry already in memory is left as it is; the loaded list is then
                        // discarded but true is still returned.
                        if (!_items.ContainsKey(wbFullName))
                        {
                            _items.Add(wbFullName, loadedItems);
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Warn(
                    "TryLoadFromHiddenWorksheet failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes all cached entries into the hidden veryHidden worksheet.
        /// Replaces any previous content. Called after a successful full scan.
        /// </summary>
        /// <param name="wb">The workbook that owns the _items entry for this workbook.</param>
        private void WriteFullCacheToHiddenSheet(Workbook wb)
        {
            string wbFullName = wb.FullName;
            if (!_items.TryGetValue(wbFullName, out var cacheEntries) || cacheEntries == null || cacheEntries.Count == 0)
            {
                return; // Nothing to persist
            }

            // Writing to a read-only workbook, or adding a sheet under protected structure, would
            // fail, so persisting is skipped.
            if (wb.IsReadOnly || wb.ProtectStructure)
            {
                return; // Cannot write to this workbook
            }

            bool originalScreenUpdate = wb.Application.ScreenUpdating;
            var originalCalc = wb.Application.Calculation;
            Worksheet originalActiveSheet = null;

            try
            {
                wb.Application.ScreenUpdating = false;

                // Manual calculation stops each written cell from causing a recalculation. Only a
                // mode that was actually changed is restored below.
                if (originalCalc != ExcelCalculation.xlCalculationManual)
                {
                    wb.Application.Calculation = ExcelCalculation.xlCalculationManual;
                }

                using (var worksheets = wb.Worksheets)
                {
                    Worksheet cacheSheet;

                    if (!worksheets.TryGetSheetByName(HiddenCacheSheetName, out cacheSheet))
                    {
                        // Save the user's active sheet BEFORE adding and activating the hidden sheet
                        if (!wb.TryGetActiveWorksheet(out originalActiveSheet))
                        {
                            FENDALIO.Logging.Logger.Default.Warn(
                                "Cannot persist cache: no active worksheet found");
                            return;
                        }

                        cacheSheet = worksheets.AddEmptySheetAtEnd();
                        cacheSheet.Name = HiddenCacheSheetName;

                        // Re-activate the user's sheet before applying veryHidden, so Excel does not auto-display the hidden sheet
                        originalActiveSheet.Activate();

                        // VeryHidden keeps the sheet out of Excel's Unhide dialog. The active
                        // sheet cannot be hidden, which is why the user's sheet is activated
                        // first.
                        cacheSheet.Visible = ExcelSheetVisibility.xlSheetVeryHidden;
                    }

                    // Earlier rows are overwritten, and any old rows left below a shorter new
                    // list are cleared so they are not read back on the next load.
                    using (cacheSheet)
                    {
                        using (var headerCell = cacheSheet.GetRange("A" + HiddenCacheHeaderRow))
                        {
                            headerCell.Value = HiddenCacheHeader;
                        }

                        int row = HiddenCacheDataStartRow;
                        foreach (var entry in cacheEntries)
                        {
                            using (var cell = cacheSheet.GetRange("A" + row))
                            {
                                cell.Value = EscapeRangeAddress(entry.Key)
                                           + CacheEntryDelimiter
                                           + entry.Value;
                            }
                            row++;
                        }

                        while (true)
                        {
                            using (var cell = cacheSheet.GetRange("A" + row))
                            {
                                if (cell.Value == null ||
                                    string.IsNullOrEmpty(cell.Value.ToString()))
                                {
                                    break;
                                }
                                cell.Value = null;
                            }
                            row++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Warn(
                    "WriteFullCacheToHiddenSheet failed: " + ex.Message);
            }
            finally
            {
                // originalActiveSheet is set only when the cache sheet was created here, so the
                // reactivation and dispose run only in that case.
                if (originalActiveSheet != null)
                {
                    try
                    {
                        originalActiveSheet.Activate();
                    }
                    catch (Exception ex)
                    {
                        FENDALIO.Logging.Logger.Default.Warn(
                            "Could not restore active sheet: " + ex.Message);
                    }
                    finally
                    {
                        originalActiveSheet.Dispose();
                    }
                }

                wb.Application.ScreenUpdating = originalScreenUpdate;

                if (originalCalc != ExcelCalculation.xlCalculationManual)
                {
                    wb.Application.Calculation = originalCalc;
                }
            }
        }

        /// <summary>
        /// Appends a single cache entry to the existing hidden worksheet.
        /// If the hidden sheet does not yet exist, the full cache is written
        /// with <see cref="WriteFullCacheToHiddenSheet"/> instead.
        /// </summary>
        /// <param name="wb">The workbook that owns this cache entry.</param>
        /// <param name="entry">The range address and name pair to persist.</param>
        private void AppendCacheEntryToHiddenSheet(Workbook wb,
            KeyValuePair<string, string> entry)
        {
            if (wb.IsReadOnly || wb.ProtectStructure)
            {
                return; // Cannot write to this workbook
            }

            bool originalScreenUpdate = wb.Application.ScreenUpdating;
            try
            {
                wb.Application.ScreenUpdating = false;

                using (var worksheets = wb.Worksheets)
                {
                    // The full write also includes this new entry, since the caller adds it to
                    // _items first.
                    if (!worksheets.TryGetSheetByName(HiddenCacheSheetName, out var sheet))
                    {
                        // No hidden sheet yet: write the full cache instead.
                        WriteFullCacheToHiddenSheet(wb);
                        return;
                    }

                    using (sheet)
                    {
                        // Find the first empty row after the header
                        int row = HiddenCacheDataStartRow;
                        while (true)
                        {
                            using (var cell = sheet.GetRange("A" + row))
                            {
                                // Any non-blank cell, even an unparsable one, counts as occupied,
                                // so the new entry always goes after the existing block.
                                if (cell.Value == null ||
                                    string.IsNullOrEmpty(cell.Value.ToString()))
                                {
                                    break;
                                }
                            }
                            row++;
                        }

                        using (var cell = sheet.GetRange("A" + row))
                        {
                            cell.Value = EscapeRangeAddress(entry.Key)
                                       + CacheEntryDelimiter
                                       + entry.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Warn(
                    "AppendCacheEntryToHiddenSheet failed: " + ex.Message);
            }
            finally
            {
                wb.Application.ScreenUpdating = originalScreenUpdate;
            }
        }

        public void BuildCache(Workbook wb)
        {
            var fullName = wb.FullName;
            if (_items.ContainsKey(fullName))
            {
                return;
            }

            // On warm open, the hidden sheet contains the cache from the previous session.
            // This avoids the full Names.Count scan on workbooks with large named range counts.
            if (TryLoadFromHiddenWorksheet(wb))
            {
                return;
            }

            // Cold path: perform the standard full scan
            using (var names = wb.Names)
            {
                var itemList = new List<KeyValuePair<string, string>>();
                names.EnumerateNamedRanges((rangeName, rangeAddress) =>
                {
                    // The name test is case-sensitive and matches only these two prefixes; no
                    // other names are cached.
                    if (rangeName.StartsWith("MELMEFEN_") || rangeName.StartsWith("CIQANR_"))
                    {
                        itemList.Add(new KeyValuePair<string, string>(rangeAddress, rangeName));
                    }
                    return true;
                }, null, false, true, false);
                // The list is added even when empty, so later BuildCache calls in this session
                // skip the scan for this workbook.
                _items.Add(fullName, itemList);
            }

            // Persist the freshly built cache so subsequent opens can skip the scan
            WriteFullCacheToHiddenSheet(wb);
        }

        /// <summary>
        /// Add an entry in the cache for given workbook
        /// </summary>
        /// <param name="wbFullName">full name of the workbook</param>
        /// <param name="rangeAddress">address of named range to be added in cache</param>
        /// <param name="rangeName">name to be added in cache for given address</param>
        /// <param name="wb">Optional workbook reference; when supplied the new entry is persisted to the hidden worksheet</param>
        public void AddCachedItem(string wbFullName, string rangeAddress, string rangeName,
            Workbook wb = null)
        {
            if (string.IsNullOrEmpty(wbFullName))
            {
                throw new ArgumentNullException(nameof(wbFullName));
            }

            var newEntry = new KeyValuePair<string, string>(rangeAddress, rangeName);
            bool isNew = false;

            if (_items.TryGetValue(wbFullName, out var cache))
            {
                // Duplicates are found by comparing both address and name exactly, so an exact
                // repeat is neither stored nor persisted.
                if (!cache.Contains(newEntry))
                {
                    cache.Add(newEntry);
                    isNew = true;
                }
            }
            else
            {
                var newCache = new List<KeyValuePair<string, string>> { newEntry };
                _items.Add(wbFullName, newCache);
                isNew = true;
            }

            // Persist new entries to the hidden worksheet so the next open can use them
            if (wb != null && isNew)
            {
                AppendCacheEntryToHiddenSheet(wb, newEntry);
            }
        }

        /// <summary>
        /// Returns a cached named range
        /// </summary>
        /// <param name="wbFullName">full name of the workbook</param>
        /// <param name="rangeAddress">address of named range which is to be returned</param>
        /// <param name="result">What is being returned</param>        
        /// <returns>true if got the valid result</returns>
        public bool TryGetCachedItem(string wbFullName, string rangeAddress,
            out List<KeyValuePair<string, string>> result)
        {
            result = null;

            if (_items.TryGetValue(wbFullName, out var cache))
            {
                // Address matching is ordinal and case-sensitive, so the address has to be in the
                // same form it was stored in.
                result = cache.FindAll(i => i.Key.Equals(rangeAddress));
                return result.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Remove all the cached items for given workbook
        /// </summary>
        /// <param name="wb">Workbook for which items must be removed</param>
        public void OnWorkbookClose(Workbook wb)
        {
            try
            {
                String wbName = wb.FullName;
                if (_items.ContainsKey(wbName))
                {
                    // Only memory is cleared; the hidden sheet stays in the workbook for the next
                    // open.
                    _items.Remove(wbName);
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Warn("OnWorkbookClose failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Clears every workbook's entries, so the next BuildCache for each one reloads from its
        /// hidden sheet or scans again.
        /// </summary>
        public void Flush()
        {
            _items.Clear();
        }
    }
}
