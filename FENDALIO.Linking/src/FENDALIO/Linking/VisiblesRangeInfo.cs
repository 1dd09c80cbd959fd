/*
 * Captures the visible cells of an Excel range, leaving out hidden rows and columns, so they can
 * be written as one compact block to another range. The constructor counts visible rows and
 * columns from the visible areas, sizes the arrays, then calls SetVisibles. That method fills a
 * text array and a number-format array cell by cell, and a 1-based value grid area by area.
 * Visibles returns the text as a RowCount by ColCount grid. WriteToRange writes the values in one
 * assignment, then applies the number formats in rectangular groups.
 */
using System;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.Utilities;

namespace FENDALIO.Linking
{
    public class VisiblesRangeInfo
    {
        /// <summary>
        /// Both counts start at zero and are only summed from areas when hidden rows or columns
        /// exist.
        /// </summary>
        private int _rows;
        private int _cols;

        /// <summary>
        /// Holds an object[,] whose lower bounds are 1 in both dimensions, built by SetVisibles and
        /// assigned as a whole in WriteToRange.
        /// </summary>
        private object _visRangeValues;
        /// <summary>
        /// Cell text in area order, one entry per visible cell; Visibles reads it row by row as
        /// row*ColCount+col.
        /// </summary>
        private String[] _visArray;
        private String[] _visFormatsArray;

        public VisiblesRangeInfo(Range range)
        {
            // The visible-cells range is disposed when the constructor ends, after SetVisibles has
            // read it.
            using (var visRange = range.SpecialCells(OfficeWrapperEnums.ExcelCellType.xlCellTypeVisible))
            {
                // With hidden rows the row count is the sum over the visible areas that start in
                // the first visible column. For example, rows 1-3 and 6-7 visible gives 3 + 2 = 5
                // rows.
                if (range.HasHiddenRows)
                {
                    using (var areas = visRange.Areas)
                    {
                        for (var i=0; i<areas.Count;i++)
                        {
                            using (var rangeArea = areas[i]) {
                                if (rangeArea.Column == visRange.Column)
                                    this._rows += rangeArea.RowCount;
                            }
                        }
                    }
                }
                else
                {
                    this._rows = range.RowCount;
                }
                

                // Columns are summed the same way over the visible areas that start in the first
                // visible row, so areas below them are not counted again.
                if (range.HasHiddenColumns)
                {
                    using (var areas = visRange.Areas)
                    {
                        for (var i=0; i<areas.Count;i++)
                        {
                            using (var rangeArea = areas[i]) {
                                if (rangeArea.Row == visRange.Row)
                                    this._cols += rangeArea.ColumnCount;
                            }
                        }
                    }
                }
                else
                {
                    this._cols = range.ColumnCount;
                }

                // Both arrays hold one entry per cell of the rows by cols block: 5 visible rows
                // and 3 columns give 15 entries.
                _visArray = new string[this._rows * this._cols];
                _visFormatsArray = new string[this._rows * this._cols];

                this.SetVisibles(visRange);
            }
        }

        /// <summary>
        /// Fills the text and format arrays one cell at a time in area order, and the value grid
        /// one area at a time, in the same order.
        /// </summary>
        private void SetVisibles(Range visRange)
        {
            var numCellsAdded = 0;
            String[] visibleRowText = null;
            String[] visRowNumberFormats = null;

            // Lower bounds of 1 match the 1-based arrays Excel returns from Value2.
            int[] lowerBounds = {1, 1};
            int[] lengths = {this._rows, this._cols};

            var entireArray =
                (object[,])
                Array.CreateInstance(typeof(object), lengths, lowerBounds);

            // Running cell count that gives the position of the next area's values in the grid.
            var arrayDestOffset = 0;

            using (var areas = visRange.Areas)
            {
                for (var i = 0; i < areas.Count; i++)
                {
                    using (var currentArea = areas[i])
                    {
                        using (var cellsInArea = currentArea.Cells)
                        {
                            for (var j = 0; j < cellsInArea.Count; j++)
                            {
                                using (var cell = cellsInArea[j])
                                {
                                    // GetRangeInfo hands back text and format arrays through the
                                    // callback; for a single cell only element 0 is used.
                                    cell.GetRangeInfo((text, formats) =>
                                    {
                                        visibleRowText = text;
                                        visRowNumberFormats = formats;
                                    });
                                }

                                // numCellsAdded runs across all areas, so each area's cells
                                // continue where the previous area's cells ended.
                                this._visArray[numCellsAdded] = visibleRowText[0];
                                this._visFormatsArray[numCellsAdded] = visRowNumberFormats[0];
                                numCellsAdded++;
                            }

                            // Value2 of a single-cell range is a plain value, not an array, so the
                            // cast yields null and the value is wrapped in a one-element array.
                            var thisOValues = cellsInArea.Value2 as object[,];
                            if (thisOValues == null)
                            {
                                thisOValues = new object[1, 1];
                                thisOValues[0, 0] = cellsInArea.Value2;
                                // Array.Copy treats multidimensional arrays as flat, so the
                                // destination index 1 + offset selects the cell after the ones
                                // already copied, row by row, in the 1-based grid.
                                Array.Copy(thisOValues, 0, entireArray, 1 + arrayDestOffset, cellsInArea.Count);
                            }
                            else
                            {
                                // The source index is 1 because Value2 arrays are 1-based; the
                                // wrapped single value above is 0-based and so starts at 0.
                                Array.Copy(thisOValues, 1, entireArray, 1 + arrayDestOffset,
                                    cellsInArea.Count);
                            }

                            // The offset counts cells, as the text arrays do, so an area that
                            // shares its rows with the one before it goes on beside it.
                            arrayDestOffset += cellsInArea.Count;
                        }
                    }
                }
            }

            this._visRangeValues = entireArray;
        }

