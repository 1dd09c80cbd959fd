using System.IO;
using FENDALIO.PowerPointWrappers;
using Xunit;
using AutoShapeType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType;

namespace Suite.Tests.PowerPoint
{
    // The PowerPoint wrappers over the PowerPoint stand-in, as the tools reach them. Reading a chart's data lists the
    // running processes, so these run apart from the tests that start and stop programs.
    [Collection("Settings")]
    public class PowerPointWrappersTests
    {
        private static ApplicationWrapper NewPowerPoint()
        {
            return ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.PowerPoint.Application());
        }

        [Fact]
        public void AShapeAddedMovedAndResizedOnANewSlideIsReadBackAfterSavingAndOpening()
        {
            // A unique temp name keeps parallel or repeated runs from sharing a file. File.Delete
            // in the finally doesn't throw if SaveAs never created it.
            string file = Path.Combine(Path.GetTempPath(), "pptword-" + System.Guid.NewGuid().ToString("N") + ".pptx");
            try
            {
                using (var app = NewPowerPoint())
                {
                    using (var presentations = app.Presentations)
                    using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
                    using (var slide = presentation.AddBlankSlide())
                    using (var shapes = slide.Shapes)
                    using (var shape = shapes.AddShape(AutoShapeType.msoShapeRectangle, 10, 20, 100, 50))
                    {
                        // One inch is 72 points, so 1 inch reads back as Left 72, Top 36 reads
                        // back as 0.5 inch, and 2 inches reads back as Width 144. The height is
                        // still 50, so Bottom = 36 + 50 = 86.
                        shape.LeftInInches = 1;
                        shape.Top = 36;
                        shape.WidthInInches = 2;
                        shape.Name = "Box";
                        presentation.SaveAs(file);
                        // Closing before reopening makes the reads come from the saved file, not
                        // from the open presentation.
                        presentation.Close();
                    }

                    using (var presentations = app.Presentations)
                    using (var presentation = presentations.OpenPresentation(file))
                    using (var slides = presentation.Slides)
                    using (var slide = slides[0])
                    using (var shapes = slide.Shapes)
                    using (var shape = shapes[0])
                    {
                        Assert.Equal(1, slides.Count);
                        Assert.Equal("Box", shape.Name);
                        Assert.Equal(72f, shape.Left);
                        Assert.Equal(0.5f, shape.TopInInches);
                        Assert.Equal(144f, shape.Width);
                        Assert.Equal(86f, shape.Bottom);
                    }
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ABlankSlideIsAddedAfterTheLastSlide()
        {
            using (var app = NewPowerPoint())
            using (var presentations = app.Presentations)
            using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            using (var first = presentation.AddBlankSlide())
            using (var second = presentation.AddBlankSlide())
            {
                Assert.Equal(1, first.SlideIndex);
                Assert.Equal(2, second.SlideIndex);
            }
        }

        [Fact]
        public void SelectingAShapeReachesTheWindowSelectionChangeEvent()
        {
            using (var app = NewPowerPoint())
            using (var presentations = app.Presentations)
            using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            using (var slide = presentation.AddBlankSlide())
            using (var shapes = slide.Shapes)
            using (var shape = shapes.AddShape(AutoShapeType.msoShapeRectangle, 10, 20, 100, 50))
            {
                // Starting at -1 tells a handler that never ran apart from an empty selection.
                int selectedShapes = -1;
                // the wrapper goes back to its pool when disposed: the handler is taken off again
                ApplicationWrapper.WindowSelectionChangeEventDelegate handler = selection =>
                {
                    using (var range = selection.ShapeRange)
                    {
                        selectedShapes = range.Count;
                    }
                };
                app.WindowSelectionChangeEvent += handler;

                // The handler is taken off right after Select, so the event has to arrive while
                // Select runs.
                shape.Select();
                app.WindowSelectionChangeEvent -= handler;

                Assert.Equal(1, selectedShapes);
                using (var active = app.GetActiveShapes())
                using (var first = active[0])
                {
                    // The wrappers are compared with IsEqual rather than by reference.
                    Assert.True(first.IsEqual(shape));
                }
            }
        }

        [Fact]
        public void AChartsDataWorkbookIsActivatedWhenItIsFirstRead()
        {
            using (var app = NewPowerPoint())
            using (var presentations = app.Presentations)
            using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            using (var slide = presentation.AddBlankSlide())
            using (var shapes = slide.Shapes)
            using (var shape = shapes.AddChart())
            using (var chart = shape.Chart)
            using (var data = chart.ChartData)
            using (var workbook = data.Workbook)
            {
                // A workbook is present once the chart's data has been read.
                Assert.NotNull(workbook);
            }
        }

        [Fact]
        public void SavingAPresentationReachesThePresentationBeforeSaveEvent()
        {
            string file = Path.Combine(Path.GetTempPath(), "pptword-" + System.Guid.NewGuid().ToString("N") + ".pptx");
            try
            {
                using (var app = NewPowerPoint())
                using (var presentations = app.Presentations)
                using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
                {
                    // The name is taken before SaveAs because saving under a file name can change
                    // it. The handler must report the name from before the save.
                    string name = presentation.Name;
                    string saved = null;
                    // Cancel is left untouched, so the save goes ahead.
                    ApplicationWrapper.PresentationBeforeSaveDelegate handler = (pres, cancel) => saved = pres.Name;
                    app.PresentationBeforeSaveEvent += handler;

                    presentation.SaveAs(file);
                    app.PresentationBeforeSaveEvent -= handler;

                    Assert.Equal(name, saved);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
