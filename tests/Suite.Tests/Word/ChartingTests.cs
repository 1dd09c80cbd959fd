using FENDALIO.WordWrappers;
using MITEZA.WordCharting;
using Xunit;

namespace Suite.Tests.Word
{
    // The Word side of the chart builder (MITEZA.WordCharting over MITEZA.Charting): the SVG the builder returns goes into the document as a picture
    // that carries its metadata, and is then recognised as a chart.
    public class ChartingTests
    {
        /// <summary>
        /// The width of 400 is what the chart's metadata reports as chartWidth after insertion.
        /// </summary>
        private const string Svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"400\" height=\"225\"><rect x=\"10\" y=\"10\" width=\"120\" height=\"80\" fill=\"#336699\"/></svg>";

        /// <summary>
        /// This metadata carries no chartId; after insertion the metadata read back has one, and an
        /// edit gives a new one.
        /// </summary>
        private const string Metadata = "{\"operationType\":\"AddChart\",\"chartBuilderData\":{\"panes\":[{\"seriesCollection\":[]}]}," +
                                        "\"applicationInfo\":{\"pageId\":\"\",\"fileId\":\"\",\"chartName\":\"Revenue chart\"}}";

        private static string ChartId(string metadata)
        {
            // The cast yields null if applicationInfo has no chartId.
            return (string)Newtonsoft.Json.Linq.JObject.Parse(metadata)["applicationInfo"]["chartId"];
        }

        [Fact]
        public void InsertedSvgChartIsAPictureCarryingItsMetadata()
        {
            using (var app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.Word.Application()))
            {
                using (var documents = app.Documents)
                using (documents.AddNewDocument())
                using (var selection = app.Selection)
                {
                    selection.TypeText("Results");
                }

                // The inserted picture is left selected, which IsMITEZAChartSelected relies on.
                WordChartingHelper.Instance.InsertSvgChart(app, Svg, Metadata);

                string metadata;
                Assert.True(WordChartingHelper.Instance.IsMITEZAChartSelected(app, out metadata));
                Assert.Contains("\"chartName\":\"Revenue chart\"", metadata);
                Assert.Contains("\"chartWidth\":400", metadata);
                using (var document = app.ActiveDocument)
                using (var shapes = document.Shapes)
                {
                    // Document.Shapes counts only floating shapes, so one shape means the chart
                    // went in as a single floating picture.
                    Assert.Equal(1, shapes.Count);
                }
            }
        }

        [Fact]
        public void AnEditedChartReplacesItsPictureAndKeepsItsName()
        {
            using (var app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.Word.Application()))
            {
                using (var documents = app.Documents)
                using (documents.AddNewDocument())
                {
                }
                WordChartingHelper.Instance.InsertSvgChart(app, Svg, Metadata);
                string inserted;
                // Its result is not checked here; the metadata read back is what gets handed to
                // the edit.
                WordChartingHelper.Instance.IsMITEZAChartSelected(app, out inserted);

                // the builder hands back the chart's metadata with the new drawing, which takes the old one's place
                WordChartingHelper.Instance.EditChartImage(app, Svg.Replace("#336699", "#993366"), inserted);

                string edited;
                Assert.True(WordChartingHelper.Instance.IsMITEZAChartSelected(app, out edited));
                Assert.Contains("\"chartName\":\"Revenue chart\"", edited);
                // The edited chart keeps its name but gets a new chartId.
                Assert.NotEqual(ChartId(inserted), ChartId(edited));
                using (var document = app.ActiveDocument)
                using (var shapes = document.Shapes)
                {
                    // Still one shape: the old picture is removed, not kept beside the new one.
                    Assert.Equal(1, shapes.Count);
                }
            }
        }

        [Fact]
        public void AChartInsertedOverTheSelectedChartTakesItsPlace()
        {
            using (var app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.Word.Application()))
            {
                // the chart goes in below two paragraphs, so its anchor is not at the top of the page
                using (var documents = app.Documents)
                using (documents.AddNewDocument())
                using (var selection = app.Selection)
                {
                    selection.TypeText("Results");
                    selection.TypeParagraph();
                    selection.TypeParagraph();
                }
                WordChartingHelper.Instance.InsertSvgChart(app, Svg, Metadata);
                float left;
                float top;
                using (var document = app.ActiveDocument)
                using (var shapes = document.Shapes)
                using (var shape = shapes[0])
                {
                    left = shape.Left;
                    top = shape.Top;
                }

                // the inserted chart is still selected, so the new drawing replaces it
                WordChartingHelper.Instance.InsertSvgChart(app, Svg.Replace("#336699", "#993366"), Metadata);

                using (var document = app.ActiveDocument)
                using (var shapes = document.Shapes)
                using (var shape = shapes[0])
                {
                    Assert.Equal(1, shapes.Count);
                    // The replacement takes the position of the picture it replaced, not that of a
                    // fresh insertion.
                    Assert.Equal(left, shape.Left);
                    Assert.Equal(top, shape.Top);
                }
            }
        }
    }
}
