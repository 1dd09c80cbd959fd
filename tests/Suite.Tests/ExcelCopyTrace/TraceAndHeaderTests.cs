using System.Linq;
using FENDALIO.ExcelWrappers;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelFormattingApi;
using MITEZA.Notification;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using MITEZA.TraceApi;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.ExcelCopyTrace
{
    // Auditing on the Excel stand-in: the tracer arrow commands, the dependents a trace lists (the
    // pane is WPF; its view models read these models) and the headers the UI add-in asks for
    // through ExecuteByFunction.
    public class TraceAndHeaderTests
    {
        // the user answers "yes" to the no-undo and large-selection prompts
        private class UserSaysYes : PromptManager
        {
            public override bool WarnAboutNoUndo() { return true; }
            public override bool WarnAboutLargeSelectionSize() { return true; }
        }

        /// <summary>
        /// Follows the first arrow from the cell. It returns null when the navigation yields no
        /// Range, which the tests read as "no arrow drawn", and otherwise the cell address, e.g.
        /// "A1".
        /// </summary>
        private static string ArrowTarget(Worksheet sheet, string address, bool towardPrecedent)
        {
            using (var cell = sheet.GetRange(address))
            {
                var target = cell.GetUnsafeRange().NavigateArrow(towardPrecedent, 1) as Microsoft.Office.Interop.Excel.Range;
                if (target == null)
                {
                    return null;
                }
                using (var range = Range.CreateWrapper(target))
                {
                    return range.Address.CellPart(false);
                }
            }
        }

        [Fact]
        public void TracerArrowCommandsDrawArrowsToThePrecedentsAndFromTheDependents()
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                // Both prompts answer yes, so the commands run without waiting on a dialog.
                var context = new ExcelAutomationContext(app, new UserSaysYes());
                using (var a1 = sheet.GetRange("A1"))
                using (var c1 = sheet.GetRange("C1"))
                {
                    a1.Value2 = 2.0;
                    c1.SetFormula("=A1*3");
                    c1.Select();
                }
                // No arrow exists before the command runs, so the later match can only come from
                // the command.
                Assert.Null(ArrowTarget(sheet, "C1", true));

                // Precedents are traced from the selection, which is why C1 was selected above.
                new ShowRangeTracerArrowsPrecedentsAA(context).Invoke();
                Assert.Equal("A1", ArrowTarget(sheet, "C1", true));

                using (var a1 = sheet.GetRange("A1"))
                {
                    // Dependents are traced from the selection too, so A1 has to be selected
                    // before the second command.
                    a1.Select();
                }
                new ShowRangeTracerArrowsDependentsAA(context).Invoke();
                Assert.Equal("C1", ArrowTarget(sheet, "A1", false));
            }
        }

        [Fact]
        public void TracingDependentsListsTheCellsThatReadTheActiveCell()
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var a1 = sheet.GetRange("A1"))
                using (var b1 = sheet.GetRange("B1"))
                using (var b2 = sheet.GetRange("B2"))
                {
                    a1.Value2 = 2.0;
                    b1.SetFormula("=A1*3");
                    b2.SetFormula("=A1+B1");
                    a1.Select();
                }

                // The helpers are initialized on the application before a trace helper is created.
                TraceHelper.InitializeTraceHelpers(app);
                var helper = new TraceDependentsHelper();
                // The trace starts from the active cell, A1.
                var root = Assert.IsType<TraceDependentRootCell>(helper.RunTraceAsRoot());
                // The root is read after the helper is disposed, so its dependents stay readable
                // afterwards.
                helper.Dispose();
                // The list is sorted because the order is not under test. B2 reads A1 both
                // directly and through B1, yet it is listed once.
                Assert.Equal(new[] { "B1", "B2" }, root.Dependents.Select(d => d.AddressData.RangeAddress).OrderBy(a => a).ToArray());
            }
        }

        [Fact]
        public void HeaderDetectionReturnsTheRowAndColumnHeadersOfTheCellItIsGiven()
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var block = sheet.GetRange("A1:C3"))
                {
                    // The corner is empty, row 1 holds the column headers and column A the row
                    // headers.
                    block.Value2 = new object[,] { { null, "Plan", "Actual" }, { "Revenue", 10.0, 12.0 }, { "Costs", 4.0, 5.0 } };
                }
                var context = new ExcelAutomationContext(app);
                using (var c2 = sheet.GetRange("C2"))
                {
                    // the UI add-in hands the cell over as the Excel range it holds
                    context.ContextParameters = c2.GetUnsafeRange();
                    // C2 holds 12, which lies in the Revenue row and the Actual column.
                    new AutomaticHeaderDetectionAutomationAction(context).Execute();
                }

                // The answer is one string: the row header first, then the column header,
                // separated by a space.
                Assert.Equal("RowHeader:Revenue ColumnHeader:Actual", context.ReturnData);
            }
        }
    }
}
