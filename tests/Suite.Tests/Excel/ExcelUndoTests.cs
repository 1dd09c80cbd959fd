using System.Globalization;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelUndo.AutoFilter;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Xunit;

namespace Suite.Tests.Excel
{
    // The add-in's own undo (FENDALIO.ExcelUndo) on the Excel stand-in.
    public class ExcelUndoTests
    {
        [Fact]
        public void UndoOfARegisteredStepPutsTheColumnWidthsBack()
        {
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            using (var columns = sheet.GetRange("B1:C1"))
            {
                columns.ColumnWidth = 12.0;
                // The snapshot is taken at width 12, before the change to 30. Undo must bring back
                // 12 for both columns.
                UndoService.RegisterUndoStep(app, ColumnWidthsUndoStep.Create(columns), "Column Width");

                columns.ColumnWidth = 30.0;
                UndoService.ExecuteUndo(app);

                using (var b1 = sheet.GetRange("B1"))
                using (var c1 = sheet.GetRange("C1"))
                {
                    // ColumnWidth comes back as an object, so Convert gives a double to compare.
                    Assert.Equal(12.0, System.Convert.ToDouble(b1.ColumnWidth));
                    Assert.Equal(12.0, System.Convert.ToDouble(c1.ColumnWidth));
                }
            }
        }

        // The undo steps back up a sheet's AutoFilter and put it back with the invariant decimal separator.
        [Theory]
        [InlineData("de-DE", ">1,5", "<2,5", ">1.5", "<2.5")]
        [InlineData("en-US", ">100", "<1000", ">100", "<1000")]
        public void AnAutoFilterBackupPutsTheCriteriaBackWithTheInvariantDecimalSeparator(string culture, string criteria1, string criteria2, string restored1, string restored2)
        {
            var oldCulture = CultureInfo.CurrentCulture;
            // The culture decides which decimal separator the criteria are written with.
            // CurrentCulture belongs to the thread, so it is restored in finally.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
                using (var books = app.Workbooks)
                using (var book = books.AddNewBook())
                using (var sheet = book.ActiveSheet)
                using (var table = sheet.GetRange("A1:A3"))
                {
                    table.AutoFilter(1, criteria1, ExcelAutoFilterOperator.xlAnd, criteria2);
                    var backup = AutoFilterBackup.Create(sheet);

                    // Removing the filter first shows that Restore rebuilds it from the backup.
                    sheet.AutoFilterMode = false;
                    backup.Restore(sheet);

                    using (var autoFilter = sheet.AutoFilter)
                    using (var filters = autoFilter.Filters)
                    using (var filter = filters[0])
                    {
                        // Under de-DE, ">1,5" comes back as ">1.5". Values without decimals come
                        // back unchanged.
                        Assert.Equal(restored1, filter.Criteria1);
                        Assert.Equal(restored2, filter.Criteria2);
                    }
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = oldCulture;
            }
        }
    }
}
