/*
 * Applies a list of named format changes to a PowerPoint shape range: distribution, fixed padding
 * between shapes, and resizing shapes to fill a span. ApplyChanges walks the changes in list order
 * and dispatches on each Property string, and any unknown property throws. A Padding change picks
 * its axis from the first change in the list, so the order of changes matters. Shape wrappers
 * taken from a range are released through DisposableListManager in finally blocks.
 * ResetDistribution restores positions from the public shapesList, which this class never fills,
 * so it must be set before a reset change runs.
 */
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.PowerPointLayout
{
    public class ApplyShapeRangeFormatChanges
    {
        private PowerPointAutomationContext _context;
        /// <summary>
        /// Most actions skip ranges with fewer shapes than this, because distributing a single
        /// shape has nothing to space against.
        /// </summary>
        private const int minSlectionCountForDistibution = 2;
        private const int zeroPaddingValue = 0;
        /// <summary>
        /// The initial empty list is replaced by the constructor's argument.
        /// </summary>
        private List<FormatChange> _listFormatChanges = new List<FormatChange>();
        /// <summary>
        /// A snapshot of shape Id, Top and Left that ResetDistribution matches by Id to put shapes
        /// back.
        /// </summary>
        public List<ShapeInfo> shapesList = new List<ShapeInfo>();

        public ApplyShapeRangeFormatChanges(FormatChangesList formatChanges, PowerPointAutomationContext context)
        {
            _listFormatChanges = formatChanges.FormatChanges;
            _context = context;
        }

        public void ApplyChanges(ShapeRangeWrapper shapeRange, bool isSmartArt)
        {
            // Changes run one after another. If one throws, the changes before it stay applied and
            // the rest are not run.
            foreach (var change in _listFormatChanges)
            {
                string value = change.Value;
                switch (change.Property)
                {
                    case "VerticalDistribution":
                        SetDistributionAction(shapeRange, value, OfficeWrapperEnums.PPTDistributeCmd.PPTDistributeVertically, isSmartArt);
                        break;

                    case "HorizontalDistribution":
                        SetDistributionAction(shapeRange, value, OfficeWrapperEnums.PPTDistributeCmd.PPTDistributeHorizontally, isSmartArt);
                        break;

                    case "Padding":
                        if (shapeRange.Count >= minSlectionCountForDistibution && !isSmartArt)
                        {
                            var parseValue = 0F;
                            // A value that fails to parse leaves parseValue at 0, so the shapes
                            // end up touching with no gap. Parsing follows the current culture.
                            float.TryParse(value, out parseValue);
                            // The axis comes from the first change in the list, not from this one.
                            // For example, [VerticalDistribution, Padding] stacks the shapes
                            // downward; any other first property spaces them left to right.
                            if (_listFormatChanges[0].Property == "VerticalDistribution")
                                SetDistributionPaddingVertically(shapeRange, parseValue);
                            else
                                SetDistributionPaddingHorizontally(shapeRange, parseValue);
                        }
                        break;

                    case "HorizontalResizeAndDistributeDefaultPadding":
                    case "HorizontalResizeAndDistributeCustomPadding":
                    case "HorizontalResizeAndDistributeCustomPadding2":
                    case "HorizontalResizeAndDistributeCustomPadding3":
                    case "HorizontalResizeAndDistributeNoPadding":
                        // int.Parse throws on a non-integer value. The throw happens here, before
                        // RunResizeAndDistribute's try block, so it leaves ApplyChanges. The five
                        // property names differ only in the padding value they carry.
                        int horizontalPadding = int.Parse(value);
                        RunResizeAndDistribute(shapeRange, PptResizeAndDistribute.Horizontal, horizontalPadding);
                        break;

                    case "VerticalResizeAndDistributeDefaultPadding":
                    case "VerticalResizeAndDistributeCustomPadding":
                    case "VerticalResizeAndDistributeCustomPadding2":
                    case "VerticalResizeAndDistributeCustomPadding3":
                    case "VerticalResizeAndDistributeNoPadding":
                        int verticalPadding = int.Parse(value);
                        RunResizeAndDistribute(shapeRange, PptResizeAndDistribute.Vertical, verticalPadding);
                        break;

                    default:
                        // An unknown property stops the loop, and no later changes are applied.
                        throw new AutomationActionException(string.Format(ResourceStrings.QuickKeys_CheckStyleProperty, change.Property));
                }
            }
        }

        #region Distribution

        private void SetDistributionAction(ShapeRangeWrapper shapeRange, string propertyValue, OfficeWrapperEnums.PPTDistributeCmd distributeCmd, bool isSmartArt)
        {
            // SmartArt ranges are left untouched. Unrecognised values also fall through and do
            // nothing.
            if (!isSmartArt)
            {
                switch (propertyValue)
                {
                    case "StandardDistribute":
                        // With three or more shapes, PowerPoint spaces the inner shapes between
                        // the two outermost ones (RelativeTo false). With exactly two shapes there
                        // is no inner shape to move, so they are spread relative to the slide
                        // instead (RelativeTo true).
                        if (shapeRange.Count > minSlectionCountForDistibution)
                        {
                            shapeRange.Distribute(distributeCmd, OfficeWrapperEnums.TriState.False);
                        }
                        else if (shapeRange.Count == minSlectionCountForDistibution)
                        {
                            shapeRange.Distribute(distributeCmd, OfficeWrapperEnums.TriState.True);
                        }
                        break;

                    // There is no count check here. With one shape the padding loop moves nothing,
                    // and an empty range fails when indexing the first shape.
                    case "DistributeWithNoPadding":
                        if (distributeCmd == OfficeWrapperEnums.PPTDistributeCmd.PPTDistributeVertically)
                            SetDistributionPaddingVertically(shapeRange, zeroPaddingValue);
                        else
                            SetDistributionPaddingHorizontally(shapeRange, zeroPaddingValue);
                        break;

                    case "DistributeToWorkingArea":
                        if (shapeRange.Count >= minSlectionCountForDistibution)
                            shapeRange.Distribute(distributeCmd, OfficeWrapperEnums.TriState.True);
                        break;

                    case "DistributeToSlideBounds":
                        if (shapeRange.Count >= minSlectionCountForDistibution)
                        {
                            if (distributeCmd == OfficeWrapperEnums.PPTDistributeCmd.PPTDistributeVertically)
                                SetToSlideBoundsVertically(shapeRange);
                            else
                                SetToSlideBoundsHorizontally(shapeRange);
                        }
                        break;

                    case "ResetDistribution":
                        if (shapeRange.Count >= minSlectionCountForDistibution)
                            ResetDistribution(shapeRange);
                        break;
                }
            }
        }

        private void SetToSlideBoundsVertically(ShapeRangeWrapper shapeRange)
        {
            List<ShapeWrapper> listSelShapes = null;
            try
            {
                using (var presentation = _context.PowerPointApplication.ActivePresentation)
                using (var pageSetup = presentation.PageSetup)
                {
                    // First spreads the shapes over the slide, then pins the two end shapes
                    // exactly to the slide edges.
                    shapeRange.Distribute(OfficeWrapperEnums.PPTDistributeCmd.PPTDistributeVertically, OfficeWrapperEnums.TriState.True);

                    listSelShapes = shapeRange.ToList();

                    // "top" is the shape with the smallest Top, with ties broken by Left and then
                    // z-order. "bottom" is the last shape in that same order, meaning the largest
                    // Top, which is not necessarily the lowest bottom edge.
                    using (ShapeWrapper top = listSelShapes.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).First())
                    using (ShapeWrapper bottom = listSelShapes.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).Last())
                    {
                        top.Top = 0;
                        // For example, a slide height of 540 and a shape height of 100 give Top
                        // 440, so the shape's bottom edge sits on the slide edge. Inner shapes
                        // keep the positions from the slide-relative distribution.
                        bottom.Top = pageSetup.SlideHeight - bottom.Height;
                    }
                }
            }
            finally
            {
                DisposableListManager.DisposeAndClear<ShapeWrapper>(listSelShapes);
            }
        }

        private void SetToSlideBoundsHorizontally(ShapeRangeWrapper shapeRange)
        {
            List<ShapeWrapper> listSelShapes = null;
            try
            {
                using (var presentation = _context.PowerPointApplication.ActivePresentation)
                using (var pageSetup = presentation.PageSetup)
                {
                    shapeRange.Distribute(OfficeWrapperEnums.PPTDistributeCmd.PPTDistributeHorizontally, OfficeWrapperEnums.TriState.True);

                    listSelShapes = shapeRange.ToList();

                    using (ShapeWrapper left = listSelShapes.OrderBy(x => x.Left).ThenBy(x => x.Top).ThenBy(x => x.ZOrderPosition).First())
                    using (ShapeWrapper right = listSelShapes.OrderBy(x => x.Left).ThenBy(x => x.Top).ThenBy(x => x.ZOrderPosition).Last())
                    {
                        left.Left = 0;
                        right.Left = pageSetup.SlideWidth - right.Width;
                    }
                }
            }
            finally
            {
                DisposableListManager.DisposeAndClear<ShapeWrapper>(listSelShapes);
            }
        }

        private void SetDistributionPaddingVertically(ShapeRangeWrapper shapeRange, float padding)
        {
            var previousHeight = 0F;
            // The first shape in top/left/z-order stays where it is. Each later shape is placed
            // below the previous one.
            List<ShapeWrapper> listSelShapes = shapeRange.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).ToList();

            try
            {
                using (var firstSelectedShape = listSelShapes[0])
                    previousHeight = firstSelectedShape.Top + firstSelectedShape.Height + padding;

                for (int i = 1; i < listSelShapes.Count;i++)
                {
                    using (var currentShape = listSelShapes[i])
                    {
                        // For example, if the first shape has Top 10 and Height 50, with padding
                        // 5, the next shape gets Top 65. If that shape's Height is 30, the one
                        // after it gets Top 100.
                        currentShape.Top = previousHeight;
                        previousHeight = currentShape.Top + currentShape.Height + padding;
                    }
                }
            }
            finally
            {
                DisposableListManager.DisposeAndClear<ShapeWrapper>(listSelShapes);
            }
        }

        private void SetDistributionPaddingHorizontally(ShapeRangeWrapper shapeRange, float padding)
        {
            var previousWidth = 0F;
            // Same chaining as the vertical version, along Left and Width, with shapes sorted by
            // Left, then Top, then z-order.
            List<ShapeWrapper> listSelShapes = shapeRange.OrderBy(x => x.Left).ThenBy(x => x.Top).ThenBy(x => x.ZOrderPosition).ToList();

            try
            {
                using (var firstSelectedShape = listSelShapes[0])
                    previousWidth = firstSelectedShape.Left + firstSelectedShape.Width + padding;

                for (int i = 1; i < listSelShapes.Count; i++)
                {
                    using (var currentShape = listSelShapes[i])
                    {
                        currentShape.Left = previousWidth;
                        previousWidth = currentShape.Left + currentShape.Width + padding;
                    }
                }
            }
            finally
            {
                DisposableListManager.DisposeAndClear<ShapeWrapper>(listSelShapes);
            }
        }

        private void ResetDistribution(ShapeRangeWrapper shapeRange)
        {
            // Positions are restored only when the range and the snapshot have the same count;
            // otherwise nothing happens. A shape whose Id is not in the snapshot keeps its
            // position.
            if (shapeRange.Count == shapesList.Count)
            {
                for (int i = 0; i < shapesList.Count; i++)
                {
                    using (var shape = shapeRange[i])
                    {
                        // Every snapshot entry is scanned, so if Ids are duplicated, the last
                        // matching entry wins.
                        for (int j = 0; j < shapesList.Count; j++)
                        {
                            if (shapesList[j].Id == shape.Id)
                            {
                                shape.Top = shapesList[j].Top;
                                shape.Left = shapesList[j].Left;
                            }
                        }
                    }
                }
            }
        }

        #endregion Distribution

        #region Resize And Distribute

        private void RunResizeAndDistribute(ShapeRangeWrapper shapeRange, PptResizeAndDistribute direction, int padding)
        {
            List<ShapeWrapper> shapes = null;
            try
            {
                // GetAllShapes returns an empty list for fewer than two shapes, so the count check
                // below skips the work.
                shapes = GetAllShapes(shapeRange);
                if (shapes.Count > 1)
                {
                    if (direction == PptResizeAndDistribute.Horizontal)
                    {
                        HorizontalDistributeSort(shapes);
                        HorizontalResizeAndDistribute(shapes, padding);
                    }
                    else
                    {
                        VerticalDistributeSort(shapes);
                        VerticalResizeAndDistribute(shapes, padding);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so ApplyChanges carries on with the next
                // change. The wrappers are still disposed in finally.
                Logger.Default.Error(ex);
            }
            finally
            {
                DisposableListManager.DisposeAndClear(shapes);
            }
        }

        private List<ShapeWrapper> GetAllShapes(ShapeRangeWrapper shapeRange)
        {
            var shapes = new List<ShapeWrapper>();
            if (shapeRange != null)
            {
                // A single-shape range gives an empty list rather than one shape.
                if (shapeRange.Count >= minSlectionCountForDistibution)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        shapes.Add(shape);
                    }
                }
            }
            return shapes;
        }

        private void HorizontalResizeAndDistribute(List<ShapeWrapper> sortedShapes, int padding)
        {
            try
            {
                // The span runs from the first shape's left edge to the last shape's right edge.
                // The sort leaves the shape with the greatest right edge last, unless that shape
                // is also the leftmost.
                float left = sortedShapes[0].Left;
                float right = sortedShapes[sortedShapes.Count - 1].Right;
                float padTotal = (sortedShapes.Count - 1) * padding;
                // For example, with left 0, right 320, three shapes and padding 10: padTotal is 20
                // and width is 100. The lefts become 0, 110 and 220, so the last right edge stays
                // at 320.
                float width = (right - left - padTotal) / sortedShapes.Count;
                for (int i = 0; i < sortedShapes.Count; i++)
                {
                    ShapeWrapper shape = sortedShapes[i];
                    shape.Width = width;
                    shape.Left = i * (padding + width) + left;
                }
            }
            catch (Exception)
            {
                // Any failure while reading or setting shapes is swallowed here. Shapes already
                // resized or moved stay as they are.
                return;
            }
        }

        private void VerticalResizeAndDistribute(List<ShapeWrapper> sortedShapes, int padding)
        {
            try
            {
                float top = sortedShapes[0].Top;
                float bottom = sortedShapes[sortedShapes.Count - 1].Bottom;
                float padTotal = (sortedShapes.Count - 1) * padding;
                // Mirrors the horizontal case: the span is split into equal heights after
                // subtracting the padding gaps. For example, top 0, bottom 210, three shapes and
                // padding 15 give height 60 and tops 0, 75 and 150.
                float height = (bottom - top - padTotal) / sortedShapes.Count;
                for (int i = 0; i < sortedShapes.Count; i++)
                {
                    ShapeWrapper shape = sortedShapes[i];
                    shape.Height = height;
                    shape.Top = i * (padding + height) + top;
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        public void HorizontalDistributeSort(List<ShapeWrapper> shapes)
        {
            // The first sort finds the shape with the greatest right edge (ties broken by Top,
            // then z-order). The list is then re-sorted by left edge and that shape is moved to
            // the end, so the span covers from the leftmost edge to the rightmost edge. If the
            // rightmost shape is also the leftmost, it stays first.
            shapes.Sort(RightTopZorder);
            ShapeWrapper lastShape = shapes[shapes.Count - 1];
            shapes.Sort(LeftTopZorder);
            ShapeWrapper firstShape = shapes[0];
            if (lastShape != firstShape)
            {
                shapes.Remove(lastShape);
                shapes.Add(lastShape);
            }
        }

        public void VerticalDistributeSort(List<ShapeWrapper> shapes)
        {
            // Vertical analogue: the shape with the lowest bottom edge is moved to the end of the
            // top-ordered list. Bottom ties are broken by Top, not by Left.
            shapes.Sort(BottomRightZorder);
            ShapeWrapper lastShape = shapes[shapes.Count - 1];
            shapes.Sort(TopLeftZorder);
            ShapeWrapper firstShape = shapes[0];
            if (lastShape != firstShape)
            {
                shapes.Remove(lastShape);
                shapes.Add(lastShape);
            }
        }

        private int RightTopZorder(ShapeWrapper x, ShapeWrapper y)
        {
            // Comparisons use exact float equality. Positions that differ by a tiny amount are
            // ordered by that coordinate and never reach the tie-breakers.
            if (x.Right.Equals(y.Right))
            {
                return TopZorder(x, y);
            }
            return x.Right.CompareTo(y.Right);
        }

        private int LeftTopZorder(ShapeWrapper x, ShapeWrapper y)
        {
            if (x.Left.Equals(y.Left))
            {
                return TopZorder(x, y);
            }
            return x.Left.CompareTo(y.Left);
        }

        private int TopZorder(ShapeWrapper x, ShapeWrapper y)
        {
            if (x.Top.Equals(y.Top))
            {
                return ZOrder(x, y);
            }
            return x.Top.CompareTo(y.Top);
        }

        private int ZOrder(ShapeWrapper x, ShapeWrapper y)
        {
            // The final tie-breaker, so shapes at identical coordinates are still ordered by
            // stacking position.
            return x.ZOrderPosition.CompareTo(y.ZOrderPosition);
        }

        private int BottomRightZorder(ShapeWrapper x, ShapeWrapper y)
        {
            if (x.Bottom.Equals(y.Bottom))
            {
                return TopZorder(x, y);
            }
            return x.Bottom.CompareTo(y.Bottom);
        }

        private int RightZorder(ShapeWrapper x, ShapeWrapper y)
        {
            if (x.Right.Equals(y.Right))
            {
                return ZOrder(x, y);
            }
            return x.Right.CompareTo(y.Right);
        }

        private int TopLeftZorder(ShapeWrapper x, ShapeWrapper y)
        {
            // Orders by Top, then Left, then z-order. VerticalDistributeSort uses this to fix the
            // final top-to-bottom order.
            if (x.Top.Equals(y.Top))
            {
                return LeftZorder(x, y);
            }
            return x.Top.CompareTo(y.Top);
        }

        private int LeftZorder(ShapeWrapper x, ShapeWrapper y)
        {
            if (x.Left.Equals(y.Left))
            {
                return ZOrder(x, y);
            }
            return x.Left.CompareTo(y.Left);
        }

        #endregion Resize And Distribute
    }
}
