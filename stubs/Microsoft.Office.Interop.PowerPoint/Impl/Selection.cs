// Stand-in for PowerPoint's selection (Microsoft.Office.Interop.PowerPoint.Selection): what a document window has
// selected (slides, shapes or text); every change is reported through the application's selection events.
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class SelectionImpl
    {
        internal DocumentWindowImpl Window;
        private PpSelectionType type = PpSelectionType.ppSelectionNone;
        private readonly List<ShapeImpl> shapes = new List<ShapeImpl>();
        private TextRangeImpl text;

        public PpSelectionType Type
        {
            get
            {
                shapes.RemoveAll(s => s.ShapesImpl == null);
                if (type == PpSelectionType.ppSelectionShapes && shapes.Count == 0)
                {
                    type = PpSelectionType.ppSelectionNone;
                }
                return type;
            }
        }

        public ShapeRange ShapeRange
        {
            get
            {
                if (Type == PpSelectionType.ppSelectionText)
                {
                    return ShapeRangeImpl.Of(this, new List<ShapeImpl> { text.Frame.Shape });
                }
                if (Type != PpSelectionType.ppSelectionShapes)
                {
                    throw Fail("Selection.ShapeRange : Invalid request. Nothing appropriate is currently selected.");
                }
                return ShapeRangeImpl.Of(this, new List<ShapeImpl>(shapes));
            }
        }

        public SlideRange SlideRange
        {
            get
            {
                // This stub answers only the one slide on view in the window, while PowerPoint can
                // answer several selected slides, as in the slide sorter.
                SlideImpl slide = Window.ViewImpl.SlideImpl;
                if (Type == PpSelectionType.ppSelectionNone || slide == null)
                {
                    throw Fail("Selection.SlideRange : Invalid request. Nothing appropriate is currently selected.");
                }
                return SlideRangeImpl.Of(this, new List<SlideImpl> { slide });
            }
        }

        public TextRange TextRange
        {
            get
            {
                // With a shape selected whole, PowerPoint answers the shape's text; the stand-in's text ranges lie in
                // one frame, so it answers one selected shape's.
                if (Type == PpSelectionType.ppSelectionShapes && shapes.Count == 1 && shapes[0].HasTextFrame == MsoTriState.msoTrue)
                {
                    return shapes[0].TextFrame.TextRange;
                }
                if (Type != PpSelectionType.ppSelectionText)
                {
                    throw Fail("Selection.TextRange : Invalid request. Nothing appropriate is currently selected.");
                }
                return text;
            }
        }

        /// <summary>
        /// Always false in this stub, which cannot select shapes inside a group; PowerPoint answers
        /// true when shapes within a group are selected.
        /// </summary>
        public bool HasChildShapeRange => false;

        public ShapeRange ChildShapeRange => throw Fail("Selection.ChildShapeRange : No shapes inside a group are selected.");

        public void Unselect()
        {
            Change(PpSelectionType.ppSelectionNone);
        }

        public void Copy()
        {
            if (Type == PpSelectionType.ppSelectionShapes)
            {
                App.Clipboard.Clear();
                App.Clipboard.AddRange(shapes);
            }
            else if (Type == PpSelectionType.ppSelectionText)
            {
                text.Copy();
            }
            else if (Type == PpSelectionType.ppSelectionSlides)
            {
                Window.ViewImpl.SlideImpl.Copy();
            }
            else
            {
                throw Fail("Selection.Copy : Nothing appropriate is currently selected.");
            }
        }

        internal void SelectShape(ShapeImpl shape, bool replace)
        {
            SlideImpl slide = shape.SlideImpl;
            if (slide != null && slide != Window.ViewImpl.SlideImpl)
            {
                Window.ViewImpl.Show(slide);
                replace = true;
            }
            if (replace || type != PpSelectionType.ppSelectionShapes)
            {
                shapes.Clear();
            }
            if (!shapes.Contains(shape))
            {
                shapes.Add(shape);
            }
            Change(PpSelectionType.ppSelectionShapes);
        }

        internal void SelectText(TextRangeImpl range)
        {
            SlideImpl slide = range.Frame.Shape.SlideImpl;
            if (slide != null)
            {
                Window.ViewImpl.Show(slide);
            }
            text = range;
            Change(PpSelectionType.ppSelectionText);
        }

        internal void SelectSlide(SlideImpl slide)
        {
            Window.ViewImpl.Show(slide);
            shapes.Clear();
            App.RaiseSlideSelectionChanged(SlideRangeImpl.Of(this, new List<SlideImpl> { slide }));
            Change(PpSelectionType.ppSelectionSlides);
        }

        private void Change(PpSelectionType newType)
        {
            type = newType;
            if (newType != PpSelectionType.ppSelectionShapes)
            {
                shapes.Clear();
            }
            App.RaiseSelectionChange(this);
        }
    }
}
