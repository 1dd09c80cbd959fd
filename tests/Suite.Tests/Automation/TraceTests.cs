using System.Linq;
using FENDALIO.ExcelWrappers;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.Automation
{
    // Trace precedents: the active cell's formula is parsed into a tree of the cells it reads.
    public class TraceTests
    {
        [Fact]
        public void TracingAFormulaCellListsTheCellsItReadsInFormulaOrder()
        {
            // The settings host is started before any Excel wrapper is created.
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var cells = sheet.GetRange("A1:B1"))
                {
                    // A 1x2 range takes a two-dimensional array.
                    cells.Value2 = new object[,] { { 2.0, 3.0 } };
                }
                using (var c1 = sheet.GetRange("C1"))
                {
                    c1.SetFormula("=A1*B1+1");
                    // The trace starts from the selected cell.
                    c1.Select();
                }

                // Trace helpers are initialized with the application before a helper is
                // constructed.
                TraceHelper.InitializeTraceHelpers(app);
                var helper = new TracePrecedentsHelper();
                var root = Assert.IsType<FormulaCell>(helper.RunTraceAsRoot());
                // The tree is built before Dispose, and it is still read afterwards.
                helper.Dispose();
                var cellsRead = root.Children.OfType<ExcelSheetObject>().Select(c => c.AddressData.RangeAddress).ToList();
                Assert.Equal(new[] { "A1", "B1" }, cellsRead);
                // operators and constants next to each other make one literal; cells carry their values
                Assert.Equal(new[] { "=", "2", "*", "3", "+1" }, root.Children.Select(e => e.Value));
            }
        }

        [Fact]
        public void GoingToATracedBlankCellOutsideTheUsedRangeSelectsIt()
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var a1 = sheet.GetRange("A1"))
                {
                    a1.Value2 = 2.0;
                }
                using (var c1 = sheet.GetRange("C1"))
                {
                    // E9 is blank and lies outside the used range A1:C1.
                    c1.SetFormula("=A1+E9");
                    c1.Select();
                }

                TraceHelper.InitializeTraceHelpers(app);
                var helper = new TracePrecedentsHelper();
                var root = Assert.IsType<FormulaCell>(helper.RunTraceAsRoot());
                var blank = root.Children.OfType<ExcelSheetObject>().Single(c => c.AddressData.RangeAddress == "E9");
                helper.SelectRange(blank.AddressData, false);
                helper.Dispose();
                // The active cell comes back as a wrapper, which the using block disposes.
                Assert.True(app.TryGetActiveCell(out Cell active));
                using (active)
                {
                    Assert.Equal("E9", new MITEZA.ExcelWrappers.ExcelAddressData(active).RangeAddress);
                }
            }
        }
    }
}
