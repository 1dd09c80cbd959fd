// Stand-in for Word's selection (Microsoft.Office.Interop.Word.Selection): a range of a story in a window, or a
// floating shape; typing replaces it. Every change is reported through the application's WindowSelectionChange.
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class SelectionImpl
    {
        internal WindowImpl Window;
        internal RangeImpl RangeImpl;
        internal ShapeImpl SelectedShape;

        internal void Select(Story story, int start, int end, bool raise = true)
        {
            RangeImpl?.Story.Forget(RangeImpl);
            RangeImpl = RangeImpl.Over(this, story, start, end);
            SelectedShape = null;
            if (raise)
            {
                Window.DocumentImpl.Activate();
            }
        }

        internal void SelectShape(ShapeImpl shape)
        {
            Select(shape.AnchorImpl.Story, shape.AnchorImpl.Start, shape.AnchorImpl.Start, false);
            SelectedShape = shape;
            Window.DocumentImpl.Activate();
        }

        private void Changed()
        {
            App.RaiseSelectionChange(this);
        }

        public Document Document => Window.DocumentImpl;

        public Range Range => RangeImpl.Copy();

        public WdSelectionType Type
        {
            get
            {
                if (SelectedShape != null)
                {
                    return WdSelectionType.wdSelectionShape;
                }
                if (RangeImpl.Start == RangeImpl.End)
                {
                    return WdSelectionType.wdSelectionIP;
                }
                if (RangeImpl.End - RangeImpl.Start == 1 && ((InlineShapesImpl)RangeImpl.InlineShapes).Count == 1)
                {
                    return WdSelectionType.wdSelectionInlineShape;
                }
                return WdSelectionType.wdSelectionNormal;
            }
        }

        public void SetRange(int Start, int End)
        {
            RangeImpl.SetRange(Start, End);
            SelectedShape = null;
            Changed();
        }

        public void Collapse(ref object Direction)
        {
            RangeImpl.Collapse(ref Direction);
            SelectedShape = null;
            Changed();
        }

        public void TypeText(string Text)
        {
            RangeImpl.Text = Text;
            RangeImpl.Start = RangeImpl.End;
            SelectedShape = null;
            Changed();
        }

        public void TypeParagraph()
        {
            TypeText("\r");
        }

        public void InsertAfter(string Text)
        {
            int start = RangeImpl.Start;
            int end = RangeImpl.End;
            RangeImpl.Story.Replace(end, end, Text);
            // The selection grows to take in the inserted text.
            RangeImpl.SetRange(start, end + Text.Length);
            Changed();
        }

        public void InsertParagraphAfter()
        {
            InsertAfter("\r");
        }

        public int Delete(ref object Unit, ref object Count)
        {
            // Unit is ignored, and Count counts characters. Word deletes whole units, such as
            // words, when a unit is given.
            int count = Count is int c ? c : 1;
            int deleted;
            if (RangeImpl.Start == RangeImpl.End)
            {
                int end = System.Math.Min(RangeImpl.End + count, RangeImpl.Story.Text.Length - 1);
                deleted = end - RangeImpl.Start;
                RangeImpl.Story.Replace(RangeImpl.Start, end, "");
            }
            else
            {
                deleted = RangeImpl.End - RangeImpl.Start;
                RangeImpl.Text = "";
            }
            Changed();
            return deleted;
        }

        public object get_Information(WdInformation Type) => RangeImpl.get_Information(Type);

        public Font Font
        {
            get { return RangeImpl.Font; }
            set { RangeImpl.Font = value; }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return RangeImpl.ParagraphFormat; }
            set { RangeImpl.ParagraphFormat = value; }
        }

        /// <summary>Widens the selection to the whole unit (word, paragraph, story) around it; gives the characters added.</summary>
        public int Expand(ref object Unit)
        {
            int length = RangeImpl.End - RangeImpl.Start;
            RangeImpl.Expand(Unit is WdUnits unit ? unit : WdUnits.wdWord);
            Changed();
            return RangeImpl.End - RangeImpl.Start - length;
        }

        /// <summary>Moves the selection right by characters or words; wdExtend (1) moves only its end.</summary>
        public int MoveRight(ref object Unit, ref object Count, ref object Extend)
        {
            bool extend = Extend != null && Extend != System.Type.Missing && System.Convert.ToInt32(Extend) == 1;
            int start = RangeImpl.Start;
            object unit = Unit, count = Count;
            if (!extend)
            {
                object end = WdCollapseDirection.wdCollapseEnd;
                if (RangeImpl.Start != RangeImpl.End)
                {
                    RangeImpl.Collapse(ref end);
                }
            }
            int moved = RangeImpl.MoveEnd(ref unit, ref count);
            if (!extend)
            {
                RangeImpl.Start = RangeImpl.End;
            }
            else
            {
                RangeImpl.Start = start;
            }
            Changed();
            return moved;
        }

        public Tables Tables => RangeImpl.Tables;

        public InlineShapes InlineShapes => RangeImpl.InlineShapes;

        public ShapeRange ShapeRange => SelectedShape != null ? ShapeRangeImpl.Of(this, new[] { SelectedShape }) : RangeImpl.ShapeRange;

        public Cells Cells => RangeImpl.Cells;

        public Rows Rows => RangeImpl.Story.Table?.Rows ?? throw Fail("Selection.Rows : The selection is not in a table.");

        public void InsertRowsBelow(ref object NumRows)
        {
            TableImpl table = RangeImpl.Story.Table ?? throw Fail("Selection.InsertRowsBelow : The selection is not in a table.");
            int count = NumRows is int n ? n : 1;
            int below = table.RowOf(RangeImpl.Story);
            for (int i = 0; i < count; i++)
            {
                table.InsertRow(below);
            }
        }

        public void InsertColumnsRight()
        {
            TableImpl table = RangeImpl.Story.Table ?? throw Fail("Selection.InsertColumnsRight : The selection is not in a table.");
            table.InsertColumn(table.ColumnOf(RangeImpl.Story));
        }

        /// <summary>Makes a table of the selected text: a row per paragraph, a column per tab (or the separator given).</summary>
        public Table ConvertToTable(ref object Separator, ref object NumRows, ref object NumColumns, ref object InitialColumnWidth, ref object Format, ref object ApplyBorders, ref object ApplyShading, ref object ApplyFont, ref object ApplyColor, ref object ApplyHeadingRows, ref object ApplyLastRow, ref object ApplyFirstColumn, ref object ApplyLastColumn, ref object AutoFit, ref object AutoFitBehavior, ref object DefaultTableBehavior)
        {
            // A WdTableFieldSeparator value, such as wdSeparateByCommas, is read as a tab here,
            // where Word splits at that separator. NumRows, Format, AutoFit and the arguments
            // after them are ignored, so the row count always follows the paragraphs.
            string separator = Separator is string s ? s : "\t";
            string[][] rows = RangeImpl.Text.TrimEnd('\r').Split('\r').Select(r => r.Split(new[] { separator }, System.StringSplitOptions.None)).ToArray();
            int columns = NumColumns is int nc ? nc : rows.Max(r => r.Length);
            RangeImpl at = RangeImpl.Copy();
            at.Text = "";
            TableImpl table = (TableImpl)Window.DocumentImpl.Tables.Add(at, rows.Length, columns);
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < rows[r].Length && c < columns; c++)
                {
                    table.Cell(r + 1, c + 1).Range.Text = rows[r][c];
                }
            }
            Changed();
            return table;
        }
    }
}
