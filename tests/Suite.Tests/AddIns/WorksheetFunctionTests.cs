using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Practices.Unity;
using Newtonsoft.Json.Linq;
using OfficeHost;
using Servers;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Excel.Models;
using Xunit;
using ExcelInterop = Microsoft.Office.Interop.Excel;

namespace Suite.Tests.AddIns
{
    /// <summary>
    /// The Excel add-in's worksheet functions, as a user works them in the example: Excel with the WELRINIX
    /// add-in and its functions' automation add-in, the server stand-ins on a free port that the add-in's local
    /// settings (the example's, beside it) name for the run.
    /// </summary>
    public class WorksheetFunctionTests
    {
        /// <summary>
        /// Office's part, run in an application domain of its own (the add-in's start fills process-wide state):
        /// what each typed line printed (by its position), then what each named cell shows.
        /// </summary>
        public class Session : MarshalByRefObject
        {
            /// <summary>
            /// Returns one dictionary with several kinds of keys: "0" to "n-1" hold the text each
            /// line added to the output, each requested cell key holds "Value2|Formula", and
            /// "automation add-in", "function errors" and "output" hold whole-run facts. It runs
            /// inside the domain the static Run creates.
            /// </summary>
            public Dictionary<string, string> Run(int port, string[] lines, string[] cells)
            {
                // the add-in's waits hold pool threads; at the pool's minimum (the cores) its storage events queue
                // behind them for long: the process's minimum is raised for the run and put back after it
                int workers, ports;
                ThreadPool.GetMinThreads(out workers, out ports);
                // Math.Max only ever raises the minimum: 8 workers becomes 16, while 32 stays 32;
                // the completion-port minimum is passed back unchanged.
                ThreadPool.SetMinThreads(Math.Max(workers, 16), ports);
                try
                {
                    // The servers live until the end of this block, so Office can still reach them
                    // while results are read and while it quits.
                    using (var servers = new ServerHost(port).Start())
                    {
                        var output = new StringWriter();
                        var office = new Office("Excel", output);
                        office.Start();
                        var shown = new Dictionary<string, string>();
                        for (int i = 0; i < lines.Length; i++)
                        {
                            string line = lines[i];
                            // The output's length before the line marks where that line's text
                            // starts: if it is 40 characters before and 55 after, the 15 new
                            // characters are stored under the line's index.
                            int printed = output.ToString().Length;
                            // "sheet " is six characters, so "sheet Sheet1" activates the
                            // worksheet named "Sheet1". "new sheet" adds one. Every other line
                            // (select, type, signin, menu) goes to Office's own command handling.
                            if (line.StartsWith("sheet ", StringComparison.Ordinal))
                            {
                                ((ExcelInterop.Worksheet)office.Application.ActiveWorkbook.Worksheets[line.Substring(6)]).Activate();
                            }
                            else if (line == "new sheet")
                            {
                                // Excel makes an added worksheet the active one, so the lines
                                // after "new sheet" select and type on it; in the tests that is
                                // how "Sheet2" gets its cell.
                                office.Application.ActiveWorkbook.Worksheets.Add();
                            }
                            else
                            {
                                office.Execute(line);
                            }
                            shown[i.ToString(CultureInfo.InvariantCulture)] = output.ToString().Substring(printed);
                        }

                        ExcelInterop.Workbook book = office.Application.ActiveWorkbook;
                        foreach (string cell in cells)
                        {
                            // A key such as "Sheet1!B2" splits into the sheet name and the
                            // address; a key without '!' has no second part and throws.
                            string[] parts = cell.Split('!');
                            ExcelInterop.Range range = ((ExcelInterop.Worksheet)book.Worksheets[parts[0]]).Range[parts[1]];
                            // The invariant culture keeps a decimal point in numbers, and
                            // Convert.ToString turns a null Value2 into an empty string, which
                            // gives results such as "|=B2*2".
                            shown[cell] = Convert.ToString(range.Value2, CultureInfo.InvariantCulture) + "|" + range.Formula;
                        }
                        object excelAddIn = "WELRINIX.Clients.Office.Excel.ExcelAddIn";
                        // COMAddIns.Item takes its key by reference, which is why the name is held
                        // in an object variable first.
                        shown["automation add-in"] = ((FENDALIO.Interfaces.ISNLOfficeExcel)office.COMAddIns.Item(ref excelAddIn).Object).AutomationAddIn.GetType().FullName;
                        // The errors are read from the storage folder registered under
                        // "errors\functions" in the function model's container; the default is
                        // null when no "errors" item was stored, and the tests parse the stored
                        // text as JSON with an "errors" array.
                        shown["function errors"] = ((ExcelModel)office.COMAddIns.Item(ref excelAddIn).Object).FunctionModel.UnityContainer
                            .Resolve<StorageFolder>(@"errors\functions").GetStoreItemValue<string>("errors", null);
                        shown["output"] = output.ToString();
                        office.Quit();
                        return shown;
                    }
                }
                finally
                {
                    // The thread pool is shared by the whole process, not only by the test's
                    // domain, so the original minimum is put back even when the run throws.
                    ThreadPool.SetMinThreads(workers, ports);
                }
            }
        }

