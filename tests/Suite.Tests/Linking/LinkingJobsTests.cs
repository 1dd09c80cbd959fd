/*
 * Runs the Excel copy-with-link command and the Word and PowerPoint paste commands end to end, and
 * checks several smaller linking pieces on their own: the visible-cell grid, text ordering of
 * files, validation view disposal, copy recolouring settings and named-range time stamps.
 * CopyFromExcel is the shared setup, and PowerPointLinkingTests uses it as well: it saves a fresh
 * workbook, selects the requested cells and runs the copy action, which leaves the link on the
 * process-wide LinkClipboard for a later paste command to read. The caller receives the Excel
 * wrapper and disposes it, usually with a using around the rest of the test. UiAddIn and
 * UserSaysYes are also reused by the PowerPoint tests.
 */
using System;
using System.IO;
using System.Linq;
using FENDALIO.ExcelLinking;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using FENDALIO.WordLinking;
using FENDALIO.WordWrappers;
using Microsoft.Office.Core.StandIn;
using MITEZA.ExcelAutomation;
using MITEZA.Notification;
using MITEZA.WordAutomation;
using MITEZA.WordLinkingApi;
using Suite.Tests.Settings;
using Xunit;
using Application = FENDALIO.ExcelWrappers.Application;

namespace Suite.Tests.Linking
{
    // An Excel range linked into Word, as the Excel and Word commands run it on the stand-ins: the
    // link clipboard and the Word link manager are one per process, so these run with the other
    // Word tools tests, one after another.
    [Collection("WordTools")]
    public class LinkingJobsTests
    {
        // the user answers "yes" to the no-undo and large-selection prompts
        internal class UserSaysYes : PromptManager
        {
            /// <summary>
            /// Returning true from both prompts lets the copy and fit actions continue without any
            /// dialog being shown.
            /// </summary>
            public override bool WarnAboutNoUndo() { return true; }
            public override bool WarnAboutLargeSelectionSize() { return true; }
        }

