namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// RegularFormat is pinned to 0, so it is the default value of this enum.
    /// </summary>
    public enum CurrencyFormatSpecialType { RegularFormat = 0, Skip, None }

    /// <summary>
    /// The type of range of cells within a Excel Worksheet
    /// </summary>
    public enum RangeType
    {
        /// <summary>
        /// The type is undefined. You should not see that value at all.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// The range beholds multiple cells - more than one row and more than one column
        /// </summary>
        Cells,
        /// <summary>
        /// Multiple whole rows
        /// </summary>
        Rows,
        /// <summary>
        /// Multiple whole columns
        /// </summary>
        Columns,
        /// <summary>
        /// Range that beholds or equals to a whole worksheet. Important enough to have its own type.
        /// </summary>
        WorkSheet,
        /// <summary>
        /// Single cell
        /// </summary>
        SingleCell,
        /// <summary>
        /// A row line (row heights and row outline)
        /// </summary>
        Line,
        // The names the commands use for the same kinds
        None = Undefined,
        Cell = Cells,
        CellsRange = Cells,
        RANGE = Cells,
        Row = Rows,
        EntireRow = Rows,
        ENTIRE_ROW = Rows,
        RowsRange = Rows,
        Column = Columns,
        EntireColumn = Columns,
        ENTIRE_COLUMN = Columns,
        ColumnsRange = Columns,
        ExcelWorksheet = WorkSheet
    }
}
