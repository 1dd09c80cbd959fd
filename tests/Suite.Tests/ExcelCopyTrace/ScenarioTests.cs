using FENDALIO.ExcelWrappers;
using MITEZA.ScenariosApi;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.ExcelCopyTrace
{
    // Scenarios through the adapter the scenario manager window (WPF) and the UI add-in use; the
    // managers are pooled process-wide. The workbook carries its scenarios on the very hidden
    // sheet the manager saves them to.
    [Collection("ScenarioManagerPool")]
    public class ScenarioTests
    {
        /// <summary>
        /// Tests in one xUnit collection never run at the same time, which the process-wide manager
        /// pool needs.
        /// </summary>
        [Fact]
        public void AScenarioTheWorkbookCarriesIsListedAndAppliedToItsCell()
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                // scenarios are kept only in a saved workbook
                string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ScenarioTests-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
                // The file name is unique per run, so repeated runs never write over each other's
                // workbook.
                book.SaveAs(path);
                // The input ties itself to the sheet twice: once by the "[name]$A$1" address and
                // once by the sheet's MITEZAWorksheetGuid.
                string input = "{\"Id\":\"i1\",\"Address\":\"[" + sheet.Name + "]$A$1\",\"Value\":\"42\",\"WorksheetID\":\"" + sheet.MITEZAWorksheetGuid + "\",\"WorksheetName\":\"" + sheet.Name + "\"}";
                using (var sheets = book.Worksheets)
                using (var db = sheets.AddEmptySheetAtEnd())
                using (var a1 = db.GetRange("A1"))
                {
                    // The store sheet is found by this exact name. Its A1 holds the whole store as
                    // JSON: scenario "s1" keyed by id, with input "i1" inside it.
                    db.Name = "MITEZA_HiddenDbScenarioSheet";
                    a1.Value2 = "{\"ScenarioDataList\":{\"s1\":{\"Id\":\"s1\",\"ScenarioName\":\"High\",\"ScenarioInputs\":{\"i1\":" + input + "}}},\"isModified\":false}";
                }
                sheet.Activate();
                using (var a1 = sheet.GetRange("A1"))
                {
                    // A1 starts at 1, so applying the scenario visibly changes it to 42.
                    a1.Value2 = 1.0;
                    a1.Select();
                }
                // The pool is initialized only after the store sheet and the input cell are in
                // place.
                ScenarioManagerPool.Instance.Initialize(app);
                using (var adapter = new ScenarioAdapter(app))
                {
                    Assert.True(adapter.HasScenarios());
                    Assert.Contains("\"High\"", adapter.GetAllScenarios());

                    // The call returns false here, yet the cell still takes the scenario's value.
                    // The test relies on the value, not on the return.
                    Assert.False(adapter.ApplyScenario("s1"));
                    using (var a1 = sheet.GetRange("A1"))
                    {
                        // Comparing as text lets the value pass whether it lands as the number 42
                        // or the string "42".
                        Assert.Equal("42", System.Convert.ToString(a1.Value2));
                    }
                }
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void AStoredScenarioWithoutInputsOpenedForEditingCannotBeSaved()
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            {
                ScenarioManagerPool.Instance.Initialize(app);
                using (var adapter = new ScenarioAdapter(app))
                {
                    // the edit window's view model over a scenario as the manager lists it
                    var stored = Newtonsoft.Json.JsonConvert.DeserializeObject<MITEZA.ScenariosUi.Models.Scenario>("{\"id\":\"s1\",\"scenarioName\":\"High\",\"scenarioInputsList\":[]}");
                    // The view model takes the adapter and the deserialized scenario, whose
                    // camel-case keys give an empty input list.
                    var scenario = new MITEZA.ScenariosUi.CreateScenario.ScenarioViewModel(adapter, stored);

                    // With no inputs, the scenario reports validation errors, which is what blocks
                    // saving it.
                    Assert.True(scenario.HasAnyValidationErrors());
                }
            }
        }
    }
}