        // a saved source workbook with a 3x2 block of values, the given cells selected, copied
        // with link by the Excel command
        internal static string CopyFromExcel(string selection, out Application excel)
        {
            // Settings are started before any wrapper or action is built, as every test here that
            // creates Excel does.
            SettingsHost.Start();
            excel = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application());
            // The Guid in "N" format is 32 hex digits with no dashes, so each call saves to its
            // own file. The path is returned so that a test can compare it with the link's
            // FullFileName.
            string path = Path.Combine(Path.GetTempPath(), "LinkSource" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var books = excel.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var values = sheet.GetRange("A1:D3"))
                {
                    // The array fills A1:D3 row by row, so A1:A3 hold the labels Revenue, Cost and
                    // Profit and B1:B3 hold 120, 80 and 40. For example, B1 is the 120 the paste
                    // tests look for, and A1:B2 copies Revenue, 120, Cost and 80.
                    values.Value2 = new object[,] { { "Revenue", 120.0, 130.0, 140.0 }, { "Cost", 80.0, 85.0, 90.0 }, { "Profit", 40.0, 45.0, 50.0 } };
                }
                // The workbook is saved before the copy, so it already has the file path that the
                // link's FullFileName is later checked against.
                book.SaveAs(path);
                using (var selected = sheet.GetRange(selection))
                {
                    // The copy action reads the active selection, so the selection string decides
                    // which cells become the link.
                    selected.Select();
                }
            }
            // The copy runs last, after the save and the selection. When it succeeds, its link is
            // on LinkClipboard.Instance for the assertions and paste commands that follow.
            new CopyAutomationAction(new ExcelAutomationContext(excel, new UserSaysYes())).Execute();
            return path;
        }

        // the UI add-in beside the Word tools: no window of its own is open
        internal class UiAddIn : IGObleViaWord, IGObleViaPowerPoint
        {
            /// <summary>
            /// Every member does nothing or returns null or false, so the Word and PowerPoint code
            /// find an add-in with no open window and no settings.
            /// </summary>
            public void InvokeAction(string action, string parametersJson) { }
            public void InvokeAsyncAction(string action, string closeIpcEventName) { }
            public void UpdateHostVisibility(string actionaName, bool visibility, string metaData) { }
            public object GetSetting(string key) { return null; }
            public void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value) { }
            public bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow) { return false; }
            public void CloseUiWindow(string uiAction) { }
            public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson) { }
            public object OfficeApiSettings() { return null; }
        }

        /// <summary>
        /// Builds Word with the UI add-in registered under its ProgID and connected, then adds one
        /// document and points the process-wide Word links manager at this instance. The document
        /// wrappers are disposed at once, while the document itself stays open as the active
        /// document.
        /// </summary>
        private static ApplicationWrapper WordWithADocument()
        {
            var host = new Microsoft.Office.Interop.Word.Application();
            // The add-in's Object is set before Connect becomes true, so the object is already in
            // place when the add-in is connected.
            var addIn = ((COMAddInsStandIn)host.COMAddIns).Add("WELRINIX.Clients.Office.Word.WordAddIn", null, null);
            addIn.Object = new UiAddIn();
            addIn.Connect = true;
            var word = ApplicationWrapper.CreateWrapper(host);
            using (var documents = word.Documents)
            using (documents.AddNewDocument())
            {
            }
            // ApiWordLinksManager.Instance is one per process, so each Word test initializes it
            // again with its own Word.
            ApiWordLinksManager.Instance.Initialize(word);
            return word;
        }

        private static string DocumentText(ApplicationWrapper word)
        {
            using (var document = word.ActiveDocument)
            using (var content = document.Content)
            {
                // Returns the text of the active document's whole content range, which includes
                // whatever the paste inserted.
                return content.Text;
            }
        }

        [Fact]
        public void CopyWithLinkNamesTheRangeAndPutsItsLinkOnTheLinkClipboard()
        {
            Application excel;
            string path = CopyFromExcel("A1:B2", out excel);
            using (excel)
            {
                // Assert.Single checks that exactly one link was put on the clipboard for one
                // contiguous selection, and it returns that link.
                var link = Assert.Single(LinkClipboard.Instance.GetClipboardData<LinkInfo[]>());
                Assert.StartsWith("CIQANR_", link.Name);
                Assert.Equal(path, link.FullFileName);
                using (var books = excel.Workbooks)
                using (var book = books[0])
                using (var names = book.Names)
                {
                    // TryGetName hands back a name wrapper outside any using, so the test disposes
                    // it explicitly.
                    Assert.True(names.TryGetName(link.Name, out var name));
                    name.Dispose();
                }
            }
        }

        // asked without a workbook, as its default allows, the copy check finds nothing to copy
        [Fact]
        public void TheCopyCheckWithoutAWorkbookFindsNothingToCopy()
        {
            Assert.False(ExcelLinkManager.IsSelectionValidForCopy());
        }

        [Fact]
        public void ANewerSourceFoundAfterDetectionWasTurnedOffForTheDocumentTurnsItBackOn()
        {
            // the user turned new-version detection off for this document for the session
            string document = Path.Combine(Path.GetTempPath(), "Report" + Guid.NewGuid().ToString("N") + ".docx");
            // Caches the value false for this document, marking new-version detection as off for
            // the session.
            MITEZA.Linking.NewVersionDetectionSessionSetting.Instance.AddFileToCache(document, false);

            // With one newer source name in the list, CheckForNewerVersions is expected to return
            // true even though false was cached for the document.
            Assert.True(MITEZA.Linking.NewVersionDetectionSessionSetting.Instance.CheckForNewerVersions(document, new System.Collections.Generic.List<string> { "Source v2.xlsx" }));
        }

        [Fact]
        public void ACellPastedIntoWordAsTextShowsTheSourceValue()
        {
            Application excel;
            CopyFromExcel("B1", out excel);
            using (excel)
            {
                var word = WordWithADocument();

                // The RichText paste reads the link that CopyFromExcel("B1") left on the
                // clipboard, so the document text should contain B1's value, 120.
                new PasteIntoActiveWordSelectionAutomationAction(new WordAutomationContext(word), DestinationType.RichText).Execute();

                Assert.Contains("120", DocumentText(word));
            }
        }

        [Fact]
        public void ACellPastedIntoPowerPointAsTextShowsTheSourceValueOnTheSlide()
        {
            Application excel;
            CopyFromExcel("B1", out excel);
            using (excel)
            {
                // The PowerPoint host gets the same add-in setup as Word, but no links manager is
                // initialized here.
                var host = new Microsoft.Office.Interop.PowerPoint.Application();
                var addIn = ((COMAddInsStandIn)host.COMAddIns).Add("WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn", null, null);
                addIn.Object = new UiAddIn();
                addIn.Connect = true;
                using (var powerPoint = FENDALIO.PowerPointWrappers.ApplicationWrapper.CreateWrapper(host))
                using (var presentations = powerPoint.Presentations)
                using (var presentation = presentations.Add(FENDALIO.PowerPointWrappers.EnumsWrapper.MsoTriState.msoTrue))
                using (var slide = presentation.AddBlankSlide())
                {
                    // This paste action takes the PowerPoint wrapper directly, together with an
                    // action name and the "LINKING" group.
                    new MITEZA.PowerPointLinkingApi.PasteIntoActivePowerPointSelectionAutomationAction(powerPoint, DestinationType.PasteRangeAsText, "PasteRangeAsText", "LINKING").Execute();

                    string texts = "";
                    using (var shapes = slide.Shapes)
                    {
                        foreach (FENDALIO.PowerPointWrappers.ShapeWrapper shape in shapes)
                        {
                            using (shape)
                            {
                                // Shapes without a text frame add nothing, so texts joins the text
                                // of every framed shape on the slide. Each shape wrapper is
                                // disposed after it is read.
                                texts += shape.HasTextFrame ? shape.TextFrame.TextRange.Text : "";
                            }
                        }
                    }
                    Assert.Contains("120", texts);
                }
            }
        }

        // a filtered source range with a row and a column hidden: its visible cells, the four
        // corners, make a grid of two rows and two columns
        [Fact]
        public void TheVisibleCellsOfARangeWithHiddenRowsAndColumnsMakeTheirOwnGrid()
        {
            SettingsHost.Start();
            var excel = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application());
            using (var books = excel.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            using (var range = sheet.GetRange("A1:C3"))
            {
                // Fills a 3x3 grid with the letters a to i, row by row.
                range.Value2 = new object[,] { { "a", "b", "c" }, { "d", "e", "f" }, { "g", "h", "i" } };
                using (var cell = sheet.GetRange("B2"))
                {
                    // Hiding B2's whole row and whole column removes row 2 and column B. That
                    // leaves a, c, g and i, the four corners.
                    cell.TrySetEntireRowHidden(true);
                    cell.TrySetEntireColumnHidden(true);
                }

                // Visibles is compared as a two-dimensional array, so both the values and the 2x2
                // shape have to match.
                Assert.Equal(new[,] { { "a", "c" }, { "g", "i" } }, new VisiblesRangeInfo(range).Visibles);
            }
        }

        // source files sorted by a column named in text, as the change-source lists name it
        [Fact]
        public void ATextOrderingSortsByTheNamedProperty()
        {
            // FileInfo on relative names does not need the files to exist, because only Name is
            // read.
            var files = new[] { new FileInfo("Budget.xlsx"), new FileInfo("Actuals.xlsx"), new FileInfo("Forecast.xlsx") };

            // The string names a FileInfo property and a direction. Descending by Name gives
            // Forecast, then Budget, then Actuals.
            var sorted = FENDALIO.Linking.Api.ChangeSourceEnumerableExtension.OrderBy(files, "Name desc");

            Assert.Equal(new[] { "Forecast.xlsx", "Budget.xlsx", "Actuals.xlsx" }, sorted.Select(f => f.Name));
        }

        [Fact]
        public void AValidationViewNoLongerFollowsTheErrorFilterOnceDisposed()
        {
            // the linked item manager disposes the validation view it replaces, on its own pub/sub
            var pubSub = new MITEZA.PubSub.PubSubManager();
            // All three error lists are empty, so the view is built with nothing to show.
            var response = new MITEZA.LinkingUi.Validation.ValidationResponseModel
            {
                SourceErrors = new System.Collections.Generic.List<MITEZA.LinkingUi.Validation.SourceWorksheetValidationViewModel>(),
                LinkErrors = new System.Collections.Generic.List<MITEZA.LinkingUi.Validation.IndividualLinkValidationViewModel>(),
                SheetErrors = new System.Collections.Generic.List<MITEZA.LinkingUi.Validation.SourceWorksheetValidationViewModel>()
            };
            var view = new MITEZA.LinkingUi.Validation.ValidationViewModel(null, OfficeApplicationType.EXCEL, pubSub, response, true);
            // The view is disposed before the notification, so a view that unsubscribed on Dispose
            // no longer receives it.
            view.Dispose();

            // The message carries false, and the assertion expects ShowOnlyErrors to still read
            // true afterwards, which shows the disposed view ignored the message.
            pubSub.Notify(PubSubEvents.LinkedItemManager.ShowOnlyErrors, this, new MITEZA.PubSub.Message(false));

            Assert.True(view.ShowOnlyErrors);
        }

        // the user has linked ranges filled yellow in the copy, with the copy's speed-up on or off:
        // the source's own cells keep their fill
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ACopyRecolouredForTheLinkLeavesTheSourceFillAsItWas(bool speedUp)
        {
            SettingsHost.Start();
            // Keeps the stored fill settings as they were, or the default if there were none, so
            // the finally block can put them back.
            string fills = StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingReColorFillColorsData");
            // Stores a yellow fill with FillColorOption on, PreserveFillColorOption off and no
            // preserved colours.
            StorageFolderWrapper.SetStorageItem("linkingReColorFillColorsData", "{\"FillColor\": \"#FFFF00\", \"PreserveFillColorOption\": false, \"FillColorOption\": true, \"PreserveFillColors\": []}");
            // Each theory case runs the copy once with the speed-up setting on and once with it
            // off.
            RegistryOfficeSettings.Default.SetBool("speedUpCopyWithLinkColoring", speedUp);
            try
            {
                Application excel;
                CopyFromExcel("A1:B2", out excel);
                using (excel)
                using (var books = excel.Workbooks)
                using (var book = books[0])
                using (var sheet = book.ActiveSheet)
                using (var copied = sheet.GetRange("A1"))
                using (var untouched = sheet.GetRange("D3"))
                using (var copiedFill = copied.Interior)
                using (var untouchedFill = untouched.Interior)
                {
                    // A1 is inside the copied A1:B2, while D3 is outside it and was never touched.
                    // Equal ARGB values mean the copied cells kept the fill they had before the
                    // copy.
                    Assert.Equal(untouchedFill.Color.ToArgb(), copiedFill.Color.ToArgb());
                }
            }
            finally
            {
                // Both settings are shared by other tests, so the speed-up is set back to true and
                // the saved fills are restored even when an assertion fails.
                RegistryOfficeSettings.Default.SetBool("speedUpCopyWithLinkColoring", true);
                StorageFolderWrapper.SetStorageItem("linkingReColorFillColorsData", fills);
            }
        }

        [Fact]
        public void SavingTakesOffTheTimeStampOfTheNameItDeletesAndKeepsTheOthers()
        {
            // two linked names stamped on the hidden sheet; the save deletes the first
            SettingsHost.Start();
            var excel = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application());
            using (var books = excel.Workbooks)
            using (var book = books.AddNewBook())
            {
                // Two names are stamped on the book and then the first is removed, so only
                // MELMEFEN_Second should remain.
                FENDALIO.Linking.NamedRange.NamedRangeTimeStampCache.Instance.AddTimeStamp("MELMEFEN_First", book);
                FENDALIO.Linking.NamedRange.NamedRangeTimeStampCache.Instance.AddTimeStamp("MELMEFEN_Second", book);
                FENDALIO.Linking.NamedRange.NamedRangeTimeStampCache.Instance.RemoveTimeStamp("MELMEFEN_First", book);

                // The hidden worksheet is found by the cache's own TimeStampHiddenWorksheet name,
                // and cell (1,1) is expected to hold the surviving name.
                using (var sheet = book.GetWorksheetByName(FENDALIO.Linking.NamedRange.NamedRangeTimeStampCache.TimeStampHiddenWorksheet))
                using (var cell = sheet.GetCellRange(1, 1))
                {
                    Assert.Equal("MELMEFEN_Second", cell.Value);
                }
            }
        }
    }
}
