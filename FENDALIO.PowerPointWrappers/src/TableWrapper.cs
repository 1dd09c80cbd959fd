/*
 * Wraps a PowerPoint table so callers can read cell selection, test merged cells and tag cells
 * with an invisible zero-width mark. Rows, Columns, Cell and ParentShape each hand out a new
 * pooled wrapper, and the methods here dispose the wrappers they fetch through using blocks. Scans
 * visit cells in row-major order with 1-based indices and check positions against the live row and
 * column counts. The mark methods work as a cycle: AddMark prepends the mark, IsAnchorCell and
 * GetAnchorCells find it, and DeleteMark and ClearMarkAnchor strip it.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.Utilities;

namespace FENDALIO.PowerPointWrappers
{
    public class TableWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Table>
    {
        /// <summary>
        /// Reuses a pooled instance from WrapperPoolsManager when one is available and
        /// re-initializes it with the given table. Otherwise it constructs a new wrapper.
        /// </summary>
        public static TableWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.Table wrappedObject)
        {
            TableWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TableWrapper)) as TableWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TableWrapper(wrappedObject);
            }

            return wrapper;
        }


        /// <summary>
        /// Private, so every instance is obtained through CreateWrapper and can take part in
        /// pooling.
        /// </summary>
        private TableWrapper(Microsoft.Office.Interop.PowerPoint.Table wrappedObject)
            : base(wrappedObject)
        {

        }

        public string AlternativeText
        {
            get { return this.WrappedObject.AlternativeText; }
            set { this.WrappedObject.AlternativeText = value; }
        }

        /// <summary>
        /// Each read creates a fresh wrapper, so callers should dispose it, as the methods below do
        /// with using.
        /// </summary>
        public RowsWrapper Rows { get { return RowsWrapper.CreateWrapper(this.WrappedObject.Rows); } }
        public ColumnsWrapper Columns { get { return ColumnsWrapper.CreateWrapper(this.WrappedObject.Columns); } }
        /// <summary>
        /// The COM parent is cast with as, so a parent that is not a Shape reaches
        /// ShapeWrapper.CreateWrapper as null.
        /// </summary>
        public ShapeWrapper ParentShape {get {return ShapeWrapper.CreateWrapper(this.WrappedObject.Parent as Microsoft.Office.Interop.PowerPoint.Shape); }}


        /// <summary>
        /// Row and col are 1-based and are passed straight to the interop Cell call without a range
        /// check.
        /// </summary>
        public CellWrapper Cell(int row, int col)
        {
            return CellWrapper.CreateWrapper(this.WrappedObject.Cell(row,col));
        }


        /// <summary>
        /// Scans rows, then columns within each row, and returns the first cell whose Selected is
        /// true. In a 2x3 table with only (2,1) selected, it checks (1,1) through (1,3) first and
        /// then returns (2,1).
        /// </summary>
        public CellPosition GetFirstSelection()
        {
            CellPosition pos = new CellPosition();
            using (RowsWrapper rows = this.Rows)
            using (ColumnsWrapper columns = this.Columns)
            {
                // The Count properties are read again on every pass of the loop condition, so each
                // check is a COM call.
                for (int r = 1; r <= rows.Count; r++)
                {
                    for (int c = 1; c <= columns.Count; c++)
                    {
                        using (CellWrapper cell = this.Cell(r, c))
                        {
                            if (cell.Selected == true)
                            {
                                pos.Row = r; pos.Col = c;
                                return pos;
                            }
                        }
                    }
                }
            }

            // When no cell is selected, the CellPosition is returned exactly as its constructor
            // left it.
            return pos;
        }

        /// <summary>
        /// Mark is a character that is used to indicate a state of a table cell.
        /// The character is added to the beginning of the text of the cell.
        /// The character is an U+200B.
        /// </summary>
        public const string MARK = "\u200B";

        /// <summary>
        /// Add the mark to the beginning of the text of the tagged cell.
        /// </summary>
        public void AddMark(CellPosition anchorCell)
        {
            // Prepends the mark without checking for an existing one, so two calls leave two
            // marks. The position is not checked with Contains before Cell is called.
            using (CellWrapper cell = this.Cell(anchorCell.Row, anchorCell.Col))
            using (ShapeWrapper shape = cell.Shape)
            using (TextFrameWrapper textFrame = shape.TextFrame)
            using (TextRangeWrapper textRange = textFrame.TextRange)
            {
                textRange.Text = TableWrapper.MARK + textRange.Text;
            }
        }


        /// <summary>
        /// Check if the tagged cell has a mark at its beginning.
        /// </summary>
        public bool IsAnchorCell(CellPosition anchorCell)
        {
            // A position outside the table returns false before any cell is fetched.
            if (this.Contains(anchorCell))
            {
                using (CellWrapper cell = this.Cell(anchorCell.Row, anchorCell.Col))
                using (ShapeWrapper shape = cell.Shape)
                using (TextFrameWrapper textFrame = shape.TextFrame)
                using (TextRangeWrapper textRange = textFrame.TextRange)
                {
                    // The mark counts wherever it appears in the text, not only at the start.
                    if (textRange.Text.Contains(TableWrapper.MARK))
                        return true;
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A single pos object is reused for every cell, and IsAnchorCell validates each position
        /// again as the scan runs.
        /// </summary>
        public List<CellPosition> GetAnchorCells()
        {
            List<CellPosition> cells = new List<CellPosition>();
            CellPosition pos = new CellPosition();

            using (RowsWrapper rows = this.Rows)
            using (ColumnsWrapper columns = this.Columns)
            {
                for (int r = 1; r <= rows.Count; r++)
                {
                    for (int c = 1; c <= columns.Count; c++)
                    {
                        pos.Row = r;
                        pos.Col = c;
                        if (this.IsAnchorCell(pos))
                        {
                            // A clone is stored because pos is reassigned on the next pass of the
                            // loop.
                            cells.Add(pos.Clone());
                        }
                    }
                }
            }
            return cells;
        }

        /// <summary>
        /// Delete the mark on the tagged cell.
        /// </summary>
        public void DeleteMark(CellPosition anchorCell)
        {
            using (CellWrapper cell = this.Cell(anchorCell.Row, anchorCell.Col))
            using (ShapeWrapper shape = cell.Shape)
            using (TextFrameWrapper textFrame = shape.TextFrame)
            using (TextRangeWrapper textRange = textFrame.TextRange)
            {
                // Only the untrimmed text is changed: when the trimmed text starts with the mark,
                // Substring(1) drops the first character of the raw text. Each call removes at
                // most one character.
                string txt = textRange.Text;
                // if there are empty containing U+200B in the front of the text
                if (txt.Trim().StartsWith(TableWrapper.MARK, StringComparison.Ordinal))
                    textRange.Text = txt.Substring(1);
            }
        }

        /// <summary>
        /// Clear all the marks on the table.
        /// </summary>
        public void ClearMarkAnchor()
        {
            // The anchor list is built in full before any text is edited, so deletions do not run
            // while the table is being scanned.
            List<CellPosition> anchorCells = this.GetAnchorCells();

            if (anchorCells != null && anchorCells.Count > 0)
            {
                foreach (CellPosition anchor in anchorCells)
                {
                    this.DeleteMark(anchor);
                }
            }
        }

        /// <summary>
        /// Bounds are 1-based and inclusive. In a 3x4 table, (3,4) is inside, while (0,1) and (4,1)
        /// are outside.
        /// </summary>
        public bool Contains(CellPosition pos)
        {
            using (ColumnsWrapper columns = this.Columns)
            using (RowsWrapper rows = this.Rows)
            {
                if (
                    pos.Row > 0 && pos.Row <= rows.Count &&
                    pos.Col > 0 && pos.Col <= columns.Count
                    )
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Returns true if any listed cell lies in the inclusive rectangle, and both corners must
        /// be inside the table. With corners (2,2) and (3,4), the cell (3,2) matches. An empty list
        /// gives false.
        /// </summary>
        public bool Contains(List<CellPosition> cellList, CellPosition topLeft, CellPosition bottomRight)
        {
            if (this.Contains(topLeft) && this.Contains(bottomRight))
            {
                foreach (CellPosition pos in cellList)
                {
                    if (
                        pos.Row >= topLeft.Row && pos.Col >= topLeft.Col &&
                        pos.Row <= bottomRight.Row && pos.Col <= bottomRight.Col
                        )
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the cell selected of the table.
        /// </summary>
        public List<CellPosition> GetCellSelectionList()
        {
            // Collects every selected cell in row-major order, each as a clone of the reused pos.
            // If nothing is selected, the list is empty.
            CellPosition pos = new CellPosition();
            List<CellPosition> cells = new List<CellPosition>();
            using (RowsWrapper rows = this.Rows)
            using (ColumnsWrapper columns = this.Columns)
            {
                for (int r = 1; r <= rows.Count; r++)
                {
                    for (int c = 1; c <= columns.Count; c++)
                    {
                        using (CellWrapper cell = this.Cell(r, c))
                        {
                            if (cell.Selected == true)
                            {
                                pos.Row = r;
                                pos.Col = c;
                                cells.Add(pos.Clone());
                            }
                        }
                    }
                }
            }
            return cells;
        }

        /// <summary>
        /// Treats the cell as merged with the one above when ShapeWrapper.IsEqual reports their
        /// shapes equal.
        /// </summary>
        public bool IsUpMerged(int row, int column)
        {
            // The first row has no cell above it, so it returns false before any cell is fetched.
            if (row <= 1)
                return false;
            using (CellWrapper upCell = this.Cell(row - 1, column))
            using (CellWrapper downCell = this.Cell(row, column))
            using (ShapeWrapper upShape = upCell.Shape)
            using (ShapeWrapper downShape = downCell.Shape)
            {
                // The Contains check runs only after both cells and their shapes have been
                // fetched.
                if (
                    this.Contains(new CellPosition(row, column)) &&
                    row - 1 >= 1 &&
                    upShape.IsEqual(downShape)
                    )
                    return true;
                return false;
            }
        }

        public bool IsLeftMerged(int row, int column)
        {
            if (column <= 1)
                return false;
            using (CellWrapper leftCell = this.Cell(row, column - 1))
            using (CellWrapper rightCell = this.Cell(row, column))
            using (ShapeWrapper leftShape = leftCell.Shape)
            using (ShapeWrapper rightShape = rightCell.Shape)
            {
                if (
                    this.Contains(new CellPosition(row, column)) &&
                    column - 1 >= 1 &&
                    leftShape.IsEqual(rightShape)
                    )
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Checks the position and the next row against the table before any cell is fetched, so
        /// the last row returns false.
        /// </summary>
        public bool IsDownMerged(int row, int column)
        {
            // This RowsWrapper is disposed before the cell wrappers are created.
            using (RowsWrapper rows = this.Rows)
            {
                if (!this.Contains(new CellPosition(row, column)) ||
                    row + 1 > rows.Count)
                    return false;
            }


            using (CellWrapper downCell = this.Cell(row + 1, column))
            using (CellWrapper upCell = this.Cell(row, column))
            using (ShapeWrapper downShape = downCell.Shape)
            using (ShapeWrapper upShape = upCell.Shape)
            {
                return downShape.IsEqual(upShape);
            }
        }

        /// <summary>
        /// Mirrors IsDownMerged along columns: the last column returns false, and any other cell is
        /// compared with the cell to its right.
        /// </summary>
        public bool IsRightMerged(int row, int column)
        {
            using (ColumnsWrapper columns = this.Columns)
            {
                if (!this.Contains(new CellPosition(row, column)) || column + 1 > columns.Count)
                    return false;
            }

            using (CellWrapper leftCell = this.Cell(row, column))
            using (CellWrapper rightCell = this.Cell(row, column + 1))
            using (ShapeWrapper leftShape = leftCell.Shape)
            using (ShapeWrapper rightShape = rightCell.Shape)
            {
                return rightShape.IsEqual(leftShape);
            }
        }

        /// <summary>
        /// Passes the factor directly to the interop ScaleProportionally call.
        /// </summary>
        public void scaleProportionally(float factor)
        {
            this.WrappedObject.ScaleProportionally(factor);
        }


    }
}
