/*
 * Writes blocks of jagged JSON data into an Excel worksheet through COM interop, and checks
 * whether the target cells already hold values. ExportData finds each block's top-left and
 * bottom-right cells and applies alignment and number formats. It then sanitizes the values,
 * writes them while keeping the range's wrap-text state, and can autosize within limits. It
 * returns one result per block: the written Range, a caption string on failure, or null for a null
 * block. ExportDataRangeHasValues uses each block's declared row and column counts instead of its
 * data, and stops at the first block that has non-empty cells. The two corner ranges are released
 * after each block.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    internal static class ExcelDocumentExportUtilities
    {
        /// <summary>
        /// Split the 2d array string into an ExportData array and then export each array.
        /// </summary>
        public static IOfficeDocumentExportResults ExportData(Worksheet worksheet, ExportDataItems dataItems)
        {
            // A null container or a null block array gives null rather than an empty result.
            if (dataItems == null || dataItems.ExportData == null)
            {
                return null;
            }
            // There is one slot per block, so results line up with input indexes, and slots for
            // null blocks stay null.
            var rangeResults = new object[dataItems.ExportData.Length];
            for (int index = 0; index < dataItems.ExportData.Length; index++)
            {
                ExportData data = dataItems.ExportData[index];
                if (data != null)
                {
                    Range topRange = null;
                    Range bottomRange = null;
                    try
                    {
                        // Rows become the first dimension, and the width is the longest row, so
                        // shorter rows leave null cells. With null Data this is null, and the
                        // bound lookup below throws into the catch.
                        var exportData = data.GetExportData();
                        Range updateRange;
                        try
                        {
                            // This is checked per block, so with no worksheet every non-null block
                            // gets this caption and the loop goes on.
                            if (worksheet == null)
                            {
                                rangeResults[index] = "NoTargetCellsAvailableCaption";
                                continue;
                            }

                            // Cells takes 1-based indexes, and the bottom corner adds the array's
                            // upper bounds, so a 3 by 2 block at row 5, column 2 spans B5 to C7.
                            topRange = worksheet.Cells[data.RowIndex, data.ColumnIndex] as Range;
                            bottomRange = worksheet.Cells[data.RowIndex + exportData.GetUpperBound(0), data.ColumnIndex + exportData.GetUpperBound(1)] as Range;

                            updateRange = worksheet.Range[topRange, bottomRange];
                        }
                        catch
                        {
                            // Any failure while resolving the corners reports this caption and
                            // skips the block. The outer finally still releases any corner already
                            // obtained.
                            rangeResults[index] = "ExportFailedNotEnoughCellsCaption";
                            continue;
                        }

                        // Alignment has one entry per row when AlignRows is set, or one per column
                        // otherwise. The entries are read 0-based, while Rows and Columns are
                        // 1-based. Fewer entries than rows or columns make the index throw out of
                        // the method.
                        if (data.HorizontalAlignment != null)
                        {
                            if (data.AlignRows)
                            {
                                for (int rowIndex = 1; rowIndex <= updateRange.Rows.Count; rowIndex++)
                                {
                                    ((updateRange.Rows[rowIndex]) as Range).HorizontalAlignment = data.HorizontalAlignment[rowIndex - 1];
                                }
                            }
                            else
                            {
                                for (int columnIndex = 1; columnIndex <= updateRange.Columns.Count; columnIndex++)
                                {
                                    ((updateRange.Columns[columnIndex]) as Range).HorizontalAlignment = data.HorizontalAlignment[columnIndex - 1];
                                }
                            }
                        }

                        // Formats are set before the values are written. SanitizeData then
                        // rewrites the array in place, and that array is what gets assigned.
                        ExportNumberFormat(updateRange, data);
                        SanitizeData(exportData);

                        object state;

                        // Set the range and preserve the WrapText, cannot rely on the WrapText property as it 
                        // only returns true or false if all cells in the range have the same value, otherwise it returns null
                        state = updateRange.WrapText;
                        try
                        {
                            updateRange.Value = exportData; // In Excel versions prior to 2010, setting large amounts of data can take a really really long time
                        }
                        finally
                        {
                            // The finally puts the saved wrap state back even when the value write
                            // throws.
                            updateRange.WrapText = state;
                        }

                        // Columns are first fitted with wrapping off, so widths follow the full
                        // text, and then fitted again after wrapping is restored. The finally
                        // restores wrapping even if the first fit fails.
                        if (data.AutoSize)
                        {
                            try
                            {
                                updateRange.WrapText = false;
                                updateRange.EntireColumn.AutoFit();
                            }
                            finally
                            {
                                updateRange.WrapText = state;
                                updateRange.EntireColumn.AutoFit();
                            }

                            // The caps only shrink. Columns or rows already within the maximum
                            // keep their autosized size, and neither cap applies unless AutoSize
                            // is set.
                            if (data.MaxColumnWidth.HasValue)
                            {
                                for (int columnIndex = 1; columnIndex <= updateRange.Columns.Count; columnIndex++)
                                {
                                    Range updateColumn = (updateRange.Columns[columnIndex]) as Range;
                                    if (updateColumn.ColumnWidth > data.MaxColumnWidth.Value)
                                    {
                                        updateColumn.ColumnWidth = data.MaxColumnWidth.Value;
                                    }
                                }
                            }

                            if (data.MaxRowHeight.HasValue)
                            {
                                for (int rowIndex = 1; rowIndex <= updateRange.Rows.Count; rowIndex++)
                                {
                                    Range updateRow = (updateRange.Rows[rowIndex]) as Range;
                                    if (updateRow.RowHeight > data.MaxRowHeight.Value)
                                    {
                                        updateRow.RowHeight = data.MaxRowHeight.Value;
                                    }
                                }
                            }
                        }

                        // This is reached only when every step succeeds. The caller gets the live
                        // Range, which is not released here, unlike the two corners.
                        rangeResults[index] = updateRange;
                    }
                    finally
                    {
                        // These run on every path, including the continue statements, because
                        // leaving a try by continue still runs its finally.
                        if (topRange != null)
                        {
                            WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(topRange);
                        }
                        if (bottomRange != null)
                        {
                            WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(bottomRange);
                        }
                    }
                }
            }
            return new ExcelDocumentExportResults(rangeResults);
        }

        /// <summary>
        /// Matches 12-hour clock text such as 9:30 AM or 11:05 PM, which Excel would otherwise read
        /// as a time.
        /// </summary>
        static readonly Regex RegexTime = new Regex("^1?[0-9]:[0-5][0-9] (AM|PM)$", RegexOptions.Compiled);
        /// <summary>
        /// Matches two digit runs joined by a dash or colon, such as 3-4 or 10:15, which Excel
        /// could read as a date or time.
        /// </summary>
        static readonly Regex RegexRange = new Regex(@"^\d+[-:]\d+$", RegexOptions.Compiled);
        static readonly Regex RegexHyperlink = new Regex("^https?://.+$", RegexOptions.Compiled);

        /// <summary>
        /// Returns true as soon as one block's declared area holds a non-empty cell, and false when
        /// none do or when a cell lookup fails.
        /// </summary>
        public static bool ExportDataRangeHasValues(Worksheet worksheet, WorksheetFunction worksheetFunction, ExportDataItems dataItems)
        {
            bool rangeHasValues = false;
            bool cannotAccessCells = false;
            if (dataItems == null || dataItems.ExportData == null)
            {
                return false;
            }

            var rangeResults = new object[dataItems.ExportData.Length];

            // The loop condition stops at the first block found with values.
            for (int index = 0; index < dataItems.ExportData.Length && !rangeHasValues; index++)
            {
                ExportData data = dataItems.ExportData[index];

                Range updateRange;
                if (data != null)
                {
                    Range topRange = null;
                    Range bottomRange = null;
                    try
                    {
                        if (worksheet == null)
                        {
                            rangeResults[index] = "NoTargetCellsAvailableCaption";
                            cannotAccessCells = true;
                            continue;
                        }

                        // Uses the declared counts, not the data. A block missing either count, or
                        // with zero in either, is skipped. RowIndex 2, ColumnIndex 1, RowCount 3
                        // and ColCount 4 give A2 to D4.
                        if (data.RowCount > 0 && data.ColCount > 0)
                        {
                            topRange = worksheet.Cells[data.RowIndex, data.ColumnIndex] as Range;
                            bottomRange = worksheet.Cells[data.RowIndex + data.RowCount - 1, data.ColumnIndex + data.ColCount - 1] as Range;
                        }
                        else
                        {
                            continue;
                        }

                        // The corners are released in the finally right after the combined range
                        // is built. updateRange itself is kept for the count below.
                        updateRange = worksheet.Range[topRange, bottomRange];
                    }
                    catch
                    {
                        rangeResults[index] = "ExportFailedNotEnoughCellsCaption";
                        // After this flag is set the result ends up false: the next block that
                        // resolves returns at the check below, and otherwise the loop ends with
                        // rangeHasValues still false.
                        cannotAccessCells = true;
                        continue;
                    }
                    finally
                    {
                        if (topRange != null)
                        {
                            WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(topRange);
                        }
                        if (bottomRange != null)
                        {
                            WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(bottomRange);
                        }
                    }

                    if (cannotAccessCells)
                    {
                        return false;
                    }

                    // CountA counts non-empty cells, so one filled cell in the area makes the
                    // result true and ends the loop.
                    rangeHasValues = worksheetFunction.CountA(updateRange) > 0;
                }
            }
            return rangeHasValues;
        }

        private static void ExportNumberFormat(Range updateRange, ExportData data)
        {
            // Without formats nothing is changed, and the cells keep their existing formats.
            if (data.NumberFormat != null)
            {
                // When exporting numbers formatted, the entire range must have the same format
                // Can apply the number format per row or per column if data is horizontally aligned
                if (data.HorizontalAlignment != null)
                {
                    // Only the first entry of each row is used per row, and only the first row is
                    // used per column. For example, with AlignRows set, row 2 of the range gets
                    // NumberFormat[1][0].
                    if (data.AlignRows)
                    {
                        for (int rowIndex = 1; rowIndex <= updateRange.Rows.Count; rowIndex++)
                        {
                            ((updateRange.Rows[rowIndex]) as Range).NumberFormat = data.NumberFormat[rowIndex - 1][0];
                        }
                    }
                    else
                    {
                        for (int columnIndex = 1; columnIndex <= updateRange.Columns.Count; columnIndex++)
                        {
                            ((updateRange.Columns[columnIndex]) as Range).NumberFormat = data.NumberFormat[0][columnIndex - 1];
                        }
                    }
                }
                // Otherwise set the number format of the cells in single large arrays
                else
                {
                    ExportNumberFormatArray(updateRange, data);
                }
            }
        }

        /// <summary>
        /// Sets formats in slices of at most 65536 rows. For 150000 rows the slices are rows 1 to
        /// 65536, 65537 to 131072 and 131073 to 150000.
        /// </summary>
        private static void ExportNumberFormatArray(Range updateRange, ExportData data)
        {
            int range_row = updateRange.Rows.Count;
            int range_col = updateRange.Columns.Count;
            // 65536 rows is the max for XLS format
            const int MAX_CELL_COUNT = 65536;

            int range_each_row = 1;
            int range_to_row = Math.Min(MAX_CELL_COUNT, range_row);
            int range_count = range_to_row;
            // The do-while runs at least once, so a one-row range still gets a single slice
            // covering row 1.
            do
            {
                // These cells are relative to updateRange, so row 1 is the block's first row, not
                // the sheet's.
                Range numFormRange = updateRange.Worksheet.Range[updateRange.Cells[range_each_row, 1], updateRange.Cells[range_to_row, range_col]];
                // range_each_row - 1 turns the 1-based slice start into a 0-based index into the
                // jagged array.
                string[,] convertedNumberFormat = ConvertTo2DArray(data.NumberFormat, range_col, range_each_row - 1, range_count);
                numFormRange.NumberFormat = convertedNumberFormat;

                range_each_row = range_to_row + 1;
                range_to_row = Math.Min(range_row, range_each_row + MAX_CELL_COUNT - 1);
                range_count = range_to_row - range_each_row + 1;
            }
            while (range_each_row <= range_row);
        }

        /// <summary>
        /// Copies rowCount rows starting at startRow into a fixed-width array. Rows past the end,
        /// null rows and short rows leave nulls or defaults, and longer rows are cut at
        /// columnCount.
        /// </summary>
        private static T[,] ConvertTo2DArray<T>(T[][] jaggedArray, int columnCount, int startRow, int rowCount)
        {
            if (jaggedArray == null)
            {
                return null;
            }
            T[,] container = new T[rowCount, columnCount];
            for (int g = 0; g < rowCount; g++)
            {
                for (int i = 0; i < columnCount; i++)
                {
                    T[] current = startRow + g < jaggedArray.Length ? jaggedArray[startRow + g] : null;
                    if (current != null && i < current.Length)
                    {
                        container[g, i] = current[i];
                    }
                }
            }
            return container;
        }

        /// <summary>
        /// Rewrites the array in place, so the caller's array holds the cleaned values.
        /// </summary>
        private static void SanitizeData(object[,] exportData)
        {
            for (var row = exportData.GetLowerBound(0); row <= exportData.GetUpperBound(0); row++)
            {
                for (var col = exportData.GetLowerBound(1); col <= exportData.GetUpperBound(1); col++)
                {
                    // Convert any dates with OLE value 0 to short date string
                    if (exportData[row, col] is DateTime && ((DateTime)exportData[row, col]).ToOADate() <= 0)
                    {
                        // Values at or before the OLE base, such as DateTime.MinValue, become text
                        // in the current culture's short date format.
                        exportData[row, col] = ((DateTime)exportData[row, col]).ToShortDateString();
                    }
                    // It was decided that any string that may be interpreted by excel as value other than string
                    // should be prefixed with the apostrophe character. Because this will make excel to ignore string
                    // we must remove the 'return' character first
                    else if (exportData[row, col] is string)
                    {
                        bool sanitized;
                        // A string may come back with an apostrophe prefix, as a HYPERLINK
                        // formula, or with carriage returns removed and its length capped.
                        exportData[row, col] = SanitizeString((string)exportData[row, col], out sanitized);
                    }
                    else if (exportData[row, col] is Guid)
                    {
                        // Guids become their default hyphenated string form.
                        exportData[row, col] = Convert.ToString((Guid)exportData[row, col]);
                    }
                }
            }
        }

        /// <summary>
        /// Patterns are checked in the order time, range, link, and the first match returns at
        /// once. Matched strings therefore keep any carriage returns and are not length-capped; for
        /// example, 10:15 comes back as '10:15.
        /// </summary>
        private static string SanitizeString(string serverValue, out bool sanitized)
        {
            sanitized = false;

            // Null and empty strings pass through unchanged, with sanitized left false.
            if (string.IsNullOrEmpty(serverValue))
            {
                return serverValue;
            }

            var culture = CultureInfo.GetCultureInfo("en-US");

            if (RegexTime.IsMatch(serverValue))
            {
                sanitized = true;
                return string.Format("'{0}", serverValue);
            }

            if (RegexRange.IsMatch(serverValue))
            {
                sanitized = true;
                return string.Format("'{0}", serverValue);
            }

            if (RegexHyperlink.IsMatch(serverValue))
            {
                sanitized = true;
                // Each double quote in the link is doubled so that it stays inside the formula's
                // quoted string.
                return string.Format("=HYPERLINK(\"{0}\")", serverValue.Replace("\"", "\"\""));
            }

            // Removing carriage returns turns CRLF line breaks into LF alone.
            serverValue = serverValue.Replace("\r", string.Empty);

            //https://support.office.com/en-gb/article/Excel-specifications-and-limits-16c69c74-3d6a-4aaf-ba35-e6eb276e8eaa 
            if (serverValue.Length > 32767)
            {
                // Text is cut to 32767 characters, the most one Excel cell holds.
                serverValue = serverValue.Substring(0, 32767);
            }

            return serverValue;
        }
    }
}
