using System;
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;
using FENDALIO.WordWrappers.Tags;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Wraps a Word table, with zero-based row and column helpers and named tags kept in the
    /// document's custom properties.
    /// </summary>
    public class TableWrapper : ComWrapper<Word.Table>
    {
        #region Public Methods

        public const string PreMelmefenTableObjectTagId = "_CIQTB";
        public const string PostMelmefenTableObjectTagId = "TB";

        public static TableWrapper CreateWrapper(Word.Table wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(TableWrapper)) as TableWrapper;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new TableWrapper(wrappedObject);
            return wrapper;
        }

        /// <summary>
        /// Tags are disposed here because the pool reuses this wrapper for other tables.
        /// </summary>
        public override void Dispose()
        {
            if(_tags != null)
            {
                _tags.Dispose();
                _tags = null;
            }
            base.Dispose();
        }

        #endregion Public Methods

        #region Protected Methods

        private TableWrapper(Word.Table wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion Protected Methods

        #region Public Properties
        public DocumentWrapper Document
        {
            get
            {
                using (var range = Range)
                {
                    return range.Document;
                }
            }
        }

        public RangeWrapper Range => RangeWrapper.CreateWrapper(WrappedObject.Range);

        public RowsWrapper Rows => RowsWrapper.CreateWrapper(WrappedObject.Rows);

        public int RowCount
        {
            get
            {
                using (var rows = Rows)
                {
                    return rows.Count;
                }
            }
        }
        public ColumnsWrapper Columns => ColumnsWrapper.CreateWrapper(WrappedObject.Columns);

        public int ColumnCount
        {
            get
            {
                using (var cols = Columns)
                {
                    return cols.Count;
                }
            }
        }
        public BordersWrapper Borders => BordersWrapper.CreateWrapper(WrappedObject.Borders);

        public ApplicationWrapper Application => ApplicationWrapper.CreateWrapper(WrappedObject.Application);

        public string Descr
        {
            get => WrappedObject.Descr;
            set => WrappedObject.Descr = value;
        }

        public string Title
        {
            get => WrappedObject.Title;
            set => WrappedObject.Title = value;
        }

        TableTags _tags;
        public IWordTags Tags
        {
            get
            {
                if (_tags == null)
                {
                    using (var doc = Document)
                    {
                        // Tags are keyed by the table's range; a wrapper that is reused for
                        // another table must drop its tags first, which Dispose does.
                        _tags = new TableTags(Range, doc.CustomProperties);
                    }
                }
                return _tags;
            }
        }

        public bool TryGetTag(string tagName, out string linkInfo)
        {
            return Tags.TryGetTag(tagName, out linkInfo);
        }

        public bool ContainsTag(string tagName)
        {
            return Tags.ContainsTag(tagName);
        }

        public bool Uniform => WrappedObject.Uniform;

        public StyleWrapper StyleObject => StyleWrapper.CreateWrapper((Word.Style)WrappedObject.Style);

        /// <summary>
        /// Adds up the widths of the first row's cells until Cell throws past the last column. Any
        /// exception ends the loop, so a failure on the first cell gives 0.
        /// </summary>
        public float Width
        {
            get
            {
                float totalWidth = 0;
                var bMoreColsExist = true;
                int i = 0;
                while (bMoreColsExist)
                {
                    try
                    {
                        using (var c = Cell(0, i))
                        {
                            totalWidth += c.Width;
                            i++;
                        }
                    }
                    catch
                    {
                        bMoreColsExist = false;
                    }
                }
                return totalWidth;
            }

            set
            {
                // Widths are set only on uniform tables. Each column gets value divided by the
                // column count; for example 300 over 3 columns gives 100 points each.
                if (this.Uniform)
                {
                    using (var cols = Columns)
                    {
                        cols.PreferredWidthType = WordEnums.WordPreferredWidthType.wdPreferredWidthPoints;
                        foreach (ColumnWrapper col in cols)
                        {
                            col.Select();
                            col.Width = value / this.Columns.Count;
                        }
                    }
                }
            }
        }
        public float Height
        {
            set
            {
                if (this.Uniform)
                {
                    using (var rows = Rows)
                    {
                        // An exact height rule makes Word keep the divided row height rather than
                        // growing rows to fit their content.
                        rows.HightRule = WordEnums.WordRowHeightRule.wdRowHeightExactly;
                        foreach (RowWrapper row in rows)
                        {
                            row.Select();
                            row.Height = value / this.Rows.Count;
                        }
                    }
                }
            }
        }

        #endregion Public Properties
        #region Public Methods

        /// <summary>
        /// Appends rows at the end of the table.
        /// </summary>
        /// <param name="numRowsToAdd"> number of rows to add</param>
        /// <param name="rowReference"> not used</param>
        public void InsertRowsBelow(int numRowsToAdd, int rowReference)
        {
            using (var wrappedRows = Rows)
            {
                for (int i = 0; i < numRowsToAdd; i++)
                {
                    using (wrappedRows.Add())
                    { }
                }
            }
        }

        /// <summary>
        /// Insert a row before the Nth row.
        /// </summary>
        /// <param name="numRowsToAdd"> number of rows to insert</param>
        /// <param name="rowReference"> insert before this row (1 based)</param>
        public void InsertRowsAbove(int numRowsToAdd, int rowReference)
        {
            using (var wrappedRows = Rows)
            {
                for (int i = 0; i < numRowsToAdd; i++)
                {
                    // Adds one row before row rowReference + i on each pass, so the reference
                    // point moves as rows are inserted.
                    using (var refRow = wrappedRows[rowReference + i])
                    using (wrappedRows.Add(refRow))
                    { }
                }
            }
        }

        /// <summary>
        /// Deletes rows starting at position rowReference and extending upwards numRowsToDelete rows
        /// </summary>
        /// <param name="numRowsToDelete"> Number of rows to delete (0-based)</param>
        /// <param name="rowReference"> last row to delete (0-based)</param>
        public void DeleteRows(int numRowsToDelete, int rowReference)
        {
            using (var wrappedRows = Rows)
            {
                for (int i = 0; i < numRowsToDelete; i++)
                {
                    // Deletes upward from rowReference so the indexes of the rows still to be
                    // deleted do not shift.
                    int row = rowReference - i;
                    using (var delRow = wrappedRows[row])
                    {
                        delRow.Select();
                        delRow.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// insert numcolumnsToAdd to the right of columnReference column.
        /// </summary>
        /// <param name="numColumnsToAdd"> number of columns to insert</param>
        /// <param name="columnReference"> insert to the right of this column (1 based referencing)</param>
        public void InsertColumnsRight(int numColumnsToAdd, int columnReference)
        {
            using (var application = Application)
            {
                using (var cols = Columns)
                {
                    for (int i = 0; i < numColumnsToAdd; i++)
                    {
                        using (var refCol = cols[columnReference])
                        {
                            refCol.Select();
                            using (var selection = application.Selection)
                            {
                                selection.InsertColumnsRight();
                                // Refits the table to the window after every inserted column so it
                                // stays within the page width.
                                AutoFitBehavior(WordEnums.WordAutoFitBehavior.wdAutoFitWindow);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// insert numcolumnsLeft to the left of columnReference column.
        /// </summary>
        /// <param name="numColumnsToAdd"> number of columns to insert</param>
        /// <param name="columnReference"> insert to the left of this column (1 based referencing)</param>
        public void InsertColumnsLeft(int numColumnsToAdd, int columnReference)
        {
            using (var wrappedCols = Columns)
            {
                for (int i = 0; i < numColumnsToAdd; i++)
                {
                    using (var refCol = wrappedCols[columnReference + i])
                    using (wrappedCols.Add(refCol))
                    { }
                }
            }
        }

        /// <summary>
        /// Deletes columns starting on the right and extending left numColumnsToDelete indices
        /// </summary>
        /// <param name="numColumnsToDelete"> Number of columns to delete (0-based)</param>
        /// <param name="columnDeletionStartLocation"> first column to delete (0-based)</param>
        public void DeleteColumns(int numColumnsToDelete, int columnDeletionStartLocation)
        {
            using (var wrappedCols = Columns)
            {
                for (int i = 0; i < numColumnsToDelete; i++)
                {
                    // Deletes leftward from the start column so the columns still to be deleted
                    // keep their indexes.
                    int col = columnDeletionStartLocation - i;
                    using (var delCol = wrappedCols[col])
                    {
                        delCol.Select();
                        delCol.Delete();
                    }
                }
            }
        }

        //anchor row & anchor col are 0 bases

        /// <summary>
        /// Fill in source data in to the given region starting at the anchor row & column index
        /// </summary>
        /// <param name="anchorRow">0 based index at which to start filling</param>
        /// <param name="anchorColumn">0 based index at which to start filling</param>
        /// <param name="sourceRowSize">max number of rows to fill</param>
        /// <param name="sourceColumnSize">max number of columns to fill</param>
        /// <param name="sourceData">source data to fill and extra data ignored</param>
        public void FillInRegion(int anchorRow, int anchorColumn, int sourceRowSize, int sourceColumnSize, string[,] sourceData)
        {
            using (var wrappedCols = Columns)
            using (var wrappedRows = Rows)
            {
                // The whole target block must lie inside the table; for example anchor column 2
                // with 3 source columns needs at least 5 columns, otherwise nothing is written and
                // an exception is thrown.
                if (wrappedCols.Count >= anchorColumn + sourceColumnSize && wrappedRows.Count >= anchorRow + sourceRowSize)
                {
                    int sourceRow = 0;
                    for (int i = anchorRow; i < anchorRow + sourceRowSize; i++)
                    {
                        int sourceCol = 0;
                        for (int j = anchorColumn; j < anchorColumn + sourceColumnSize; j++, sourceCol++)
                        {
                            using (var cell = Cell(i, j))
                            using (var range = cell.Range)
                            {
                                range.Text = sourceData[sourceRow, sourceCol];
                            }
                        }
                        sourceRow++;
                    }
                }
                else
                    throw new Exception(MITEZA.Localization.ResourceStrings.Word_SourceDataDoesNotFit);
            }
        }

        /// <summary>
        ///	This func moves to the cell just under the bottom right and selects it so the user can edit -
        ///	or the caller can make text that uses this as a starting point get inserted after it in the document
        /// </summary>
        public void MoveSelectionBelowTable()
        {
            using (var range = Range)
            using (var rangeNext = range.Next())
            {
                rangeNext.Select();
            }

            using (var doc = Document)
            {
                using (var selection = doc.Selection)
                {
                    // Inserts a paragraph after the table so the caret has somewhere to land
                    // outside it.
                    selection.InsertAfter("\n");
                }
                using (var selection = doc.Selection)
                using (var range = selection.Range)
                {
                    // Collapses and moves the range past the inserted paragraph mark, then selects
                    // it as the new caret position.
                    range.Move();
                    range.Select();
                }
            }
        }

        /// <summary>
        /// Takes zero-based row and column, so Cell(0, 0) is Word's cell (1, 1).
        /// </summary>
        public CellWrapper Cell(int row, int column)
        {
            //the Cell func uses 1 based index unlike all the other table methods i.e. rows, collumns
            row++;
            column++;
            
            return CellWrapper.CreateWrapper(WrappedObject.Cell(row, column)); ;
        }

        /// <remarks>
        /// This method doesn't work work the way you think it should...  WrappedObject.Range of two different
        /// table objects that represent the *same* table in the document does not equal (or more likely *not* equal).
        /// </remarks>
        public bool Equals(TableWrapper otherTable)
        {
            // Two wrappers are treated as the same table when their ranges cover the same start
            // and end positions.
            using (var thisTableRange = this.Range)
            using (var thatTableRange = otherTable.Range)
                return thisTableRange.Start == thatTableRange.Start && thisTableRange.End == thatTableRange.End;
        }

        public void AutoFitBehavior(WordEnums.WordAutoFitBehavior autoFitBehavior)
        {
            this.WrappedObject.AutoFitBehavior((Microsoft.Office.Interop.Word.WdAutoFitBehavior)autoFitBehavior);
        }

        public void Delete()
        {
            this.WrappedObject.Delete();
        }

        public void Select()
        {
            this.WrappedObject.Select();
        }

        /// <summary>
        /// Bypasses the pool and adds a runtime callable wrapper reference, so the clone and this
        /// wrapper can each be disposed on their own.
        /// </summary>
        public TableWrapper Clone()
        {
            return new TableWrapper((Word.Table)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(this.WrappedObject));
        }
        #endregion Public Methods
    }
}
