using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointCharting;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.PowerPoint
{
    // The PowerPoint side of the chart builder (MITEZA.PowerPointCharting over MITEZA.Charting): the SVG the builder hands back goes onto the slide as a
    // picture carrying its metadata, is then recognised as a chart, and an edit replaces it in place.
    [Collection("Settings")]
    public class ChartBuilderTests
    {
        private const string Svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"400\" height=\"225\"><rect x=\"10\" y=\"10\" width=\"120\" height=\"80\" fill=\"#336699\"/></svg>";

        private const string Metadata = "{\"operationType\":\"AddChart\",\"chartBuilderData\":{\"panes\":[{\"seriesCollection\":[]}]}," +
                                        "\"applicationInfo\":{\"pageId\":\"\",\"fileId\":\"\",\"chartName\":\"Revenue chart\"}}";

        [Fact]
        public void AnInsertedChartIsAPictureCarryingItsMetadataAndAnEditReplacesIt()
        {
            SettingsHost.Start();
            using (var app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.PowerPoint.Application()))
            using (var presentations = app.Presentations)
            using (var presentation = presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            using (var slide = presentation.AddBlankSlide())
            using (var shapes = slide.Shapes)
            {
                var charting = new PowerPointChartingAdapter(app);
                charting.InsertSvgChart(Svg, Metadata);

                string inserted;
                Assert.True(PowerPointChartingHelper.Instance.IsMITEZAChartSelected(app, out inserted));
                Assert.Contains("\"chartName\":\"Revenue chart\"", inserted);
                Assert.Equal(1, shapes.Count);

                // editing the selected chart hands the builder its metadata (as the launch action
                // does), and the builder hands it back with the new drawing
                string toBuilder = PowerPointChartingHelper.Instance.UpdateChartMetaData(inserted, app, "Edit", "EditMITEZAChart");
                charting.EditSvgChart(Svg.Replace("#336699", "#993366"), toBuilder, null);

                string edited;
                Assert.Equal(1, shapes.Count);
                using (var picture = shapes[0])
                {
                    edited = PowerPointChartingHelper.Instance.GetMetadataFromShape(picture);
                }
                Assert.Contains("\"chartName\":\"Revenue chart\"", edited);
            }
        }
    }
}
