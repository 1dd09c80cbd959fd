/*
 * Runs the layout tools' automation actions against real shape geometry on a PowerPoint slide and
 * asserts the resulting positions and sizes in points. Most tests go through OnSlide, which builds
 * a blank slide and disposes the wrappers afterwards. They add rectangles with Box, select shapes
 * the way a user would, and run the action the command executor would run. Format-copy tests must
 * run Copy, which selects a source and executes CopyFormatAutomationAction, before selecting the
 * target and pasting. The paste action reads what that copy stored.
 */
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointLayout;
using MITEZA.PowerPointLayoutApi;
using Suite.Tests.Settings;
using Xunit;
using AutoShapeType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType;
using TriState = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState;

namespace Suite.Tests.PowerPoint
{
    // The layout tools' actions (MITEZA.PowerPointLayoutApi) as the PowerPoint command executor runs them, on the PowerPoint stand-in.
    // The copied shapes are held by one process-wide manager, and the settings are process-wide.
    [Collection("Settings")]
    public class LayoutToolsTests
    {
        /// <summary>
        /// Builds application, presentation, blank slide and shape collection, hands over the app
        /// and shapes, and disposes them in reverse order when the callback returns or throws.
        /// </summary>
        private static void OnSlide(System.Action<ApplicationWrapper, ShapesWrapper> use)
        {
            SettingsHost.Start();
            using (var app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.PowerPoint.Application()))
            using (var presentations = app.Presentations)
            using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            using (var slide = presentation.AddBlankSlide())
            using (var shapes = slide.Shapes)
            {
                use(app, shapes);
            }
        }

        /// <summary>
        /// Adds a plain rectangle at left, top with the given width and height, in points.
        /// </summary>
        private static ShapeWrapper Box(ShapesWrapper shapes, float left, float top, float width, float height)
        {
            return shapes.AddShape(AutoShapeType.msoShapeRectangle, left, top, width, height);
        }

        /// <summary>
        /// The copy action works on the current selection, so the source is selected first.
        /// </summary>
        private static void Copy(ApplicationWrapper app, ShapeWrapper source)
        {
            source.Select();
            new CopyFormatAutomationAction(app).Execute();
        }

        /// <summary>
        /// The source is 10,20 at 100x50 and the target is 200,200 at 30x30. PasteBottom aligns
        /// bottoms: 20+50 = 70, and 70-30 gives top 40. PasteRight aligns right edges: 110-30 gives
        /// left 80. PasteHorizontalMidpoint centres x: 60-15 gives left 45. PastePositionMidpoint
        /// also centres y: 45-15 gives top 30. PasteHeight takes only the height, 50, and
        /// PasteSizeOrPosition takes all four values.
        /// </summary>
        [Theory]
        [InlineData(PasteActivity.PasteTopAndLeft, 10f, 20f, 30f, 30f)]
        [InlineData(PasteActivity.PasteBottom, 200f, 40f, 30f, 30f)]
        [InlineData(PasteActivity.PasteRight, 80f, 200f, 30f, 30f)]
        [InlineData(PasteActivity.PasteHorizontalMidpoint, 45f, 200f, 30f, 30f)]
        [InlineData(PasteActivity.PastePositionMidpoint, 45f, 30f, 30f, 30f)]
        [InlineData(PasteActivity.PasteHeight, 200f, 200f, 30f, 50f)]
        [InlineData(PasteActivity.PasteSizeOrPosition, 10f, 20f, 100f, 50f)]
        public void EachPasteVariantTakesItsPartOfTheCopiedShape(PasteActivity activity, float left, float top, float width, float height)
        {
            OnSlide((app, shapes) =>
            {
                using (var source = Box(shapes, 10, 20, 100, 50))
                using (var target = Box(shapes, 200, 200, 30, 30))
                {
                    Copy(app, source);
                    // Selecting the target replaces the source selection, so the paste acts on the
                    // target alone.
                    target.Select();
                    new PasteFormatAutomationAction(app, activity, activity.ToString(), "LAYOUT").Execute();

                    Assert.Equal(new[] { left, top, width, height }, new[] { target.Left, target.Top, target.Width, target.Height });
                }
            });
        }

        [Fact]
        public void MatchSizeGivesTheFirstSelectedShapesSizeToTheOthers()
        {
            OnSlide((app, shapes) =>
            {
                using (var first = Box(shapes, 10, 20, 100, 50))
                using (var second = Box(shapes, 200, 200, 30, 30))
                using (var third = Box(shapes, 300, 100, 60, 10))
                {
                    // The third shape is copied, yet the expected size is the first shape's
                    // 100x50. The size therefore comes from the first shape in the selection, and
                    // the copy does not set it.
                    Copy(app, third);
                    first.Select();
                    // msoFalse adds to the current selection instead of replacing it, so the
                    // selection order is first, second, third.
                    second.Select(TriState.msoFalse);
                    third.Select(TriState.msoFalse);
                    new PasteFormatAutomationAction(app, PasteActivity.MatchSize, "MatchSize", "LAYOUT").Execute();

                    Assert.Equal(new[] { 100f, 50f, 100f, 50f }, new[] { second.Width, second.Height, third.Width, third.Height });
                    // The second shape keeps its left edge of 200, so resizing it does not move it
                    // sideways.
                    Assert.Equal(200f, second.Left);
                }
            });
        }

