/*
 * Captures a snapshot of an Excel range: its raw values, displayed text, number formats and
 * whether it is fully merged. It can later write the values and formats back to another range. The
 * constructor reads Value2 first. GetRangeInfo then fills flat row-major text and format arrays
 * through GetRangeInfoCallback, and error cells have their text replaced by each cell's own Text.
 * Text and NumberFormats rebuild 2-D arrays from those flat arrays on every access. The static
 * CutOffEmptyRange helpers trim empty leading and trailing rows and columns from a text grid,
 * counting a merged area whose first cell holds a value as content, and they cache merged-area
 * lookups by address to cut COM calls.
 */
namespace FENDALIO.Linking
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;

	using FENDALIO.Collections;
	using FENDALIO.Exceptions;
	using FENDALIO.ExcelWrappers;
	using static FENDALIO.ExcelWrappers.Address;
	using FENDALIO.ExcelWrappers.Utils;
	using FENDALIO.Logging;
	using FENDALIO.SystemConfiguration;
	using FENDALIO.Utilities;

	using Constants = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelConstants;
	using Excel = FENDALIO.ExcelWrappers;

	[Serializable]
	public class RangeInfo 
	{
        #region private Fields

        /// <summary>
        /// Value2 of the source range after Excel error values are wrapped; WriteToRange writes it
        /// back as it is.
        /// </summary>
        private readonly object _rangeValue;
        private readonly int _rowCount;
        private readonly int _colCount;
        /// <summary>
        /// Displayed text of every cell, flattened row by row: cell (row i, column j) sits at i *
        /// _colCount + j. It is filled by GetRangeInfoCallback and then patched for error cells.
        /// </summary>
        private string[] _textArray;
        /// <summary>
        /// Number formats in the same flat row-major layout as _textArray.
        /// </summary>
        private string[] _numberFormatsArray;

        #endregion private Fields

        #region public Properties

        public int RowCount
        {
            get { return _rowCount; }
        }

        public int ColCount
        {
            get { return _colCount; }
        }        
        
        /// <summary>
        /// The constructor sets this to true only when MergeCells returns true; a null MergeCells
        /// counts as false.
        /// </summary>
        public bool AreAllCellsMerged { get; set; }

        public string[,] Text
        {
            get
            {                
                // A new array is built on every access, so changing the result does not touch this
                // object. Example: with 3 columns, cell (1, 2) comes from flat index 1 * 3 + 2 =
                // 5.
                var res = new string[_rowCount, _colCount];
                for (var i = 0; i < _rowCount; i++)
                {
                    for (var j = 0; j < _colCount; j++)
                    {
                        res[i, j] = _textArray[i * _colCount + j];
                    }
                }

                return res;
            }
        }

        public string[,] NumberFormats
        {
            get
            {
                // Same row-major unflattening as Text, over the stored formats.
                var res = new string[_rowCount, _colCount];

                for (var i = 0; i < _rowCount; i++)
                {
                    for (var j = 0; j < _colCount; j++)
                    {
                        res[i, j] = _numberFormatsArray[i * _colCount + j];
                    }
                }

                return res;
            }
        }

        #endregion public Properties

        public RangeInfo(Excel.Range range)
        {
            this._rangeValue = range.Value2;

            // WrapExcelCvErrors wraps the error, and 'using' will cause the original error to be disposed.
            // Excel.Range.Value objects are not included in to-be disposed objects list, i.e. 
            // ExcelCom.FinalRelease - thus these values must be wrapped and/or disposed within this method.
            _rangeValue = ExcelCvErrWrapper.WrapExcelCvErrors(_rangeValue);

            // These counts fix the shape that Text and NumberFormats later use to unflatten both
            // arrays.
            _rowCount = range.RowCount;
            _colCount = range.ColumnCount;            
            _textArray = null;
            _numberFormatsArray = null;

            // The next line writes into _textArray, so the callback must have filled it by the
            // time GetRangeInfo returns.
            range.GetRangeInfo(new NativeImports.GetRangeInfoCallback(this.GetRangeInfoCallback));

            this.AddExcelErrorsToTextArray(range, _textArray);

            AreAllCellsMerged = range.MergeCells != null && range.MergeCells.Value;
        }

        public void WriteToRange(Excel.Range range)
        {
            // A larger target range is accepted; only a target smaller in either dimension is
            // refused.
            if (range.RowCount < RowCount)
            {
                throw new InvalidOperationException(
                    "Provided range does not have enough rows to write data from this RangeInfo. " +
                    "Range has " + range.RowCount + " rows, but need at least " + RowCount);
            }

            if (range.ColumnCount < ColCount)
            {
                throw new InvalidOperationException(
                    "Provided range does not have enough rows to write data from this RangeInfo. " +
                    "Range has " + range.ColumnCount + " columns, but need at least " + ColCount);
            }

            // Values are written first, then the number formats are applied over them segment by
            // segment.
            range.Value = _rangeValue;

            WriteNumberFormatsToWrange(range);
        }

        #region internals

        public static string[,] GetContentTextForLink(VisiblesRangeInfo vri, LinkInfo li, Excel.Range range)
        {
            // When a VisiblesRangeInfo is given, it supplies the text instead of the link's stored
            // RangeInfo; either way, empty outer rows and columns are trimmed off.
            return null == vri ? CutOffEmptyRange(li.RangeInfo.Text, range) : CutOffEmptyRange(vri.Visibles, range);
        }

        private void GetRangeInfoCallback(string[] textArray, string[] formatArray)
        {
            _textArray = textArray;
            _numberFormatsArray = formatArray;
        }

        private void WriteNumberFormatsToWrange(Excel.Range range)
        {
            // SegmentArray splits the format grid into rectangles that each carry one value, so
            // one COM write sets the format of a whole rectangle.
            var nfSegments = Segment<string>.SegmentArray(NumberFormats);
            foreach (Rectangle<string> nfSegment in nfSegments)
            {
                using (var rng = range.GetCellAtOffset(nfSegment.X, nfSegment.Y))
                {
                    rng.Resize(nfSegment.width, nfSegment.height);
                    try
                    {
                        rng.NumberFormat = nfSegment.value;
                    }
                    catch (COMException e)
                    {
                        // For this one COM error code the format string is retried through
                        // NumberFormatLocal; any other COM error skips this segment and moves to
                        // the next.
                        if (e.ErrorCode != -2146827284)
                        {
                            continue;
                        }

                        rng.NumberFormatLocal = nfSegment.value;
                    }
                }
            }
        }

        private void AddExcelErrorsToTextArray(Excel.Range Range, string[] TArray)
        {
            // Value2 is read again here: a multi-cell range yields an object[,], and a single cell
            // yields a plain value.
            var rangeValue = Range.Value2;
            object[,] objArray = null;
            if (rangeValue is object[,])
            {
                objArray = rangeValue as object[,];
                if (objArray != null)
                {
                    for (var i = objArray.GetLowerBound(0); i <= objArray.GetUpperBound(0); i++)
                    {
                        for (var j = objArray.GetLowerBound(1); j <= objArray.GetUpperBound(1); j++)
                        {
                            if (ExcelCvErrWrapper.IsExcelCvError(objArray[i, j]))
                            {
                                // Maps the array position to the flat text index. Example: with an
                                // upper column bound of 4, the element at i = 2, j = 3 gives (1 *
                                // 4) + 3 - 1 = 6.
                                var index = ((i - 1) * objArray.GetUpperBound(1)) + j - 1;
                                using (var range = Range.Cells)
                                {
                                    using (var cell = range[index])
                                    {
                                        // The entry for an error cell becomes that cell's
                                        // displayed Text, replacing what GetRangeInfo supplied.
                                        TArray[index] = cell.Text;
                                    }
                                }
                            }
                        }
                    }

                    return;
                }
            }
            else if (ExcelCvErrWrapper.IsExcelCvError(rangeValue))
            {
                // Single-cell range holding an error: its only text entry, index 0, is replaced.
                using (var range = Range.Cells)
                {
                    using (var cell = range[0])
                    {
                        TArray[0] = cell.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Trims empty outer rows and columns; empty rows or columns inside the block are kept.
        /// Example: a 4 x 3 grid with text only at [1,1] and [2,1] gives minRow 1,
        /// maxRowNotEmptyIndex 2, minColumn 1 and maxColumnNotEmptyIndex 1, so a 2 x 1 array of
        /// those two values comes back.
        /// </summary>
        private static string[,] CutOffEmptyRange(string[,] text, Excel.Range range)
        {
            var maxRow = text.GetUpperBound(0);
            var maxColumn = text.GetUpperBound(1);

            var minColumn = 0;
            var maxColumnNotEmptyIndex = maxColumn;
            var minRow = 0;
            var maxRowNotEmptyIndex = maxRow;

            // this dictionary uses for storing Excel's merged cells info to avoid multiple COM calls
            // it returns TokenizedAddress == true if value of merged cell is not empty; otherwise == false
            var mergedCellsAddressesStorage = new SerializableDictionary<TokenizedAddress, bool>();

            // propagating from the first lines and columns until reaching the first non empty line / column

            for (var i = 0; i <= maxRow; i++)
            {
                // A row counts as content if any of its text is non-empty or a merged area
                // crossing it has a value; the merged-cell COM check runs only when the text check
                // finds the row empty.
                if (!IsRowEmpty(text, i) || RowContainsNotEmptyMergedCells(i, range, mergedCellsAddressesStorage))
                {
                    minRow = i;
                    break;
                }
            }

            // When every row is empty so minRow stays 0 on a one-row range, the input comes back
            // as it is.
            if (minRow == maxRowNotEmptyIndex)
            {
                // single value range - return it
                if (IsRowEmpty(text, maxRowNotEmptyIndex) &&
                    !RowContainsNotEmptyMergedCells(maxRowNotEmptyIndex, range, mergedCellsAddressesStorage))
                {
                    return text;
                }
            }

            // propagating from the last lines and columns until reaching the first non empty line / column
            for (var i = maxRow; i >= 0; i--)
            {
                // Scans up from the bottom. If no row has content, maxRowNotEmptyIndex stays at
                // maxRow and no rows are cut.
                if (!IsRowEmpty(text, i) || RowContainsNotEmptyMergedCells(i, range, mergedCellsAddressesStorage))
                {
                    maxRowNotEmptyIndex = i;
                    break;
                }
            }

            // Columns are trimmed the same way, and the merged-area results cached during the row
            // scans are reused.
            for (var i = 0; i <= maxColumn; i++)
            {
                if (!IsColumnEmpty(text, i) || ColumnContainsNotEmptyMergedCells(i, range, mergedCellsAddressesStorage))
                {
                    minColumn = i;
                    break;
                }
            }

            for (var i = maxColumn; i >= 0; i--)
            {
                if (!IsColumnEmpty(text, i) || ColumnContainsNotEmptyMergedCells(i, range, mergedCellsAddressesStorage))
                {
                    maxColumnNotEmptyIndex = i;
                    break;
                }
            }

            // filling new array with the right values
            var result = new string[maxRowNotEmptyIndex - minRow + 1, maxColumnNotEmptyIndex - minColumn + 1];
            // Copies the kept block, shifted so that its top-left cell becomes [0,0].
            for (var i = 0; i <= result.GetUpperBound(0); i++)
            {
                for (var j = 0; j <= result.GetUpperBound(1); j++)
                {
                    result[i, j] = text[minRow + i, minColumn + j];
                }
            }

            return result;
        }

        /// <summary>
        /// Null and empty strings count as empty, while whitespace counts as content.
        /// </summary>
        private static bool IsRowEmpty(string[,] text, int row)
        {
            var isRowEmpty = true;
            for (var i = 0; i <= text.GetUpperBound(1); i++)
            {
                if (string.IsNullOrEmpty(text[row, i]))
                {
                    continue;
                }

                isRowEmpty = false;
                break;
            }

            return isRowEmpty;
        }

        private static bool IsColumnEmpty(string[,] text, int column)
        {
            var isColumnEmpty = true;
            for (var i = 0; i <= text.GetUpperBound(0); i++)
            {
                if (string.IsNullOrEmpty(text[i, column]))
                {
                    continue;
                }

                isColumnEmpty = false;
                break;
            }

            return isColumnEmpty;
        }

        private static bool ColumnContainsNotEmptyMergedCells(int columnIndex, Excel.Range range,
            Dictionary<TokenizedAddress, bool> mergedCellsAddressesStorage = null)
        {
            return RowColumnContainsNotEmptyMergedCells(columnIndex, range, RowColumnMode.Column,
                mergedCellsAddressesStorage);
        }

        private static bool RowContainsNotEmptyMergedCells(int rowIndex, Excel.Range range,
            Dictionary<TokenizedAddress, bool> mergedCellsAddressesStorage = null)
        {
            return RowColumnContainsNotEmptyMergedCells(rowIndex, range, RowColumnMode.Row, mergedCellsAddressesStorage);
        }

        // currently method handles rows and columns equally. rowColumnIndex = 0 means first row or first column
        // depending on the mode value. method was optimized to avoid multiple COM calls
        private static bool RowColumnContainsNotEmptyMergedCells(int rowColumnIndex, Excel.Range range,
            RowColumnMode mode, Dictionary<TokenizedAddress, bool> mergedCellsAddressesStorage = null)
        {
            // A negative index is rejected before any COM access.
            if (rowColumnIndex < 0)
            {
                throw new IndexOutOfRangeException("rowColumnIndex");
            }

            if (range == null)
            {
                throw new ArgumentNullException("range");
            }

            // Without storage, every merged cell this method meets costs its own COM reads.
            var useStorage = mergedCellsAddressesStorage != null;

            var rngRowCount = range.RowCount;
            var rngColCount = range.ColumnCount;

            using (var cells = range.Cells)
            {
                // cycle over provided row or column in selected range
                for (int i = 0, max = (mode == RowColumnMode.Row ? rngColCount : rngRowCount); i < max; )
                {
                    // depending on the mode choosing next cell in range
                    var cellIndex = mode == RowColumnMode.Row
                        ? rowColumnIndex * rngColCount + i
                        : i * rngColCount + rowColumnIndex;

                    // Cells is indexed by a flat row-major position. Example: with 5 columns, row
                    // mode for row 2 at i = 3 gives 2 * 5 + 3 = 13, and column mode for column 2
                    // at i = 3 gives 3 * 5 + 2 = 17.
                    using (var cell = cells[cellIndex])
                    {
                        bool cellIsNotEmpty;

                        // Non-merged cells are only stepped over here; their emptiness is judged
                        // from the text grid instead.
                        if (cell.MergeCells == true)
                        {
                            using (var mergedCell = cell.MergeArea)
                            {
                                // The merged area's first address is the cache key, so all cells
                                // of one merged area share one entry.
                                var origin = mergedCell.Address.TokenizedAddressList[0];

                                // if internal dictionary already has result for merged cell address - uses it; 
                                // otherwise gets status from from cell itself and then adds it to the dictionary
                                if (useStorage && mergedCellsAddressesStorage.ContainsKey(origin))
                                {
                                    cellIsNotEmpty = mergedCellsAddressesStorage[origin];
                                }
                                else
                                {
                                    using (var mergedRange = mergedCell.Cells)
                                    {
                                        using (var mergedCellFirst = mergedRange[0])
                                        {
                                            // A merged area counts as non-empty when its first
                                            // cell's Value is not null.
                                            cellIsNotEmpty = mergedCellFirst.Value != null;

                                            if (useStorage)
                                            {
                                                mergedCellsAddressesStorage.Add(origin, cellIsNotEmpty);
                                            }
                                        }
                                    }
                                }

                                if (cellIsNotEmpty)
                                {
                                    return true;
                                }

                                // incrementing pointer with number of affected cells: for rows - number of columns, for columns - number of rows
                                i += mode == RowColumnMode.Row ? mergedCell.ColumnCount : mergedCell.RowCount;
                            }
                        }
                        else
                        {
                            // skipping to next cell in range
                            i++;
                        }
                    }
                }
            }

            // No merged area along this row or column holds a value.
            return false;
        }

        // enumeration describes available modes for RowColumnContainsNotEmptyMergedCells method
        private enum RowColumnMode
        {
            Row = 0,

            Column = 1,
        }

        #endregion internals
    }
}
