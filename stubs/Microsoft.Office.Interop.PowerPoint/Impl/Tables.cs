// Stand-in for PowerPoint's tables (Microsoft.Office.Interop.PowerPoint): rows and columns of cells, each cell
// with a shape that holds its text; rows and columns can be added and deleted.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class TableImpl
    {
        internal readonly List<RowImpl> RowList = new List<RowImpl>();
        internal readonly List<ColumnImpl> ColumnList = new List<ColumnImpl>();
        private readonly Dictionary<(RowImpl, ColumnImpl), CellImpl> cells = new Dictionary<(RowImpl, ColumnImpl), CellImpl>();

        internal void Init(int rows, int columns, float width, float height)
        {
            for (int i = 0; i < rows; i++)
            {
                AddRow(-1).Height = height / rows;
            }
            for (int i = 0; i < columns; i++)
            {
                AddColumn(-1).Width = width / columns;
            }
        }

        internal void CopyFrom(TableImpl source)
        {
            CopyValuesFrom(source);
            foreach (RowImpl row in source.RowList)
            {
                AddRow(-1).Height = row.Height;
            }
            foreach (ColumnImpl column in source.ColumnList)
            {
                AddColumn(-1).Width = column.Width;
            }
            for (int r = 1; r <= RowList.Count; r++)
            {
                for (int c = 1; c <= ColumnList.Count; c++)
                {
                    ((ShapeImpl)Cell(r, c).Shape).CopyFrom((ShapeImpl)source.Cell(r, c).Shape);
                }
            }
        }

        internal RowImpl AddRow(int before)
        {
            RowImpl row = New<RowImpl>();
            row.Table = this;
            RowList.Insert(before == -1 ? RowList.Count : before - 1, row);
            return row;
        }

        internal ColumnImpl AddColumn(int before)
        {
            ColumnImpl column = New<ColumnImpl>();
            column.Table = this;
            ColumnList.Insert(before == -1 ? ColumnList.Count : before - 1, column);
            return column;
        }

        internal CellImpl CellAt(RowImpl row, ColumnImpl column)
        {
            CellImpl cell;
            if (!cells.TryGetValue((row, column), out cell))
            {
                cell = New<CellImpl>();
                ShapeImpl shape = cell.New<ShapeImpl>();
                shape.Init(Microsoft.Office.Core.MsoShapeType.msoAutoShape, 0, "", 0, 0, column.Width, row.Height);
                cell.ShapeImpl = shape;
                cells[(row, column)] = cell;
            }
            return cell;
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

        public object Parent => Owner;

        public Rows Rows => (Rows)Child<RowsImpl>(nameof(Rows));

        public Columns Columns => (Columns)Child<ColumnsImpl>(nameof(Columns));

        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > RowList.Count || Column < 1 || Column > ColumnList.Count)
            {
                throw Fail("Table.Cell : The cell is outside the table.");
            }
            return CellAt(RowList[Row - 1], ColumnList[Column - 1]);
        }

        public void ScaleProportionally(float scale)
        {
            foreach (RowImpl row in RowList)
            {
                row.Height *= scale;
            }
            foreach (ColumnImpl column in ColumnList)
            {
                column.Width *= scale;
            }
            ShapeImpl shape = (ShapeImpl)Owner;
            shape.Width = ColumnList.Sum(c => c.Width);
            shape.Height = RowList.Sum(r => r.Height);
        }
    }

    public partial class RowsImpl
    {
        private TableImpl Table => (TableImpl)Owner;

        public int Count => Table.RowList.Count;

        public Row this[int Index] => Table.RowList[Index - 1];

        public Row Add(int BeforeRow = -1)
        {
            RowImpl row = Table.AddRow(BeforeRow);
            // The new row takes the first other row's height, or 25 when it is the only row. The
            // table's shape keeps its height here, unlike PowerPoint, where the table grows by the
            // new row.
            row.Height = Table.RowList.Count > 1 ? Table.RowList.First(r => r != row).Height : 25;
            return row;
        }

        public IEnumerator GetEnumerator() => Table.RowList.GetEnumerator();
    }

    public partial class ColumnsImpl
    {
        private TableImpl Table => (TableImpl)Owner;

        public int Count => Table.ColumnList.Count;

        public Column this[int Index] => Table.ColumnList[Index - 1];

        public Column Add(int BeforeColumn = -1)
        {
            ColumnImpl column = Table.AddColumn(BeforeColumn);
            column.Width = Table.ColumnList.Count > 1 ? Table.ColumnList.First(c => c != column).Width : 100;
            return column;
        }

        public IEnumerator GetEnumerator() => Table.ColumnList.GetEnumerator();
    }

    public partial class RowImpl
    {
        internal TableImpl Table;

        public CellRange Cells => CellRangeImpl.Of(this, Table.ColumnList.Select(c => Table.CellAt(this, c)));

        public void Delete()
        {
            Table.Remove(this);
        }
    }

    public partial class ColumnImpl
    {
        internal TableImpl Table;

        public CellRange Cells => CellRangeImpl.Of(this, Table.RowList.Select(r => Table.CellAt(r, this)));

        public void Delete()
        {
            Table.Remove(this);
        }
    }

    public partial class CellRangeImpl
    {
        private readonly List<CellImpl> items = new List<CellImpl>();

        internal static CellRangeImpl Of(StandInObject owner, IEnumerable<CellImpl> cells)
        {
            CellRangeImpl range = owner.New<CellRangeImpl>();
            range.items.AddRange(cells);
            return range;
        }

        public int Count => items.Count;

        public Cell this[int Index] => items[Index - 1];

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class CellImpl
    {
        internal ShapeImpl ShapeImpl;

        public Shape Shape => ShapeImpl;

        // The cursor is in the cell: the text selected is the cell's.
        public bool Selected => App.ActiveWindowImpl?.SelectionImpl is SelectionImpl selection && selection.Type == PpSelectionType.ppSelectionText
            && ((TextRangeImpl)selection.TextRange).Frame.Owner == ShapeImpl;

        public void Merge(Cell MergeTo)
        {
            // The cells stay in the grid; the merged-into cell is remembered.
            Set("MergedWith", MergeTo);
        }
    }

    public partial class BordersImpl
    {
        public int Count => 4;

        public LineFormat this[PpBorderType BorderType] => (LineFormat)Child<LineFormatImpl>(BorderType.ToString());
    }
}
