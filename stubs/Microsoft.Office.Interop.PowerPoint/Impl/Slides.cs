// Stand-in for PowerPoint's slides (Microsoft.Office.Interop.PowerPoint): the slides of a presentation, slide
// ranges, and the copy/paste of slides through the stand-in's clipboard.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class SlidesImpl
    {
        internal readonly List<SlideImpl> Items = new List<SlideImpl>();

        internal PresentationImpl PresentationImpl => (PresentationImpl)Owner;

        public int Count => Items.Count;

        public Slide this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    SlideImpl found = Items.Find(s => s.Name == name);
                    if (found == null)
                    {
                        throw Fail("Slides.Item : Item " + name + " not found in the Slides collection.");
                    }
                    return found;
                }
                int index = ToIndex(Index);
                if (index < 1 || index > Items.Count)
                {
                    throw Fail("Slides.Item : Integer out of range.");
                }
                return Items[index - 1];
            }
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public Slide AddSlide(int Index, CustomLayout pCustomLayout)
        {
            if (Index < 1 || Index > Items.Count + 1)
            {
                throw Fail("Slides.AddSlide : Index out of bounds.");
            }
            SlideImpl slide = New<SlideImpl>();
            slide.Init(PresentationImpl.NextSlideId++, pCustomLayout);
            Items.Insert(Index - 1, slide);
            return slide;
        }

        public Slide FindBySlideID(int SlideID)
        {
            SlideImpl found = Items.Find(s => s.SlideID == SlideID);
            if (found == null)
            {
                throw Fail("Slides.FindBySlideID : Item not found.");
            }
            return found;
        }

        public SlideRange Paste(int Index = -1)
        {
            int at = Index == -1 ? Items.Count : Index - 1;
            List<SlideImpl> pasted = new List<SlideImpl>();
            foreach (StandInObject copied in App.Clipboard)
            {
                if (copied is SlideImpl source)
                {
                    SlideImpl slide = New<SlideImpl>();
                    slide.Init(PresentationImpl.NextSlideId++, source.CustomLayout);
                    slide.CopyFrom(source);
                    Items.Insert(at++, slide);
                    pasted.Add(slide);
                }
            }
            if (pasted.Count == 0)
            {
                throw Fail("Slides.Paste : The clipboard holds no slides.");
            }
            return SlideRangeImpl.Of(this, pasted);
        }
    }

    public partial class SlideImpl
    {
        private int slideId;
        internal ShapesImpl ShapesImpl;

        internal SlidesImpl SlidesImpl => Owner as SlidesImpl;

        internal void Init(int id, CustomLayout layout)
        {
            slideId = id;
            Name = "Slide" + id;
            CustomLayout = layout;
            Layout = PpSlideLayout.ppLayoutCustom;
            ShapesImpl = New<ShapesImpl>();
            // A slide starts with the placeholders its layout names: a title, a subtitle or a content body.
            string layoutName = layout?.Name ?? "";
            if (layoutName.Contains("Title"))
            {
                ShapesImpl.AddPlaceholder(layoutName == "Title Slide" ? PpPlaceholderType.ppPlaceholderCenterTitle : PpPlaceholderType.ppPlaceholderTitle);
            }
            if (layoutName == "Title Slide")
            {
                ShapesImpl.AddPlaceholder(PpPlaceholderType.ppPlaceholderSubtitle, -1, 300);
            }
            if (layoutName.Contains("Content"))
            {
                ShapesImpl.AddPlaceholder(PpPlaceholderType.ppPlaceholderBody, -1, 140, -1, 340);
            }
        }

        internal void CopyFrom(SlideImpl source)
        {
            Layout = source.Layout;
            ((TagsImpl)Tags).CopyFrom((TagsImpl)source.Tags);
            foreach (ShapeImpl shape in source.ShapesImpl.Items)
            {
                ShapesImpl.PasteCopy(shape);
            }
        }

        public int SlideID => slideId;

        /// <summary>
        /// Saves a picture of the slide in the format the filter names (png, jpg, gif, bmp): a white page with
        /// each shape's outline where it stands, scaled to the size asked for (the slide's size in points when
        /// none is).
        /// </summary>
        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0)
        {
            System.Drawing.Imaging.ImageFormat format;
            switch ((FilterName ?? "").ToLowerInvariant())
            {
                case "png": format = System.Drawing.Imaging.ImageFormat.Png; break;
                case "jpg": format = System.Drawing.Imaging.ImageFormat.Jpeg; break;
                case "gif": format = System.Drawing.Imaging.ImageFormat.Gif; break;
                case "bmp": format = System.Drawing.Imaging.ImageFormat.Bmp; break;
                default: throw Fail("Slide.Export : Invalid filter name " + FilterName + ".");
            }
            PageSetup page = SlidesImpl.PresentationImpl.PageSetup;
            int width = ScaleWidth > 0 ? ScaleWidth : (int)page.SlideWidth;
            int height = ScaleHeight > 0 ? ScaleHeight : (int)page.SlideHeight;
            float scaleX = width / page.SlideWidth, scaleY = height / page.SlideHeight;
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(width, height))
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(picture))
            {
                graphics.Clear(System.Drawing.Color.White);
                foreach (ShapeImpl shape in ShapesImpl.Items)
                {
                    graphics.DrawRectangle(System.Drawing.Pens.Gray, shape.Left * scaleX, shape.Top * scaleY, shape.Width * scaleX, shape.Height * scaleY);
                }
                picture.Save(FileName, format);
            }
        }

        public int SlideIndex => SlidesImpl.Items.IndexOf(this) + 1;

        /// <summary>
        /// This stub ignores the page setup's first slide number and always gives the slide's
        /// position, unlike PowerPoint, where numbering starts from that setting.
        /// </summary>
        public int SlideNumber => SlideIndex;

        public object Parent => SlidesImpl.PresentationImpl;

        public Shapes Shapes => ShapesImpl;

        private ShapesImpl notesShapes;

        // Every slide has a notes page: the slide's image, the notes text and the slide number.
        public MsoTriState HasNotesPage => MsoTriState.msoTrue;

        /// <summary>
        /// The range's items are the slide itself and only Shapes gives the notes placeholders,
        /// unlike PowerPoint, where the range's slide is the notes page.
        /// </summary>
        public SlideRange NotesPage
        {
            get
            {
                if (notesShapes == null)
                {
                    notesShapes = New<ShapesImpl>();
                    notesShapes.AddPlaceholder(PpPlaceholderType.ppPlaceholderTitle);
                    notesShapes.AddPlaceholder(PpPlaceholderType.ppPlaceholderBody);
                    notesShapes.AddPlaceholder(PpPlaceholderType.ppPlaceholderSlideNumber);
                }
                SlideRangeImpl notesPage = SlideRangeImpl.Of(this, new List<SlideImpl> { this });
                notesPage.NotesShapes = notesShapes;
                return notesPage;
            }
        }

        /// <summary>The colours of the presentation's theme: a new presentation has the Office theme's (dark 1 to followed hyperlink).</summary>
        public ThemeColorScheme ThemeColorScheme
        {
            get
            {
                PresentationImpl presentation = SlidesImpl.PresentationImpl;
                ThemeColorScheme scheme = presentation.Get<ThemeColorScheme>(nameof(ThemeColorScheme));
                if (scheme == null)
                {
                    scheme = new Microsoft.Office.Core.StandIn.ThemeColorSchemeStandIn(App,
                        0x000000, 0xFFFFFF, 0x6A5444, 0xE6E6E7, 0xC47244, 0x317DED, 0xA5A5A5, 0x00C0FF, 0xD59B5B, 0x47AD70, 0xC16305, 0x724F95);
                    presentation.Set(nameof(ThemeColorScheme), scheme);
                }
                return scheme;
            }
        }

        public void Delete()
        {
            SlidesImpl.Items.Remove(this);
            Owner = null;
        }

        public void MoveTo(int toPos)
        {
            List<SlideImpl> items = SlidesImpl.Items;
            if (toPos < 1 || toPos > items.Count)
            {
                throw Fail("Slide.MoveTo : Integer out of range.");
            }
            items.Remove(this);
            items.Insert(toPos - 1, this);
        }

        public void Select()
        {
            SlidesImpl.PresentationImpl.WindowFor().SelectionImpl.SelectSlide(this);
        }

        public void Copy()
        {
            App.Clipboard.Clear();
            App.Clipboard.Add(this);
        }
    }

    public partial class PresentationImpl
    {
        /// <summary>The window in which selections are made: the active one if it shows this presentation.</summary>
        internal DocumentWindowImpl WindowFor()
        {
            if (WindowList.Contains(App.ActiveWindowImpl))
            {
                return App.ActiveWindowImpl;
            }
            if (WindowList.Count == 0)
            {
                throw Fail("Selection : The presentation has no window, so nothing in it can be selected.");
            }
            return WindowList[0];
        }
    }

    public partial class SlideRangeImpl
    {
        internal readonly List<SlideImpl> Items = new List<SlideImpl>();
        internal ShapesImpl NotesShapes;

        public Shapes Shapes => NotesShapes ?? (Items.Count == 1 ? Items[0].Shapes : throw Fail("SlideRange.Shapes : The range must hold one slide."));

        internal static SlideRangeImpl Of(StandInObject owner, List<SlideImpl> slides)
        {
            SlideRangeImpl range = owner.New<SlideRangeImpl>();
            range.Items.AddRange(slides);
            return range;
        }

        public int Count => Items.Count;

        public Slide this[object Index] => Items[ToIndex(Index) - 1];

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class CustomLayoutsImpl
    {
        internal readonly List<CustomLayoutImpl> Items = new List<CustomLayoutImpl>();

        public int Count => Items.Count;

        public CustomLayout this[int Index] => Items[Index - 1];
    }

    public partial class CommentsImpl
    {
        internal readonly List<Comment> Items = new List<Comment>();

        public int Count => Items.Count;

        public Comment this[int Index] => Items[Index - 1];

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class HyperlinksImpl
    {
        internal readonly List<Hyperlink> Items = new List<Hyperlink>();

        public int Count => Items.Count;

        public Hyperlink this[int Index] => Items[Index - 1];

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class TagsImpl
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public int Count => items.Count;

        // PowerPoint keeps tag names in upper case.
        public void Add(string Name, string Value)
        {
            string key = Name.ToUpperInvariant();
            int at = items.FindIndex(p => p.Key == key);
            if (at >= 0)
            {
                items[at] = new KeyValuePair<string, string>(key, Value);
            }
            else
            {
                items.Add(new KeyValuePair<string, string>(key, Value));
            }
        }

        public void Delete(string Name)
        {
            string key = Name.ToUpperInvariant();
            items.RemoveAll(p => p.Key == key);
        }

        public string Name(int Index) => items[Index - 1].Key;

        public string Value(int Index) => items[Index - 1].Value;

        public string this[string Name]
        {
            get
            {
                string key = Name.ToUpperInvariant();
                int at = items.FindIndex(p => p.Key == key);
                return at >= 0 ? items[at].Value : "";
            }
        }

        internal void CopyFrom(TagsImpl other)
        {
            items.Clear();
            items.AddRange(other.items);
        }
    }
}
