// Stand-in for PowerPoint's shapes (Microsoft.Office.Interop.PowerPoint): shapes on a slide or in a group, with
// position, size, z-order, text, tables, charts and pictures; shape ranges, grouping, distribution, copy/paste
// and the format painter.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal interface IShapeContainer
    {
        List<ShapeImpl> Items { get; }

        SlideImpl SlideImpl { get; }
    }

    public partial class ShapesImpl : IShapeContainer
    {
        private readonly List<ShapeImpl> items = new List<ShapeImpl>();
        private int nextId = 2;

        public List<ShapeImpl> Items => items;

        public SlideImpl SlideImpl => (SlideImpl)Owner;

        public int Count => items.Count;

        public Shape this[object Index] => Find(this, Index);

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        internal static ShapeImpl Find(IShapeContainer container, object index)
        {
            if (index is string name)
            {
                ShapeImpl found = container.Items.Find(s => s.Name == name);
                if (found == null)
                {
                    throw Fail("Shapes.Item : Item " + name + " not found in the Shapes collection.");
                }
                return found;
            }
            int at = ToIndex(index);
            if (at < 1 || at > container.Items.Count)
            {
                throw Fail("Shapes.Item : Integer out of range.");
            }
            return container.Items[at - 1];
        }

        internal ShapeImpl Add(MsoShapeType type, string kind, float left, float top, float width, float height)
        {
            int id = nextId++;
            ShapeImpl shape = New<ShapeImpl>();
            shape.Init(type, id, kind + " " + (id - 1), left, top, width, height);
            items.Add(shape);
            return shape;
        }

        private float SlideWidth => SlideImpl.SlidesImpl.PresentationImpl.PageSetup.SlideWidth;

        private float SlideHeight => SlideImpl.SlidesImpl.PresentationImpl.PageSetup.SlideHeight;

        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
        {
            ShapeImpl shape = Add(MsoShapeType.msoAutoShape, Type == MsoAutoShapeType.msoShapeRectangle ? "Rectangle" : "AutoShape", Left, Top, Width, Height);
            shape.AutoShapeType = Type;
            return shape;
        }

        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            ShapeImpl shape = Add(MsoShapeType.msoTextBox, "TextBox", Left, Top, Width, Height);
            ((TextFrame2Impl)shape.TextFrame2).Orientation = Orientation;
            return shape;
        }

        public Shape AddPlaceholder(PpPlaceholderType Type, float Left = -1, float Top = -1, float Width = -1, float Height = -1)
        {
            // Each call adds a new placeholder shape of the given type. PowerPoint's
            // AddPlaceholder instead restores a placeholder that was deleted from the slide's
            // layout, and fails when there is none to restore.
            ShapeImpl shape = Add(MsoShapeType.msoPlaceholder, "Placeholder",
                Left == -1 ? SlideWidth / 12 : Left, Top == -1 ? SlideHeight / 12 : Top,
                Width == -1 ? SlideWidth * 5 / 6 : Width, Height == -1 ? SlideHeight / 6 : Height);
            ((PlaceholderFormatImpl)shape.PlaceholderFormat).Set(nameof(PlaceholderFormat.Type), Type);
            return shape;
        }

        public Shape AddTable(int NumRows, int NumColumns, float Left = -1, float Top = -1, float Width = -1, float Height = -1)
        {
            if (NumRows < 1 || NumColumns < 1)
            {
                throw Fail("Shapes.AddTable : Value out of range.");
            }
            float width = Width == -1 ? SlideWidth * 2 / 3 : Width;
            float height = Height == -1 ? 25 * NumRows : Height;
            ShapeImpl shape = Add(MsoShapeType.msoTable, "Table",
                Left == -1 ? (SlideWidth - width) / 2 : Left, Top == -1 ? (SlideHeight - height) / 2 : Top, width, height);
            shape.TableImpl = shape.New<TableImpl>();
            shape.TableImpl.Init(NumRows, NumColumns, width, height);
            return shape;
        }

        public Shape AddChart(XlChartType Type = XlChartType.xlColumnClustered, float Left = -1, float Top = -1, float Width = -1, float Height = -1)
        {
            float width = Width == -1 ? SlideWidth / 2 : Width;
            float height = Height == -1 ? SlideHeight / 2 : Height;
            ShapeImpl shape = Add(MsoShapeType.msoChart, "Chart",
                Left == -1 ? (SlideWidth - width) / 2 : Left, Top == -1 ? (SlideHeight - height) / 2 : Top, width, height);
            shape.ChartImpl = shape.New<ChartImpl>();
            shape.ChartImpl.ChartType = Type;
            return shape;
        }

        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            float width = Width, height = Height;
            if (width == -1 || height == -1)
            {
                // -1 keeps the picture's own size: pixels at 96 dpi in points.
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(FileName))
                {
                    width = width == -1 ? image.Width * 72f / 96f : width;
                    height = height == -1 ? image.Height * 72f / 96f : height;
                }
            }
            else if (!System.IO.File.Exists(FileName))
            {
                throw Fail("Shapes.AddPicture : The specified file wasn't found.");
            }
            // SaveWithDocument is ignored here. PowerPoint requires it to be msoTrue when
            // LinkToFile is msoFalse, and fails if both are false.
            ShapeImpl shape = Add(LinkToFile == MsoTriState.msoTrue ? MsoShapeType.msoLinkedPicture : MsoShapeType.msoPicture, "Picture", Left, Top, width, height);
            ((LinkFormatImpl)shape.LinkFormat).SourceFullName = FileName;
            return shape;
        }

        public Shape AddOLEObject(float Left = 0, float Top = 0, float Width = -1, float Height = -1, string ClassName = "")
        {
            ShapeImpl shape = Add(MsoShapeType.msoEmbeddedOLEObject, "Object", Left, Top, Width == -1 ? SlideWidth / 2 : Width, Height == -1 ? SlideHeight / 2 : Height);
            ((OLEFormatImpl)shape.OLEFormat).Set(nameof(OLEFormat.ProgID), ClassName);
            return shape;
        }

        public Placeholders Placeholders
        {
            get
            {
                PlaceholdersImpl placeholders = New<PlaceholdersImpl>();
                placeholders.Items.AddRange(items.Where(s => s.Type == MsoShapeType.msoPlaceholder));
                return placeholders;
            }
        }

        public ShapeRange Range(object Index = null)
        {
            return ShapeRangeImpl.Of(this, Pick(this, Index));
        }

        internal static List<ShapeImpl> Pick(IShapeContainer container, object index)
        {
            if (index == null || index == System.Type.Missing)
            {
                return new List<ShapeImpl>(container.Items);
            }
            if (index is System.Array many && !(index is string))
            {
                return many.Cast<object>().Select(i => Find(container, i)).ToList();
            }
            return new List<ShapeImpl> { Find(container, index) };
        }

        public void SelectAll()
        {
            bool first = true;
            foreach (ShapeImpl shape in items)
            {
                shape.Select(first ? MsoTriState.msoTrue : MsoTriState.msoFalse);
                first = false;
            }
        }

        public ShapeRange Paste()
        {
            List<ShapeImpl> pasted = new List<ShapeImpl>();
            foreach (StandInObject copied in App.Clipboard)
            {
                if (copied is ShapeImpl source)
                {
                    pasted.Add(PasteCopy(source));
                }
                else if (copied is TextRangeImpl text)
                {
                    ShapeImpl box = (ShapeImpl)AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, SlideWidth / 2, 50);
                    box.TextFrame.TextRange.Text = text.Text;
                    pasted.Add(box);
                }
            }
            if (pasted.Count == 0)
            {
                throw Fail("Shapes.Paste : The clipboard is empty or holds nothing that can be pasted here.");
            }
            return ShapeRangeImpl.Of(this, pasted);
        }

        internal ShapeImpl PasteCopy(ShapeImpl source)
        {
            ShapeImpl shape = Add(source.Type, "Copy", source.Left, source.Top, source.Width, source.Height);
            shape.CopyFrom(source);
            return shape;
        }
    }

    public partial class GroupShapesImpl : IShapeContainer
    {
        private readonly List<ShapeImpl> items = new List<ShapeImpl>();

        public List<ShapeImpl> Items => items;

        public SlideImpl SlideImpl => ((ShapeImpl)Owner).SlideImpl;

        public int Count => items.Count;

        public Shape this[object Index] => ShapesImpl.Find(this, Index);

        public ShapeRange Range(object Index) => ShapeRangeImpl.Of(this, ShapesImpl.Pick(this, Index));

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class PlaceholdersImpl
    {
        internal readonly List<ShapeImpl> Items = new List<ShapeImpl>();

        public int Count => Items.Count;

        public Shape this[int Index] => Items[Index - 1];

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class ShapeImpl
    {
        private MsoShapeType type;
        private int id;
        private float originalWidth;
        private float originalHeight;
        internal TableImpl TableImpl;
        internal ChartImpl ChartImpl;

        internal void Init(MsoShapeType type, int id, string name, float left, float top, float width, float height)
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
            Visible = MsoTriState.msoTrue;
            LockAspectRatio = type == MsoShapeType.msoPicture ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        }

        internal void CopyFrom(ShapeImpl source)
        {
            CopyValuesFrom(source);
            Name = source.Name;
            if (source.TableImpl != null)
            {
                TableImpl = New<TableImpl>();
                TableImpl.CopyFrom(source.TableImpl);
            }
            if (source.ChartImpl != null)
            {
                ChartImpl = New<ChartImpl>();
                ChartImpl.CopyValuesFrom(source.ChartImpl);
            }
            ((TextFrameImpl)TextFrame).Text = ((TextFrameImpl)source.TextFrame).Text;
            ((TagsImpl)Tags).CopyFrom((TagsImpl)source.Tags);
            foreach (ShapeImpl child in ((GroupShapesImpl)source.GroupItems).Items)
            {
                ShapeImpl copy = New<ShapeImpl>();
                copy.Owner = GroupItems;
                copy.Init(child.type, child.id, child.Name, child.Left, child.Top, child.Width, child.Height);
                copy.CopyFrom(child);
                ((GroupShapesImpl)GroupItems).Items.Add(copy);
            }
        }

        internal IShapeContainer Container => Owner as IShapeContainer;

        internal SlideImpl SlideImpl => Container?.SlideImpl;

        internal ShapesImpl ShapesImpl => Owner is GroupShapesImpl group ? ((ShapeImpl)group.Owner).ShapesImpl : Owner as ShapesImpl;

        public MsoShapeType Type => type;

        public int Id => id;

        public object Parent => SlideImpl;

        public object Application => App;

        public MsoTriState Child => Owner is GroupShapesImpl ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public MsoTriState HasTextFrame => type == MsoShapeType.msoAutoShape || type == MsoShapeType.msoTextBox || type == MsoShapeType.msoPlaceholder
            ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public MsoTriState HasTable => TableImpl != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public MsoTriState HasChart => ChartImpl != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public MsoTriState HasSmartArt => type == MsoShapeType.msoSmartArt ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public Table Table => TableImpl ?? throw Fail("Shape.Table : This shape does not have a table.");

        public Chart Chart => ChartImpl ?? throw Fail("Shape.Chart : This shape does not have a chart.");

        public TextFrame TextFrame
        {
            get
            {
                if (HasTextFrame != MsoTriState.msoTrue && !(Owner is CellImpl))
                {
                    throw Fail("Shape.TextFrame : This type of shape has no text frame.");
                }
                return (TextFrame)Child<TextFrameImpl>(nameof(TextFrame));
            }
        }

        public PlaceholderFormat PlaceholderFormat
        {
            get
            {
                if (type != MsoShapeType.msoPlaceholder)
                {
                    throw Fail("Shape.PlaceholderFormat : This shape is not a placeholder.");
                }
                return (PlaceholderFormat)Child<PlaceholderFormatImpl>(nameof(PlaceholderFormat));
            }
        }

        public int ZOrderPosition => Container.Items.IndexOf(this) + 1;

        public void ZOrder(MsoZOrderCmd ZOrderCmd)
        {
            List<ShapeImpl> items = Container.Items;
            int at = items.IndexOf(this);
            items.RemoveAt(at);
            switch (ZOrderCmd)
            {
                case MsoZOrderCmd.msoBringToFront:
                    items.Add(this);
                    break;
                case MsoZOrderCmd.msoSendToBack:
                    items.Insert(0, this);
                    break;
                case MsoZOrderCmd.msoBringForward:
                    items.Insert(System.Math.Min(at + 1, items.Count), this);
                    break;
                case MsoZOrderCmd.msoSendBackward:
                    items.Insert(System.Math.Max(at - 1, 0), this);
                    break;
                default:
                    items.Insert(at, this);
                    throw Fail("Shape.ZOrder : Invalid z-order command for a slide.");
            }
        }

        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            // Any shape accepts RelativeToOriginalSize here, both in this method and in
            // ScaleWidth, with the size given at creation as the original. PowerPoint allows
            // msoTrue only for pictures and OLE objects.
            float height = (RelativeToOriginalSize == MsoTriState.msoTrue ? originalHeight : Height) * Factor;
            Top -= Shift(Height, height, fScale);
            Height = height;
        }

        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            float width = (RelativeToOriginalSize == MsoTriState.msoTrue ? originalWidth : Width) * Factor;
            Left -= Shift(Width, width, fScale);
            Width = width;
        }

        private static float Shift(float before, float after, MsoScaleFrom from)
        {
            return from == MsoScaleFrom.msoScaleFromMiddle ? (after - before) / 2 : from == MsoScaleFrom.msoScaleFromBottomRight ? after - before : 0;
        }

        public void Select(MsoTriState Replace = MsoTriState.msoTrue)
        {
            SlideImpl slide = SlideImpl ?? throw Fail("Shape.Select : The shape has been deleted.");
            slide.SlidesImpl.PresentationImpl.WindowFor().SelectionImpl.SelectShape(this, Replace != MsoTriState.msoFalse);
        }

        public void Delete()
        {
            Container.Items.Remove(this);
            Owner = null;
        }

        public void Copy()
        {
            // Copy fills only this application's in-memory clipboard. PowerPoint puts the shape on
            // the Windows clipboard, where other programs can read it.
            App.Clipboard.Clear();
            App.Clipboard.Add(this);
        }

        public void Cut()
        {
            Copy();
            Delete();
        }

        public void PickUp()
        {
            App.PickedUpFormat = this;
        }

        public void Apply()
        {
            // Only fill, line and shadow are carried over. PowerPoint's Apply also applies the
            // other shape formatting taken by PickUp.
            ShapeImpl source = App.PickedUpFormat ?? throw Fail("Shape.Apply : No format has been picked up.");
            ((FillFormatImpl)Fill).CopyValuesFrom((FillFormatImpl)source.Fill);
            ((LineFormatImpl)Line).CopyValuesFrom((LineFormatImpl)source.Line);
            ((ShadowFormatImpl)Shadow).CopyValuesFrom((ShadowFormatImpl)source.Shadow);
        }

        public ShapeRange Ungroup()
        {
            if (type != MsoShapeType.msoGroup)
            {
                throw Fail("Shape.Ungroup : This member can only be accessed for a group.");
            }
            List<ShapeImpl> children = new List<ShapeImpl>(((GroupShapesImpl)GroupItems).Items);
            IShapeContainer container = Container;
            int at = container.Items.IndexOf(this);
            container.Items.RemoveAt(at);
            container.Items.InsertRange(at, children);
            foreach (ShapeImpl child in children)
            {
                child.Owner = container;
            }
            Owner = null;
            return ShapeRangeImpl.Of((StandInObject)container, children);
        }

        internal ShapeImpl Group(List<ShapeImpl> shapes)
        {
            IShapeContainer container = shapes[0].Container;
            float left = shapes.Min(s => s.Left), top = shapes.Min(s => s.Top);
            float right = shapes.Max(s => s.Left + s.Width), bottom = shapes.Max(s => s.Top + s.Height);
            ShapeImpl group = ((ShapesImpl)container).Add(MsoShapeType.msoGroup, "Group", left, top, right - left, bottom - top);
            GroupShapesImpl items = (GroupShapesImpl)group.GroupItems;
            foreach (ShapeImpl shape in shapes)
            {
                container.Items.Remove(shape);
                shape.Owner = items;
                items.Items.Add(shape);
            }
            return group;
        }
    }

    public partial class ApplicationClass
    {
        /// <summary>The shape whose format the format painter holds (Shape.PickUp).</summary>
        internal ShapeImpl PickedUpFormat;
    }

    public partial class ShapeRangeImpl
    {
        internal readonly List<ShapeImpl> Items = new List<ShapeImpl>();

        internal static ShapeRangeImpl Of(StandInObject owner, List<ShapeImpl> shapes)
        {
            ShapeRangeImpl range = owner.New<ShapeRangeImpl>();
            range.Items.AddRange(shapes);
            return range;
        }

        public int Count => Items.Count;

        public Shape this[object Index] => ShapesImpl.Find(new Listed(Items), Index);

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public object Parent => Items.Count > 0 ? Items[0].SlideImpl : null;

        public MsoShapeType Type => Items.Count > 0 && Items.All(s => s.Type == Items[0].Type) ? Items[0].Type : MsoShapeType.msoShapeTypeMixed;

        public MsoTriState HasTable => All(s => s.HasTable);

        public MsoTriState HasTextFrame => All(s => s.HasTextFrame);

        private MsoTriState All(System.Func<ShapeImpl, MsoTriState> test)
        {
            return Items.Count > 0 && Items.All(s => test(s) == MsoTriState.msoTrue) ? MsoTriState.msoTrue
                : Items.Any(s => test(s) == MsoTriState.msoTrue) ? MsoTriState.msoTriStateMixed : MsoTriState.msoFalse;
        }

        public FillFormat Fill => First.Fill;

        public PlaceholderFormat PlaceholderFormat => First.PlaceholderFormat;

        private ShapeImpl First => Items.Count > 0 ? Items[0] : throw Fail("ShapeRange : The range holds no shapes.");

        public void Select(MsoTriState Replace = MsoTriState.msoTrue)
        {
            bool first = Replace != MsoTriState.msoFalse;
            foreach (ShapeImpl shape in Items)
            {
                shape.Select(first ? MsoTriState.msoTrue : MsoTriState.msoFalse);
                first = false;
            }
        }

        public Shape Group()
        {
            if (Items.Count < 2)
            {
                throw Fail("ShapeRange.Group : Grouping needs at least two shapes.");
            }
            return First.Group(Items);
        }

        public void PickUp()
        {
            First.PickUp();
        }

        public void Apply()
        {
            foreach (ShapeImpl shape in Items)
            {
                shape.Apply();
            }
        }

        /// <summary>Spaces the shapes evenly between the outermost ones, or across the slide when RelativeTo is true.</summary>
        public void Distribute(MsoDistributeCmd DistributeCmd, MsoTriState RelativeTo)
        {
            bool horizontal = DistributeCmd == MsoDistributeCmd.msoDistributeHorizontally;
            List<ShapeImpl> shapes = Items.OrderBy(s => horizontal ? s.Left : s.Top).ToList();
            if (shapes.Count == 0)
            {
                return;
            }
            System.Func<ShapeImpl, float> size = s => horizontal ? s.Width : s.Height;
            float start, end;
            if (RelativeTo == MsoTriState.msoTrue)
            {
                PageSetup page = First.SlideImpl.SlidesImpl.PresentationImpl.PageSetup;
                start = 0;
                end = horizontal ? page.SlideWidth : page.SlideHeight;
            }
            else
            {
                start = horizontal ? shapes[0].Left : shapes[0].Top;
                ShapeImpl last = shapes[shapes.Count - 1];
                end = (horizontal ? last.Left : last.Top) + size(last);
            }
            float gap = shapes.Count > 1 ? (end - start - shapes.Sum(size)) / (shapes.Count - 1) : 0;
            float position = shapes.Count > 1 ? start : start + (end - start - size(shapes[0])) / 2;
            foreach (ShapeImpl shape in shapes)
            {
                if (horizontal)
                {
                    shape.Left = position;
                }
                else
                {
                    shape.Top = position;
                }
                position += size(shape) + gap;
            }
        }

        private sealed class Listed : IShapeContainer
        {
            public Listed(List<ShapeImpl> items)
            {
                Items = items;
            }

            public List<ShapeImpl> Items { get; }

            public SlideImpl SlideImpl => null;
        }
    }
}
