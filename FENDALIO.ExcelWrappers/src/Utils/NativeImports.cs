using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace FENDALIO.ExcelWrappers.Utils
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// The cell-walking, naming, colouring and undo-backup helpers that the wrappers call.
    /// They were exported by the product's native helper DLL, which is absent; here they are
    /// written over the Excel object model.
    /// </summary>
    public static class NativeImports
    {
        /// <summary>Called for each visited cell; returning false stops the walk.</summary>
        public delegate bool ProperEnumerateRangeCallback(Excel.Range cell, object state, string formula, string value, int row, int col);

        /// <summary>The walk's own callback: the context pointer replaces the managed state.</summary>
        public delegate bool ProperEnumerateRangeNativeCallback(Excel.Range cell, IntPtr context, string formula, string value, int row, int col);

        /// <summary>Receives the text and the number format of every cell, row by row.</summary>
        public delegate void GetRangeInfoCallback(string[] textArray, string[] formatArray);

        /// <summary>Called for each matching name with its external address; returning false stops.</summary>
        public delegate bool EnumerateNamedRangesCallBack(string rangeName, string rangeAddress);

        /// <summary>Returns true for a name that is to be deleted.</summary>
        public delegate bool ShouldDeleteNameHandler(string name);

        private const int S_OK = 0;

        private static readonly Dictionary<int, List<CellBackup>> _cellBackups = new Dictionary<int, List<CellBackup>>();

        private static int _lastBackupId;

        private static readonly Regex _melmefenFunctionRegex = new Regex(@"\b(MELMEFEN|CIQ)\w*\(", RegexOptions.IgnoreCase);

        private static readonly Regex _singleReferenceRegex = new Regex(@"^=\s*\$?[A-Za-z]{1,3}\$?\d+\s*$");

        private static readonly Regex _numberConstantRegex = new Regex(@"(?<![A-Za-z$\d.:_])\d+(\.\d+)?(?![\d:(])");

        private class CellBackup
        {
            public int RowOffset;
            public int ColumnOffset;
            public object Formula;
            public object NumberFormat;
        }

        public static bool RangeHasPrecedents(Excel.Range range)
        {
            return HasRelatedCells(range, true);
        }

        public static bool RangeHasDependents(Excel.Range range)
        {
            return HasRelatedCells(range, false);
        }

        private static bool HasRelatedCells(Excel.Range range, bool precedents)
        {
            try
            {
                Excel.Range related = precedents ? range.Precedents : range.Dependents;
                return related != null;
            }
            catch (COMException)
            {
                // Excel throws when there are none.
                return false;
            }
        }

        /// <summary>
        /// Walks the cells of each area of the range row by row and calls back with the cell, its
        /// formula and value text and its row and column inside the area (1-based).
        /// </summary>
        public static int ProperEnumerateRange(Excel.Range range, ProperEnumerateRangeNativeCallback callback, bool getFormulaAndValue, bool callbackOnEmptyFormula, bool oneCallPerMergedArea, IntPtr context)
        {
            try
            {
                foreach (Excel.Range area in range.Areas)
                {
                    foreach (Excel.Range cell in EnumerateCells(area, oneCallPerMergedArea))
                    {
                        string formula = Convert.ToString(cell.Formula);
                        if (!callbackOnEmptyFormula && string.IsNullOrEmpty(formula))
                        {
                            continue;
                        }
                        string value = getFormulaAndValue ? Convert.ToString(cell.Value2) : null;
                        if (!callback(cell, context, getFormulaAndValue ? formula : null, value, cell.Row - area.Row + 1, cell.Column - area.Column + 1))
                        {
                            return S_OK;
                        }
                    }
                }
            }
            catch (COMException e)
            {
                return e.ErrorCode;
            }
            return S_OK;
        }

        private static IEnumerable<Excel.Range> EnumerateCells(Excel.Range range, bool oneCallPerMergedArea)
        {
            foreach (Excel.Range area in range.Areas)
            {
                int rows = area.Rows.Count;
                int columns = area.Columns.Count;
                for (int r = 1; r <= rows; r++)
                {
                    for (int c = 1; c <= columns; c++)
                    {
                        Excel.Range cell = (Excel.Range)area.Cells[r, c];
                        if (oneCallPerMergedArea && IsTrue(cell.MergeCells))
                        {
                            Excel.Range mergeArea = cell.MergeArea;
                            if (mergeArea.Row != cell.Row || mergeArea.Column != cell.Column)
                            {
                                continue;
                            }
                        }
                        yield return cell;
                    }
                }
            }
        }

        private static bool IsTrue(object value)
        {
            return value is bool && (bool)value;
        }

        /// <summary>
        /// Hands the text and number format of each cell of the rows x columns block to the callback,
        /// as row-major arrays.
        /// </summary>
        public static void GetRangeInfo(Excel.Range range, int rows, int columns, GetRangeInfoCallback callback)
        {
            var text = new string[rows * columns];
            var formats = new string[rows * columns];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    Excel.Range cell = (Excel.Range)range.Cells[r + 1, c + 1];
                    text[r * columns + c] = Convert.ToString(cell.Text);
                    formats[r * columns + c] = Convert.ToString(cell.NumberFormat);
                }
            }
            callback(text, formats);
        }

        /// <summary>
        /// Calls back with each name that refers to a range (and, when rangeAddress is given, to that
        /// external address), skipping hidden names and names into other workbooks when asked.
        /// </summary>
        public static void EnumerateNamedRanges(Excel.Names names, EnumerateNamedRangesCallBack callback, string rangeAddress, bool skipInvisibleNames, bool skipExternalReferenceNames, bool useForRetrieve)
        {
            int count = names.Count;
            for (int i = 1; i <= count; i++)
            {
                Excel.Name name = names.Item(i);
                if (skipInvisibleNames && !name.Visible)
                {
                    continue;
                }
                string refersTo = Convert.ToString(name.RefersTo);
                if (skipExternalReferenceNames && refersTo.Contains("["))
                {
                    continue;
                }
                string address;
                try
                {
                    address = name.RefersToRange.get_AddressLocal(true, true, Excel.XlReferenceStyle.xlA1, true);
                }
                catch (COMException)
                {
                    // The name holds a constant or a formula, not a range.
                    continue;
                }
                if (rangeAddress != null && !string.Equals(address, rangeAddress, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (!callback(name.Name, address))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes every name for which the handler answers true.
        /// </summary>
        public static void DeleteNames(Excel.Names names, ShouldDeleteNameHandler shouldDeleteName)
        {
            for (int i = names.Count; i >= 1; i--)
            {
                Excel.Name name = names.Item(i);
                if (shouldDeleteName(name.Name))
                {
                    name.Delete();
                }
            }
        }

        /// <summary>
        /// Sets the font and/or fill colour index of each cell, leaving cells whose current index is
        /// one of the exceptions (and empty cells when asked). Returns 0 on success.
        /// </summary>
        public static int ColorFontAndFillForEachCellInRange(Excel.Range range,
            bool fontOption, int newFontColorIndex, int[] exceptionFontColorIndex, int exceptionFontColorIndexCount,
            bool fillOption, int newFillColorIndex, int[] exceptionFillColorIndex, int exceptionFillColorIndexCount,
            bool skipEmptyCells)
        {
            try
            {
                foreach (Excel.Range cell in EnumerateCells(range, false))
                {
                    if (skipEmptyCells && cell.Value2 == null)
                    {
                        continue;
                    }
                    if (fontOption && Array.IndexOf(exceptionFontColorIndex, Convert.ToInt32(cell.Font.ColorIndex), 0, exceptionFontColorIndexCount) < 0)
                    {
                        cell.Font.ColorIndex = newFontColorIndex;
                    }
                    if (fillOption && Array.IndexOf(exceptionFillColorIndex, Convert.ToInt32(cell.Interior.ColorIndex), 0, exceptionFillColorIndexCount) < 0)
                    {
                        cell.Interior.ColorIndex = newFillColorIndex;
                    }
                }
            }
            catch (COMException e)
            {
                return e.ErrorCode;
            }
            return S_OK;
        }

        /// <summary>
        /// Draws the tracer arrows of each formula cell of the range: toward its precedents, or from
        /// each cell toward its dependents.
        /// </summary>
        public static void DoShowRangeTracerArrowsCommand(Excel.Range range, bool towardPrecedent)
        {
            foreach (Excel.Range cell in EnumerateCells(range, true))
            {
                if (towardPrecedent)
                {
                    if (IsTrue(cell.HasFormula))
                    {
                        cell.ShowPrecedents(Type.Missing);
                    }
                }
                else if (RangeHasDependents(cell))
                {
                    cell.ShowDependents(Type.Missing);
                }
            }
        }

        /// <summary>
        /// Colours the font of each non-empty cell by what it holds: hyperlinks, inputs, links to
        /// other workbooks or sheets, the product's functions, plain links, formulas with typed-in
        /// numbers (partial inputs) and other formulas. A kind that is ignored keeps its colour.
        /// </summary>
        public static void DoAutoColorRangeCommand(Excel.Range range, Range.AutoColorSettingsArgs settings)
        {
            foreach (Excel.Range cell in EnumerateCells(range, true))
            {
                if (cell.Value2 == null && !IsTrue(cell.HasFormula))
                {
                    continue;
                }
                bool ignore;
                int color;
                if (cell.Hyperlinks.Count > 0)
                {
                    ignore = settings.IgnoreHyperlinks;
                    color = settings.HyperlinksColor;
                }
                else if (!IsTrue(cell.HasFormula))
                {
                    if ((settings.SkipText && cell.Value2 is string) || (settings.SkipDates && IsDateFormat(Convert.ToString(cell.NumberFormat))))
                    {
                        continue;
                    }
                    ignore = settings.IgnoreInputs;
                    color = settings.InputsColor;
                }
                else
                {
                    string formula = Convert.ToString(cell.Formula);
                    if (formula.Contains("["))
                    {
                        ignore = settings.IgnoreExternalWorkbookLinks;
                        color = settings.ExternalWorkbookLinksColor;
                    }
                    else if (formula.Contains("!"))
                    {
                        ignore = settings.IgnoreOtherWorksheetLinks;
                        color = settings.OtherWorksheetLinksColor;
                    }
                    else if (_melmefenFunctionRegex.IsMatch(formula))
                    {
                        ignore = settings.IgnoreMELMEFENFunctions;
                        color = settings.MELMEFENFunctionsColor;
                    }
                    else if (_singleReferenceRegex.IsMatch(formula))
                    {
                        ignore = settings.IgnoreSameWorksheetLinks;
                        color = settings.SameWorksheetLinksColor;
                    }
                    else if (_numberConstantRegex.IsMatch(formula.Substring(1)))
                    {
                        ignore = settings.IgnorePartialInputs;
                        color = settings.PartialInputsColor;
                    }
                    else
                    {
                        ignore = settings.IgnoreFormulas;
                        color = settings.FormulasColor;
                    }
                }
                if (!ignore)
                {
                    cell.Font.Color = color;
                }
            }
        }

        private static bool IsDateFormat(string numberFormat)
        {
            string format = Regex.Replace(numberFormat ?? string.Empty, "\"[^\"]*\"|\\[[^\\]]*\\]", string.Empty).ToLowerInvariant();
            return format.IndexOfAny(new[] { 'd', 'y' }) >= 0 || (format.Contains("m") && !format.Contains("h"));
        }

        /// <summary>
        /// Gives the destination's rows and columns the heights, widths, hidden state and outline
        /// levels of the source's; for a whole sheet both rows and columns are copied.
        /// </summary>
        public static void DoPasteRowColumnPropertiesCommand(Excel.Range source, Excel.Range destination, bool isEntireWorksheet)
        {
            int sourceRows = source.Rows.Count;
            int sourceColumns = source.Columns.Count;
            bool copyRows = isEntireWorksheet || sourceColumns == source.Worksheet.Columns.Count;
            bool copyColumns = isEntireWorksheet || sourceRows == source.Worksheet.Rows.Count;
            if (!copyRows && !copyColumns)
            {
                copyRows = copyColumns = true;
            }
            if (copyRows)
            {
                for (int r = 1; r <= sourceRows; r++)
                {
                    Excel.Range from = ((Excel.Range)source.Rows[r]).EntireRow;
                    Excel.Range to = ((Excel.Range)destination.Cells[r, 1]).EntireRow;
                    to.RowHeight = from.RowHeight;
                    to.OutlineLevel = from.OutlineLevel;
                    to.Hidden = from.Hidden;
                }
            }
            if (copyColumns)
            {
                for (int c = 1; c <= sourceColumns; c++)
                {
                    Excel.Range from = ((Excel.Range)source.Columns[c]).EntireColumn;
                    Excel.Range to = ((Excel.Range)destination.Cells[1, c]).EntireColumn;
                    to.ColumnWidth = from.ColumnWidth;
                    to.OutlineLevel = from.OutlineLevel;
                    to.Hidden = from.Hidden;
                }
            }
        }

        /// <summary>
        /// Keeps the formulas and number formats of the range's cells, by their offset from its top
        /// left cell, and returns the id to restore them with.
        /// </summary>
        public static int BackUpCellPropertiesForUndo(Excel.Range range)
        {
            int top = int.MaxValue, left = int.MaxValue;
            foreach (Excel.Range area in range.Areas)
            {
                top = Math.Min(top, area.Row);
                left = Math.Min(left, area.Column);
            }
            var backup = new List<CellBackup>();
            foreach (Excel.Range cell in EnumerateCells(range, false))
            {
                backup.Add(new CellBackup
                {
                    RowOffset = cell.Row - top,
                    ColumnOffset = cell.Column - left,
                    Formula = cell.Formula,
                    NumberFormat = cell.NumberFormat
                });
            }
            lock (_cellBackups)
            {
                _cellBackups[++_lastBackupId] = backup;
                return _lastBackupId;
            }
        }

        /// <summary>
        /// Writes a backup back at the same offsets from the destination's top left cell.
        /// </summary>
        public static void RestoreCellPropertiesAfterUndo(Excel.Range destination, int backupId)
        {
            List<CellBackup> backup;
            lock (_cellBackups)
            {
                if (!_cellBackups.TryGetValue(backupId, out backup))
                {
                    return;
                }
            }
            foreach (var item in backup)
            {
                Excel.Range cell = (Excel.Range)destination.Cells[item.RowOffset + 1, item.ColumnOffset + 1];
                cell.NumberFormat = item.NumberFormat;
                cell.Formula = item.Formula;
            }
        }

        public static void FreeBackedUpCellPropertiesForUndo(int backupId)
        {
            lock (_cellBackups)
            {
                _cellBackups.Remove(backupId);
            }
        }

        /// <summary>
        /// Gives the bounds (1-based, inclusive) of the range grown to take in whole merged areas and
        /// whole array formulas that its cells are part of.
        /// </summary>
        public static bool SmartExpandCellRangeForSerialization(Excel.Range range, ref long top, ref long left, ref long bottom, ref long right)
        {
            top = long.MaxValue;
            left = long.MaxValue;
            bottom = 0;
            right = 0;
            foreach (Excel.Range cell in EnumerateCells(range, false))
            {
                Excel.Range block = cell;
                if (IsTrue(cell.MergeCells))
                {
                    block = cell.MergeArea;
                }
                else if (IsTrue(cell.HasArray))
                {
                    block = cell.CurrentArray;
                }
                top = Math.Min(top, block.Row);
                left = Math.Min(left, block.Column);
                bottom = Math.Max(bottom, block.Row + block.Rows.Count - 1);
                right = Math.Max(right, block.Column + block.Columns.Count - 1);
            }
            return bottom > 0;
        }
    }
}
