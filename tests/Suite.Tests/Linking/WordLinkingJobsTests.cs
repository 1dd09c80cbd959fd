/*
 * Tests that copy cells from a saved Excel workbook with their link, paste them into a Word
 * document as tables or text, and then check updating, navigation, highlighting, go to source, the
 * Linked Item Manager adapter, sending from Excel, login and unlinking. The constructor builds the
 * shared setup: a registry value, tracing, the source workbook, Word with its add-in and one open
 * document, and the link manager bound to that Word. Dispose undoes the registry value, deletes
 * the workbook and resets tracing only if this instance started it. CopyFromExcel must run before
 * a paste, because the paste actions read what the copy left on the link clipboard.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using FENDALIO.ExcelLinking;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Logging;
using FENDALIO.WordLinking;
using FENDALIO.WordWrappers;
using Microsoft.Office.Core.StandIn;
using Microsoft.Win32;
using MITEZA.ExcelAutomation;
using MITEZA.Notification;
using MITEZA.WordAutomation;
using MITEZA.WordLinkingApi;
using Suite.Tests.Settings;
using WordColor = FENDALIO.WordWrappers.WordEnums.WordColor;
using WordFileFormat = FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordFileFormat;
using Xunit;
using Application = FENDALIO.ExcelWrappers.Application;

namespace Suite.Tests.Linking
{
    // Excel ranges linked into Word and kept up to date there, as the Word linking commands and the
    // Linked Item Manager's Word adapter run them on the stand-ins. The link clipboard and the Word
    // link manager are one per process, so these run with the other Word tools tests.
    [Collection("WordTools")]
    public class WordLinkingJobsTests : IDisposable
    {
        // Office's add-in list: the Excel shell is installed and loads at start, which the link
        // validation asks before it opens a source workbook.
        private const string ExcelShellKey = @"Software\Microsoft\Office\Excel\Addins\MITEZA.ExcelShell";
        /// <summary>
        /// Value LoadBehavior held before the constructor overwrote it, or null when it did not
        /// exist; Dispose restores it or deletes it based on this.
        /// </summary>
        private readonly object _loadBehavior;
        private readonly Microsoft.Office.Interop.Excel.Application _excelHost;
        private readonly Application _excel;
        private readonly Microsoft.Office.Interop.Word.Application _wordHost;
        private readonly ApplicationWrapper _word;
        private readonly string _source;
        /// <summary>
        /// True only when this instance set tracing up itself, so Dispose resets tracing only in
        /// that case and leaves another class's setup alone.
        /// </summary>
        private readonly bool _startedTracing;

        public WordLinkingJobsTests()
        {
            SettingsHost.Start();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExcelShellKey))
            {
                // The old value is read before the write so Dispose can put the key back as it
                // was.
                _loadBehavior = key.GetValue("LoadBehavior");
                key.SetValue("LoadBehavior", 3);
            }
            // the Word API's start turns tracing on (off unless the registry asks for it)
            _startedTracing = TraceLogger.Instance.Get(TraceCategory.ExcelLinking) == null;
            if (_startedTracing)
            {
                TraceLogger.Instance.Inilialize(Path.GetTempPath(), 0);
            }

            // a saved source workbook with a 2x2 block of values
            _excelHost = new Microsoft.Office.Interop.Excel.Application();
            _excel = Application.CreateWrapper(_excelHost);
            // A GUID in "N" format (32 hex digits, no dashes) makes each workbook name unique, so
            // tests never share or overwrite a source file.
            _source = Path.Combine(Path.GetTempPath(), "WordLinkSource" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var books = _excel.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            using (var values = sheet.GetRange("A1:B2"))
            {
                // The 2x2 array fills A1:B2 row by row: A1 "Revenue", B1 120, A2 "Cost", B2 80.
                // Later tests expect these numbers as the texts "120" and "80".
                values.Value2 = new object[,] { { "Revenue", 120.0 }, { "Cost", 80.0 } };
                // The book is saved under a path so links have a source file, and so ChangeSource
                // can later call Save rather than SaveAs.
                book.SaveAs(_source);
            }

            // Word with the UI add-in beside the tools, one document open
            _wordHost = new Microsoft.Office.Interop.Word.Application();
            // The add-in is registered under Word's add-in ProgID and its Object is replaced with
            // the UI add-in from LinkingJobsTests. The login test later swaps in QuickLogin under
            // the same ProgID.
            var addIn = ((COMAddInsStandIn)_wordHost.COMAddIns).Add("WELRINIX.Clients.Office.Word.WordAddIn", null, null);
            addIn.Object = new LinkingJobsTests.UiAddIn();
            addIn.Connect = true;
            _word = ApplicationWrapper.CreateWrapper(_wordHost);
            // The empty using block adds a document and releases only the wrapper. The document
            // stays open as the active document that every helper reads.
            using (var documents = _word.Documents)
            using (documents.AddNewDocument())
            {
            }
            // The manager is a process-wide singleton, so each test binds it again to its own Word
            // wrapper.
            ApiWordLinksManager.Instance.Initialize(_word);
        }

        public void Dispose()
        {
            // The wrapper is disposed before its host Excel is quit.
            _excel.Dispose();
            _excelHost.Quit();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExcelShellKey))
            {
                // A null means the value did not exist before. It is deleted (without throwing if
                // it is already gone) instead of being set to null.
                if (_loadBehavior == null)
                {
                    key.DeleteValue("LoadBehavior", false);
                }
                else
                {
                    key.SetValue("LoadBehavior", _loadBehavior);
                }
            }
            File.Delete(_source);
            if (_startedTracing)
            {
                StopTracing();
            }
        }

        // Tracing is set up once per process, on its first use after it was started: what these
        // tests started is set back, so a later start (another class's) sets it up its own way.
        private static void StopTracing()
        {
            // StopTracing reaches private fields by name through reflection. If a field is
            // renamed, GetField returns null and the next call on it throws a
            // NullReferenceException.
            const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;
            var listener = (TraceListener)typeof(TraceLogger).GetField("s_xmlListener", Static).GetValue(null);
            // The listener can be null if tracing never created one, hence the null-conditional
            // Close.
            listener?.Close();
            // The static state is cleared to null and the level and initialized flags are set back
            // to off and false. The singleton's own path, level and flag are reset as well, so the
            // next Inilialize runs in full.
            foreach (string field in new[] { "s_xmlListener", "s_sources", "s_dummySource" })
            {
                typeof(TraceLogger).GetField(field, Static).SetValue(null, null);
            }
            typeof(TraceLogger).GetField("s_level", Static).SetValue(null, SourceLevels.Off);
            typeof(TraceLogger).GetField("s_initialized", Static).SetValue(null, false);
            const BindingFlags Instance = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(TraceLogger).GetField("_logFilePath", Instance).SetValue(TraceLogger.Instance, null);
            typeof(TraceLogger).GetField("_traceLogLevel", Instance).SetValue(TraceLogger.Instance, 0);
            typeof(TraceLogger).GetField("_isInitialized", Instance).SetValue(TraceLogger.Instance, false);
        }

        // the user answers "yes" to the no-undo and large-selection prompts
        private class UserSaysYes : PromptManager
        {
            /// <summary>
            /// Both prompts answer true, so the copy runs on without waiting for a user.
            /// </summary>
            public override bool WarnAboutNoUndo() { return true; }
            public override bool WarnAboutLargeSelectionSize() { return true; }
        }

        /// <summary>
        /// Each access builds a new context around the same Word wrapper.
        /// </summary>
        private WordAutomationContext Context => new WordAutomationContext(_word);

        // the cells selected in the source workbook, copied with link by the Excel command
        private void CopyFromExcel(string cells)
        {
            // Cells are selected in the first workbook's active sheet because CopyAutomationAction
            // copies the current Excel selection onto the link clipboard.
            using (var books = _excel.Workbooks)
            using (var book = books[0])
            using (var sheet = book.ActiveSheet)
            using (var selected = sheet.GetRange(cells))
            {
                selected.Select();
            }
            new CopyAutomationAction(new ExcelAutomationContext(_excel, new UserSaysYes())).Execute();
        }

        // the source changes and is saved
        private void ChangeSource(string cell, double value)
        {
            using (var books = _excel.Workbooks)
            using (var book = books[0])
            using (var sheet = book.GetWorksheetByName("Sheet1"))
            {
                using (var changed = sheet.GetRange(cell))
                {
                    changed.Value2 = value;
                }
                // Saving writes the new value to the source file as well as to the open workbook.
                book.Save();
            }
        }

        private void Type(string text)
        {
            using (var selection = _word.Selection)
            {
                selection.TypeText(text);
            }
        }

        // selects the nth occurrence (0 first) of a text in the document
        private void Select(string text, int nth = 0)
        {
            using (var document = _word.ActiveDocument)
            using (var content = document.Content)
            {
                // The loop runs nth+1 times, each search starting one past the previous hit.
                // Example: in "Revenue was 120.\rAgain: 120.\r" with nth 1, the first pass finds
                // 12, and the second searches from 13 and finds 24. The text must occur at least
                // nth+1 times; a miss leaves at at -1.
                int at = -1;
                for (int i = 0; i <= nth; i++)
                {
                    at = content.Text.IndexOf(text, at + 1, StringComparison.Ordinal);
                }
                using (var range = document.Range(at, at + text.Length))
                {
                    range.Select();
                }
            }
        }

        // puts the cursor in the document's last paragraph
        private void SelectEnd()
        {
            using (var document = _word.ActiveDocument)
            using (var content = document.Content)
            using (var end = document.Range(content.End - 1, content.End - 1))
            {
                end.Select();
            }
        }

        private int SelectionStart()
        {
            using (var selection = _word.Selection)
            using (var range = selection.Range)
            {
                return range.Start;
            }
        }

        private string DocumentText()
        {
            using (var document = _word.ActiveDocument)
            using (var content = document.Content)
            {
                return content.Text;
            }
        }

        private List<ILinkDestination> Links()
        {
            using (var document = _word.ActiveDocument)
            {
                // The destinations are listed in document order. Tests count them and compare them
                // index by index.
                return WordUtils.GetLinkedObjects(_word, document);
            }
        }

        private string[,] FirstTable()
        {
            using (var document = _word.ActiveDocument)
            using (var tables = document.Tables)
            using (var table = tables[0])
            using (var rows = table.Rows)
            using (var columns = table.Columns)
            {
                // Row and column counts are read once and size the array. The tables in these
                // tests are uniform grids.
                var cells = new string[rows.Count, columns.Count];
                for (int row = 0; row < rows.Count; row++)
                {
                    for (int column = 0; column < columns.Count; column++)
                    {
                        using (var cell = table.Cell(row, column))
                        using (var range = cell.Range)
                        {
                            // Word ends each cell's text with "\r\a" as the end-of-cell mark,
                            // which is trimmed so cells compare as plain values.
                            cells[row, column] = range.Text.TrimEnd('\r', '\a');
                        }
                    }
                }
                return cells;
            }
        }

        // "Revenue was X. Again: Y." with the source's B1 pasted as text over X and over Y
        private void TwoTextLinks()
        {
            CopyFromExcel("B1");
            // "\r" is Word's paragraph break, so this types two paragraphs.
            Type("Revenue was X.\rAgain: Y.\r");
            Select("X");
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.RichText).Execute();
            Select("Y");
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.RichText).Execute();
        }

        [Fact]
        public void ARangePastedAsTableFillsAWordTableThatCarriesItsLink()
        {
            CopyFromExcel("A1:B2");
            // The name from the clipboard is compared below with the name the pasted link carries.
            var copied = LinkClipboard.Instance.GetClipboardData<LinkInfo[]>()[0];

            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.Table).Execute();

            Assert.Equal(new[,] { { "Revenue", "120" }, { "Cost", "80" } }, FirstTable());
            var link = Assert.Single(Links());
            Assert.Equal(DestinationType.WordTable, link.DestinationType);
            Assert.Equal(copied.Name, link.LinkInfo.Name);
            // A positive id shows the paste gave the destination an id of its own.
            Assert.True(link.LinkInfo.DestinationId > 0);
        }

        [Fact]
        public void ARowPastedAsTableLeavesOutItsEmptyCells()
        {
            // C2 is empty, so the three-cell row yields one row of two cells.
            CopyFromExcel("A2:C2");

            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.Table).Execute();

            Assert.Equal(new[,] { { "Cost", "80" } }, FirstTable());
        }

        [Fact]
        public void UpdatingTheDocumentShowsTheChangedSourceValuesInTheTable()
        {
            CopyFromExcel("A1:B2");
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.Table).Execute();
            ChangeSource("B1", 150);

            new UpdateActiveDocumentAutomationAction(Context).Execute();

            // Only B1 was changed, so only the first row's value differs.
            Assert.Equal(new[,] { { "Revenue", "150" }, { "Cost", "80" } }, FirstTable());
        }

        [Fact]
        public void ATableThatLostItsTopLeftAnchorHidesNoLinkedTableAfterIt()
        {
            CopyFromExcel("A1:B2");
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.Table).Execute();
            SelectEnd();
            Type("Again:\r");
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.Table).Execute();
            Assert.Equal(2, Links().Count);

            // the first table's top-left anchor bookmark is deleted
            var bookmarks = _wordHost.ActiveDocument.Bookmarks;
            bookmarks.ShowHidden = true;
            bookmarks.Cast<Microsoft.Office.Interop.Word.Bookmark>().First(b => b.Name.EndsWith("TL")).Delete();

            // One WordTable link remains, so losing the first table's anchor did not hide the
            // second table's link.
            Assert.Equal(DestinationType.WordTable, Assert.Single(Links()).DestinationType);
        }

        [Fact]
        public void UpdatingTheSelectionRewritesOnlyTheSelectedLinkedText()
        {
            TwoTextLinks();
            ChangeSource("B1", 150);
            // The second "120" (at 24) lies inside Y's link, so only that link is selected for the
            // update.
            Select("120", 1);

            new UpdateActiveWordSelectionAutomationAction(Context).Execute();

            // The first link keeps 120 because it was outside the selection.
            Assert.Equal("Revenue was 120.\rAgain: 150.\r\r", DocumentText());
        }

        [Fact]
        public void PreviousAndNextLinkedItemSelectTheLinksAroundTheCursorInDocumentOrder()
        {
            TwoTextLinks();
            // "Again" lies between the two links, so previous selects the link at 12 and next
            // selects the link at 24.
            Select("Again");

            new NavigateNextOrPreviousLinkedItemAutomationAction(Context, NavigateActivity.SelectPrevious, "SelectPreviousLinkedItem", "Navigate").Execute();
            Assert.Equal("Revenue was ".Length, SelectionStart());

            new NavigateNextOrPreviousLinkedItemAutomationAction(Context, NavigateActivity.SelectNext, "SelectNextLinkedItem", "Navigate").Execute();
            Assert.Equal("Revenue was 120.\rAgain: ".Length, SelectionStart());
        }

        [Fact]
        public void HighlightingShadesTheLinkedTextAndRemovingTheHighlightPutsItsShadingBack()
        {
            TwoTextLinks();
            Func<WordColor> shading = () =>
            {
                // Range(12, 15) covers the first link's "120" after TwoTextLinks.
                using (var document = _word.ActiveDocument)
                using (var range = document.Range(12, 15))
                using (var font = range.Font)
                using (var fontShading = font.Shading)
                {
                    return fontShading.BackgroundPatternColor;
                }
            };
            // Shading is captured first because removing the highlight is expected to restore
            // whatever was there before, not a fixed colour.
            WordColor before = shading();

            new HighlightLinksActiveDocumentAutomationAction(Context).Execute();
            Assert.Equal(WordColor.wdColorLightGreen, shading());

            new RemoveHighlightLinksActiveDocumentAutomationAction(Context).Execute();
            Assert.Equal(before, shading());
        }

        [Fact]
        public void UpdatingTheDocumentUpdatesATableAfterLinkedTextsThatGrow()
        {
            TwoTextLinks();
            CopyFromExcel("A1:B2");
            SelectEnd();
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.Table).Execute();
            // 150.25 is three characters longer than 120. Both text links grow and move the table
            // later in the document, and the update must still find the table.
            ChangeSource("B1", 150.25);

            new UpdateActiveDocumentAutomationAction(Context).Execute();

            Assert.StartsWith("Revenue was 150.25.\rAgain: 150.25.\r", DocumentText());
            Assert.Equal(new[,] { { "Revenue", "150.25" }, { "Cost", "80" } }, FirstTable());
        }

        [Fact]
        public void RemovingTheHighlightAfterAPageHighlightTakesItOffBothLinks()
        {
            TwoTextLinks();
            new HighlightLinksActivePageAutomationAction(Context).Execute();

            new RemoveHighlightLinksActiveDocumentAutomationAction(Context).Execute();

            // the first link highlighted again on its own: the second is not
            Select("120");
            new HighlightLinksActiveSelectionAutomationAction(Context).Execute();
            Assert.Equal(new[] { true, false }, Links().Select(l => l.IsLinkDestinationHighlighted(true)));
        }

        [Fact]
        public void HighlightingThePageMarksTheLinksOnThatPageOnly()
        {
            // a linked text on the first page; a page of empty lines later, a linked table
            CopyFromExcel("B1");
            // Fifty empty paragraphs push the table pasted next onto a later page than the linked
            // text.
            Type("Revenue was X." + new string('\r', 50));
            Select("X");
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.RichText).Execute();
            CopyFromExcel("A1:B2");
            SelectEnd();
            new PasteIntoActiveWordSelectionAutomationAction(Context, DestinationType.Table).Execute();
            // The cursor is put after the table, so the active page is the table's page rather
            // than the first page.
            SelectEnd();

            new HighlightLinksActivePageAutomationAction(Context).Execute();

            var links = Links();
            Assert.True(links.Single(l => l.DestinationType == DestinationType.WordTable).IsLinkDestinationHighlighted(true));
            Assert.False(links.Single(l => l.DestinationType != DestinationType.WordTable).IsLinkDestinationHighlighted(true));
        }

        [Fact]
        public void GoToSourceSelectsTheSourceRangeInTheRunningExcel()
        {
            TwoTextLinks();
            // A2 is selected first, so a B1 selection afterwards can only come from go to source.
            using (var books = _excel.Workbooks)
            using (var book = books[0])
            using (var sheet = book.ActiveSheet)
            using (var other = sheet.GetRange("A2"))
            {
                other.Select();
            }
            Select("120", 1);
            // the user's Excel, shown: the running Excel that go to source finds the source in
            _excel.Visible = true;
            try
            {
                new GoToSourceAutomationAction(Context).Execute();

                using (var selection = _excel.Selection)
                {
                    FENDALIO.ExcelWrappers.Range selected;
                    // TryGetRange reports whether Excel's selection is a range; only then is
                    // selected set and disposed.
                    Assert.True(selection.TryGetRange(out selected));
                    using (selected)
                    {
                        // Both text links point to B1 of Sheet1, so the second link resolves to
                        // that address.
                        Assert.Equal("'Sheet1'!B1", selected.Address.ToString());
                    }
                }
            }
            finally
            {
                // the user quits that Excel
                _excelHost.Quit();
            }
        }

        [Fact]
        public void TheLinkedItemManagerListsTheLinksUnderTheirSourceWorkbook()
        {
            TwoTextLinks();
            var adapter = new ApiWordLinkAdapter();
            try
            {
                // The result is a string that must contain the source file's name and every
                // destination id.
                string bySource = adapter.GetAllLinksBySource(true);

                // The keys are the string ids of the link destinations, one for each text link.
                var ids = ApiWordLinksManager.Instance.LinkDestinations.Keys.ToList();
                Assert.Equal(2, ids.Count);
                Assert.Contains(Path.GetFileName(_source), bySource);
                Assert.All(ids, id => Assert.Contains(id, bySource));
            }
            finally
            {
                // Cleanup runs in finally so the adapter is released even when an assertion fails.
                adapter.Cleanup();
            }
        }

        // With no document open the links can't be listed; once the document is open again, asking
        // for its links again lists them.
        [Fact]
        public void AFailedListingOfLinksIsBuiltAgainOnTheNextRequest()
        {
            TwoTextLinks();
            string file = Path.Combine(Path.GetTempPath(), "LinkedDocument" + Guid.NewGuid().ToString("N") + ".docx");
            try
            {
                using (var document = _word.ActiveDocument)
                {
                    // The document is saved and closed without saving again, which leaves Word
                    // with no open document.
                    document.SaveAs(file, WordFileFormat.wdFormatDocument);
                    document.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                }
                // The first listing is requested with true and is expected to throw while no
                // document is open.
                Assert.ThrowsAny<Exception>(() => ApiWordLinksManager.Instance.PopulateAndGetLinkDestinations(true));

                using (var documents = _word.Documents)
                using (documents.Open(file, false))
                {
                    // After reopening, a plain request lists both links again, so the failed
                    // listing was not kept.
                    Assert.Equal(2, ApiWordLinksManager.Instance.PopulateAndGetLinkDestinations().Count);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TheLinkedItemManagerUpdatesOnlyTheLinkItIsAskedFor()
        {
            TwoTextLinks();
            ChangeSource("B1", 150);
            var adapter = new ApiWordLinkAdapter();
            try
            {
                // This call fills LinkDestinations, which ElementAt reads next. Keys are taken in
                // enumeration order, and the assertion below shows the second key is Y's link.
                adapter.GetInitializeLimInformation();
                string second = ApiWordLinksManager.Instance.LinkDestinations.Keys.ElementAt(1);

                // The ids are passed as a JSON array of strings; here it holds one id.
                string result = adapter.UpdateLinks("[\"" + second + "\"]");

                // The adapter reports success as JSON text, checked here by substring.
                Assert.Contains("\"result\":\"SUCCESS\"", result);
                Assert.Equal("Revenue was 120.\rAgain: 150.\r\r", DocumentText());
            }
            finally
            {
                adapter.Cleanup();
            }
        }

        [Theory]
        [InlineData("A1:B2", "Table", DestinationType.WordTable)]
        [InlineData("B2", "Text", DestinationType.Text)]
        public void SendToWordPastesTheSelectedRangeWithItsLinkIntoTheRunningWord(string cells, string asWhat, DestinationType type)
        {
            using (var books = _excel.Workbooks)
            using (var book = books[0])
            using (var sheet = book.ActiveSheet)
            using (var selected = sheet.GetRange(cells))
            {
                selected.Select();
            }
            // the user's Word, shown: the running Word that the send finds
            _wordHost.Visible = true;
            try
            {
                // The command name is "SendExcelToWdAs" followed by "Table" or "Text", matching
                // the type passed in the same inline data.
                var send = new MITEZA.OfficeLinking.SendToWordAutomationAction(_excel, "SendExcelToWdAs" + asWhat, "LINKING", type);
                if (type == DestinationType.Text)
                {
                    // the action ends in its success toast, a WPF window Mono cannot load
                    Assert.ThrowsAny<Exception>(() => send.Execute());
                    // The paste is done before the action throws, so B2's value 80 is already in
                    // the document.
                    Assert.Equal("80\r", DocumentText());
                }
                else
                {
                    send.Execute();
                    Assert.Equal(new[,] { { "Revenue", "120" }, { "Cost", "80" } }, FirstTable());
                }
                var link = Assert.Single(Links());
                // The send gives the link a name with this prefix in both cases.
                Assert.StartsWith("CIQANR_", link.LinkInfo.Name);
            }
            finally
            {
                // the user quits that Word
                object missing = System.Type.Missing;
                // Quit is called through the host interop with Type.Missing for its three optional
                // arguments.
                _wordHost.Quit(ref missing, ref missing, ref missing);
            }
        }

        [Fact]
        public void TwoSendsAsTextInARowLandOneAfterTheOtherEachWithItsLink()
        {
            // "Intro line.\r" is 12 characters, so Range(12, 12) is the empty paragraph between
            // the two lines.
            Type("Intro line.\r\rClosing line.");
            using (var document = _word.ActiveDocument)
            using (var empty = document.Range(12, 12))
            {
                empty.Select();
            }
            _wordHost.Visible = true;
            try
            {
                // B1 is sent first, then B2. The expected "12080" shows the second value lands
                // right after the first, and the links list 120 then 80 in document order.
                foreach (string cell in new[] { "B1", "B2" })
                {
                    using (var books = _excel.Workbooks)
                    using (var book = books[0])
                    using (var sheet = book.ActiveSheet)
                    using (var selected = sheet.GetRange(cell))
                    {
                        selected.Select();
                    }
                    // each ends in its success toast, a WPF window Mono cannot load
                    Assert.ThrowsAny<Exception>(() => new MITEZA.OfficeLinking.SendToWordAutomationAction(_excel, "SendExcelToWdAsText", "LINKING", DestinationType.Text).Execute());
                }

                Assert.Equal("Intro line.\r12080\rClosing line.\r", DocumentText());
                Assert.Equal(new[] { "120", "80" }, Links().Select(l => l.LinkInfo.LinkedText));
            }
            finally
            {
                object missing = System.Type.Missing;
                _wordHost.Quit(ref missing, ref missing, ref missing);
            }
        }

        // the UI add-in that handles the login at once: it signals the named event, as its
        // TriggerIPCEvent does, before the request returns
        private class QuickLogin : LinkingJobsTests.UiAddIn, IGObleViaWord
        {
            /// <summary>
            /// The new method hides the base class's InvokeAsyncAction, so callers reach it through
            /// the IGObleViaWord interface. It opens the named manual-reset event, creating it if
            /// needed, and sets it before returning.
            /// </summary>
            public new void InvokeAsyncAction(string action, string closeIpcEventName)
            {
                using (var done = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, closeIpcEventName))
                {
                    done.Set();
                }
            }
        }

        [Fact]
        public void TheLoginReturnsWhenTheAddInSignalsBeforeTheRequestReturns()
        {
            object progId = "WELRINIX.Clients.Office.Word.WordAddIn";
            // The add-in's Object is looked up by ProgID through the host collection and replaced
            // with QuickLogin.
            _wordHost.COMAddIns.Item(ref progId).Object = new QuickLogin();

            // The login runs on a task so that a wait that never ends fails after ten seconds
            // instead of blocking the test.
            var login = System.Threading.Tasks.Task.Run(() => new FENDALIO.WordLinking.AutomationActions.WordLoginAction(Context).Execute());

            Assert.True(login.Wait(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void UnlinkingKeepsTheTextButNotItsLink()
        {
            TwoTextLinks();
            var adapter = new ApiWordLinkAdapter();
            try
            {
                adapter.GetAllLinksBySource(true);
                // The first key is unlinked. The one link left has a different id, and the text
                // 120 stays at both places.
                string first = ApiWordLinksManager.Instance.LinkDestinations.Keys.First();

                adapter.UnlinkLinks("[\"" + first + "\"]");

                var left = Assert.Single(Links());
                // Keys are the string form of DestinationId, so converting the id allows a direct
                // comparison with the unlinked key.
                Assert.NotEqual(first, left.LinkInfo.DestinationId.ToString());
                Assert.Equal("Revenue was 120.\rAgain: 120.\r\r", DocumentText());
            }
            finally
            {
                adapter.Cleanup();
            }
        }
    }
}
