/*
 * Tests copy and paste commands on a live workbook. OnSheet starts the settings host and opens a
 * fresh application, workbook and sheet. It then selects the given cells and passes the test an
 * ExcelAutomationContext whose prompts all answer yes, so no dialog stops a command. The
 * clever-copy tests check how far a formula is filled against the data beside it, and the last
 * test pastes a non-contiguous copy as wrapped links.
 */
using FENDALIO.ExcelWrappers;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelCopyPaste;
using MITEZA.ExcelCopyPasteApi;
using MITEZA.Notification;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.ExcelCopyTrace
{
    // The copy/paste commands as the Excel command executor runs them, on the Excel stand-in.
    public class CopyPasteJobsTests
    {
        // the user answers "yes" to the no-undo and large-selection prompts
        private class UserSaysYes : PromptManager
        {
            public override bool WarnAboutNoUndo() { return true; }
            public override bool WarnAboutLargeSelectionSize() { return true; }
        }

        private static void OnSheet(string selection, System.Action<Application, Worksheet, ExcelAutomationContext> use)
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                // The selection is made before the context is built, so the command sees it as the
                // user's selection.
                Select(sheet, selection);
                use(app, sheet, new ExcelAutomationContext(app, new UserSaysYes()));
            }
        }

        private static void Select(Worksheet sheet, string address)
        {
            using (var range = sheet.GetRange(address))
            {
                range.Select();
            }
        }

        private static object Formula(Worksheet sheet, string address)
        {
            using (var cell = sheet.GetRange(address))
            {
                // Formula comes back as object, and callers either cast it to string or test it
                // with "as string", so an empty cell counts as null or empty.
                return cell.Formula;
            }
        }

        [Fact]
        public void CleverCopyDownFillsTheSelectedFormulaAsFarAsTheDataColumnBesideIt()
        {
            OnSheet("B1", (app, sheet, context) =>
            {
                using (var data = sheet.GetRange("A1:A4"))
                {
                    // Data in A1:A4 sets the fill length: the formula in B1 should reach B4, the
                    // last data row, and B5 should stay empty.
                    data.Value2 = new object[,] { { 1.0 }, { 2.0 }, { 3.0 }, { 4.0 } };
                }
                using (var b1 = sheet.GetRange("B1"))
                {
                    b1.SetFormula("=A1*2");
                }

                new CleverCopyDownCommand(context).Invoke();

                // filled down to the last row of the data column and no further
                Assert.StartsWith("=A", (string)Formula(sheet, "B4"));
                Assert.True(string.IsNullOrEmpty(Formula(sheet, "B5") as string));
            });
        }

        [Fact]
        public void CleverCopyRightFillsTheSelectedFormulaAsFarAsTheDataRowAboveIt()
        {
            OnSheet("A2", (app, sheet, context) =>
            {
                using (var data = sheet.GetRange("A1:C1"))
                {
                    // Data in A1:C1 sets the fill width: from A2 the formula should reach C2 and
                    // stop before D2.
                    data.Value2 = new object[,] { { 1.0, 2.0, 3.0 } };
                }
                using (var a2 = sheet.GetRange("A2"))
                {
                    a2.SetFormula("=A1+1");
                }

                new CleverCopyRightCommand(context).Invoke();

                // filled right to the last column of the data row and no further
                Assert.StartsWith("=", (string)Formula(sheet, "C2"));
                Assert.True(string.IsNullOrEmpty(Formula(sheet, "D2") as string));
            });
        }

        // After the options window (WPF) the action hands its choices to the paste of a
        // non-contiguous copy; wrapping turns each link into an IF that shows the blank text for 0.
        [Fact]
        public void CellReferencesOfANonContiguousCopyArePastedAsLinksWrappedAsTheOptionsAsk()
        {
            OnSheet("A1", (app, sheet, context) =>
            {
                using (var a1 = sheet.GetRange("A1"))
                using (var a3 = sheet.GetRange("A3"))
                {
                    a1.Value2 = 5.0;
                    a3.Value2 = 7.0;
                }
                using (var book = sheet.Workbook)
                using (var source = sheet.GetRange("A1,A3"))
                using (var target = sheet.GetRange("C1"))
                {
                    // Copying puts A1 and A3 on Excel's clipboard, while the paste object below
                    // also receives the source range directly.
                    source.GetUnsafeRange().Copy();

                    var paste = new PasteCellReferencesNC(app, target, book, source);
                    Assert.True(paste.IsNonContiguous);
                    // The options (true, false, "-") ask for links that show "-" for a zero value,
                    // as the expected formulas below spell out.
                    paste.PasteCellReferencesNormalNC(new PasteCellReferencesBlankCellOptions(true, false, "-"));
                    // The non-contiguous case is cleaned up before any formula is read.
                    paste.CleanNCUseCase();
                }

                // each link is wrapped: =IF(<link>=0,"-",<link>)
                Assert.Matches(@"^=IF\((\w+!)?A1=0,""-"",(\w+!)?A1\)$", ((string)Formula(sheet, "C1")).Replace("$", ""));
                Assert.Matches(@"^=IF\((\w+!)?A3=0,""-"",(\w+!)?A3\)$", ((string)Formula(sheet, "C3")).Replace("$", ""));
            });
        }
    }
}
