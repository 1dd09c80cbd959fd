using System.Drawing;

namespace FENDALIO.ExcelWrappers.Utils
{
    /// <summary>
    /// Row/Column mode enum
    /// </summary>
    public enum RowsColumnsMode
    {
        /// <summary>
        /// Rows mode
        /// </summary>
        Rows,
        /// <summary>
        /// Columns mode
        /// </summary>
        Columns,
        // The names callers use for the same modes
        Row = Rows,
        ROWS = Rows,
        RowMode = Rows,
        Column = Columns,
        Cols = Columns,
        ColumnMode = Columns
    }

    /// <summary>
    /// Simplifies Excel API calls having specific implementations for Rows/Columns arguments 
    /// </summary>
    public class RowsColumnsModeHelper
    {
        /// <summary>
        /// Mode
        /// </summary>
        public RowsColumnsMode Mode { get; private set; }

        /// <summary>
        /// The mode fixes, for the life of the instance, whether every call works on rows or on
        /// columns.
        /// </summary>
        public RowsColumnsModeHelper(RowsColumnsMode mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Calls Excel API property Rows, Columns on the passed Range 
        /// </summary>
        /// <param name="r">Range</param>
        /// <returns>Rows/Columns in the range depending on the instance mode</returns>
        public Range Items(Range r)
        {
            return Mode == RowsColumnsMode.Rows ? r.Rows : r.Columns;
        }

        /// <summary>
        /// Calls Excel API property Rows, Columns on the passed Worksheet
        /// </summary>
        /// <param name="sheet">Worksheet</param>
        /// <returns>Rows/Columns in the worksheet depending on the instance mode</returns>
        public Range Items(Worksheet sheet)
        {
            return Mode == RowsColumnsMode.Rows ? sheet.Rows : sheet.Columns;
        }

        /// <summary>
        /// Calls Excel API property EntireRow, EntireColumn on the passed Range
        /// </summary>
        /// <param name="r">Range</param>
        /// <returns>Range depending on the instance mode</returns>
        public Range EntireItem(Range r)
        {
            return Mode == RowsColumnsMode.Rows ? r.EntireRow : r.EntireColumn;
        }

        /// <summary>
        /// Calls Excel API property RowCount, ColumnCount on the Range 
        /// </summary>
        /// <param name="r">Range</param>
        /// <returns>Count of the rows or columns</returns>
        public int ItemsCount(Range r)
        {
            return Mode == RowsColumnsMode.Rows ? r.RowCount : r.ColumnCount;
        }

        /// <summary>
        /// Calls Excel API property RowCount, ColumnCount on the Worksheet 
        /// </summary>
        /// <param name="r">Worksheet</param>
        /// <returns>Count of the rows or columns</returns>
        public int ItemsCount(Worksheet r)
        {
            return Mode == RowsColumnsMode.Rows ? r.RowCount : r.ColumnCount;
        }

        /// <summary>
        /// Calls Excel API property Row, Column on the Range 
        /// </summary>
        /// <param name="r">Range</param>
        /// <returns>Index of the row or column proper</returns>
        public int ItemIndex(Range r)
        {
            return Mode == RowsColumnsMode.Rows ? r.Row : r.Column;
        }

        /// <summary>
        /// Calls Excel API property Height/Width on the Range 
        /// </summary>
        /// <param name="r">Range</param>
        /// <returns>Height for the row mode. Width for the column mode</returns>
        public double ItemSize(Range r)
        {
            return Mode == RowsColumnsMode.Rows ? r.Height : r.Width;
        }
       
        /// <summary>
        /// Calls Excel API property IsEntireRow, IsEntireColumn on the Range 
        /// </summary>
        /// <param name="r">Range</param>
        /// <returns>The name says it</returns>
        public bool IsEntireItem(Range r)
        {
            return Mode == RowsColumnsMode.Rows ? r.IsEntireRow : r.IsEntireColumn;
        }

        /// <summary>
        /// Get Worksheet range. Takes into account RowsColumnsMode
        /// </summary>
        /// <param name="sheet">Worksheet</param>
        /// <param name="modeItemsFrom">Index of the rows/columns series</param>
        /// <param name="otherItemsFrom">Columns or Rows starting point </param>
        /// <param name="modeItemsTo">Last rows/columns</param>
        /// <param name="otherItemsTo">Columns or rows end point</param>
        /// <returns>Range retrieved from the worksheet with points arranged according to RowsColumnsMode</returns>
        public Range GetRectangularRange(Worksheet sheet, int modeItemsFrom, int otherItemsFrom, int modeItemsTo, int otherItemsTo)
        {
            // In Columns mode the "mode" indexes become column numbers, so the arguments are
            // swapped into row, column order.
            return Mode == RowsColumnsMode.Rows ? 
                sheet.GetRange(modeItemsFrom, otherItemsFrom, modeItemsTo, otherItemsTo) : 
                sheet.GetRange(otherItemsFrom, modeItemsFrom, otherItemsTo, modeItemsTo);
        }

        /// <summary>
        /// Get Worksheet range covered by the rectangle
        /// </summary>
        /// <param name="sheet">Worksheet</param>
        /// <param name="rect">Range boundaries in excel indexes</param>
        /// <returns>Range retrieved from the worksheet</returns>
        public Range GetRectangularRange(Worksheet sheet, Rectangle rect)
        {
            // Rectangle X and Y are the column and the row, with exclusive right and bottom edges.
            // For example, X=2, Y=3, Width=4, Height=1 gives row 3, columns 2 to 5. The mode is
            // ignored here.
            return sheet.GetRange(rect.Top, rect.Left, rect.Bottom - 1, rect.Right - 1);
        }

        /// <summary>
        /// Get Worksheet cell with argument indexes arranged according to RowsColumnsMode 
        /// </summary>
        /// <param name="sheet">Worksheet</param>
        /// <param name="modeItemIndex">Index in the rows/columns series</param>
        /// <param name="otherItemIndex">Index in the columns/rows series</param>
        /// <returns>Range retrieved from the worksheet with points arranged according to RowsColumnsMode</returns>
        public Range GetCellRange(Worksheet sheet, int modeItemIndex, int otherItemIndex)
        {
            return Mode == RowsColumnsMode.Rows ? 
                sheet.GetCellRange(modeItemIndex, otherItemIndex) : 
                sheet.GetCellRange(otherItemIndex, modeItemIndex);
        }

        /// <summary>
        /// Creates Rectangle from the parameters arranged according to RowsColumnsMode
        /// </summary>
        /// <param name="modeItemsFrom">Index of the rows/columns series</param>
        /// <param name="otherItemsFrom">Index of the columns/rows series</param>
        /// <param name="modeItemsCount">Count of the rows/columns series</param>
        /// <param name="otherItemsCount">Count of the columns/rows series</param>
        /// <returns>Rectangle created from the parameters considering RowsColumnsMode</returns>
        public Rectangle CreateRectangle(int modeItemsFrom, int otherItemsFrom, int modeItemsCount, int otherItemsCount)
        {
            // Always gives X = column and Y = row, whatever the mode, matching the layout used by
            // the rectangle overload of GetRectangularRange.
            return Mode == RowsColumnsMode.Rows ?
                new Rectangle(otherItemsFrom, modeItemsFrom, otherItemsCount, modeItemsCount) :
                new Rectangle(modeItemsFrom, otherItemsFrom, modeItemsCount, otherItemsCount);
        }
    }
}
