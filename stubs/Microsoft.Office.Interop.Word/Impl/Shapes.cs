// Stand-in for Word's shapes (Microsoft.Office.Interop.Word): inline shapes, which stand in the text as one
// character each, and floating shapes anchored at a place in the text, with size, position and alternative text.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    internal static class Picture
    {
        /// <summary>The size in points of a picture file: its pixels at 96 dpi.</summary>
        internal static System.Drawing.SizeF SizeOf(string fileName)
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(fileName))
            {
                return new System.Drawing.SizeF(image.Width * 72f / 96f, image.Height * 72f / 96f);
            }
        }

        internal static bool Given(object value) => value != null && value != System.Type.Missing;
    }

    public partial class InlineShapesImpl
    {
        internal readonly List<InlineShapeImpl> Items = new List<InlineShapeImpl>();

        internal static InlineShapesImpl Of(StandInObject owner, IEnumerable<InlineShapeImpl> shapes)
        {
            InlineShapesImpl collection = owner.New<InlineShapesImpl>();
            collection.Items.AddRange(shapes);
            return collection;
        }

        private RangeImpl At(object range)
        {
            if (range is RangeImpl given)
            {
                return given;
            }
            if (Owner is RangeImpl own)
            {
                return own;
            }
            DocumentImpl document = (DocumentImpl)Owner;
            return document.WindowImpl.SelectionImpl.RangeImpl;
        }

        public int Count => Items.Count;

        public InlineShape this[int Index] => Index >= 1 && Index <= Items.Count ? Items[Index - 1] : throw Fail("InlineShapes.Item : The requested member of the collection does not exist.");

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            // SaveWithDocument is ignored here, and a linked picture differs only in its Type.
            // Word uses that argument to decide whether a linked picture is also stored in the
            // document.
            System.Drawing.SizeF size = Picture.SizeOf(FileName);
            InlineShapeImpl shape = Insert(At(Range), Picture.Given(LinkToFile) && (bool)LinkToFile ? WdInlineShapeType.wdInlineShapeLinkedPicture : WdInlineShapeType.wdInlineShapePicture);
            shape.Width = size.Width;
            shape.Height = size.Height;
            shape.Set("OriginalWidth", size.Width);
            shape.Set("OriginalHeight", size.Height);
            shape.Set("FileName", FileName);
            return shape;
        }

        public InlineShape AddChart(Microsoft.Office.Core.XlChartType Type, object Range = null)
        {
            InlineShapeImpl shape = Insert(At(Range), WdInlineShapeType.wdInlineShapeChart);
            shape.ChartImpl = shape.New<ChartImpl>();
            shape.ChartImpl.ChartType = Type;
            shape.Width = 432;
            shape.Height = 252;
            return shape;
        }

        private InlineShapeImpl Insert(RangeImpl range, WdInlineShapeType type)
        {
            DocumentImpl document = range.DocumentImpl;
            // The shape replaces the range and stands in the text as one character.
            range.Text = InlineShapeImpl.Mark;
            InlineShapeImpl shape = document.New<InlineShapeImpl>();
            shape.Init(range, type);
            document.InlineShapeList.Add(shape);
            Items.Add(shape);
            return shape;
        }
    }

    public partial class InlineShapeImpl
    {
        internal const string Mark = "\u0001";
        internal RangeImpl AnchorImpl;
        internal ChartImpl ChartImpl;
        private WdInlineShapeType type;

        internal void Init(RangeImpl range, WdInlineShapeType type)
        {
            this.type = type;
            AnchorImpl = RangeImpl.Over(this, range.Story, range.Start, range.Start + 1);
            LockAspectRatio = MsoTriState.msoTrue;
        }

        private DocumentImpl Document => (DocumentImpl)Owner;

        public WdInlineShapeType Type => type;

        public MsoTriState HasSmartArt => type == WdInlineShapeType.wdInlineShapeSmartArt ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        // The scale is the percentage of the size the shape had when it was inserted.
        public float ScaleHeight
        {
            get { return Height * 100f / Get("OriginalHeight", Height); }
            set { Height = Get("OriginalHeight", Height) * value / 100f; }
        }

        public float ScaleWidth
        {
            get { return Width * 100f / Get("OriginalWidth", Width); }
            set { Width = Get("OriginalWidth", Width) * value / 100f; }
        }

        public Range Range => AnchorImpl.Copy();

        public object Parent => Document;

        public Application Application => App;

        public MsoTriState HasChart => ChartImpl != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public Chart Chart => ChartImpl ?? throw Fail("InlineShape.Chart : This object has no chart.");

        public void Delete()
        {
            Document.InlineShapeList.Remove(this);
            AnchorImpl.Story.Forget(AnchorImpl);
            AnchorImpl.Text = "";
        }

        public Shape ConvertToShape()
        {
            RangeImpl at = AnchorImpl.Copy();
            Delete();
            ShapeImpl shape = ((ShapesImpl)Document.Shapes).Add(type == WdInlineShapeType.wdInlineShapeChart ? MsoShapeType.msoChart : MsoShapeType.msoPicture,
                "Picture", 0, 0, Width, Height, at);
            shape.AlternativeText = AlternativeText;
            shape.ChartImpl = ChartImpl;
            return shape;
        }
    }

    public partial class ShapesImpl
    {
        internal DocumentImpl DocumentImpl => Owner as DocumentImpl ?? ((HeaderFooterImpl)Owner).DocumentImpl;

        private IEnumerable<ShapeImpl> Items => DocumentImpl.ShapeList.Where(s => s.Owner == this);

        public int Count => Items.Count();

        public object Parent => Owner;

        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();

        public Shape this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return Items.FirstOrDefault(s => s.Name == name) ?? throw Fail("Shapes.Item : The item with the specified name wasn't found.");
                }
                int index = ToIndex(Index);
                return index >= 1 && index <= Count ? Items.ElementAt(index - 1) : throw Fail("Shapes.Item : The index is out of range.");
            }
        }

        internal ShapeImpl Add(MsoShapeType type, string kind, float left, float top, float width, float height, RangeImpl anchor)
        {
            DocumentImpl document = DocumentImpl;
            ShapeImpl shape = New<ShapeImpl>();
            int id = document.NextShapeId++;
            shape.Init(type, id, kind + " " + id, left, top, width, height, anchor ?? (RangeImpl)document.Content);
            document.ShapeList.Add(shape);
            return shape;
        }

        public Shape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Left = null, object Top = null, object Width = null, object Height = null, object Anchor = null)
        {
            System.Drawing.SizeF size = Picture.SizeOf(FileName);
            ShapeImpl shape = Add(Picture.Given(LinkToFile) && (bool)LinkToFile ? MsoShapeType.msoLinkedPicture : MsoShapeType.msoPicture, "Picture",
                Number(Left, 0), Number(Top, 0), Number(Width, size.Width), Number(Height, size.Height), Anchor as RangeImpl);
            shape.Set("FileName", FileName);
            return shape;
        }

        public Shape AddChart(Microsoft.Office.Core.XlChartType Type, object Left = null, object Top = null, object Width = null, object Height = null, object Anchor = null)
        {
            ShapeImpl shape = Add(MsoShapeType.msoChart, "Chart", Number(Left, 0), Number(Top, 0), Number(Width, 432), Number(Height, 252), Anchor as RangeImpl);
            shape.ChartImpl = shape.New<ChartImpl>();
            shape.ChartImpl.ChartType = Type;
            return shape;
        }

        private static float Number(object value, float fallback) => Picture.Given(value) ? System.Convert.ToSingle(value) : fallback;
    }

    public partial class ShapeImpl
    {
        private MsoShapeType type;
        private int id;
        private float originalWidth;
        private float originalHeight;
        internal RangeImpl AnchorImpl;
        internal ChartImpl ChartImpl;

        internal void Init(MsoShapeType type, int id, string name, float left, float top, float width, float height, RangeImpl anchor)
        {
            this.type = type;
            this.id = id;
            Name = name;
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            originalWidth = width;
            originalHeight = height;
            AnchorImpl = RangeImpl.Over(this, anchor.Story, anchor.Start, anchor.Start);
            LockAspectRatio = type == MsoShapeType.msoPicture ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            ((WrapFormatImpl)WrapFormat).Type = WdWrapType.wdWrapSquare;
        }

        private DocumentImpl Document => ((ShapesImpl)Owner).DocumentImpl;

        public MsoShapeType Type => type;

        public int ID => id;

        public Range Anchor => AnchorImpl.Copy();

        public object Parent => Document;

        public Application Application => App;

        public MsoTriState HasChart => ChartImpl != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public Chart Chart => ChartImpl ?? throw Fail("Shape.Chart : This object has no chart.");

        public MsoTriState HasSmartArt => type == MsoShapeType.msoSmartArt ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, object Scale = null)
        {
            // Scale is ignored, and Left and Top stay as they are. That matches Word's default of
            // keeping the top left corner fixed, but Word's msoScaleFromMiddle and
            // msoScaleFromBottomRight would move them.
            Height = (RelativeToOriginalSize == MsoTriState.msoTrue ? originalHeight : Height) * Factor;
        }

        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, object Scale = null)
        {
            Width = (RelativeToOriginalSize == MsoTriState.msoTrue ? originalWidth : Width) * Factor;
        }

        public int ZOrderPosition => Document.ShapeList.IndexOf(this) + 1;

        public void Delete()
        {
            Document.ShapeList.Remove(this);
            AnchorImpl.Story.Forget(AnchorImpl);
        }

        public void Select(object Replace = null)
        {
            Document.WindowImpl.SelectionImpl.SelectShape(this);
        }

        // A late-bound Select with no arguments (as through IDispatch, where Replace is optional).
        public void Select() => Select(null);

        public TextFrame TextFrame => (TextFrame)Child<TextFrameImpl>(nameof(TextFrame));
    }

    public partial class TextFrameImpl
    {
        private Story story;

        private Story Story => story ?? (story = new Story(((ShapeImpl)Owner).AnchorImpl.DocumentImpl, WdStoryType.wdTextFrameStory));

        public int HasText => Story.Text.Length > 1 ? -1 : 0;

        public Range TextRange => RangeImpl.Over(this, Story, 0, Story.Text.Length);
    }

    public partial class ShapeRangeImpl
    {
        private readonly List<ShapeImpl> items = new List<ShapeImpl>();

        internal static ShapeRangeImpl Of(StandInObject owner, IEnumerable<ShapeImpl> shapes)
        {
            ShapeRangeImpl range = owner.New<ShapeRangeImpl>();
            range.items.AddRange(shapes);
            return range;
        }

        public int Count => items.Count;

        public object Parent => Owner;

        public MsoShapeType Type => items.Count > 0 && items.All(s => s.Type == items[0].Type) ? items[0].Type : MsoShapeType.msoShapeTypeMixed;

        public Shape this[object Index] => items[ToIndex(Index) - 1];

        /// <summary>
        /// Only the first shape's wrap format is given, so a change made through it reaches that
        /// shape alone. In Word it applies to every shape in the range.
        /// </summary>
        public WrapFormat WrapFormat => items.Count > 0 ? items[0].WrapFormat : throw Fail("ShapeRange.WrapFormat : The range holds no shapes.");

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class CanvasShapesImpl
    {
        /// <summary>
        /// This collection is always empty, and every item lookup throws. In Word, a drawing canvas
        /// gives the shapes it holds.
        /// </summary>
        public int Count => 0;

        public Shape this[object Index] => throw Fail("CanvasShapes.Item : The shape is not a drawing canvas.");

        public IEnumerator GetEnumerator() => new List<Shape>().GetEnumerator();
    }
}
