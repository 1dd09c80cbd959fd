// Stand-in for Word's tables (Microsoft.Office.Interop.Word): a table stands at a place in the main text and
// holds rows and columns of cells, each cell a story of its own text; rows and columns are added and deleted.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class TablesImpl
    {
        internal readonly List<TableImpl> Items = new List<TableImpl>();

        internal static TablesImpl Of(StandInObject owner, IEnumerable<TableImpl> tables)
        {
            TablesImpl collection = owner.New<TablesImpl>();
            collection.Items.AddRange(tables);
            return collection;
        }

        public int Count => Items.Count;

        public Table this[int Index] => Index >= 1 && Index <= Items.Count ? Items[Index - 1] : throw Fail("Tables.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            if (NumRows < 1 || NumColumns < 1 || NumColumns > 63)
            {
                throw Fail("Tables.Add : The number must be between 1 and 63.");
            }
            RangeImpl range = (RangeImpl)Range;
            if (range.Story.Table != null)
            {
                // Word nests a new table inside a cell, but this stub throws instead.
                throw Fail("Tables.Add : A table cannot be added inside this stand-in's table cells.");
            }
            DocumentImpl document = range.DocumentImpl;
            range.Text = "";
            TableImpl table = document.New<TableImpl>();
            table.Init(range, NumRows, NumColumns);
            document.TableList.Add(table);
            Items.Add(table);
            return table;
        }
    }

    public partial class TableImpl
    {
        internal RangeImpl Anchor;
        internal readonly List<RowImpl> RowList = new List<RowImpl>();
        internal readonly List<ColumnImpl> ColumnList = new List<ColumnImpl>();
        private readonly Dictionary<(RowImpl, ColumnImpl), CellImpl> cells = new Dictionary<(RowImpl, ColumnImpl), CellImpl>();

        internal DocumentImpl DocumentImpl => (DocumentImpl)Owner;

        internal void Init(RangeImpl at, int rows, int columns)
        {
            Anchor = RangeImpl.Over(this, at.Story, at.Start, at.Start);
            PageSetup page = DocumentImpl.PageSetup;
            float width = (page.PageWidth - page.LeftMargin - page.RightMargin) / columns;
            for (int i = 0; i < rows; i++)
            {
                InsertRow(RowList.Count);
            }
            for (int i = 0; i < columns; i++)
            {
                InsertColumn(ColumnList.Count).Width = width;
            }
        }

        internal bool IsIn(RangeImpl range)
        {
            if (range.Story.Table == this)
            {
                return true;
            }
            return range.Story == Anchor.Story && range.Start <= Anchor.Start && Anchor.Start <= range.End && range.Start < range.End
                || range.Story == Anchor.Story && range.Start == Anchor.Start && range.End == Anchor.Start;
        }

        internal RowImpl InsertRow(int at)
        {
            RowImpl row = New<RowImpl>();
            row.Table = this;
            row.Height = RowList.Count > 0 ? RowList[System.Math.Max(0, at - 1)].Height : 14;
            RowList.Insert(at, row);
            return row;
        }

        internal ColumnImpl InsertColumn(int at)
        {
            ColumnImpl column = New<ColumnImpl>();
            column.Table = this;
            column.Width = ColumnList.Count > 0 ? ColumnList[System.Math.Max(0, at - 1)].Width : 72;
            ColumnList.Insert(at, column);
            return column;
        }

        internal CellImpl CellAt(RowImpl row, ColumnImpl column)
        {
            CellImpl cell;
            if (!cells.TryGetValue((row, column), out cell))
            {
                cell = New<CellImpl>();
                cell.Init(this, row, column);
                cells[(row, column)] = cell;
            }
            return cell;
        }

        internal int RowOf(Story story) => RowList.FindIndex(r => cells.Any(c => c.Key.Item1 == r && c.Value.Story == story)) + 1;

        internal int ColumnOf(Story story) => ColumnList.FindIndex(col => cells.Any(c => c.Key.Item2 == col && c.Value.Story == story)) + 1;

        internal Cells CellsOf(RangeImpl range)
        {
            CellImpl cell = cells.Values.FirstOrDefault(c => c.Story == range.Story);
            return CellsImpl.Of(range, cell == null ? new List<CellImpl>() : new List<CellImpl> { cell });
        }

        internal void Remove(RowImpl row)
        {
            RowList.Remove(row);
            foreach (var key in cells.Keys.Where(k => k.Item1 == row).ToList())
            {
                cells.Remove(key);
            }
        }

        internal void Remove(ColumnImpl column)
        {
            ColumnList.Remove(column);
            foreach (var key in cells.Keys.Where(k => k.Item2 == column).ToList())
            {
                cells.Remove(key);
            }
        }

        public Application Application => App;

        public Range Range => Anchor.Copy();

        public Rows Rows => (Rows)Child<RowsImpl>(nameof(Rows));

        public Columns Columns => (Columns)Child<ColumnsImpl>(nameof(Columns));

        /// <summary>
        /// Cells are made only when first fetched, so this is true only once every cell has been
        /// reached. Word instead reports whether all rows have the same number of columns.
        /// </summary>
        public bool Uniform => RowList.Count > 0 && cells.Count == RowList.Count * ColumnList.Count;

        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > RowList.Count || Column < 1 || Column > ColumnList.Count)
            {
                throw Fail("Table.Cell : The requested member of the collection does not exist.");
            }
            return CellAt(RowList[Row - 1], ColumnList[Column - 1]);
        }

        public void Delete()
        {
            Anchor.Story.Forget(Anchor);
            DocumentImpl.TableList.Remove(this);
        }

        public void Select()
        {
            DocumentImpl.WindowImpl.SelectionImpl.Select(Cell(1, 1).Range is RangeImpl first ? first.Story : Anchor.Story, 0, 0);
        }

        public void AutoFitBehavior(WdAutoFitBehavior Behavior)
        {
            if (Behavior == WdAutoFitBehavior.wdAutoFitContent)
            {
                // Each column takes the width of its longest cell text, at 6 points a character.
                foreach (ColumnImpl column in ColumnList)
                {
                    column.Width = System.Math.Max(12, RowList.Max(r => CellAt(r, column).Story.Text.Length - 1) * 6f);
                }
            }
            else if (Behavior == WdAutoFitBehavior.wdAutoFitWindow)
            {
                PageSetup page = DocumentImpl.PageSetup;
                float width = (page.PageWidth - page.LeftMargin - page.RightMargin) / ColumnList.Count;
                foreach (ColumnImpl column in ColumnList)
                {
                    column.Width = width;
                }
            }
            Set(nameof(AutoFitBehavior), Behavior);
        }
    }

    public partial class RowsImpl
    {
        private TableImpl Table => (TableImpl)Owner;

        public int Count => Table.RowList.Count;

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException here, where Word raises a
        /// COMException.
        /// </summary>
        public Row this[int Index] => Table.RowList[Index - 1];

        public IEnumerator GetEnumerator() => Table.RowList.GetEnumerator();

        public Row Add(ref object BeforeRow)
        {
            RowImpl before = BeforeRow as RowImpl;
            return Table.InsertRow(before == null ? Table.RowList.Count : Table.RowList.IndexOf(before));
        }
    }

    public partial class ColumnsImpl
    {
        private TableImpl Table => (TableImpl)Owner;

        public int Count => Table.ColumnList.Count;

        public Column this[int Index] => Table.ColumnList[Index - 1];

        public IEnumerator GetEnumerator() => Table.ColumnList.GetEnumerator();

        public Column Add(object BeforeColumn = null)
        {
            ColumnImpl before = BeforeColumn as ColumnImpl;
            return Table.InsertColumn(before == null ? Table.ColumnList.Count : Table.ColumnList.IndexOf(before));
        }
    }

    public partial class RowImpl
    {
        internal TableImpl Table;

        public Cells Cells => CellsImpl.Of(this, Table.ColumnList.Select(c => Table.CellAt(this, c)));

        public void Delete() => Table.Remove(this);

        public void Select() => Table.CellAt(this, Table.ColumnList[0]).Select();
    }

    public partial class ColumnImpl
    {
        internal TableImpl Table;

        public Cells Cells => CellsImpl.Of(this, Table.RowList.Select(r => Table.CellAt(r, this)));

        public void Delete() => Table.Remove(this);

        public void Select() => Table.CellAt(Table.RowList[0], this).Select();

        /// <summary>
        /// RulerStyle is ignored and only this column changes. Word, with a style other than
        /// wdAdjustNone, also resizes the columns to its right.
        /// </summary>
        public void SetWidth(float ColumnWidth, WdRulerStyle RulerStyle)
        {
            Width = ColumnWidth;
        }
    }

    public partial class CellsImpl
    {
        private readonly List<CellImpl> items = new List<CellImpl>();

        internal static CellsImpl Of(StandInObject owner, IEnumerable<CellImpl> cells)
        {
            CellsImpl collection = owner.New<CellsImpl>();
            collection.items.AddRange(cells);
            return collection;
        }

        public int Count => items.Count;

        public Cell this[int Index] => items[Index - 1];

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        /// <summary>Merges the cells into the first: their texts join it, each as a paragraph, and they are emptied.</summary>
        public void Merge()
        {
            // Word joins the cells into one, but here the emptied cells stay in the table as
            // separate cells.
            for (int i = 1; i < items.Count; i++)
            {
                items[0].Merge(items[i]);
            }
        }
    }

    public partial class CellImpl
    {
        internal Story Story;
        private TableImpl table;
        private RowImpl row;
        private ColumnImpl column;

        internal void Init(TableImpl table, RowImpl row, ColumnImpl column)
        {
            this.table = table;
            this.row = row;
            this.column = column;
            Story = new Story(table.DocumentImpl, WdStoryType.wdMainTextStory, table);
        }

        public int RowIndex => table.RowList.IndexOf(row) + 1;

        public int ColumnIndex => table.ColumnList.IndexOf(column) + 1;

        public Range Range => RangeImpl.Over(this, Story, 0, Story.Text.Length);

        public float Width
        {
            get { return column.Width; }
            set { column.Width = value; }
        }

        public float Height
        {
            get { return row.Height; }
            set { row.Height = value; }
        }

        public void Select()
        {
            table.DocumentImpl.WindowImpl.SelectionImpl.Select(Story, 0, Story.Text.Length - 1);
        }

        public void Merge(Cell MergeTo)
        {
            CellImpl other = (CellImpl)MergeTo;
            string text = other.Story.Text.TrimEnd('\r');
            if (text.Length > 0)
            {
                Story.Replace(Story.Text.Length - 1, Story.Text.Length - 1, (Story.Text.Length > 1 ? "\r" : "") + text);
            }
            other.Story.Replace(0, other.Story.Text.Length - 1, "");
        }
    }

    public partial class BordersImpl
    {
        public Border this[WdBorderType Index] => (Border)Child<BorderImpl>(Index.ToString());

        public IEnumerator GetEnumerator()
        {
            foreach (WdBorderType type in new[] { WdBorderType.wdBorderTop, WdBorderType.wdBorderLeft, WdBorderType.wdBorderBottom, WdBorderType.wdBorderRight })
            {
                yield return this[type];
            }
        }
    }

    public partial class TableStyleImpl
    {
        public ConditionalStyle Condition(WdConditionCode ConditionCode) => (ConditionalStyle)Child<ConditionalStyleImpl>(ConditionCode.ToString());
    }
}
