using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Helper class containing utility methods for Excel.
    /// </summary>
    static class ExcelHelper
    {
        /// <summary>
        /// Clipboard format name; not read by any member shown here.
        /// </summary>
        const string DATA_FORMAT = "Biff12";

        /// <summary>
        /// Used for get range address of given address of cell.
        /// </summary>
        /// <param name="row1">row index of first cell of range</param>
        /// <param name="col1">col index of first cell of range</param>
        /// <param name="row2">row index of last cell of range</param>
        /// <param name="col2">col index of last cell of range</param>
        /// <returns>address of range of cells</returns>
        internal static string GetRangeAddress(long row1, int col1, long row2, int col2)
        {
            // Builds an A1 address from 1-based indices, e.g. (2, 3, 5, 4) gives "C2:D5".
            return string.Format("{0}{1}:{2}{3}", ExcelAddinUtils.GetExcelColumnName(col1), row1, ExcelAddinUtils.GetExcelColumnName(col2), row2);
        }

        /// <summary>
        /// Used for get range address of given range
        /// </summary>
        /// <param name="range">range of cells</param>
        /// <returns>address of range of cells</returns>
        internal static string GetRangeAddress(this Range range)
        {
            return range.GetAddressLocal(false, false, ExcelReferenceStyle.xlA1);
        }

        /// <summary>
        /// Used for getting range of entire row in worksheet.
        /// The returned range is always in R1C1 style because in the Excel editing locale the range could contain entire column names.
        /// This makes this range unserializable.
        /// </summary>
        /// <param name="worksheet">worksheet</param>
        /// <param name="rowIndex">row index</param>
        /// <returns>range of entire row</returns>
        internal static Range GetEntireRow(Worksheet worksheet, int rowIndex)
        {
            return GetEntireRow(worksheet, rowIndex, rowIndex);
        }

        /// <summary>
        /// Used for getting range of entire rows in worksheet.
        /// The returned range is always in R1C1 style because in the Excel editing locale the range could contain entire column names.
        /// This makes this range unserializable.
        /// </summary>
        /// <param name="worksheet">worksheet</param>
        /// <param name="rowIndex">row index</param>
        /// <param name="rowIndex2">row index</param>
        /// <returns>range of entire rows</returns>
        internal static Range GetEntireRow(Worksheet worksheet, int rowIndex, int rowIndex2)
        {
            // Row spec such as "3:5" is used so the address does not depend on column names.
            using (var range = worksheet.GetRange(rowIndex + ":" + rowIndex2))
            {
                return range.EntireRow;
            }
        }

        /// <summary>
        /// Used for getting range of entire column in worksheet.
        /// The returned range is always in R1C1 style because in the Excel editing locale the range could contain entire column names.
        /// This makes this range unserializable.
        /// </summary>
        /// <param name="worksheet">worksheet</param>
        /// <param name="columnIndex">column index</param>
        /// <returns>range of entire column</returns>
        internal static Range GetEntireColumn(Worksheet worksheet, int columnIndex)
        {
            return GetEntireColumn(worksheet, columnIndex, columnIndex);
        }

        /// <summary>
        /// Used for getting range of entire columns in worksheet.
        /// The returned range is always in R1C1 style because in the Excel editing locale the range could contain entire column names.
        /// This makes this range unserializable.
        /// </summary>
        /// <param name="worksheet">worksheet</param>
        /// <param name="columnIndex">column index</param>
        /// <param name="columnIndex2">column index</param>
        /// <returns>range of entire columns</returns>
        internal static Range GetEntireColumn(Worksheet worksheet, int columnIndex, int columnIndex2)
        {
            string columnName1 = ExcelAddinUtils.GetExcelColumnName(columnIndex);
            string columnName2 = ExcelAddinUtils.GetExcelColumnName(columnIndex2);
            return GetEntireColumn(worksheet, columnName1, columnName2);
        }

        /// <summary>
        /// Used for getting range of entire column in worksheet.
        /// The returned range is always in R1C1 style because in the Excel editing locale the range could contain entire column names.
        /// This makes this range unserializable.
        /// </summary>
        /// <param name="worksheet">worksheet</param>
        /// <param name="columnName">column name</param>
        /// <returns>range of entire column</returns>
        internal static Range GetEntireColumn(Worksheet worksheet, string columnName)
        {
            return GetEntireColumn(worksheet, columnName, columnName);
        }

        /// <summary>
        /// Used for getting range of entire columns in worksheet.
        /// The returned range is always in R1C1 style because in the Excel editing locale the range could contain entire column names.
        /// This makes this range unserializable.
        /// </summary>
        /// <param name="worksheet">worksheet</param>
        /// <param name="columnName">column name</param>
        /// <param name="columnName2">column name</param>
        /// <returns>range of entire columns</returns>
        internal static Range GetEntireColumn(Worksheet worksheet, string columnName, string columnName2)
        {
            string addresses = columnName + ":" + columnName2;
            // The intermediate range is disposed; only the EntireColumn range returned from it
            // goes to the caller, who must dispose it.
            using (var range = worksheet.GetRange(addresses))
            {
                return range.EntireColumn;
            }
        }

        /// <summary>
        /// Same as GetAllRowColumnIndicesInRange but with mode Columns.
        /// </summary>
        /// <param name="range">input range</param>
        /// <param name="doInsertTypeShift">Should shift semantics for insert type areas be enabled (if area count is 2), which means that an area range start before the end of the previous area are shifted by the width of the previous area.</param>
        /// <param name="joinOverlappingAreas">Will try to join areas that reference overlapping column ranges, and then increment column indices first (only if doInsertTypeShift). \n This is a highly specialized workaround used for drawing column header.</param>
        /// <returns>enumerable of column indices (possibly with repetitions)</returns>
        internal static IEnumerable<int> GetAllColumnIndicesInRange(Range range, bool doInsertTypeShift = false, bool joinOverlappingAreas = false)
        {
            return GetAllRowColumnIndicesInRange(range, RowsColumnsMode.Columns, doInsertTypeShift, joinOverlappingAreas);
        }

        /// <summary>
        /// Returns every row/column index that is referenced by given area (rows/columns of every subarea are concatenated if necessary).
        /// </summary>
        /// <param name="range">input range</param>
        /// <param name="mode">specify if we need row or columns</param>
        /// <param name="doInsertTypeShift">Should shift semantics for insert type areas be enabled (if area count is 2), which means that an area range start before the end of the previous area are shifted by the width of the previous area.</param>
        /// <param name="joinOverlappingAreas">Will try to join areas that reference overlapping row/column ranges, and then increment row/column indices first (only if doInsertTypeShift). \n This is a highly specialized workaround used for drawing column header.</param>
        /// <returns>enumerable of row/column indices (possibly with repetitions)</returns>
        internal static IEnumerable<int> GetAllRowColumnIndicesInRange(Range range, RowsColumnsMode mode, bool doInsertTypeShift = false, bool joinOverlappingAreas = false)
        {
            List<int> indices = new List<int>();
            using (var areas = range.Areas)
            {
                // The shift logic runs only for multi-area ranges; a single area simply lists its
                // indices.
                if (doInsertTypeShift && areas.Count > 1)
                {
                    List<AreaRowsOrColumns> areaRowsColumns = new List<AreaRowsOrColumns>();
                    for (int i = 0; i < areas.Count; i++)
                    {
                        using (var area = areas[i])
                            areaRowsColumns.Add(new AreaRowsOrColumns(GetRowColumnIndicesInContiguousRange(area, mode)));
                    }
                    int incrementIndicesOfRemainingAreasByAmount = 0;
                    int totalPreviousAreasWidth = 0;
                    AreaRowsOrColumns[] areaRowsColumnsArray;
                    if (joinOverlappingAreas)
                    {
                        // Areas are sorted by first index so each shift applies only to areas that
                        // start later.
                        areaRowsColumnsArray = RemoveCompletelyContainedAreas(areaRowsColumns.OrderBy(x => x.FirstRowOrColumnIndex)).ToArray();
                    }
                    else
                    {
                        areaRowsColumnsArray = areaRowsColumns.OrderBy(x => x.FirstRowOrColumnIndex).ToArray();
                    }
                    for (int i = 0; i < areaRowsColumnsArray.Length; i++)
                    {
                        AreaRowsOrColumns areaRowsColumn = areaRowsColumnsArray[i];

                        // The running shift is applied to the current area and every later one, so
                        // offsets accumulate across areas.
                        for (int j = i; j < areaRowsColumnsArray.Length; j++)
                        {
                            areaRowsColumnsArray[j].IncementIndices(incrementIndicesOfRemainingAreasByAmount);
                        }

                        // An area is taken in full when joining is off, when it is the last, or
                        // when it ends before the next one begins.
                        if (!joinOverlappingAreas || (i == areaRowsColumnsArray.Length - 1) || (areaRowsColumn.LastRowOrColumnIndex < areaRowsColumnsArray[i + 1].FirstRowOrColumnIndex))
                        {
                            // The next areas move by this area's width plus the widths carried
                            // from overlapping areas before it. Example: areas 2-3 and 5-6 give
                            // 2,3 then 7,8.
                            incrementIndicesOfRemainingAreasByAmount = areaRowsColumn.Width + totalPreviousAreasWidth;
                            totalPreviousAreasWidth = 0;
                            indices.AddRange(areaRowsColumn.Indices);
                        }
                        else
                        {
                            // The start of the next area is computed with the shift it is about to
                            // receive, because the shift is not yet applied to it.
                            int firstRowColumnOfNextArea = areaRowsColumnsArray[i + 1].FirstRowOrColumnIndex + incrementIndicesOfRemainingAreasByAmount;
                            //Skip area rows/columns which are found in the next area to avoid duplicates
                            indices.AddRange(areaRowsColumn.Indices.Where(rowcol => rowcol < firstRowColumnOfNextArea));
                            // The part that was kept is carried forward so the next
                            // non-overlapping area still shifts later areas by the full joined
                            // width.
                            totalPreviousAreasWidth += firstRowColumnOfNextArea - areaRowsColumn.FirstRowOrColumnIndex;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < areas.Count; i++)
                    {
                        using (var area = areas[i])
                            indices.AddRange(GetRowColumnIndicesInContiguousRange(area, mode));
                    }
                }
            }
            return indices;
        }

        /// <summary>
        /// Get all indices of either rows or columns of contiguous range (with only one area). It is a specialization of GetAllRowColumnIndicesInRange.
        /// </summary>
        /// <param name="range">range to get available rows/columns from</param>
        /// <param name="mode">whether rows or columns should be returned</param>
        /// <returns>IEnumerable of rows/columns indices from top to bottom, left to right</returns>
        private static IEnumerable<int> GetRowColumnIndicesInContiguousRange(Range range, RowsColumnsMode mode)
        {
            RowsColumnsModeHelper modeHelper = new RowsColumnsModeHelper(mode);
            // Range of consecutive indices starting at the area's first row or column, ItemsCount
            // long.
            return Enumerable.Range(modeHelper.ItemIndex(range), modeHelper.ItemsCount(range));
        }

        /// <summary>
        /// Same as GetAllRowColumnIndicesInRange but with mode Rows.
        /// </summary>
        /// <param name="range">input range</param>
        /// <param name="doInsertTypeShift">Should shift semantics for insert type areas be enabled (if area count is 2), which means that an area range start before the end of the previous area are shifted by the width of the previous area.</param>
        /// <param name="joinOverlappingAreas">Will try to join areas that reference overlapping row ranges, and then increment row indices first (only if doInsertTypeShift). \n This is a highly specialized workaround used for drawing column header.</param>
        /// <returns>enumerable of row indices (possibly with repetitions)</returns>
        internal static IEnumerable<int> GetAllRowIndicesInRange(Range range, bool doInsertTypeShift = false, bool joinOverlappingAreas = false)
        {
            return GetAllRowColumnIndicesInRange(range, RowsColumnsMode.Rows, doInsertTypeShift, joinOverlappingAreas);
        }

        /// <summary>
        /// Mutable list of the indices of one area, shifted in place while areas are joined.
        /// </summary>
        class AreaRowsOrColumns
        {
            List<int> _rowsOrColumns;

            internal int FirstRowOrColumnIndex
            {
                get
                {
                    // An empty area reports 0 as both first and last index.
                    return _rowsOrColumns.Count >= 1 ? _rowsOrColumns[0] : 0;
                }
            }

            internal int LastRowOrColumnIndex
            {
                get
                {
                    return _rowsOrColumns.Count >= 1 ? _rowsOrColumns[_rowsOrColumns.Count - 1] : 0;
                }
            }
            internal int Width
            {
                get
                {
                    return _rowsOrColumns.Count;
                }
            }

            internal IEnumerable<int> Indices
            {
                get
                {
                    return _rowsOrColumns;
                }
            }

            internal AreaRowsOrColumns(IEnumerable<int> indices)
            {
                _rowsOrColumns = new List<int>();
                _rowsOrColumns.AddRange(indices);
            }

            internal void IncementIndices(int amount)
            {
                for (int i = 0; i < _rowsOrColumns.Count; i++)
                    _rowsOrColumns[i] += amount;
            }
        }

        /// <summary>
        /// Keeps only areas whose last index reaches past the last kept area; the input must
        /// already be sorted by first index. Example: 1-5, 2-3, 4-8 keeps 1-5 and 4-8.
        /// </summary>
        private static IEnumerable<AreaRowsOrColumns> RemoveCompletelyContainedAreas(IEnumerable<AreaRowsOrColumns> orderedAreas)
        {
            List<AreaRowsOrColumns> result = new List<AreaRowsOrColumns>();

            bool firstItem = true;
            AreaRowsOrColumns lastCoveringItem = null;
            foreach (var item in orderedAreas)
            {
                if (firstItem || lastCoveringItem.LastRowOrColumnIndex < item.LastRowOrColumnIndex)
                {
                    lastCoveringItem = item;
                    result.Add(item);
                    firstItem = false;
                }
            }

            return result;
        }
    }
}
