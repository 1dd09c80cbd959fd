using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.WindowsHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Undo snapshot of a range, held as clipboard-format bytes plus column widths and, when
    /// enabled, a native cell backup id. Dispose frees that backup.
    /// </summary>
    class SerializedRange : IDisposable
    {
        /// <summary>
        /// The primary format is captured and pasted only for entire rows or columns; the secondary
        /// format always.
        /// </summary>
        const string PRIMARY_DATA_FORMAT = "XML Spreadsheet";
        const string SECONDARY_DATA_FORMAT = "Biff8";

        byte[] _primaryData;
        byte[] _secondaryData;
        string _serializedRangeAddress;

        Dictionary<object, object> columnWidthDictionary;

        internal string SerializedRangeAddress { get { return _serializedRangeAddress; } }

        /// <summary>
        /// int.MinValue means no native backup exists and nothing needs to be freed.
        /// </summary>
        int _cellBackupId = int.MinValue;

        internal SerializedRange(Range range, bool expandRangeIfNecessary = true, bool enableAdvancedCellBackup = true)
        {
            Serialize(range, expandRangeIfNecessary, enableAdvancedCellBackup);
        }

        /// <summary>
        /// Restores the serialized data into given range of given sheet.
        /// </summary>
        /// <param name="sheet">sheet the data is pasted into</param>
        /// <param name="destination">to which range value should be applied</param>
        public void Restore(Worksheet sheet, Range destination)
        {
            using (var application = sheet.Application)
            {
                bool displayAlertsState = application.DisplayAlerts;

                // Stays true if an exception occurs before the warning is disabled, so the finally
                // block turns it back on.
                bool macroWarningEnabled = true; // this boolean enables option 'Warn about when pasting formulas over macros' back on and it is will be reenabled only if it was disabled
                // The cut/copy mode is cleared first so a pending cut cannot take part in the
                // paste.
                application.CutCopyMode = ExcelCutCopyMode.xlCopyModeNone;
                try
                {
                    //remove information about pasting cut ranges
                    destination.Clear();

                    MITEZA.WindowsHelper.ClipboardWrapper.TryOpenClipBoard(false);

                    // protection may not be needed now but will be left here for sure
                    application.DisplayAlerts = false;

                    // disables option 'Warn about when pasting formulas over macros'
                    macroWarningEnabled = ExcelClipboardHelper.DisableFormulaPasteWarning();

                    // The secondary format is pasted first; for full rows or columns the primary
                    // format is then pasted over it.
                    PasteSerializedData(_secondaryData, SECONDARY_DATA_FORMAT, sheet, destination);

                    // For entire rows or columns the primary format is pasted as well
                    if (destination.IsEntireRow || destination.IsEntireColumn)
                    {
                        // The clipboard is opened again before the second paste, because the first
                        // paste used it.
                        MITEZA.WindowsHelper.ClipboardWrapper.TryOpenClipBoard(false); 
                        PasteSerializedData(_primaryData, PRIMARY_DATA_FORMAT, sheet, destination);
                    }

                    if (_cellBackupId > int.MinValue)
                    {
                        NativeImports.RestoreCellPropertiesAfterUndo(destination.GetUnsafeRange(), _cellBackupId);
                    }

                    using (var columns = destination.Columns)
                    {
                        foreach(Range column in columns)
                        {
                            using (column)
                            {
                                // Widths are matched by address text, so only columns recorded
                                // under the same address as the destination get their width back.
                                foreach(var columnIndex in columnWidthDictionary)
                                {
                                    if (columnIndex.Key.ToString().Equals(column.Address.ToString()))
                                    {
                                        if (column.ColumnWidth != columnIndex.Value)
                                        {
                                            column.ColumnWidth = columnIndex.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // This is a workaround for a strange error that sometimes switches sheet settings of Show Outline symbols off (to fix it row and column outline levels are reset after paste)
                    PerformGroupingLevelWorkaroundIfNecessary(destination);
                }
                catch (Exception ex)
                {
                    Logger.Default.Error(ex, "Error during range deserialization.");
                    throw;
                }
                finally
                {
                    // Alert display is always put back, even if the paste failed.
                    application.DisplayAlerts = displayAlertsState;
                    if (macroWarningEnabled)
                    {
                        ExcelClipboardHelper.EnableFormulaPasteWarning();
                    }
                }
            }
        }

        public void Dispose()
        {
            if (_cellBackupId > int.MinValue)
            {
                NativeImports.FreeBackedUpCellPropertiesForUndo(_cellBackupId);
                _cellBackupId = int.MinValue;
            }
        }

        /// <summary>
        /// Method used to create a serialized version of a cell range. This operation is destructive in the sense that it saves original range as SerializedRange, but doesn't guarantee the destruction of the range itself.
        /// </summary>
        /// <param name="range">range that will be serialized</param>
        private void Serialize(Range range, bool expandRangeIfNecessary = true, bool enableAdvancedCellBackup = true)
        {
            columnWidthDictionary = new Dictionary<object, object>();

            bool rangeUnhidden = false;
            bool performedWorkaroundForA1Range = false;
            object originalA1Value = null;

            using (var application = range.Application)
            {
                try
                {
                    // From here on, range is the expanded range, and the restore in the finally
                    // block runs against it too.
                    range = GetSmartExpandedSerializationRange(range);
                    _serializedRangeAddress = ExcelHelper.GetRangeAddress(range);
                    application.CutCopyMode = ExcelCutCopyMode.xlCopyModeNone;

                    // Hidden full rows or columns are shown for the copy and hidden again in the
                    // finally block.
                    rangeUnhidden = UnhideRangeSafe(range);
                    performedWorkaroundForA1Range = PerformA1SerializationWorkaroundIfNecessary(range, out originalA1Value);

                    // always use this guard instead of direct Clipboard use
                    ClipboardWrapper.ProtectClipBoard();

                    // Copy puts the range on the system clipboard; the format streams are read
                    // from it right after.
                    range.Copy();

                    if (range.IsEntireRow || range.IsEntireColumn)
                    {
                        _primaryData = ((MemoryStream)Clipboard.GetData(PRIMARY_DATA_FORMAT)).ToArray();
                    }

                    _secondaryData = ((MemoryStream)Clipboard.GetData(SECONDARY_DATA_FORMAT)).ToArray();

                    // Clearing the mode again removes the selection that the Copy just made.
                    application.CutCopyMode = ExcelCutCopyMode.xlCopyModeNone;
                    //xl Sheet32 ColumnWidth limitation: https://msdn.microsoft.com/en-us/library/office/ff838238.aspx
                    using (var usedRange = range.IntersectWithUsedRange())
                    {
                        using (var columns = usedRange.Columns)
                        {
                            foreach(Range column in columns)
                            {
                                using (column)
                                {
                                    columnWidthDictionary.Add(column.Address, column.ColumnWidth);
                                }
                            }
                        }
                    }

                    if (enableAdvancedCellBackup)
                        _cellBackupId = BackupAdvancedCellData(range);
                }
                finally
                {
                    if (performedWorkaroundForA1Range)
                    {
                        RevertA1SerializationWorkaround(range, originalA1Value);
                    }
                    if (rangeUnhidden)
                    {
                        try
                        {
                            range.Hidden = true;
                        }
                        catch (Exception ex)
                        {
                            Logger.Default.Error(ex, "Could not hide range after serialization.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls native code that backs up data needed for advanced restore.
        /// </summary>
        /// <param name="range">range of cells that will be backed up.</param>
        static int BackupAdvancedCellData(Range range)
        {
            using (var sheet = range.Worksheet)
            {
                // not protected = it is possible to select format cells (validation and formulas)
                if (!sheet.IsProtected)
                {
                    // When nothing matches, SpecialCells is expected to give null and no backup id
                    // is kept.
                    using (Range cells = range.SpecialCells(ExcelCellType.xlCellTypeFormulas, Type.Missing))
                    {
                        if (cells != null)
                        {
                            return NativeImports.BackUpCellPropertiesForUndo(cells.GetUnsafeRange());
                        }
                        else
                        {
                            return int.MinValue;
                        }
                    }
                }
                //protected only unlocked = it is possible to select only cells with formulas and validation
                else
                {
                    // On a protected sheet the whole range is handed to the native backup.
                    return NativeImports.BackUpCellPropertiesForUndo(range.GetUnsafeRange());
                }
            }
        }

        /// <summary>
        /// Helper method that sets the data into the clipboard and pastes them into the range.
        /// Re-paste behaviour is needed for background color indication.
        /// </summary>
        private static void PasteSerializedData(byte[] serializedData, string dataFormat, Worksheet sheet, Range destination)
        {
            using (var stream = new MemoryStream(serializedData))
            {
                System.Windows.Clipboard.SetData(dataFormat, stream);
            }
            // The paste reads the data just put on the clipboard, so setting the data must come
            // first.
            sheet.Paste(destination);
        }

        /// <summary>
        /// Try to ensure range is not hidden
        /// </summary>
        /// <returns>was range unhiden</returns>
        private static bool UnhideRangeSafe(Range range)
        {
            try
            {
                if (range.IsEntireRow || range.IsEntireColumn)
                {
                    // Reports whether the range was hidden, so the caller re-hides it only in that
                    // case.
                    bool unhidden = range.Hidden;
                    range.Hidden = false;
                    return unhidden;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets used range if needed
        /// Registered here https://msdn.microsoft.com/en-us/library/office/dn497482.aspx as bottleneck for copying
        /// </summary>
        /// <param name="fromRange">range</param>
        /// <returns>intersected range</returns>
        private static Range GetUsedRange(Range fromRange)
        {
            int row1 = fromRange.Row;
            int row2 = fromRange.RowCount + row1 - 1;

            int col1 = fromRange.Column;
            int col2 = fromRange.ColumnCount + col1 - 1;

            // Ranges under 500 columns or 500 rows are used as given; only larger ones are
            // trimmed.
            if (col2 < 500 || row2 < 500)
                return fromRange;

            using (Worksheet sheet = fromRange.Worksheet)
            {
                using (Range usedRange = sheet.UsedRange)
                {
                    // The end is clamped to the used range plus a one-cell margin, e.g. used range
                    // rows 1-10 gives row 12 at most.
                    long row2Fixed = Math.Min(row2, usedRange.Row + usedRange.RowCount + 1);
                    long col2Fixed = Math.Min(col2, usedRange.Column + usedRange.ColumnCount + 1);

                    return sheet.GetRange(ExcelHelper.GetRangeAddress(row1, col1, row2Fixed, (int)col2Fixed));
                }
            }
        }

        /// <summary>
        /// This function is used to take a range and make it as big as it can and call this range source range in further strings.
        /// If range is a source range, then intersections with used range is done.
        /// If range bigger than source range after intersection with used range it is expanded based on formulas range of given range.
        /// If any of formulas range length dimenstion is bigger than that of the source range, it is expanded even more until it includes formulas ranges with start cell inside given cell range.
        /// 
        /// For example styles range D1:D3 if there was value at C1 get expanded to C1:D3 (TestUndoFormatConditions) and for example if in D3 there was Matrix formula then it will be expanded to D1:D5.
        /// </summary>
        /// <param name="sourceRange">given input range</param>
        /// <returns>Resulting range</returns>
        private static Range GetSmartExpandedSerializationRange(Range sourceRange)
        {
            using (var application = sourceRange.Application)
            using (var sheet = sourceRange.Worksheet)
            using (var currentRegion = sheet.UsedRange)
            using (var rangeToSerialize = application.Intersect(sourceRange, currentRegion))
            {
                long top = 0, left = 0, bottom = 0, right = 0;

                // When the range does not touch the used range or the native expand fails, it
                // falls back to the used-range trim.
                if (rangeToSerialize != null &&
                    NativeImports.SmartExpandCellRangeForSerialization(rangeToSerialize.GetUnsafeRange(), ref top, ref left, ref bottom, ref right))
                {
                    long sourceRange_top = sourceRange.Row;
                    long sourceRange_bottom = sourceRange.RowCount + sourceRange_top - 1;
                    long sourceRange_left = sourceRange.Column;
                    long sourceRange_right = sourceRange.ColumnCount + sourceRange_left - 1;

                    // The result is widened to take in the whole source range, so it is never
                    // smaller than the request.
                    top = Math.Min(sourceRange_top, top);
                    left = Math.Min(sourceRange_left, left);
                    bottom = Math.Max(sourceRange_bottom, bottom);
                    right = Math.Max(sourceRange_right, right);
                    return sheet.GetRange(ExcelHelper.GetRangeAddress(top, (int)left, bottom, (int)right));

                }
                else
                {
                    return GetUsedRange(sourceRange);
                }
            }
        }

        /// <summary>
        /// This is a workaround for a strange error that sometimes switches settings for showing outline symbols.
        /// The excel when copying complete rows or columns copies outline level into complementary row/column in the other dimension.
        /// For example 'rows' outline level is added to columns and vice versa.
        /// This operation shows outline symbols off in 'Options'->'Advanced'->'Sheet for Sheetx'. After multiple copy paste operations it is noticable that the root row or column is set with outline 
        /// </summary>
        /// <param name="previouslyRestoredRange">range that was pasted</param>
        private static void PerformGroupingLevelWorkaroundIfNecessary(Range previouslyRestoredRange)
        {
            // take one cell of pasted range
            using (var firstCell = previouslyRestoredRange.GetCell(1, 1))
            {
                // if not null
                if (firstCell != null)
                {
                    // EntireColumn and EntireRow MUST be guarded by using statements because excel MIGHT CRASH
                    using (var columnRange = firstCell.EntireColumn)
                    using (var rowRange = firstCell.EntireRow)
                    {
                        // Each outline level is written back with its own value to reset it after
                        // the paste.
                        columnRange.OutlineLevel = columnRange.OutlineLevel;
                        rowRange.OutlineLevel = rowRange.OutlineLevel;
                    }
                }
            }
        }

        /// <summary>
        /// Workaround for a bug in COM interop of Excel
        /// 
        /// OUTLINE:
        /// cells that are not serialized at all, are serialized as empty cells in that specific segment of a row
        /// cells that have some formating and only that, are serialized as styles, but with no value in the value/formula cell, causing breakage in undo (as add and undo would simply add these cells as styles and not empty cells)
        /// in diff, both of these define the same resulting formatting in excel, and for the most part will be caught as irrelevant by the diff logic. However to preserve the way serialization works we need to carry over these "empty" cells
        /// but there is no convenient way to identify if a cell has some formatting information
        /// 
        /// solution is to simply inject a " " value into the cell, serialize it, and restore the previous value after
        /// </summary>
        /// <param name="rangeToBeSerialized">range to be serialized</param>
        /// <returns>was workaround performed</returns>
        private static bool PerformA1SerializationWorkaroundIfNecessary(Range rangeToBeSerialized, out object originalA1Value)
        {
            bool performed = false;
            originalA1Value = null;
            try
            {
                using (var sheet = rangeToBeSerialized.Worksheet)
                using (var cellRange = rangeToBeSerialized.Cells)
                using (var firstCell = cellRange[0L])
                using (var a1Cell = sheet.GetRange(String.Format("{0}:{0}", 
                                                        firstCell.GetAddressLocal(ExcelReferenceStyle.xlA1)
                                                    )
                        )
                    )
                {
                    // cell is empty
                    originalA1Value = a1Cell.Value;
                    // An empty cell is given a space so it is still serialized with its
                    // formatting.
                    if (originalA1Value == null)
                    {
                        performed = true;
                    }

                    if (!performed)
                    {
                        // cell contains empty string value and no formula
                        if (String.IsNullOrEmpty(originalA1Value.ToString()) && String.IsNullOrEmpty(a1Cell.Formula.ToString()))
                        {
                            performed = true;
                        }
                    }

                    if (performed)
                    {
                        a1Cell.SetValue(" ", true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error occured during A1 serialization issue fix.");
            }
            return performed;
        }

        /// <summary>
        /// Does oposite of PerformA1SerializationWorkaroundIfNecessary. Restores the state of the cell to the original value.
        /// </summary>
        /// <param name="rangeToBeSerialized">range to be serialized</param>
        /// <param name="originalA1Value">value the cell had before the workaround</param>
        private static void RevertA1SerializationWorkaround(Range rangeToBeSerialized, object originalA1Value)
        {
            try
            {
                using (var sheet = rangeToBeSerialized.Worksheet)
                using (var cellRange = rangeToBeSerialized.Cells)
                using (var firstCell = cellRange[0L])
                using (var a1Cell = sheet.GetRange(String.Format("{0}:{0}",
                                                        firstCell.GetAddressLocal(ExcelReferenceStyle.xlA1)
                                                    )
                    )
                  )
                {
                    // Puts back the value saved earlier, including null, to undo the space that
                    // was written in.
                    a1Cell.Value = originalA1Value;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error occured during reverting of A1 serialization issue fix.");
            }
        }
    }
}
