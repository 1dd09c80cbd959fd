using System;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Microsoft.Office.Interop.Excel;
using static FENDALIO.ExcelWrappers.Utils.NativeImports;
using FENDALIO.Utilities;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Represents a COM Wrapper for a single range of Excel
	/// The Cell class is meant to contain functions for a single cell. It's sits between the range and worksheet in terms of functionality. 
	/// So everything that a range can do plus may be something more specific can be done on a Cell object.
	///
	/// A cell is a particular kind of Range, one with just a single cell in it.This is a very common type of range in Excel, and as such, we've given it a special class to make it easy to use.
	///
	/// Getting a Cell is done in the same way as getting Range
	/// </summary>
	public class Cell : Range
	{
		/// <summary>
		/// Text number format; a numeric cell formatted this way is treated as a header label
		/// rather than data.
		/// </summary>
		private const string numberFormatText = "@";
		/// <summary>
		/// How many columns to the left, beyond the immediate neighbour, a row-header search may
		/// step over before giving up.
		/// </summary>
		private const int OptionRowSpacesToCheckFor = 3;
		/// <summary>
		/// How many rows above, beyond the immediate neighbour, a column-header search may step
		/// over before giving up.
		/// </summary>
		private const int OptionColumnSpacesToCheckFor = 3;

        /// <summary>
        /// Creates or re-acquires a Cell from its COM Wrapper pool
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Excel.Range that wraps a COM Object</param>
        public new static Cell CreateWrapper(Microsoft.Office.Interop.Excel.Range wrappedObject)
        {
            // A pooled instance is reused when available, so any per-instance state must be reset
            // by Initialize rather than by the constructor.
            Cell wrapper = WrapperPoolsManager.GetWrapper(typeof (Cell)) as Cell;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Cell(wrappedObject);
            }
            return wrapper;
        }

        /// <summary>
        /// Private constructor.
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Excel.Cell that wraps a COM Object</param>
        private Cell(Microsoft.Office.Interop.Excel.Range wrappedObject)
            : base(wrappedObject)
        {
            // Only the constructor enforces the single-cell rule; a pooled wrapper re-initialised
            // with a multi-cell range is not checked here.
            if (wrappedObject.Count != 1)
                throw new NotCellTypeException();
        }

        /// <summary>
        /// Creates a new wrapper for the same Microsoft.Office.Interop.Excel.IRange COM object as this
        /// wrapper instance. Increments the COM reference count, so the new wrapper needs to be Disposed
        /// </summary>
        /// <returns>Returns a new wrapper for the same Microsoft.Office.Interop.Excel.IRange COM object as this wrapper instance</returns>
        public Cell Clone()
        {
            // The extra reference count belongs to the new wrapper, so the caller must dispose the
            // clone independently of this instance.
            return CreateWrapper((Microsoft.Office.Interop.Excel.Range)WrappedObject.IncrementRuntimeCallableWrapperReferenceCount());
        }

        /// <summary>
        /// Formula of the cell; A String or a number representing the cell value
        /// </summary>
        public string CellFormula
        {
            get { return WrappedObject.Formula.ToString(); }
            set { WrappedObject.Formula = value; }
        }

        /// <summary>
        /// Returns the range of the cell containing the shape specified by the id.
        /// </summary>
        /// <returns></returns>
        public static Cell GetCellByShapeId(Worksheet ws, int id)
        {
            Cell cell = null;
            using (Range range = ws.UsedRange)
            {
                // Returning false from the delegate stops the enumeration, so the first cell whose
                // comment shape matches wins.
                range.ProperEnumerate(delegate(Microsoft.Office.Interop.Excel.Range c, object state, string formula, string value, int row, int col)
                {
                    // This wrapper is not disposed inside the callback.
                    Cell testCell = CreateWrapper(c);
                    using (Comment comment = testCell.Comment)
                    {
                        if (comment != null)
                        {
                            using (Shape shape = comment.Shape)
                            {
                                if (shape.ID == id)
                                {
                                    // The enumerated wrapper does not outlive the callback, so the
                                    // result takes its own reference and the caller must dispose
                                    // the returned cell.
                                    object cObj = testCell.WrappedObject.IncrementRuntimeCallableWrapperReferenceCount();
                                    cell = Cell.CreateWrapper((Microsoft.Office.Interop.Excel.Range)cObj);
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                }, false);
                // Null when no comment shape in the used range has the given id.
                return cell;
            }
        }

        /// <summary>
        /// This function will find a local or global name for a range, but not a hidden sheet level name
        /// </summary>
        /// <returns>The Name if Found Else Null</returns>
        public string GetCellName()
        {
            try
            {
                using (Name name = Name)
                {
                    if (name.NameString != null)
                        return name.NameString;
                }
                return null;
            }
            catch (FENDALIO.Exceptions.NoNamedRangeExistsOnRangeException)
            {
                return null;
            }

        }

        /// <summary>
        /// Gets the text value of the cell if it is a header, otherwise returns null
        /// </summary>
        /// <param name="cell">Cell to check</param>
        /// <param name="worksheetsRange">Range of the cells in worksheet</param>
        /// <param name="isRow">When true if the cell is a header it will search the left and right columns; when false it will search the above and below columns</param>
        /// <returns></returns>
        public string GetValueFromCellOrReturnNull(Cell cell, Range worksheetsRange, bool isRow = false)
        {
            // Same test as IsCellAHeader: non-empty text or a date, or a number stored with text
            // format.
            if ((cell.Value2 != null && (cell.Value is DateTime || !cell.IsNumber())) || (cell.IsNumber() && cell.NumberFormat == numberFormatText))
            {
                string result = cell.Text;

                // For a row header the text is joined with a neighbouring header on the left or
                // right; for a column header, with one above or below.
                if (isRow)
                {
                    using (Cell cellTo = IsCellToTheLeftHeader(cell, worksheetsRange))
                    {
                        // Comparing with this cell's address stops the starting cell itself from
                        // being glued onto the label.
                        if (cellTo != null && !cellTo.Address.ToString().Equals(Address.ToString()))
                        {
                            result = cellTo.Text + " " + cell.Text;
                        }
                    }

                    // If both neighbours are headers the right-hand join replaces the left-hand
                    // one, so only one neighbour ever contributes.
                    using (Cell cellTo = IsCellToTheRightHeader(cell, worksheetsRange))
                    {
                        if (cellTo != null && !cellTo.Address.ToString().Equals(Address.ToString()))
                        {
                            result = cell.Text + " " + cellTo.Text;
                        }
                    }
                }
                else
                {
                    using (Cell cellTo = IsCellToTheTopHeader(cell, worksheetsRange))
                    {
                        if (cellTo != null && !cellTo.Address.ToString().Equals(Address.ToString()))
                        {
                            result = cellTo.Text + " " + cell.Text;
                        }
                    }

                    using (Cell cellTo = IsCellToTheBottomHeader(cell, worksheetsRange))
                    {
                        if (cellTo != null && !cellTo.Address.ToString().Equals(Address.ToString()))
                        {
                            result = cell.Text + " " + cellTo.Text;
                        }
                    }
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Checks if the cell is a header
        /// </summary>
        /// <param name="cell">Cell to check</param>
        public bool IsCellAHeader(Cell cell)
        {
            // Empty cells are never headers.
            if (cell.Value2 == null)
            {
                return false;
            }
            // Dates are checked before IsNumber because a date is stored as a number but counts as
            // a label.
            if (cell.Value is DateTime)
            {
                return true;
            }

            if (!cell.IsNumber())
            {
                return true;
            }

            if (cell.IsNumber() && cell.NumberFormat == numberFormatText)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the header for the column based on the current cell
        /// </summary>
        public string GetColumnHeader()
        {
            // Row 1 has nothing above it to act as a header.
            if (this.Row == 1)
                return null;
            bool isHeader = false;
            using (Worksheet ws = Worksheet)
                using (Range worksheetCells = ws.Cells())
                {
                    using (Cell cell = GetCellAdjacentToSpaceInColumn(this, worksheetCells))
                    {
                        using (Cell resultCell = CheckForSpacesAndReturnHeaderForColumn(cell, worksheetCells, out isHeader))
                        {
                            // If the search lands back on the starting cell, the cell is its own
                            // header and null is returned.
                            if (resultCell != null && resultCell.Row == Row && resultCell.Column == Column)
                                return null;

                            if (isHeader)
                                return GetValueFromCellOrReturnNull(resultCell, worksheetCells, false);

                            // A non-header result is a cell in an earlier data block; the search
                            // continues upward from there.
                            if (resultCell != null)
                                return LoopThroughColumnsUntilHeaderIsFound(resultCell.Clone(), worksheetCells);

                            return null;
                        }
                    }
                }
        }


        /// <summary>
        /// Returns the cell adjacent to the space where the column header is to be found
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetsRange"></param>
        /// <returns></returns>
        private Cell GetCellAdjacentToSpaceInColumn(Cell cell, Range worksheetCells)
        {
            // A cell inside a contiguous block is moved to the top of that block so the search
            // starts at the gap above it.
            if (!IsCellToTheTopBlank(cell, worksheetCells))
            {
                using (Cell topLeftCell = TopLeftCellOfRegion(cell, worksheetCells))
                {
                    // The row comes from the block's top but the column stays this cell's, so the
                    // search keeps to the same column.
                    return worksheetCells.GetCell(topLeftCell.Row, cell.Column);
                }
            }

            // Cloned so the caller can dispose the result without releasing the starting cell.
            return cell.Clone();
        }

        /// <summary>
        /// Loops through each subsequent column until it finds the header for the current one
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private string LoopThroughColumnsUntilHeaderIsFound(Cell cell, Range worksheetCells)
        {
            // The first iteration borrows the caller's cell, and the finally block disposes it
            // too, so the caller must not dispose it again.
            Cell resultCell = cell;
            bool isHeader;

            try
            {
                do
                {
                    using (Cell resultCellIteration = CheckForSpacesAndReturnHeaderForColumn(resultCell, worksheetCells, out isHeader))
                    {
                        if (isHeader)
                            return GetValueFromCellOrReturnNull(resultCellIteration, worksheetCells, false);
                        if (resultCellIteration == null)
                            return null;
                        resultCell?.Dispose();
                        // A clone is kept because the iteration's wrapper is disposed when the
                        // using block ends.
                        resultCell = resultCellIteration.Clone();
                    }
                } while (true);
            }
            finally
            {
                resultCell?.Dispose();
            }
        }


        /// <summary>
        /// Returns the Top Left cell of a region. Used to work around the situation where we have subsequent
        /// blank region breaks in a column or a row and calls for headers to be found on these blank rows
        /// </summary>
        /// <returns></returns>
        private Cell TopLeftCellOfRegion(Cell cell, Range worksheetCells)
        {
            // Both ends are measured from the original cell, so the result is the block's top row
            // combined with its left column, which may not be an occupied cell.
            using (Range refEnd = cell.End(ExcelDirection.xlToLeft))
            using (Range column =cell.End(ExcelDirection.xlUp))
                return worksheetCells.GetCell(column.Row, refEnd.Column);
        }

        /// <summary>
        /// Returns the header for the row based on the current cell
        /// </summary>
        public string GetRowHeader()
        {
            // Column 1 has nothing to its left to act as a header.
            if (this.Column == 1)
                return null;
            bool isHeader = false;
            using (Worksheet ws = Worksheet)
            using (Range worksheetCells = ws.Cells())
            {
                using (Cell cell = GetCellAdjacentToSpaceInRow(this, worksheetCells))
                {
                    using (Cell resultCell = CheckForSpacesAndReturnHeaderForRow(cell, worksheetCells, out isHeader))
                    {
                        // Same self-match rule as the column search: landing on the starting cell
                        // yields null.
                        if (resultCell != null && resultCell.Row == Row && resultCell.Column == Column)
                            return null;

                        if (isHeader)
                            return GetValueFromCellOrReturnNull(resultCell, worksheetCells, true);

                        if (resultCell != null)
                            return LoopThroughRowsUntilHeaderIsFound(resultCell.Clone(), worksheetCells);

                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cell adjacent to the space where the row header is to be found
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private Cell GetCellAdjacentToSpaceInRow(Cell cell, Range worksheetCells)
        {
            // Mirrors the column case: a cell inside a block moves to the block's left edge,
            // keeping its own row.
            if (!IsCellToTheLeftBlank(cell, worksheetCells))
            {
                using (Cell topLeftCell = TopLeftCellOfRegion(cell, worksheetCells))
                {
                    return worksheetCells.GetCell(cell.Row, topLeftCell.Column);
                }
            }
            return cell.Clone();
        }

        /// <summary>
        /// Loops through each subsequent row until it finds the header for the current one
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private string LoopThroughRowsUntilHeaderIsFound(Cell cell, Range worksheetCells)
        {
            // As in the column loop, the caller's cell is disposed by the finally block on the way
            // out.
            Cell resultCell = cell;
            bool isHeader;

            try
            {

                do
                {
                    using (Cell resultCellIteration = CheckForSpacesAndReturnHeaderForRow(resultCell, worksheetCells, out isHeader))
                    {
                        if (isHeader)
                            return GetValueFromCellOrReturnNull(resultCellIteration, worksheetCells, true);
                        if (resultCellIteration == null)
                            return null;
                        resultCell?.Dispose();
                        resultCell = resultCellIteration.Clone();
                    }
                } while (true);
            }
            finally
            {
                resultCell?.Dispose();
            }
        }

        /// <summary>
        /// Checks to see if the cell to the left is blank
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private bool IsCellToTheLeftBlank(Cell cell, Range worksheetCells)
        {
            if (cell.Column > 1)
            {
                using (Range cellLeft = worksheetCells.GetCell(cell.Row, cell.Column - 1))
                {
                    return cellLeft.Value2 == null;
                }
            }
            // Column 1 counts as having a blank to its left, so the search starts from the cell
            // itself.
            return true;
        }

        /// <summary>
        /// Checks to see if the cell to the left is a header
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private Cell IsCellToTheLeftHeader(Cell cell, Range worksheetCells)
        {
            Cell resultCell = null;
            if (cell.Column > 1)
            {
                using (Cell cellLeft = worksheetCells.GetCell(cell.Row, cell.Column - 1))
                {
                    if (IsCellAHeader(cellLeft))
                        resultCell = cellLeft.Clone();
                }
            }
            return resultCell;
        }

        /// <summary>
        /// Checks to see if the cell to the right is a header
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private Cell IsCellToTheRightHeader(Cell cell, Range worksheetCells)
        {
            Cell resultCell = null;
            // Always true for a valid cell; the column after the last sheet column is not guarded.
            if (cell.Column >= 1)
            {
                using (Cell cellRight = worksheetCells.GetCell(cell.Row, (cell.Column + 1)))
                {
                    if (IsCellAHeader(cellRight))
                        resultCell = cellRight.Clone();
                }
            }
            return resultCell;
        }

        /// <summary>
        /// Checks to see if the cell to the top is blank
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private bool IsCellToTheTopBlank(Cell cell, Range worksheetCells)
        {
            if (cell.Row > 1)
            {
                using (Range cellTop = worksheetCells.GetCell(cell.Row - 1, cell.Column))
                {
                    return cellTop.Value2 == null;
                }
            }
            // Row 1 counts as having a blank above it.
            return true;
        }

        /// <summary>
        /// Checks to see if the cell on the top is a header
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private Cell IsCellToTheTopHeader(Cell cell, Range worksheetCells)
        {
            Cell resultCell = null;
            if (cell.Row > 1)
            {
                using (Cell cellTop = worksheetCells.GetCell(cell.Row - 1, cell.Column))
                {
                    if (IsCellAHeader(cellTop))
                        resultCell = cellTop.Clone();
                }
            }
            return resultCell;
        }

        /// <summary>
        /// Checks to see if the cell on the bottom is a header
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <returns></returns>
        private Cell IsCellToTheBottomHeader(Cell cell, Range worksheetCells)
        {
            Cell resultCell = null;
            // Always true for a valid cell; the row after the last sheet row is not guarded.
            if (cell.Row >= 1)
            {
                using (Cell cellBottom = worksheetCells.GetCell(cell.Row + 1, cell.Column))
                {
                    if (IsCellAHeader(cellBottom))
                        resultCell = cellBottom.Clone();
                }
            }
            return resultCell;
        }

        /// <summary>
        /// Checks for the header of a row (Stops recursive behavior after a few iterations to avoid going too far away)
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <param name="isHeader"></param>
        /// <returns></returns>
        private Cell CheckForSpacesAndReturnHeaderForRow(Cell cell, Range worksheetCells, out bool isHeader)
        {
            // A clone is returned, as in the column version, so the caller's using block disposes
            // only its own wrapper.
            if (IsCellAHeader(cell))
            {
                isHeader = true;
                return cell.Clone();
            }
            // In column 2 only column 1 remains to the left, so it alone decides the outcome.
            if (cell.Column == 2)
            {
                using (Cell cellLeft = worksheetCells.GetCell(cell.Row, 1))
                {
                    if (IsCellAHeader(cellLeft))
                    {
                        isHeader = true;
                        return cellLeft.Clone();
                    }
                    isHeader = false;
                    return null;
                }
            }
            // Starting at i = 2 skips the neighbour already known to be blank; with the option at
            // 3 this looks 2 to 4 columns left, stopping before column 1 is passed.
            for (int i = 2; cell.Column - i > 0 && i <= OptionRowSpacesToCheckFor + 1; i++)
            {
                using (Cell cellLeft = worksheetCells.GetCell(cell.Row, cell.Column - i))
                {
                    if (IsCellAHeader(cellLeft))
                    {
                        isHeader = true;
                        return cellLeft.Clone();
                    }
                    // A non-header value ends the scan; the search jumps to the left edge of that
                    // block on the same row, with isHeader false, for the caller to continue.
                    if (cellLeft.Value2 != null)
                    {
                        using (Cell topLeftCell = TopLeftCellOfRegion(cellLeft, worksheetCells))
                        {
                            isHeader = false;
                            return worksheetCells.GetCell(cell.Row, topLeftCell.Column);
                        }
                    }
                }
            }
            isHeader = false;
            return null;
        }

        /// <summary>
        /// Returns the header of a column (Stops recursive behavior after a few iterations to avoid going too far away)
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="worksheetCells"></param>
        /// <param name="isHeader"></param>
        /// <returns></returns>
        private Cell CheckForSpacesAndReturnHeaderForColumn(Cell cell, Range worksheetCells, out bool isHeader)
        {
            if (IsCellAHeader(cell))
            {
                isHeader = true;
                return cell.Clone();
            }

            // In row 2 only row 1 remains above, so it alone decides the outcome.
            if (cell.Row == 2)
            {
                using (Cell cellTop = worksheetCells.GetCell(1, cell.Column))
                {
                    if (IsCellAHeader(cellTop))
                    {
                        isHeader = true;
                        return cellTop.Clone();
                    }

                    isHeader = false;
                    return null;
                }
            }

            // Looks 2 to 4 rows up with the option at 3, never above row 1.
            for (int i = 2; cell.Row - i > 0 && i <= OptionColumnSpacesToCheckFor + 1; i++)
            {
                using (Cell cellTop = worksheetCells.GetCell(cell.Row - i, cell.Column))
                {
                    if (IsCellAHeader(cellTop))
                    {
                        isHeader = true;
                        return cellTop.Clone();
                    }
                    // Data above means a separate block; its top row in this column becomes the
                    // next starting point.
                    if (cellTop.Value2 != null)
                    {
                        using (Cell topLeftCell = TopLeftCellOfRegion(cellTop, worksheetCells))
                        {
                            isHeader = false;
                            return worksheetCells.GetCell(topLeftCell.Row, cell.Column);
                        }
                    }
                }
            }

            isHeader = false;
            return null;
        }

        /// <summary>
        /// Checks to see if the calling cell is part of a circular reference
        /// Note: The cell returned by "Depenedents" is ones that are part of the circular reference
        /// </summary>
        /// <returns></returns>
        public bool IsPartofCircularReference()
        {
            // Without a formula the cell cannot take part in a cycle.
            if (HasFormula)
            {
                using (Range depenedents = Depenedents)
                {
                    if (depenedents != null)
                    {
                        // If this cell appears among its own dependents, its value feeds back into
                        // itself.
                        using (Range interesectingRange = Intersect(depenedents, this))
                        {
                            if (interesectingRange != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;

        }
    }

    /// <summary>
    /// Thrown when a Cell is built from a range holding more than one cell.
    /// </summary>
    public class NotCellTypeException : Exception
    {
        public NotCellTypeException()
        {
        }

        public NotCellTypeException(string message) : base(message)
        { }
    }
	public class NoActiveCellException : Exception
	{
		public NoActiveCellException()
		{
		}

		public NoActiveCellException(string message) : base(message)
		{ }
	}

	public class NotASingleCellException : Exception
	{

		public NotASingleCellException()
		{ }

		public NotASingleCellException(string message) : base(message)
		{
		}

	}
}
