using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.ExcelCharting;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.ExcelCopyTrace
{
    // The Excel side of the chart builder (MITEZA.ExcelCharting over MITEZA.Charting): what the builder sends back through the
    // "ChartingAdapter" service goes onto the sheet as a picture carrying its metadata; an edit
    // replaces that picture.
    public class ChartingTests
    {
        // the UI add-in's side of the bridge (the chart builder lives there)
        private class UiAddIn : ISNLOfficeExcel
        {
            public void InvokeAction(string action, string parametersJson) { }
            public void RefreshActiveCells() { }
            public void RefreshSheet() { }
            public void RefreshWorkbook() { }
            public object AutomationAddIn { get { return null; } }
            public void InvokeAsyncAction(string action, string closeIpcEventName) { }
            public object GetSetting(string key) { return null; }
            public void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value) { }
            public void RefreshActiveCells2(string eventName) { }
            public bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow) { return false; }
            public void CloseUiWindow(string uiAction) { }
            public void FocusOnTraceUi() { }
            public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson) { }
            public object OfficeApiSettings() { return null; }
            public void UpdateHostVisibility(string actionaName, bool visibility, string metaData) { }
        }

        /// <summary>
        /// The edit below swaps only the fill colour, so the replacement picture differs in content
        /// from this one but keeps its 400 by 225 size.
        /// </summary>
        private const string Svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"400\" height=\"225\"><rect x=\"10\" y=\"10\" width=\"120\" height=\"80\" fill=\"#336699\"/></svg>";

        /// <summary>
        /// Only chartName is checked once the metadata comes back; the empty page, file and chart
        /// ids are passed through as they are.
        /// </summary>
        private const string InsertMetadata = "{\"operationType\":\"AddChart\",\"chartBuilderData\":{\"panes\":[{\"seriesCollection\":[]}]}," +
                                              "\"applicationInfo\":{\"operationType\":\"AddChart\",\"pageId\":\"\",\"pageName\":\"\",\"fileId\":\"\",\"fileName\":\"\",\"chartId\":\"\",\"chartName\":\"Revenue chart\"}}";

        [Fact]
        public void AnInsertedChartIsAPictureWithItsMetadataAndAnEditReplacesIt()
        {
            SettingsHost.Start();
            var excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
            // The stub is registered as the UI add-in's COM object, so calls across the bridge
            // land on its empty members. A fresh GUID on each run gives each registration its own
            // key.
            excel.COMAddInsObject.Add("WELRINIX.Clients.Office.Excel.ExcelAddIn", System.Guid.NewGuid().ToString("B"), "UI add-in").Object = new UiAddIn();
            using (var app = Application.CreateWrapper(excel))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var a1 = sheet.GetRange("A1"))
                {
                    // The test starts from a known cell selection; after the insert, the new
                    // picture is what counts as selected.
                    a1.Select();
                }
                var adapter = new ExcelChartingAdapter(app);

                adapter.InsertSvgChart(Svg, InsertMetadata);

                string metadata;
                // Inserting leaves the new picture selected, and the helper reads the metadata
                // back from it. So the chart name given in InsertMetadata must come back
                // unchanged.
                Assert.True(ExcelChartingHelper.Instance.IsMITEZAChartSelected(app, out metadata));
                Assert.Contains("\"chartName\":\"Revenue chart\"", metadata);
                using (var shapes = sheet.Shapes)
                {
                    // This is the baseline count: one shape, the inserted picture.
                    Assert.Equal(1, shapes.Count);
                }

                // the builder sends the chart's metadata back with the edited picture
                adapter.EditSvgChart(Svg.Replace("#336699", "#993366"), metadata, null);

                string edited;
                // The edited metadata is not checked here; only the replacement picture being
                // selected is.
                Assert.True(ExcelChartingHelper.Instance.IsMITEZAChartSelected(app, out edited));
                using (var shapes = sheet.Shapes)
                {
                    // The count is still one after the edit, so the edit replaced the picture
                    // instead of adding a second.
                    Assert.Equal(1, shapes.Count);
                }
            }
        }
    }
}