        /// <summary>
        /// Runs with the settings text unchanged apart from the port.
        /// </summary>
        private static Dictionary<string, string> Run(string[] lines, params string[] cells)
        {
            return Run(settings => settings, lines, cells);
        }

        /// <summary>
        /// editSettings receives the text after the port has already been replaced, so an edit can
        /// rely on the new address being in place.
        /// </summary>
        private static Dictionary<string, string> Run(Func<string, string> editSettings, string[] lines, params string[] cells)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WELRINIX.Clients.Office.Excel.dll.settings");
            string settings = File.ReadAllText(settingsFile);
            File.WriteAllText(settingsFile, editSettings(settings.Replace("127.0.0.1:8766", "127.0.0.1:" + port)));
            // The new domain reuses this domain's setup, so it loads the same assemblies and the
            // add-in reads the settings file just rewritten in the same base directory.
            var domain = AppDomain.CreateDomain("WorksheetFunctions", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var session = (Session)domain.CreateInstanceAndUnwrap(typeof(Session).Assembly.FullName, typeof(Session).FullName);
                return session.Run(port, lines, cells);
            }
            finally
            {
                AppDomain.Unload(domain);
                File.WriteAllText(settingsFile, settings);
            }
        }

        [Fact]
        public void RefreshOfTheSelectedCellsTheSheetOrTheWorkbookFetchesTheFunctionsInItsScopeFromTheFunctionsService()
        {
            // Keys follow line positions: sign-in is "2", the first cell refresh "3", the cell
            // refresh with A1 selected "7", the sheet refresh "8", the second sheet refresh "13"
            // and the workbook refresh "14".
            var shown = Run(new[]
            {
                "select B2", "type =MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", "signin analyst", "menu menurefreshdatacell",
                "select B3", "type =MELMEFEN(\"MSFT\",\"IQ_COMPANY_NAME\")", "select A1", "menu menurefreshdatacell", "menu menurefreshdatasheet",
                "new sheet", "select A1", "type =MELMEFEN(\"MSFT\",\"IQ_NI\")", "sheet Sheet1", "menu menurefreshdatasheet", "menu menurefreshdatawb",
            }, "Sheet1!B2", "Sheet1!B3", "Sheet2!A1");

            // "failed:" is checked against the whole output, so no line of the run may report a
            // failure.
            Assert.DoesNotContain("failed:", shown["output"]);
            // the Excel add-in reaches the functions' add-in as Excel has it loaded
            Assert.Equal("WELRINIX.Clients.Office.Excel.Functions.Functions", shown["automation add-in"]);
            Assert.Contains("signed in as analyst: the token reached WELRINIX.Clients.Office.Excel.ExcelAddIn", shown["2"]);
            // typed, a function waits for a refresh (data requests are not allowed); the refresh of its cell fetches it
            Assert.Contains("Sheet1!B2: '' -> '=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\") = #PEND'", shown["1"]);
            Assert.Contains("Sheet1!B2: '=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\") = #PEND' -> '=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\") = 62753'", shown["3"]);
            // a cell outside the selection waits for the sheet's refresh; a cell of another sheet for the workbook's
            Assert.DoesNotContain("Sheet1!B3", shown["7"]);
            Assert.Contains("Sheet1!B3: '=MELMEFEN(\"MSFT\",\"IQ_COMPANY_NAME\") = #PEND' -> '=MELMEFEN(\"MSFT\",\"IQ_COMPANY_NAME\") = Microsoft Corporation'", shown["8"]);
            // At "13" Sheet1 is active again, so the sheet refresh leaves Sheet2's cell pending;
            // only the workbook refresh at "14" fetches it.
            Assert.DoesNotContain("Sheet2!A1", shown["13"]);
            Assert.Contains("Sheet2!A1: '=MELMEFEN(\"MSFT\",\"IQ_NI\") = #PEND' -> '=MELMEFEN(\"MSFT\",\"IQ_NI\") = 88136'", shown["14"]);
            Assert.Equal("62753|=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", shown["Sheet1!B2"]);
            Assert.Equal("88136|=MELMEFEN(\"MSFT\",\"IQ_NI\")", shown["Sheet2!A1"]);
        }

