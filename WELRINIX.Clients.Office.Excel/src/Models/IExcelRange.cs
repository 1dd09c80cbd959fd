using System.Collections;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Exposes the range object model to COM clients
    /// </summary>
    [ComVisible(true)]
    [Guid("76FFB4C8-0546-4311-B91D-42154B82775D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelRange : IOfficeWrapper {
        /// <summary>
        /// Returns the Application object model.
        /// </summary>
        IExcelApplication Application {
            // The returned wrapper is a separate object from this range, so code holding it needs
            // no reference back to the range to reach application-level members.
            get;
        }

        /// <summary>
        /// Returns the Worksheet object model to which the Range belongs.
        /// </summary>
        IExcelWorksheet Worksheet {
            // This is the sheet that contains the range, not the active sheet, so callers working
            // on an inactive sheet should go through this property.
            get;
        }

        /// <summary>
        /// Returns the address of the range. Default behavior omits the '$' character from the range and is subject to change in a future release.
        /// </summary>
        /// <param name="external">Specifies whether the result is formatted as an ExternalEnum.</param>
        /// <returns></returns>
        object GetAddress(bool external);

        /// <summary>
        /// Returns the row-absolute address of the range.
        /// </summary>
        /// <param name="external">Specifies whether the result is formatted as an ExternalEnum.</param>
        /// <returns></returns>
        object GetAddressRowAbsolute(bool external);

        /// <summary>
        /// Returns the column-absolute address of the range.
        /// </summary>
        /// <param name="external">Specifies whether the result is formatted as an ExternalEnum.</param>
        /// <returns></returns>
        object GetAddressColumnAbsolute(bool external);

        /// <summary>
        /// Causes a recalculation of the range.
        /// </summary>
        void Calculate();

        /// <summary>
        /// Marks the range as having changed. Excel will recalculate this range on next calculation.
        /// </summary>
        void Dirty();

        /// <summary>
        /// Returns or sets the value of the range. If the range doesn't contain a value, Value has the value Empty. If the range contains a regular formula, Value is the calculated value (if present) or the formula (otherwise). Array formulas don't have a calculated value. They set an error value with SetError and return the error.
        /// </summary>
        object Value {
            // The getter returns object because the value may be Empty, a scalar, an error or a
            // 2-D array, so callers must check the type before casting.
            get;
            // Setting this on a multi-cell range expects a 2-D array that matches the range's
            // shape.
            set;
        }

        /// <summary>
        /// Gets or sets the form of an expression that is entered in the worksheet range. Values may be: BOOL, double, BSTR, or 2-D variant array of doubles, BSTRs, and/or errors.
        /// </summary>
        object Formula {
            // A read can return a formula string or a 2-D array for a multi-cell range, so the
            // result needs the same type check as Value.
            get;
            // The accepted forms follow the summary above, and a 2-D array should match the
            // range's dimensions.
            set;
        }

        /// <summary>
        /// Returns a Range object that represents a cell at the given row and column offset from the top left corner of the range.
        /// </summary>
        /// <param name="rowCount">Number of rows down from the upper-left corner of the range. The cell at this offset is returned. This value can be positive, negative, or zero. The default value is zero.</param>
        /// <param name="columnCount">Number of columns down from the upper-left corner of the range. The cell at this offset is returned. This value can be positive, negative, or zero. The default value is zero.</param>
        /// <returns></returns>
        IExcelRange GetOffsetRange(int rowCount, int columnCount);

        /// <summary>
        /// Gets a Range object that represents the cell at the given row and column offset from the top left corner of the range.
        /// </summary>
        /// <param name="row">Represents the row of the cell to return, relative to the upper-left cell of the specified Range</param>
        /// <param name="column">Represents the column of the cell to return, relative to the upper-left cell of the specified Range</param>
        /// <returns></returns>
        IExcelRange GetCell(int row, int column);

        /// <summary>
        /// Gets a Range object that represents the cell at the given index in the specified range.
        /// </summary>
        /// <param name="index">An Int that determines the position of the object in a collection.</param>
        /// <returns></returns>
        IExcelRange GetItemAt(int index);

        /// <summary>
        /// Gets or sets the number format
        /// </summary>
        object NumberFormat {
            // This is object because a range with mixed formats can return a non-string result.
            get;
            // The format string is applied to every cell in the range.
            set;
        }

        /// <summary>
        /// Gets whether the range is hidden
        /// </summary>
        object IsHidden {
            // This is object, not bool, so a range that is partly hidden can report a state that
            // is neither true nor false.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents the entire row containing the range.
        /// </summary>
        IExcelRange EntireRow {
            // The result spans full sheet rows, so writes through it can touch many more cells
            // than the source range.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents the entire column containing the range.
        /// </summary>
        IExcelRange EntireColumn {
            // The result spans full sheet columns, with the same wide reach as EntireRow.
            get;
        }

        /// <summary>
        /// Returns a Range object that Represents all the cells directly referenced by formulas in the referenced range. It includes only precedents with valid references on the worksheet.
        /// </summary>
        IExcelRange Precedents {
            // This may fail or return nothing when no precedents exist, so callers should guard
            // the access.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents all the cells directly referenced by formulas in the referenced range. It excludes precedents with invalid references on the worksheet.
        /// </summary>
        IExcelRange Precedents_NoError {
            // This variant leaves out invalid references, so its count can be smaller than
            // Precedents.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents Represents all the cells (including cells with formulas that evaluate to zero) that are directly or indirectly dependent on the referenced range. It includes only precedents with valid references on the worksheet.
        /// </summary>
        IExcelRange Dependents {
            // The set includes indirect dependents, so on large models it can be expensive and can
            // span many cells.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents all the cells (including cells with formulas that evaluate to zero) that are directly or indirectly dependent on the referenced range. It excludes precedents with invalid references on the worksheet.
        /// </summary>
        IExcelRange Dependents_NoError {
            // This variant leaves out invalid references, so it can cover fewer cells than
            // Dependents.
            get;
        }

        /// <summary>
        /// Returns a Long value that represents the column number of the first column in the first area in the range.
        /// </summary>
        int Column {
            // The column number is 1-based and taken from the first area only, so it ignores later
            // areas of a multi-area range.
            get;
        }

        /// <summary>
        /// Returns a Long value that represents the row number of the first row in the first area in the range.
        /// </summary>
        int Row {
            // The row number is 1-based and taken from the first area only, as with Column.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents all the rows in range.
        /// </summary>
        IExcelRange Rows {
            // Count on this result gives the number of rows rather than the number of cells.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents all the columns in range.
        /// </summary>
        IExcelRange Columns {
            // Count on this result gives the number of columns rather than the number of cells.
            get;
        }

        /// <summary>
        /// When you apply this property to a Range object, it returns the number of cells in the range.
        /// </summary>
        int Count {
            // This is an int, so a very large range such as a whole sheet may exceed its limit.
            get;
        }

        /// <summary>
        /// Returns a Areas object that represents all the areas in range.
        /// </summary>
        IExcelAreas Areas {
            // Use this to visit each block of a non-contiguous range, since Row and Column
            // describe only the first.
            get;
        }

        /// <summary>
        /// Returns a Range object that represents the cells specified by type.
        /// </summary>
        /// <param name="type">Value that represents the special cells to include in the return value. For a list of valid values, see XlCellType</param>
        /// <returns></returns>
        IExcelRange SpecialCells(int type);

        /// <summary>
        /// Returns true if range has a formula.
        /// </summary>
        object HasFormula {
            // This is object because a range where only some cells have formulas can report a
            // mixed state.
            get;
        }

        /// <summary>
        /// Returns an enumerator of the Cells of a Range object
        /// </summary>
        IEnumerator Cells { get; }

        /// <summary>
        /// Represents a cell comment
        /// </summary>
        IExcelComment Comment { get; }

        /// <summary>
        /// Inserts a cell or a range of cells into the worksheet or macro sheet and shifts other cells away to make space.
        /// </summary>
        /// <param name="direction">Specifies the direction in which to shift other cells</param>
        void Insert(int direction);

        /// <summary>
        /// Deletes the range from the worksheet.
        /// </summary>
        /// <param name="direction">Specifies the direction in which to shift other cells</param>
        void Delete(int direction);

        /// <summary>
        /// Returns a gets a Range object that represents the new size of the specified range
        /// </summary>
        IExcelRange GetResizedRange(int rowCount, int columnCount);

        /// <summary>
        /// Returns true if the range contains merged cells.
        /// </summary>
        bool MergeCells { get; }

        /// <summary>
        /// Gets or sets the Horizontal Alignment
        /// </summary>
        object HorizontalAlignment {
            get;
            set;
        }

        /// <summary>
        /// Changes the width of the columns or the height of the rows in the range so that all data fits.
        /// </summary>
        void AutoFit();

        /// <summary>
        /// Selects range
        /// </summary>
        void Select();

        /// <summary>
        /// Returns TRUE if a range on a worksheet contains an array formula and the array formula spans the corners of the range.
        /// </summary>
        object HasArray {
            // This is object for the same mixed-state reason as HasFormula.
            get;
        }

        /// <summary>
        /// Gets or sets whether the range is wrapped
        /// </summary>
        object WrapText {
            // Reading this over cells with different wrap settings can give a mixed result.
            get;
            // The wrap setting is applied to the whole range.
            set;
        }

        /// <summary>
        /// Gets or sets the height in points of a row
        /// </summary>
        object RowHeight {
            // This is measured in points, and reading it across rows of different heights can give
            // a mixed result.
            get;
            // The height is applied to every row in the range.
            set;
        }

        /// <summary>
        /// Gets or sets the width of a column
        /// </summary>
        object ColumnWidth {
            // Reading this across columns of different widths can give a mixed result.
            get;
            // The width is applied to every column in the range.
            set;
        }

        /// <summary>
        /// Copies the specified range
        /// </summary>
        void Copy();

        /// <summary>
        /// Pastes the current range (usually after using the Copy method)
        /// </summary>
        void Paste();

        /// <summary>
        /// Clears all formatting and data in the range.
        /// </summary>
        void Clear();

        /// <summary>
        /// Clears the formulas and values in the range.
        /// </summary>
        void ClearContents();
    }
}
