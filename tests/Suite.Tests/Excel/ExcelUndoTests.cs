using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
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
                UndoService.RegisterUndoStep(app, ColumnWidthsUndoStep.Create(columns), "Column Width");

                columns.ColumnWidth = 30.0;
                UndoService.ExecuteUndo(app);

                using (var b1 = sheet.GetRange("B1"))
                using (var c1 = sheet.GetRange("C1"))
                {
                    Assert.Equal(12.0, System.Convert.ToDouble(b1.ColumnWidth));
                    Assert.Equal(12.0, System.Convert.ToDouble(c1.ColumnWidth));
                }
            }
        }
    }
}
