using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using OfficeHost;
using Servers;
using Xunit;
using ExcelInterop = Microsoft.Office.Interop.Excel;

namespace Suite.Tests.AddIns
{
    /// <summary>
    /// The Excel add-in's worksheet functions, as a user works them in the example: Excel with the WELRINIX
    /// add-in and its functions' automation add-in, the server stand-ins on the port the example's settings name.
    /// </summary>
    public class WorksheetFunctionTests
    {
        /// <summary>
        /// Office's part, run in an application domain of its own (the add-in's start fills process-wide state):
        /// the typed lines, then what each named cell shows and how many function requests the service answered.
        /// </summary>
        public class Session : MarshalByRefObject
        {
            public Dictionary<string, string> Run(string[] lines, string[] cells)
            {
                using (var servers = new ServerHost(8766).Start())
                {
                    var output = new StringWriter();
                    var office = new Office("Excel", output);
                    office.Start();
                    foreach (string line in lines)
                    {
                        if (line.StartsWith("sheet ", StringComparison.Ordinal))
                        {
                            ((ExcelInterop.Worksheet)office.Application.ActiveWorkbook.Worksheets[line.Substring(6)]).Activate();
                        }
                        else if (line == "new sheet")
                        {
                            office.Application.ActiveWorkbook.Worksheets.Add();
                        }
                        else
                        {
                            office.Execute(line);
                        }
                    }

                    var shown = new Dictionary<string, string>();
                    ExcelInterop.Workbook book = office.Application.ActiveWorkbook;
                    foreach (string cell in cells)
                    {
                        string[] parts = cell.Split('!');
                        ExcelInterop.Range range = ((ExcelInterop.Worksheet)book.Worksheets[parts[0]]).Range[parts[1]];
                        shown[cell] = Convert.ToString(range.Value2, CultureInfo.InvariantCulture) + "|" + range.Formula;
                    }
                    shown["answered"] = servers.Functions.RequestsAnswered.ToString(CultureInfo.InvariantCulture);
                    shown["output"] = output.ToString();
                    office.Quit();
                    return shown;
                }
            }
        }

        private static Dictionary<string, string> Run(string[] lines, params string[] cells)
        {
            var domain = AppDomain.CreateDomain("WorksheetFunctions", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var session = (Session)domain.CreateInstanceAndUnwrap(typeof(Session).Assembly.FullName, typeof(Session).FullName);
                return session.Run(lines, cells);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void RefreshOfTheSelectedCellsTheSheetOrTheWorkbookFetchesTheFunctionsInItsScopeFromTheFunctionsService()
        {
            var shown = Run(new[]
            {
                "select B2", "type =MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", "signin analyst", "menu menurefreshdatacell",
                "select B3", "type =MELMEFEN(\"MSFT\",\"IQ_COMPANY_NAME\")", "select A1", "menu menurefreshdatacell", "menu menurefreshdatasheet",
                "new sheet", "select A1", "type =MELMEFEN(\"MSFT\",\"IQ_NI\")", "sheet Sheet1", "menu menurefreshdatasheet", "menu menurefreshdatawb",
            }, "Sheet1!B2", "Sheet1!B3", "Sheet2!A1");

            string output = shown["output"], n = Environment.NewLine;
            Assert.DoesNotContain("failed:", output);
            Assert.Contains("signed in as analyst: the token reached WELRINIX.Clients.Office.Excel.ExcelAddIn", output);
            // typed, a function waits for a refresh (data requests are not allowed); the refresh of its cell fetches it
            Assert.Contains("WELRINIX > Refresh Selected Cells" + n + "  Sheet1!B2: '=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\") = #PEND' -> '=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\") = 62753'", output);
            // a cell outside the selection waits for the sheet's refresh; a cell of another sheet for the workbook's
            Assert.Contains("WELRINIX > Refresh Selected Cells" + n + "WELRINIX > Refresh Sheet" + n + "  Sheet1!B3: '=MELMEFEN(\"MSFT\",\"IQ_COMPANY_NAME\") = #PEND' -> '=MELMEFEN(\"MSFT\",\"IQ_COMPANY_NAME\") = Microsoft Corporation'", output);
            Assert.Contains("WELRINIX > Refresh Sheet" + n + "WELRINIX > Refresh Workbook" + n + "  Sheet2!A1: '=MELMEFEN(\"MSFT\",\"IQ_NI\") = #PEND' -> '=MELMEFEN(\"MSFT\",\"IQ_NI\") = 88136'", output);
            Assert.Equal("62753|=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", shown["Sheet1!B2"]);
            Assert.Equal("88136|=MELMEFEN(\"MSFT\",\"IQ_NI\")", shown["Sheet2!A1"]);
        }

        [Fact]
        public void ConvertToValuesReplacesTheFunctionsOfTheSelectionOrTheSheetWithTheirValues()
        {
            var shown = Run(new[]
            {
                "select B2", "type =MELMEFEN(\"IBM\",\"IQ_NI\")", "select B3", "type =MELMEFEN(\"MSFT\",\"IQ_TOTAL_REV\")", "select B4", "type =B2*2",
                "signin analyst", "menu menurefreshdatasheet", "select B2", "menu menuunlinkdatacell", "menu menuunlinkdatasheet",
            }, "Sheet1!B2", "Sheet1!B3", "Sheet1!B4");

            string output = shown["output"], n = Environment.NewLine;
            Assert.DoesNotContain("failed:", output);
            // the selected cell keeps its value without the function, the other cells keep their formulas
            Assert.Contains("WELRINIX > Convert Selected Cells to Values" + n + "  Sheet1!B2: '=MELMEFEN(\"IBM\",\"IQ_NI\") = 7502' -> '7502'" + n + "WELRINIX > Convert Sheet to Values" + n, output);
            // the sheet's: every function of the add-in; other formulas stay
            Assert.Equal("7502|7502", shown["Sheet1!B2"]);
            Assert.Equal("245122|245122", shown["Sheet1!B3"]);
            Assert.Equal("|=B2*2", shown["Sheet1!B4"]);
        }
    }
}
