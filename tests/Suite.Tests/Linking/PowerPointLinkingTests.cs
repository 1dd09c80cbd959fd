/*
 * Runs the PowerPoint linking commands against a range copied from Excel: paste as picture, table,
 * chart or text; update after the source changes; listing, validating, updating and unlinking
 * through ApiPptLinkAdapter; highlight; navigation; go to source; change of source; and Excel's
 * send-to and fit-to-shape. Each test first calls LinkingJobsTests.CopyFromExcel to put one link
 * on LinkClipboard. PowerPoint() then opens a presentation and initializes the process-wide
 * ApiPptLinksManager and PowerPointLinkingAdapterFactory with it. Tests that update, validate or
 * go to source run inside WithExcelToolsInstalled, which writes a registry key and deletes it
 * afterwards, and most of them also hold a ProgramTrace, which saves the TraceLogger fields and
 * restores them. TableText flattens a pasted table into "cell;" pieces, row by row, and that
 * string is what the assertions compare.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Logging;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using Microsoft.Office.Core.StandIn;
using Microsoft.Win32;
using MITEZA.PowerPointLinkingApi;
using Newtonsoft.Json.Linq;
using Xunit;
using ExcelApplication = FENDALIO.ExcelWrappers.Application;

namespace Suite.Tests.Linking
{
    // An Excel range linked into PowerPoint, as the PowerPoint linking commands run it (MITEZA.PowerPointLinkingApi actions
    // over FENDALIO.PowerPointLinking) on the Excel and PowerPoint stand-ins. The link clipboard and the link managers are
    // one per process, so these run with the other linking tests, one after another.
    [Collection("WordTools")]
    public class PowerPointLinkingTests
    {
        // PowerPoint with the UI add-in beside it and a presentation, its link managers started as
        // the PowerPoint API starts them
        private static ApplicationWrapper PowerPoint()
        {
            // The host gets the same add-in setup as the Word tests, reusing
            // LinkingJobsTests.UiAddIn, with Object set before Connect.
            var host = new Microsoft.Office.Interop.PowerPoint.Application();
            var addIn = ((COMAddInsStandIn)host.COMAddIns).Add("WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn", null, null);
            addIn.Object = new LinkingJobsTests.UiAddIn();
            addIn.Connect = true;
            var powerPoint = ApplicationWrapper.CreateWrapper(host);
            // The presentation's wrapper is disposed immediately, while the presentation stays
            // open as the active one.
            using (var presentations = powerPoint.Presentations)
            using (presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            {
            }
            // Both managers are one per process, so every test initializes them again with its own
            // PowerPoint, once a presentation exists.
            ApiPptLinksManager.Instance.Initialize(powerPoint);
            PowerPointLinkingAdapterFactory.Instance.Initialize(powerPoint);
            return powerPoint;
        }

        // a new slide, shown with nothing selected on it
        private static SlideWrapper NewSlide(ApplicationWrapper powerPoint)
        {
            SlideWrapper slide;
            // The presentation wrapper is released, but the slide wrapper is returned and the
            // caller must dispose it.
            using (var presentation = powerPoint.ActivePresentation)
            {
                slide = presentation.AddBlankSlide();
            }
            // The slide is selected and then the selection is cleared, so a paste lands on the
            // slide itself rather than on a selected shape.
            slide.Select();
            using (var window = powerPoint.ActiveWindow)
            using (var selection = window.Selection)
            {
                selection.Unselect();
            }
            return slide;
        }

        private static PasteIntoActivePowerPointSelectionAutomationAction PasteCommand(ApplicationWrapper powerPoint, DestinationType type)
        {
            // The action name is the enum's name, for example "PasteRangeAsTable", in the
            // "LINKING" group.
            return new PasteIntoActivePowerPointSelectionAutomationAction(powerPoint, type, type.ToString(), "LINKING");
        }

        private static ShapeWrapper OnlyShape(SlideWrapper slide)
        {
            using (var shapes = slide.Shapes)
            {
                // Requiring exactly one shape means a paste or update that added a second shape,
                // instead of changing the first, fails here. The returned shape is disposed by the
                // caller.
                Assert.Equal(1, shapes.Count);
                return shapes[0];
            }
        }

        internal static string TableText(ShapeWrapper shape)
        {
            string text = "";
            using (var table = shape.Table)
            using (var rows = table.Rows)
            using (var columns = table.Columns)
            {
                // PowerPoint table rows and columns are 1-based, so both loops run from 1 to Count
                // inclusive.
                for (int row = 1; row <= rows.Count; row++)
                {
                    for (int column = 1; column <= columns.Count; column++)
                    {
                        using (var cell = table.Cell(row, column))
                        using (var cellShape = cell.Shape)
                        {
                            // Zero-width spaces are trimmed from both ends of each cell, and every
                            // cell ends with ';'. A table from A1:B3 reads
                            // "Revenue;120;Cost;80;Profit;40;".
                            text += cellShape.TextFrame.TextRange.Text.Trim('\u200B') + ";";
                        }
                    }
                }
            }
            return text;
        }

        [Fact]
        public void ACopiedRangeIsOfferedAsPictureTableAndChart()
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (NewSlide(powerPoint))
            {
                // Each paste kind is only asked whether it can run, so nothing is pasted and the
                // slide stays empty.
                Assert.True(PasteCommand(powerPoint, DestinationType.PasteRangeAsPicture).CanExecuteAction(true));
                Assert.True(PasteCommand(powerPoint, DestinationType.PasteRangeAsTable).CanExecuteAction(true));
                Assert.True(PasteCommand(powerPoint, DestinationType.PasteRangeAsChart).CanExecuteAction(true));
            }
        }

        [Theory]
        [InlineData(DestinationType.PasteRangeAsTable)]
        [InlineData(DestinationType.PasteRangeAsChart)]
        public void ARangePastedAsTableOrChartCarriesItsLink(DestinationType type)
        {
            ExcelApplication excel;
            // A1:B3 copies the three labels together with column B: 120, 80 and 40.
            LinkingJobsTests.CopyFromExcel("A1:B3", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (var slide = NewSlide(powerPoint))
            {
                // The link's name is read from the clipboard before the paste so it can be
                // compared with the name stored on the shape.
                string name = LinkClipboard.Instance.GetClipboardData<LinkInfo[]>().Single().Name;

                PasteCommand(powerPoint, type).Execute();

                using (var shape = OnlyShape(slide))
                {
                    // The link is read back from the shape's tag under LinkInfo.TagName. A
                    // DestinationId other than -1 shows that the paste recorded one.
                    var link = new LinkInfo(shape.GetTag(LinkInfo.TagName));
                    Assert.Equal(name, link.Name);
                    Assert.NotEqual(-1, link.DestinationId);
                    if (type == DestinationType.PasteRangeAsTable)
                    {
                        Assert.Equal("Revenue;120;Cost;80;Profit;40;", TableText(shape));
                    }
                    else
                    {
                        Assert.True(shape.HasChart);
                    }
                }
            }
        }

        // the Excel tools installed to load with Excel (the add-in's LoadBehavior 3), as an update
        // and go to source check before they open the source; taken off again afterwards
        internal static void WithExcelToolsInstalled(Action run)
        {
            // Combines into Software\Microsoft\Office\Excel\Addins\MITEZA.ExcelShell under
            // HKEY_CURRENT_USER.
            string key = Path.Combine(@"Software\Microsoft\Office", Path.Combine(@"Excel\Addins", "MITEZA.ExcelShell"));
            using (var addIn = Registry.CurrentUser.CreateSubKey(key))
            {
                addIn.SetValue("LoadBehavior", 3);
            }
            // DeleteSubKeyTree sits in finally, so a failing assertion inside run still removes
            // the key and its values.
            try
            {
                run();
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key);
            }
        }

        // a range pasted as a table on a new slide (selected after the paste)
        private static SlideWrapper PastedTable(ApplicationWrapper powerPoint)
        {
            var slide = NewSlide(powerPoint);
            // A table paste onto the fresh, unselected slide that NewSlide returns.
            PasteCommand(powerPoint, DestinationType.PasteRangeAsTable).Execute();
            return slide;
        }

        // the source's B1 changed to the given value and saved
        internal static void ChangeSource(ExcelApplication excel, double revenue)
        {
            using (var books = excel.Workbooks)
            using (var book = books[0])
            using (var sheet = book.ActiveSheet)
            {
                using (var cell = sheet.GetRange("B1"))
                {
                    // B1 holds Revenue's 120 in the copied block, and only this cell changes.
                    cell.Value2 = revenue;
                }
                // Saving puts the new value into the workbook file as well as into the open book.
                book.Save();
            }
        }

        // The PowerPoint API starts the program's trace at its start (at the registry's default
        // level, off) before a link update can run. The trace is process-wide and set up once, and
        // the logging tests start it themselves: it is put back as it was found.
        internal sealed class ProgramTrace : IDisposable
        {
            /// <summary>
            /// Reflection gathers every field of TraceLogger, static or instance and including
            /// non-public ones, that is not readonly, so the whole assignable state can be saved
            /// and restored.
            /// </summary>
            private readonly FieldInfo[] _fields = typeof(TraceLogger).GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Where(f => !f.IsInitOnly).ToArray();
            private readonly object[] _found;

            public ProgramTrace()
            {
                // The values are captured before Inilialize changes them. GetValue ignores its
                // object argument for static fields, so one call covers both kinds.
                _found = _fields.Select(f => f.GetValue(TraceLogger.Instance)).ToArray();
                string folder = Path.Combine(Path.GetTempPath(), "PowerPointLinkingTrace" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // Each instance gets a new temp folder, and the trace starts at level 0.
                TraceLogger.Instance.Inilialize(folder, 0);
            }

            public void Dispose()
            {
                // The field is looked up by name, and Single throws if there is no field with that
                // name.
                FieldInfo listener = _fields.Single(f => f.Name == "s_xmlListener");
                // If Inilialize put in a different listener object, that listener is closed before
                // the old value is written back. If the object is the one that was found, it is
                // left open.
                if (listener.GetValue(null) != _found[Array.IndexOf(_fields, listener)])
                {
                    ((TraceListener)listener.GetValue(null)).Close();
                }
                for (int i = 0; i < _fields.Length; i++)
                {
                    // Every saved field is written back, both static and instance, on
                    // TraceLogger.Instance.
                    _fields[i].SetValue(TraceLogger.Instance, _found[i]);
                }
            }
        }

        /// <summary>
        /// Copies A1:B3, pastes it as a table, changes B1 to 150, runs the update named by command
        /// and returns the table's text. The text is captured in a local because
        /// WithExcelToolsInstalled takes an Action, which has no result.
        /// </summary>
        private static string UpdateAfterSourceChange(string command)
        {
            string text = null;
            WithExcelToolsInstalled(() =>
            {
                ExcelApplication excel;
                LinkingJobsTests.CopyFromExcel("A1:B3", out excel);
                using (excel)
                using (new ProgramTrace())
                using (var powerPoint = PowerPoint())
                using (var slide = PastedTable(powerPoint))
                {
                    ChangeSource(excel, 150);
                    // The strings match the theory data. Any string that is neither
                    // "UpdateSelection" nor "UpdateSlide", such as "UpdatePresentation", runs the
                    // presentation update.
                    if (command == "UpdateSelection")
                    {
                        new UpdateActivePowerPointSelectionAutomationAction(powerPoint).Execute();
                    }
                    else if (command == "UpdateSlide")
                    {
                        new UpdateActiveSlideAutomationAction(powerPoint).Execute();
                    }
                    else
                    {
                        new UpdateActivePresentationAutomationAction(powerPoint).Execute();
                    }
                    using (var shape = OnlyShape(slide))
                    {
                        text = TableText(shape);
                    }
                }
            });
            return text;
        }

        [Theory]
        [InlineData("UpdateSelection")]
        [InlineData("UpdateSlide")]
        [InlineData("UpdatePresentation")]
        public void AnUpdateShowsTheSourcesNewValue(string command)
        {
            // Only B1 changed, from 120 to 150, so every other cell keeps its pasted value.
            Assert.Equal("Revenue;150;Cost;80;Profit;40;", UpdateAfterSourceChange(command));
        }

        // A row inserted in the source as a user inserts it in Excel grows the link's name over it, a
        // row deleted shrinks it: an update of the slide takes the source's new size.
        [Fact]
        public void AnUpdateAfterARowIsInsertedOrDeletedInTheSourceResizesTheTable()
        {
            WithExcelToolsInstalled(() =>
            {
                ExcelApplication excel;
                LinkingJobsTests.CopyFromExcel("A1:B3", out excel);
                using (excel)
                using (new ProgramTrace())
                using (var powerPoint = PowerPoint())
                using (var slide = PastedTable(powerPoint))
                using (var books = excel.Workbooks)
                using (var book = books[0])
                using (var sheet = book.ActiveSheet)
                {
                    using (var cell = sheet.GetRange("A2"))
                    using (var row = cell.EntireRow)
                    {
                        // Inserting a whole row at row 2 moves Cost and Profit down to rows 3 and
                        // 4, so the linked block grows from three rows to four.
                        row.Insert();
                    }
                    using (var values = sheet.GetRange("A2:B2"))
                    {
                        // Fills the new row 2 with "Tax" and 10.
                        values.Value2 = new object[,] { { "Tax", 10.0 } };
                    }
                    book.Save();
                    new UpdateActiveSlideAutomationAction(powerPoint).Execute();
                    using (var shape = OnlyShape(slide))
                    {
                        // After the update the table has four rows, with Tax in second place.
                        Assert.Equal("Revenue;120;Tax;10;Cost;80;Profit;40;", TableText(shape));
                    }

                    using (var cell = sheet.GetRange("A3"))
                    using (var row = cell.EntireRow)
                    {
                        // After the insert, row 3 holds Cost, so deleting it leaves Revenue, Tax
                        // and Profit.
                        row.Delete();
                    }
                    book.Save();
                    new UpdateActiveSlideAutomationAction(powerPoint).Execute();
                    using (var shape = OnlyShape(slide))
                    {
                        Assert.Equal("Revenue;120;Tax;10;Profit;40;", TableText(shape));
                    }
                }
            });
        }

        [Fact]
        public void TheLinkedItemManagerListsTheLinkBySourceAndUpdatesIt()
        {
            WithExcelToolsInstalled(() =>
            {
                ExcelApplication excel;
                LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
                using (excel)
                using (new ProgramTrace())
                using (var powerPoint = PowerPoint())
                using (var slide = PastedTable(powerPoint))
                {
                    // The adapter speaks in JSON strings, both for arguments and for results.
                    // Cleanup runs in finally whether or not the assertions pass.
                    var adapter = new ApiPptLinkAdapter();
                    try
                    {
                        // GetAllLinksBySource returns a JSON array of sources, each with a
                        // "linksInSource" array. Exactly one source holding one link is expected.
                        var source = (JObject)JArray.Parse(adapter.GetAllLinksBySource(true)).Single();
                        var link = (JObject)((JArray)source["linksInSource"]).Single();
                        // The copied A1:B2 is listed in its absolute form.
                        Assert.Equal("$A$1:$B$2", (string)link["sourceAddress"]);
                        // The source changes only after the listing, so the update has something
                        // new to fetch.
                        ChangeSource(excel, 170);

                        // UpdateLinks takes a JSON array of link ids and returns an object whose
                        // "result" field is checked.
                        var result = JObject.Parse(adapter.UpdateLinks(new JArray((string)link["id"]).ToString()));

                        Assert.Equal("SUCCESS", (string)result["result"]);
                        using (var shape = OnlyShape(slide))
                        {
                            // A table from A1:B2 has two rows, and Revenue now shows 170.
                            Assert.Equal("Revenue;170;Cost;80;", TableText(shape));
                        }
                    }
                    finally
                    {
                        adapter.Cleanup();
                    }
                }
            });
        }

        // A link whose name the source no longer has and whose reference reads '#REF!', as Excel
        // writes a reference to deleted cells, is listed among the link errors.
        [Fact]
        public void ALinkToARangeTheSourceCannotFindIsListedAmongTheLinkErrors()
        {
            WithExcelToolsInstalled(() =>
            {
                ExcelApplication excel;
                LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
                using (excel)
                using (new ProgramTrace())
                using (var powerPoint = PowerPoint())
                using (var slide = PastedTable(powerPoint))
                {
                    using (var shape = OnlyShape(slide))
                    {
                        var link = new LinkInfo(shape.GetTag(LinkInfo.TagName));
                        link.Name = "CIQANR_Deleted";
                        link.Address = "#REF!";
                        // The tag is rewritten with a name the workbook does not have and a
                        // "#REF!" address, so the stored link no longer points at any cells.
                        shape.SetTag(LinkInfo.TagName, link.ToString());
                    }
                    var adapter = new ApiPptLinkAdapter();
                    try
                    {
                        var source = (JObject)JArray.Parse(adapter.GetAllLinksBySource(true)).Single();
                        string id = (string)((JArray)source["linksInSource"]).Single()["id"];

                        // ValidateLinks takes the same id array, and its "linkErrors" array is
                        // expected to hold exactly this link.
                        var result = JObject.Parse(adapter.ValidateLinks(new JArray(id).ToString()));

                        Assert.Equal(id, (string)((JArray)result["linkErrors"]).Single()["id"]);
                    }
                    finally
                    {
                        adapter.Cleanup();
                    }
                }
            });
        }

        [Fact]
        public void HighlightMarksTheLinkedTableAndRemoveTakesTheMarkOff()
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (var slide = PastedTable(powerPoint))
            using (var shape = OnlyShape(slide))
            {
                // Both actions work on the whole presentation. The mark is a tag, checked on the
                // same shape wrapper after each action.
                new HighlightPresentationLinksAutomationAction(powerPoint).Execute();

                Assert.True(shape.ContainsTag(MITEZA.PowerPointLinking.HighlightLinkedItemsHelper.HighlighLinkTag));

                new RemoveHighlightedLinksFromPresentationAutomationAction(powerPoint).Execute();

                Assert.False(shape.ContainsTag(MITEZA.PowerPointLinking.HighlightLinkedItemsHelper.HighlighLinkTag));
            }
        }

        // The links of a read-only copy cannot be listed; once the user is back on the presentation,
        // asking for its links again lists them.
        [Fact]
        public void AFailedListingOfLinksIsBuiltAgainOnTheNextRequest()
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (PastedTable(powerPoint))
            {
                string path = Path.Combine(Path.GetTempPath(), "LinkedDeck" + Guid.NewGuid().ToString("N") + ".pptx");
                var host = powerPoint.GetUnsafeApplication();
                host.ActivePresentation.SaveAs(path);
                // The second argument of Presentations.Open is ReadOnly, so the saved file opens
                // again as a read-only copy.
                var copy = host.Presentations.Open(path, Microsoft.Office.Core.MsoTriState.msoTrue);

                // Any exception is accepted while the read-only copy is open.
                Assert.ThrowsAny<Exception>(() => ApiPptLinksManager.Instance.PopulateAndGetLinkDestinations(true));
                // Closing the copy takes the user back to the first presentation, the one holding
                // the pasted table.
                copy.Close();

                // The call without an argument then lists the single pasted table, so the failure
                // is not kept for later requests.
                Assert.Single(ApiPptLinksManager.Instance.PopulateAndGetLinkDestinations());
            }
        }

        private static string SelectedShape(ApplicationWrapper powerPoint)
        {
            using (var window = powerPoint.ActiveWindow)
            using (var selection = window.Selection)
            using (var shapes = selection.ShapeRange)
            using (var shape = shapes[0])
            {
                // Returns the name of the first shape in the window's current selection.
                return shape.Name;
            }
        }

        [Fact]
        public void NextAndPreviousLinkedItemSelectTheLinkedShapesInTurn()
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (var slide = NewSlide(powerPoint))
            {
                // Pastes a table, a chart and another table. The selection is cleared after each
                // paste, so the next one goes onto the slide instead of onto the shape just
                // pasted.
                foreach (var type in new[] { DestinationType.PasteRangeAsTable, DestinationType.PasteRangeAsChart, DestinationType.PasteRangeAsTable })
                {
                    PasteCommand(powerPoint, type).Execute();
                    using (var window = powerPoint.ActiveWindow)
                    using (var selection = window.Selection)
                    {
                        selection.Unselect();
                    }
                }
                var selected = new System.Collections.Generic.List<string>();
                // Starting from an empty selection, the test expects three next steps and one
                // previous step to select Chart 2, Table 1, Table 3 and then Table 1 again.
                foreach (var step in new[] { NavigateActivity.GotoNextLinkedItem, NavigateActivity.GotoNextLinkedItem, NavigateActivity.GotoNextLinkedItem, NavigateActivity.GotoPreviousLinkedItem })
                {
                    new NavigateNextOrPreviousLinkedItemAutomationAction(powerPoint, step, step.ToString(), "LINKING").Execute();
                    selected.Add(SelectedShape(powerPoint));
                }

                Assert.Equal(new[] { "Chart 2", "Table 1", "Table 3", "Table 1" }, selected);
            }
        }

        [Fact]
        public void GoToSourceSelectsTheSourceRangeInExcel()
        {
            WithExcelToolsInstalled(() =>
            {
                ExcelApplication excel;
                string path = LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
                using (excel)
                using (var powerPoint = PowerPoint())
                using (var slide = PastedTable(powerPoint))
                using (var table = OnlyShape(slide))
                {
                    // The pasted table is selected so that go to source follows its link.
                    table.Select();
                    // the user's Excel, shown: the running Excel that go to source opens the source in
                    excel.Visible = true;
                    try
                    {
                        using (var books = excel.Workbooks)
                        using (var book = books[0])
                        using (var sheet = book.ActiveSheet)
                        using (var cell = sheet.GetRange("A1"))
                        {
                            // CopyFromExcel left A1:B2 selected, so moving the selection to A1
                            // first means that any A1:B2 selection seen afterwards was made by go
                            // to source.
                            cell.Select();
                        }

                        new GoToSourceAutomationAction(powerPoint).Execute();

                        // The running Excel, shown to the user just above, is where the source is
                        // expected to be opened and selected.
                        using (var running = ExcelApplication.BindToRunningApplication())
                        using (var book = running.GetActiveWorkbook())
                        using (var selection = running.Selection)
                        {
                            FENDALIO.ExcelWrappers.Range range;
                            Assert.True(selection.TryGetRange(out range));
                            using (range)
                            {
                                Assert.Equal(path, book.FullName);
                                // With both flags false the address is relative and carries the
                                // sheet name.
                                Assert.Equal("'Sheet1'!A1:B2", range.Address.ToString(false, false));
                            }
                        }
                    }
                    finally
                    {
                        // the user quits that Excel (the wrapper leaves Quit to the user)
                        excel.GetUnsafeApplication().Quit();
                    }
                }
            });
        }

        [Fact]
        public void TheLinkedItemManagerUnlinksALinkAndLeavesTheTable()
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (var slide = PastedTable(powerPoint))
            {
                var adapter = new ApiPptLinkAdapter();
                try
                {
                    var source = (JObject)JArray.Parse(adapter.GetAllLinksBySource(true)).Single();
                    string id = (string)((JArray)source["linksInSource"]).Single()["id"];

                    adapter.UnlinkLinks(new JArray(id).ToString());

                    using (var shape = OnlyShape(slide))
                    {
                        Assert.False(shape.ContainsTag(LinkInfo.TagName));
                        Assert.Equal("Revenue;120;Cost;80;", TableText(shape));
                    }
                    Assert.Empty(JArray.Parse(adapter.GetAllLinksBySource(true)));
                }
                finally
                {
                    adapter.Cleanup();
                }
            }
        }

        // A range pasted as a table over a box on the slide takes the box's place: once the link has
        // dropped what it cached, as validation drops it, going to it still selects the table.
        [Fact]
        public void ATablePastedOverABoxIsWhereTheLinkGoesAfterItIsInvalidated()
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (var slide = NewSlide(powerPoint))
            using (var shapes = slide.Shapes)
            using (var box = shapes.AddShape(FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType.msoShapeRectangle, 10, 10, 300, 120))
            using (var destination = new TableLinkDestination(LinkClipboard.Instance.GetClipboardData<LinkInfo[]>().Single(), DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(box)))
            {
                // Insert puts the table where the box was. Invalidate then drops what the link had
                // cached, so GoToDestination has to find the table again.
                destination.Insert();
                destination.Invalidate();

                destination.GoToDestination();

                using (var table = OnlyShape(slide))
                {
                    // OnlyShape's one-shape check also shows the box is gone and the table took
                    // its place.
                    Assert.True(table.HasTable);
                    Assert.Equal(table.Name, SelectedShape(powerPoint));
                }
            }
        }

        // A change of source to a file that is not there fails and lets go of the copies it tried;
        // going to the link afterwards still selects what was pasted.
        [Theory]
        [InlineData(DestinationType.PasteRangeAsTable)]
        [InlineData(DestinationType.PasteRangeAsChart)]
        public void AFailedChangeOfSourceLeavesTheLinkGoingToWhatWasPasted(DestinationType pasted)
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            using (var powerPoint = PowerPoint())
            using (var slide = NewSlide(powerPoint))
            {
                PasteCommand(powerPoint, pasted).Execute();
                var adapter = new ApiPptLinkAdapter();
                try
                {
                    var source = (JObject)JArray.Parse(adapter.GetAllLinksBySource(true)).Single();
                    string id = (string)((JArray)source["linksInSource"]).Single()["id"];
                    // The Guid-named path is never created, so the change of source has no file to
                    // use.
                    string missing = Path.Combine(Path.GetTempPath(), "Moved" + Guid.NewGuid().ToString("N") + ".xlsx");
                    // There is no try around this call, so a throw would fail the test: the
                    // failure is expected to be handled without throwing.
                    adapter.ChangeSourceValidatePathAndUpdate(new JArray(id).ToString(), missing);
                    using (var window = powerPoint.ActiveWindow)
                    using (var selection = window.Selection)
                    {
                        // The selection is cleared so that any shape selected afterwards was
                        // selected by GoToDestinationById.
                        selection.Unselect();
                    }

                    adapter.GoToDestinationById(id);

                    using (var shape = OnlyShape(slide))
                    {
                        Assert.Equal(shape.Name, SelectedShape(powerPoint));
                    }
                }
                finally
                {
                    adapter.Cleanup();
                }
            }
        }

        // PowerPoint shown to the user on a new slide: the running PowerPoint that Excel's send-to
        // and fit-to-shape find; the user quits it afterwards
        private static void WithPowerPointShown(Action<ApplicationWrapper, SlideWrapper> run)
        {
            using (var powerPoint = PowerPoint())
            using (var slide = NewSlide(powerPoint))
            {
                var host = powerPoint.GetUnsafeApplication();
                // PowerPoint is made visible so that Excel's actions find it running.
                host.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                try
                {
                    run(powerPoint, slide);
                }
                finally
                {
                    // Quit runs in finally, before the using blocks dispose the slide and
                    // PowerPoint wrappers.
                    host.Quit();
                }
            }
        }

        [Theory]
        [InlineData("A1:B2", DestinationType.Table)]
        [InlineData("A1:B2", DestinationType.Chart)]
        [InlineData("B1", DestinationType.Text)]
        public void SendToPowerPointPastesTheSelectionOntoTheSlideWithItsLink(string selection, DestinationType type)
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel(selection, out excel);
            using (excel)
            {
                WithPowerPointShown((powerPoint, slide) =>
                {
                    // The action name is built from the type, for example "SendExcelToPPTAsTable".
                    var send = new MITEZA.OfficeLinking.SendToPPTAutomationAction(excel, "SendExcelToPPTAs" + type, "LINKING", type);

                    // the action ends in its success toast, a WPF window Mono cannot load
                    Assert.ThrowsAny<Exception>(() => send.Execute());

                    // the link as the program reads it back from the presentation
                    using (var presentation = powerPoint.ActivePresentation)
                    using (var links = new PresentationLinkManager(presentation))
                    {
                        // GetLinkedObjects(false) is expected to return the one link. It is
                        // disposed explicitly because it is not in a using.
                        var link = links.GetLinkedObjects(false).Single();
                        Assert.StartsWith("CIQANR_", link.LinkInfo.Name);
                        link.Dispose();
                    }
                    using (var shape = OnlyShape(slide))
                    {
                        // For each theory case exactly one of the three checks is true. The text
                        // case sends B1, so the text frame holds 120.
                        Assert.Equal(type == DestinationType.Table, shape.HasTable);
                        Assert.Equal(type == DestinationType.Chart, shape.HasChart);
                        Assert.Equal(type == DestinationType.Text, shape.HasTextFrame && shape.TextFrame.TextRange.Text.Contains("120"));
                    }
                });
            }
        }

        [Fact]
        public void FitToPowerPointShapeSizesTheSelectedRangeLikeTheSelectedShape()
        {
            ExcelApplication excel;
            LinkingJobsTests.CopyFromExcel("A1:B2", out excel);
            using (excel)
            {
                WithPowerPointShown((powerPoint, slide) =>
                {
                    using (var shapes = slide.Shapes)
                    using (var box = shapes.AddShape(FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType.msoShapeRectangle, 10, 10, 300, 120))
                    {
                        box.Select();
                    }

                    // UserSaysYes lets the action pass its no-undo and large-selection prompts.
                    new FENDALIO.ExcelLinking.FitToPptShapeAutomationAction(new MITEZA.ExcelAutomation.ExcelAutomationContext(excel, new LinkingJobsTests.UserSaysYes())).Execute();

                    using (var selection = excel.Selection)
                    {
                        FENDALIO.ExcelWrappers.Range range;
                        Assert.True(selection.TryGetRange(out range));
                        using (range)
                        {
                            // The precision argument rounds both values to 1 decimal place before
                            // comparing, so small differences in point sizes still pass.
                            Assert.Equal(300, range.Width, 1);
                            Assert.Equal(120, range.Height, 1);
                        }
                    }
                });
            }
        }
    }
}