        [Fact]
        public void IncreaseAndDecreaseScaleTheSelectedShapeAboutItsMiddleByTheSetPercentage()
        {
            OnSlide((app, shapes) =>
            {
                using (var box = Box(shapes, 100, 100, 100, 50))
                {
                    // A 10 percent increase on 100x50 gives 110x55. Growing about the middle moves
                    // the left edge by half the added 10, from 100 to 95.
                    FENDALIO.Settings.CoreSettings.Instance.IncreaseShapeSize = 10;
                    box.Select();
                    new IncreaseDecreaseShapeSizeAutomationAction(app, "IncreaseShapeSize", "LAYOUT", true).Execute();

                    Assert.Equal(110f, box.Width, 3);
                    Assert.Equal(55f, box.Height, 3);
                    Assert.Equal(95f, box.Left, 3);

                    // The decrease applies to the already enlarged shape: 110 less 20 percent is
                    // 88.
                    FENDALIO.Settings.CoreSettings.Instance.DecreaseShapeSize = 20;
                    new IncreaseDecreaseShapeSizeAutomationAction(app, "DecreaseShapeSize", "LAYOUT", false).Execute();
                    Assert.Equal(88f, box.Width, 3);
                }
            });
        }

        [Fact]
        public void SwapPositionsExchangesTheTopLeftCornersOfTwoShapes()
        {
            OnSlide((app, shapes) =>
            {
                using (var first = Box(shapes, 10, 20, 100, 50))
                using (var second = Box(shapes, 300, 200, 30, 30))
                {
                    // The swap mode is read from settings, so it is set before the action runs.
                    // With UseTopLeft the two top-left corners are exchanged unchanged.
                    FENDALIO.Settings.CoreSettings.Instance.GetDefaultSwapPositions = FENDALIO.Settings.SwapPositions.UseTopLeft.ToString();
                    first.Select();
                    second.Select(TriState.msoFalse);
                    new SwapPositionsAutomationAction(app).Execute();

                    Assert.Equal(new[] { 300f, 200f, 10f, 20f }, new[] { first.Left, first.Top, second.Left, second.Top });
                }
            });
        }

        [Fact]
        public void NextTextPlaceholderGoesFromNothingSelectedToTheTitleThenDownToTheBodyAndPreviousGoesBackUp()
        {
            // Needs a title-and-content layout, so it builds its own slide instead of using
            // OnSlide's blank one. The extra textbox is not a placeholder.
            SettingsHost.Start();
            using (var app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.PowerPoint.Application()))
            using (var presentations = app.Presentations)
            using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            using (var slide = presentation.AddTitleAndContentSlide())
            using (var shapes = slide.Shapes)
            using (shapes.AddTextbox(FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoTextOrientation.msoTextOrientationHorizontal, 100, 500, 200, 20))
            {
                // With nothing selected, the first Next lands on the title; the second moves on to
                // the body, and Previous returns to the title.
                new NavigateNextOrPreviousTextPlaceHolderAutomationAction(app, FENDALIO.Interfaces.NavigateActivity.GotoNextTextPlaceholder, "NextTextPlaceholder").Execute();
                Assert.Equal(EnumsWrapper.PPTPlaceholderType.ppPlaceholderTitle, SelectedPlaceholder(app));

                new NavigateNextOrPreviousTextPlaceHolderAutomationAction(app, FENDALIO.Interfaces.NavigateActivity.GotoNextTextPlaceholder, "NextTextPlaceholder").Execute();
                Assert.Equal(EnumsWrapper.PPTPlaceholderType.ppPlaceholderBody, SelectedPlaceholder(app));

                new NavigateNextOrPreviousTextPlaceHolderAutomationAction(app, FENDALIO.Interfaces.NavigateActivity.GotoPreviousTextPlaceholder, "PreviousTextPlaceholder").Execute();
                Assert.Equal(EnumsWrapper.PPTPlaceholderType.ppPlaceholderTitle, SelectedPlaceholder(app));
            }
        }

        [Fact]
        public void AChangeAfterAHorizontalDistributionToTheSlideStillActsOnTheShapes()
        {
            OnSlide((app, shapes) =>
            {
                using (var first = Box(shapes, 100, 100, 50, 40))
                using (var second = Box(shapes, 300, 200, 50, 40))
                {
                    first.Select();
                    second.Select(TriState.msoFalse);
                    // Both distributions are set to the slide bounds. The first shape moves to
                    // 0,0. The second, 50 wide and 40 tall, moves to 910,500, which puts its far
                    // edges at 960 and 540.
                    var changes = new FormatChangesList(new List<FormatChange>
                    {
                        new FormatChange("HorizontalDistribution", "DistributeToSlideBounds"),
                        new FormatChange("VerticalDistribution", "DistributeToSlideBounds")
                    });
                    using (var range = app.GetActiveShapes())
                    {
                        // The changes are applied to the current selection taken as a shape range,
                        // the same way a stored format is applied.
                        new ApplyShapeRangeFormatChanges(changes, new PowerPointAutomationContext(app)).ApplyChanges(range, false);
                    }

                    Assert.Equal(new[] { 0f, 0f, 910f, 500f }, new[] { first.Left, first.Top, second.Left, second.Top });
                }
            });
        }

        /// <summary>
        /// Reads the placeholder type of the first selected shape, so a shape must be selected when
        /// it is called.
        /// </summary>
        private static EnumsWrapper.PPTPlaceholderType SelectedPlaceholder(ApplicationWrapper app)
        {
            using (var active = app.GetActiveShapes())
            using (var shape = active[0])
            using (var placeholder = shape.PlaceholderFormat)
            {
                return placeholder.Type;
            }
        }
    }
}
