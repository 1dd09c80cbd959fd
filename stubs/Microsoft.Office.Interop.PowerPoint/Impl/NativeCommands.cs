// Stand-in for PowerPoint's own commands (Microsoft.Office.Interop.PowerPoint): the built-in controls that
// CommandBars.ExecuteMso runs, carried out on the active window's selection: group and ungroup, order,
// align, distribute and font size steps. Commands that open a dialog only stay recorded by the command bars.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class ApplicationClass
    {
        private NativeCommandSet nativeCommands;

        private NativeCommandSet NativeCommands => nativeCommands ?? (nativeCommands = new NativeCommandSet(this));
    }

    internal sealed class NativeCommandSet
    {
        // The sizes PowerPoint steps through when the font size grows or shrinks.
        private static readonly float[] FontSizes = { 8, 9, 10, 10.5f, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 40, 44, 48, 54, 60, 66, 72, 80, 88, 96 };

        private readonly ApplicationClass app;

        internal NativeCommandSet(ApplicationClass app)
        {
            this.app = app;
        }

        private List<ShapeImpl> SelectedShapes()
        {
            SelectionImpl selection = app.ActiveWindowImpl?.SelectionImpl;
            if (selection == null || (selection.Type != PpSelectionType.ppSelectionShapes && selection.Type != PpSelectionType.ppSelectionText))
            {
                return new List<ShapeImpl>();
            }
            return ((ShapeRangeImpl)selection.ShapeRange).Items.ToList();
        }

        internal void Execute(string idMso)
        {
            List<ShapeImpl> shapes = SelectedShapes();
            if (shapes.Count == 0)
            {
                return;
            }
            switch (idMso)
            {
                case "ObjectsGroup":
                    if (shapes.Count > 1)
                    {
                        shapes[0].Group(shapes).Select();
                    }
                    break;
                case "ObjectsUngroup":
                    foreach (ShapeImpl group in shapes.Where(s => s.Type == MsoShapeType.msoGroup))
                    {
                        group.Ungroup().Select();
                    }
                    break;
                case "ObjectBringToFront":
                    shapes.ForEach(s => s.ZOrder(MsoZOrderCmd.msoBringToFront));
                    break;
                case "ObjectSendToBack":
                    Enumerable.Reverse(shapes).ToList().ForEach(s => s.ZOrder(MsoZOrderCmd.msoSendToBack));
                    break;
                case "ObjectBringForward":
                    shapes.ForEach(s => s.ZOrder(MsoZOrderCmd.msoBringForward));
                    break;
                case "ObjectSendBackward":
                    shapes.ForEach(s => s.ZOrder(MsoZOrderCmd.msoSendBackward));
                    break;
                case "AlignDistributeHorizontally":
                    ShapeRangeImpl.Of(app, shapes).Distribute(MsoDistributeCmd.msoDistributeHorizontally, shapes.Count == 1 ? MsoTriState.msoTrue : MsoTriState.msoFalse);
                    break;
                case "AlignDistributeVertically":
                    ShapeRangeImpl.Of(app, shapes).Distribute(MsoDistributeCmd.msoDistributeVertically, shapes.Count == 1 ? MsoTriState.msoTrue : MsoTriState.msoFalse);
                    break;
                case "FontSizeIncrease":
                case "FontSizeDecrease":
                    foreach (ShapeImpl shape in shapes.Where(s => s.HasTextFrame == MsoTriState.msoTrue))
                    {
                        Font font = shape.TextFrame.TextRange.Font;
                        float size = font.Size == 0 ? 18 : font.Size;
                        font.Size = idMso == "FontSizeIncrease"
                            ? FontSizes.FirstOrDefault(f => f > size) is float up && up > 0 ? up : size + 12
                            : FontSizes.LastOrDefault(f => f < size) is float down && down > 0 ? down : System.Math.Max(1, size - 1);
                    }
                    break;
                default:
                    if (idMso.StartsWith("ObjectsAlign") && idMso.EndsWith("Smart"))
                    {
                        Align(shapes, idMso.Substring("ObjectsAlign".Length, idMso.Length - "ObjectsAlign".Length - "Smart".Length));
                    }
                    break;
            }
        }

        /// <summary>Aligns the shapes to the edge or middle of their bounds, or of the slide when one shape is selected.</summary>
        private static void Align(List<ShapeImpl> shapes, string how)
        {
            float left, top, right, bottom;
            if (shapes.Count == 1)
            {
                PageSetup page = shapes[0].SlideImpl.SlidesImpl.PresentationImpl.PageSetup;
                left = 0;
                top = 0;
                right = page.SlideWidth;
                bottom = page.SlideHeight;
            }
            else
            {
                left = shapes.Min(s => s.Left);
                top = shapes.Min(s => s.Top);
                right = shapes.Max(s => s.Left + s.Width);
                bottom = shapes.Max(s => s.Top + s.Height);
            }
            foreach (ShapeImpl shape in shapes)
            {
                switch (how)
                {
                    case "Left": shape.Left = left; break;
                    case "CenterHorizontal": shape.Left = (left + right - shape.Width) / 2; break;
                    case "Right": shape.Left = right - shape.Width; break;
                    case "Top": shape.Top = top; break;
                    case "MiddleVertical": shape.Top = (top + bottom - shape.Height) / 2; break;
                    case "Bottom": shape.Top = bottom - shape.Height; break;
                }
            }
        }
    }
}