        [Fact]
        public void AnInvalidIdentifiersErrorIsKeptUnderTheFunctionErrorsWhileTheOtherCellsOfTheRefreshGetTheirValues()
        {
            var shown = Run(new[]
            {
                "select B2", "type =MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", "select B3", "type =MELMEFEN(\"NOSUCH\",\"IQ_TOTAL_REV\")",
                "signin analyst", "menu menurefreshdatasheet",
            }, "Sheet1!B2", "Sheet1!B3");

            Assert.DoesNotContain("failed:", shown["output"]);
            Assert.Equal("62753|=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", shown["Sheet1!B2"]);
            // the functions service's message: in the cell, and kept for the error summary
            Assert.Equal("Invalid identifier: NOSUCH|=MELMEFEN(\"NOSUCH\",\"IQ_TOTAL_REV\")", shown["Sheet1!B3"]);
            // Exactly one entry is stored: B3's. B2's valid function does not add one.
            JToken error = Assert.Single(JObject.Parse(shown["function errors"])["errors"]);
            Assert.Equal("MELMEFEN Sheet1!B3 Invalid identifier: NOSUCH", error["name"] + " " + error["sheet"] + "!" + error["site"] + " " + error["errorMessage"]);
        }

        [Fact]
        public void AnErrorWhoseMessageHoldsBracesIsKeptUnderTheFunctionErrors()
        {
            var shown = Run(new[]
            {
                "select B3", "type =MELMEFEN(\"{IBM}\",\"IQ_TOTAL_REV\")", "signin analyst", "menu menurefreshdatasheet",
            }, "Sheet1!B3");

            Assert.DoesNotContain("failed:", shown["output"]);
            // The braces pass unchanged into both the cell's text and the stored error message.
            Assert.Equal("Invalid identifier: {IBM}|=MELMEFEN(\"{IBM}\",\"IQ_TOTAL_REV\")", shown["Sheet1!B3"]);
            JToken error = Assert.Single(JObject.Parse(shown["function errors"])["errors"]);
            Assert.Equal("MELMEFEN Sheet1!B3 Invalid identifier: {IBM}", error["name"] + " " + error["sheet"] + "!" + error["site"] + " " + error["errorMessage"]);
        }

        [Fact]
        public void ConvertToValuesReplacesTheFunctionsOfTheSelectionOrTheSheetWithTheirValues()
        {
            // The cell conversion at "9" runs with B2 selected, and the sheet conversion then runs
            // at "10".
            var shown = Run(new[]
            {
                "select B2", "type =MELMEFEN(\"IBM\",\"IQ_NI\")", "select B3", "type =MELMEFEN(\"MSFT\",\"IQ_TOTAL_REV\")", "select B4", "type =B2*2",
                "signin analyst", "menu menurefreshdatasheet", "select B2", "menu menuunlinkdatacell", "menu menuunlinkdatasheet",
            }, "Sheet1!B2", "Sheet1!B3", "Sheet1!B4");

            Assert.DoesNotContain("failed:", shown["output"]);
            // the selected cell keeps its value without the function, the other cells keep their formulas
            Assert.Contains("Sheet1!B2: '=MELMEFEN(\"IBM\",\"IQ_NI\") = 7502' -> '7502'", shown["9"]);
            Assert.DoesNotContain("Sheet1!B3", shown["9"]);
            // the sheet's: every function of the add-in; other formulas stay
            Assert.Equal("7502|7502", shown["Sheet1!B2"]);
            Assert.Equal("245122|245122", shown["Sheet1!B3"]);
            // B4 holds a plain Excel formula, not the add-in's function, so both conversions leave
            // its formula in place.
            Assert.Equal("|=B2*2", shown["Sheet1!B4"]);
        }

        [Fact]
        public void ALegacyDecimalResultKeepsItsPointUnderACommaCulture()
        {
            // A numeric legacy value whose text uses a decimal point.
            var result = new WELRINIX.Clients.Office.Excel.Legacy.Results.ScalarResult
            {
                Value = new WELRINIX.Clients.Office.Excel.Legacy.Results.Value { DataType = WELRINIX.Clients.Office.Excel.Legacy.Results.DataTypeId.Numeric, StringValue = "1234.56" }
            };
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses ',' for decimals and '.' for grouping, so parsing "1234.56" by the
            // current culture would give 123456 instead of 1234.56.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var response = new WELRINIX.Clients.Office.Excel.Legacy.LegacyResultVisitor(null).Visit(result);
                // The result is an object array whose first element is a jagged array of data
                // structures; the first row's first cell carries the parsed number.
                Assert.Equal(1234.56, ((WELRINIX.Services.Common.Client.DataContract.DataFormatStructure[][])((object[])response.Result)[0])[0][0].Data);
            }
            finally
            {
                // The culture belongs to the thread, so it is restored for the tests that run on
                // it later.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheFunctionsServiceGetsTheFunctionsTheFlagReadAfterSignInNames()
        {
            // no setting names the functions of that service: the flag service's answer for the signed-in user does
            var shown = Run(settings => Regex.Replace(settings, "<GenixDelegatedFunctions>.*</GenixDelegatedFunctions>", string.Empty), new[]
            {
                "select B2", "type =MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", "signin analyst", "menu menurefreshdatacell",
            }, "Sheet1!B2");

            Assert.DoesNotContain("failed:", shown["output"]);
            Assert.Equal("62753|=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", shown["Sheet1!B2"]);
        }
    }
}