        public int RowCount { get { return _rows; } }
        public int ColCount { get { return _cols; }}
        
        /// <summary>
        /// Builds a new array on each read, putting entry row*ColCount+col at [row, col]; with 3
        /// columns, entry 4 lands at [1, 1].
        /// </summary>
        public String[,] Visibles { 
            get
            {
                var displayArray = new string[RowCount, ColCount];
                for (var row = 0; row < RowCount; row++)
                {
                    for (var col = 0; col < ColCount; col++)
                    {
                        displayArray[row, col] = _visArray[row*ColCount + col];
                    }
                }
                return displayArray;
            }
        }

        /// <summary>
        /// Same row-by-row layout as Visibles, for the number formats; read only when writing
        /// formats.
        /// </summary>
        private String[,] VisibleNumberFormats
        {
            get
            {
                var numFormatsArray = new string[RowCount, ColCount];
                for (var row = 0; row < RowCount; row++)
                {
                    for (var col = 0; col < ColCount; col++)
                    {
                        numFormatsArray[row, col] = _visFormatsArray[row*ColCount + col];
                    }
                }
                return numFormatsArray;
            }
        }

        /// <summary>
        /// Throws when the target has fewer rows or columns than the captured block, otherwise
        /// assigns the whole value grid at once and then applies the number formats.
        /// </summary>
        public void WriteToRange(Range Range)
        {
            if (Range.RowCount < this._rows) {
                throw new System.InvalidOperationException("Provided range does not have enough rows to write data from this RangeInfo. Range has " + Range.RowCount + " rows, but need at least " + this._rows);
            }
            if (Range.ColumnCount < this._cols) {
                throw new System.InvalidOperationException("Provided range does not have enough rows to write data from this RangeInfo. Range has " + Range.ColumnCount + " columns, but need at least " + this._cols);
            }

            Range.Value = this._visRangeValues;
            this.WriteNumberFormatsToWrange(Range);
        }

        private void WriteNumberFormatsToWrange(Range Range)
        {
            // The format grid is split into rectangular groups, each with an offset, a size and
            // one format value.
            var numberFormatGroups = Segment<string>.SegmentArray(this.VisibleNumberFormats);
            foreach (Rectangle<string> numberFormatGroup in numberFormatGroups)
            {
                // Each group is located by its X and Y offset from the target range.
                using (var cell = Range.GetCellAtOffset(numberFormatGroup.X, numberFormatGroup.Y))
                {
                    cell.Resize(numberFormatGroup.width, numberFormatGroup.height);
                    
                    //Need to handle cases where apps are in different languages
                    //http://stackoverflow.com/questions/7304290/vsto-excel-interop-setting-number-format
                    try
                    {
                        cell.NumberFormat = numberFormatGroup.value;
                    }
                    catch (System.Runtime.InteropServices.COMException ex)
                    {
                        // Only this COM error code triggers the retry with NumberFormatLocal; any
                        // other COMException is caught and ignored, leaving that group's format
                        // unchanged.
                        if (ex.ErrorCode == -2146827284)
                        {
                            cell.NumberFormatLocal = numberFormatGroup.value;
                        }
                    }
                }
            }
        }
    }
}
