/*
 * Inserts or deletes whole rows or columns for every area of a worksheet selection, after checking
 * sheet protection and the shape of the selection. Derived commands call IsSheetProtected and
 * IsNonContigiousSelection while validating, then call RowsOperation or ColumnsOperation to act.
 * Those two read each area's bounds into AreaDetails, sort them by start position, and merge
 * overlapping areas into blocks. They process the blocks from the top or left, using running
 * offsets to correct the positions of rows or columns that earlier steps have already shifted.
 * Deletions also grow SheetChangeEventTarget to cover the original positions of every deleted
 * block, while the count-based overloads insert at the selection a set number of times.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Base class for InsertRow_Column And DeleteRow_Column commands.
    /// </summary>
    /// 
    public abstract class InsertDeleteRowColumnCommandBase :RangeCommandBase
    {
        /// <summary>
        /// First column letter of every row-spanning range built by RowsOperation.
        /// </summary>
        const string FIRSTCOLUMNTEXT = "A";
        /// <summary>
        /// Last column letter of row-spanning ranges; it is static, so RowsOperation rewrites it
        /// from the sheet's ColumnCount for every instance before use.
        /// </summary>
        static string LASTCOLUMNTEXT = "XFD";
        /// <summary>
        /// First row number of every column-spanning range built by ColumnsOperation.
        /// </summary>
        const string FIRSTROWNUMBER = "1";
        /// <summary>
        /// Last row number of column-spanning ranges; it is static and ColumnsOperation rewrites it
        /// from the sheet's RowCount before use.
        /// </summary>
        static string LASTROWNUMBER = "1048576";

        /// <summary>
        /// Chooses which branch the shared protection check and the row and column operations take.
        /// </summary>
        protected enum CommandType
        {
            Insert,
            Delete
        };

        public InsertDeleteRowColumnCommandBase(ExcelAutomationContext context, RangeType destinationRangeType)
            : base(context, destinationRangeType, true)
        {
        }

        /// <summary>
        /// Returns true when the sheet's protection blocks the command; an unprotected sheet always
        /// returns false. For Insert it checks only the permission that matches
        /// DestinationRangeType.
        /// </summary>
        protected bool IsSheetProtected(Range selection, CommandType CmdType)
        {
            using (Worksheet worksheet = selection.Worksheet)
            {
                using (Protection protection = worksheet.Protection)
                {
                    if (worksheet.IsProtected)
                    {
                        if (CmdType == CommandType.Insert)
                        {
                            if ((DestinationRangeType == RangeType.Rows && !protection.AllowInsertingRows) ||
                                (DestinationRangeType == RangeType.Columns && !protection.AllowInsertingColumns))
                            {
                                return true;
                            }
                        }
                        else if (CmdType == CommandType.Delete)
                        {
                            // For Delete, a sheet that refuses both row and column deletion blocks
                            // the command whatever the destination type.
                            if ((!protection.AllowDeletingColumns && !protection.AllowDeletingRows))
                            {
                                return true;
                            }
                            else if (DestinationRangeType == RangeType.Columns)
                            {
                                // With at least one deletion permission set and Columns as the
                                // destination, the method returns true; the explanatory toast
                                // appears only when column deletion is allowed and the selection
                                // covers whole columns.
                                if (protection.AllowDeletingColumns == true && selection.IsEntireColumn == true)
                                {
                                    ToastNotificationManager.Instance.Show(string.Format("{0}{1}", ResourceStrings.Excel_ShortcutKeys_DeleteColumnHeaderMessage, ResourceStrings.Excel_ShortCutKeys_SheetProtectedCanNotDeleteRowColumn), ToastNotificationType.Warning);
                                }
                                return true;
                            }
                            else if (DestinationRangeType == RangeType.Rows)
                            {
                                // The Rows case mirrors the Columns case, with the toast tied to
                                // row deletion and whole-row selections; any other destination
                                // type falls through to false.
                                if (protection.AllowDeletingRows == true && selection.IsEntireRow == true)
                                {
                                    ToastNotificationManager.Instance.Show(string.Format("{0}{1}", ResourceStrings.Excel_ShortcutKeys_DeleteRowHeaderMessage, ResourceStrings.Excel_ShortCutKeys_SheetProtectedCanNotDeleteRowColumn), ToastNotificationType.Warning);
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the selection cannot be handled: whole-row or whole-column areas mixed
        /// with ordinary cell areas, overlapping areas, or a selection kind that contradicts
        /// DestinationRangeType. The first two cases show a toast. A single area that is neither
        /// whole rows nor whole columns sets no flag and passes.
        /// </summary>
        protected bool IsNonContigiousSelection(Range selection)
        {
            bool rows = false;
            bool columns = false;
            bool others = false;
            using (Areas areas = selection.Areas)
            {
                // Each area of a multi-area selection is classified, and each flag is set by the
                // first area of its kind.
                if (areas.Count > 1)
                {
                    for (int areaCounter = 0; areaCounter < areas.Count; areaCounter++)
                    {
                        using (Range range = areas[areaCounter])
                        {
                            if (range.IsEntireColumn && !columns)
                            {
                                columns = true;
                            }
                            else if (range.IsEntireRow && !rows)
                            {
                                rows = true;
                            }
                            else if (!range.IsEntireColumn && !range.IsEntireRow && !others)
                            {
                                others = true;
                            }
                            // Checked after every area, so the loop stops as soon as both a cell
                            // area and a whole-row or whole-column area have been seen, for
                            // example areas A:A followed by B2:C3.
                            if ((others && (columns || rows)))
                            {
                                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_NonContiguousSelectionCanNotDeleteRowColumn, ToastNotificationType.Warning);
                                return true;
                            }
                        }
                    }
                    // Overlap is tested only when the areas are not a mix of whole rows and whole
                    // columns.
                    if (!(columns & rows))
                    {
                        if (IsRangeOverlap(selection))
                            return true;
                    }
                }
                else if (selection.IsEntireColumn)
                {
                    columns = true;
                }
                else if (selection.IsEntireRow)
                {
                    rows = true;
                }
                // Whole rows selected for a column command, or whole columns for a row command,
                // fail without a toast.
                if ((DestinationRangeType == RangeType.Columns & rows) ||
                     (DestinationRangeType == RangeType.Rows & columns))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares every pair of areas once and warns on the first pair whose intersection is not
        /// null.
        /// </summary>
        private bool IsRangeOverlap(Range selection)
        {
            using (Areas areas = selection.Areas)
            {
                if (areas.Count > 1)
                {
                    for (int index = 0; index < areas.Count; index++)
                    {
                        for (int index1 = index + 1; index1 < areas.Count; index1++)
                        {
                            using (Range range = areas[index])
                            {
                                using (Range range1 = areas[index1])
                                {
                                    if (Range.Intersect(range, range1) != null)
                                    {
                                        ToastNotificationManager.Instance.Show(ResourceStrings.Excel_DeleteRowColumn_SelectionOverLap, ToastNotificationType.Warning);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Inserts or deletes the rows of every selected area, one merged block at a time from the
        /// top. counter holds the rows inserted so far and popcounter the rows deleted so far, and
        /// each block's range is offset by them because earlier steps moved its rows. Example
        /// insert with areas at rows 3-8 and row 10: rows 3-8 get 6 new rows, counter becomes 6,
        /// and row 10 is then found at row 16.
        /// </summary>
        protected void RowsOperation(Range selection, CommandType rowCmdType)
        {
            IOrderedEnumerable<KeyValuePair<int, AreaDetails>> sortedItemsForNonContiguous = null;
            using (Areas areas = selection.Areas)
            {
                sortedItemsForNonContiguous = GetSortedAreas(areas);
            }

            int iRowPosition = 0;
            int jRowPosition = 0;
            int skipRowCount = 0;
            int counter = 0;
            int popcounter = 0;
            using (Worksheet workSheet = selection.Worksheet)
            {
                LASTCOLUMNTEXT = ExcelAddinUtils.GetExcelColumnName(workSheet.ColumnCount);
            }
            // iCounter is also advanced inside the loop, once for each later area absorbed into
            // the current block, so absorbed areas are not processed a second time.
            for (int iCounter = 0; iCounter < sortedItemsForNonContiguous.Count(); iCounter++)
            {
                skipRowCount = iCounter + 1;
                iRowPosition = sortedItemsForNonContiguous.ElementAt(iCounter).Value.StartRowPosition;
                jRowPosition = sortedItemsForNonContiguous.ElementAt(iCounter).Value.EndRowPosition;
                foreach (KeyValuePair<int, AreaDetails> item in sortedItemsForNonContiguous
                                  .Skip(skipRowCount))
                {
                    // An area joins the block when it starts at or before the block's current end,
                    // so areas that only touch (one ends at 5, the next starts at 6) stay
                    // separate. Because areas are sorted by start and the end only grows, areas
                    // 3-5, 4-8 and 10 give the blocks 3-8 and 10.
                    if (jRowPosition - item.Value.StartRowPosition >= 0)
                    {
                        iCounter++;
                        jRowPosition = jRowPosition >= item.Value.EndRowPosition ? jRowPosition : item.Value.EndRowPosition;
                    }
                }
                try
                {
                    using (Worksheet worksheet = selection.Worksheet)
                    {
                        // Current position in the sheet: original row, plus rows inserted above,
                        // minus rows deleted above; for a given command only one of the two
                        // offsets is non-zero.
                        Range rowRange = worksheet.GetRange(FIRSTCOLUMNTEXT + (iRowPosition + counter - popcounter).ToString(),
                                                 LASTCOLUMNTEXT + (jRowPosition + counter - popcounter).ToString());
                        try
                        {
                            if (rowCmdType == CommandType.Insert)
                            {
                                iRowPosition += counter;
                                jRowPosition += counter;
                                // Clearing cut/copy mode makes the insert add blank rows instead
                                // of inserting copied cells.
                                _automationContext.ExcelApplication.CutCopyMode = ExcelCutCopyMode.None;
                                rowRange.Insert(ExcelInsertShiftDirection.Down);
                                // Grows by the block's height, so a 6-row block pushes every later
                                // block down by 6.
                                counter += jRowPosition - iRowPosition + 1;

                            }
                            else
                            {
                                // The original positions are kept for the change-event range,
                                // which describes the rows as they were before any deletion.
                                int firstRowBeforeShift = iRowPosition;
                                int lastRowBeforeShift = jRowPosition;
                                // Every earlier deletion lifts later rows up by popcounter, so the
                                // positions are reduced by it. The range deleted above is built
                                // from the same reduced positions.
                                iRowPosition -= popcounter;
                                jRowPosition -= popcounter;

                                rowRange.Delete();
                                // Example: deleting rows 3-8 sets popcounter to 6, so a later
                                // block at row 10 is deleted as row 4.
                                popcounter += jRowPosition - iRowPosition + 1;
                                Range localEventTargetRange = worksheet.GetRange(FIRSTCOLUMNTEXT + firstRowBeforeShift.ToString(), LASTCOLUMNTEXT + lastRowBeforeShift.ToString());
                                // The first deleted block becomes SheetChangeEventTarget directly,
                                // and each later block is unioned into it.
                                if (SheetChangeEventTarget == null)
                                {
                                    SheetChangeEventTarget = localEventTargetRange;
                                }
                                else
                                {
                                    // The previous target is disposed only after the union that
                                    // references it has been formed.
                                    using (Range oldTarget = SheetChangeEventTarget)
                                    {
                                        SheetChangeEventTarget = Range.Union(SheetChangeEventTarget, localEventTargetRange);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (null != rowRange)
                            {
                                rowRange.Dispose();
                            }
                        }
                    }
                }
                catch (CannotChangePartOfArrayException expt)
                {
                    // A block that would split an array formula is reported and skipped while
                    // later blocks are still processed; any other exception propagates.
                    ToastNotificationManager.Instance.Show(expt.Message, ToastNotificationType.Notification);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts InsertCount rows at the selection, shifting cells down each time, and sets each
        /// new row's height unless Height is zero; for Delete it ignores count and height and
        /// deletes the selection.
        /// </summary>
        protected void RowsOperation(Range selection, CommandType rowCmdType, int InsertCount, double Height)
        {
            if (rowCmdType == CommandType.Insert)
            {
                for (int count = 0; count < InsertCount; count++)
                {
                    selection.Insert(ExcelInsertShiftDirection.Down);
                    if (Height != 0)
                    {
                        using (Worksheet worksheet = selection.Worksheet)
                        {
                            // After the insert the selection has moved down, so the new row is the
                            // one just above it.
                            using (Range range = worksheet.GetCellRange(selection.Row - 1, selection.Column))
                            {
                                range.RowHeight = Height;
                            }
                        }
                    }
                }
            }
            else
                selection.Delete();
        }

        /// <summary>
        /// Column counterpart of RowsOperation, with the same block merging and offsets; it builds
        /// ranges from column letters via GetExcelColumnName, spanning row 1 to the sheet's last
        /// row. Example delete with areas B:C and E: B:C is removed, popcounter becomes 2, and E is
        /// then deleted as column C.
        /// </summary>
        protected void ColumnsOperation(Range selection, CommandType colCmdType)
        {

            IOrderedEnumerable<KeyValuePair<int, AreaDetails>> sortedItemsForNonContiguous = null;
            using (Areas areas = selection.Areas)
            {
                sortedItemsForNonContiguous = GetSortedAreas(areas);
            }
            int iColumnPosition = 0;
            int jColumnPosition = 0;
            int skipColumnCount = 0;
            int counter = 0;
            int popcounter = 0;
            using (Worksheet workSheet = selection.Worksheet)
            {
                // Rewritten from the worksheet before any range is built; the static field is
                // shared by all instances.
                LASTROWNUMBER = workSheet.RowCount.ToString();
            }
            for (int iCounter = 0; iCounter < sortedItemsForNonContiguous.Count(); iCounter++)
            {
                skipColumnCount = iCounter + 1;
                iColumnPosition = sortedItemsForNonContiguous.ElementAt(iCounter).Value.StartColumnPosition;
                jColumnPosition = sortedItemsForNonContiguous.ElementAt(iCounter).Value.EndColumnPosition;
                foreach (KeyValuePair<int, AreaDetails> item in sortedItemsForNonContiguous
                                  .Skip(skipColumnCount))
                {
                    // Same merge rule as for rows: only overlapping columns join a block, and
                    // adjacent ones do not.
                    if (jColumnPosition - item.Value.StartColumnPosition >= 0)
                    {
                        iCounter++;
                        jColumnPosition = jColumnPosition >= item.Value.EndColumnPosition ? jColumnPosition : item.Value.EndColumnPosition;
                    }
                }
                try
                {
                    using (Worksheet worksheet = selection.Worksheet)
                    {
                        using (Range colRange = worksheet.GetRange(
                            ExcelAddinUtils.GetExcelColumnName(iColumnPosition + counter - popcounter) + FIRSTROWNUMBER,
                            ExcelAddinUtils.GetExcelColumnName(jColumnPosition + counter - popcounter) + LASTROWNUMBER))
                        {

                            if (colCmdType == CommandType.Insert)
                            {
                                iColumnPosition = iColumnPosition + counter;
                                jColumnPosition = jColumnPosition + counter;
                                _automationContext.ExcelApplication.CutCopyMode = ExcelCutCopyMode.None;
                                colRange.Insert(ExcelInsertShiftDirection.Right);
                                // Example: after inserting at B:C, counter is 2, so a block
                                // originally at E is addressed as G.
                                counter = counter + ((jColumnPosition - iColumnPosition) + 1);

                            }
                            else
                            {
                                // As in RowsOperation, the pre-shift columns feed the change-event
                                // range.
                                int firstColumnBeforeShift = iColumnPosition;
                                int lastColumnBeforeShift = jColumnPosition;
                                iColumnPosition = iColumnPosition - popcounter;
                                jColumnPosition = jColumnPosition - popcounter;

                                colRange.Delete();
                                popcounter = popcounter + ((jColumnPosition - iColumnPosition) + 1);

                                Range localEventTargetRange = worksheet.GetRange(
                                    ExcelAddinUtils.GetExcelColumnName(firstColumnBeforeShift) + FIRSTROWNUMBER,
                                    ExcelAddinUtils.GetExcelColumnName(lastColumnBeforeShift) + LASTROWNUMBER);
                                if (SheetChangeEventTarget == null)
                                {
                                    SheetChangeEventTarget = localEventTargetRange;
                                }
                                else
                                {
                                    // The old target is disposed only after the union that uses it
                                    // has been taken.
                                    using (Range oldTarget = SheetChangeEventTarget)
                                    {
                                        SheetChangeEventTarget = Range.Union(SheetChangeEventTarget, localEventTargetRange);
                                    }
                                }
                            }


                        }
                    }
                }
                catch (CannotChangePartOfArrayException expt)
                {
                    // Array-formula conflicts are shown as a notification and the next block is
                    // tried; other errors are rethrown.
                    ToastNotificationManager.Instance.Show(expt.Message, ToastNotificationType.Notification);
                }
                catch (Exception)
                {
                    throw;
                }

            }
        }

        /// <summary>
        /// Inserts InsertCount entire columns at the selection's columns, shifting right each time,
        /// and sets the width of the column just left of the moved selection unless Width is zero;
        /// for Delete it simply deletes the selection.
        /// </summary>
        protected void ColumnsOperation(Range selection, CommandType colCmdType, int InsertCount, double Width)
        {
            if (colCmdType == CommandType.Insert)
            {
                for (int count = 0; count < InsertCount; count++)
                {
                    selection.EntireColumn.Insert(ExcelInsertShiftDirection.Right);
                    if (Width != 0)
                    {
                        using (Worksheet worksheet = selection.Worksheet)
                        {
                            using (Range range = worksheet.GetCellRange(selection.Row, selection.Column - 1))
                            {
                                range.ColumnWidth = Width;
                            }
                        }
                    }
                }
            }
            else
                selection.Delete();
        }

        /// <summary>
        /// Copies each area's bounds into AreaDetails keyed by area index, so the values stay
        /// usable after the caller disposes the Areas. The result is ordered by start row for Rows
        /// and by start column for Columns, and is null for any other destination type. The query
        /// is deferred, so each Count() or ElementAt call by the callers sorts the dictionary
        /// again.
        /// </summary>
        private IOrderedEnumerable<KeyValuePair<int, AreaDetails>> GetSortedAreas(Areas areas)
        {
            Dictionary<int, AreaDetails> itemsForNonContiguous = new Dictionary<int, AreaDetails>();
            int counter = 0;
            for (int index = 0; index < areas.Count; index++)
            {
                using (Range area = areas[index])
                {
                    itemsForNonContiguous.Add(counter, new AreaDetails(area.Row, area.RowCount, area.Column, area.ColumnCount));
                    counter++;
                }
            }

            IOrderedEnumerable<KeyValuePair<int, AreaDetails>> sortedItemsForNonContiguous = null;
            if (DestinationRangeType == RangeType.Rows)
            {
                sortedItemsForNonContiguous = from item in itemsForNonContiguous orderby item.Value.StartRowPosition select item;
            }
            else if (DestinationRangeType == RangeType.Columns)
            {
                sortedItemsForNonContiguous = from item in itemsForNonContiguous orderby item.Value.StartColumnPosition select item;
            }
            return sortedItemsForNonContiguous;
        }

    }
    /// <summary>
    /// Holds an area's top-left cell and size and exposes inclusive start and end positions; for
    /// example, an area at row 3 with 4 rows ends at row 6.
    /// </summary>
    internal class AreaDetails
    {
        private int _row;
        private int _rowCount;
        private int _column;
        private int _columncount;
        public AreaDetails(int row, int rowCount, int column, int columncount)
        {
            _row = row;
            _rowCount = rowCount;
            _column = column;
            _columncount = columncount;
        }
        public int StartRowPosition
        {
            get
            {
                return _row;
            }
        }
        public int EndRowPosition
        {
            get
            {
                return _row + _rowCount - 1;
            }
        }
        public int StartColumnPosition
        {
            get
            {
                return _column;
            }
        }
        public int EndColumnPosition
        {
            get
            {
                return _column + _columncount - 1;
            }
        }
    }
}
