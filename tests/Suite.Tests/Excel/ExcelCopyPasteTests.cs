using FENDALIO.ExcelWrappers;
using MITEZA.ExcelCopyPaste;
using Xunit;

namespace Suite.Tests.Excel
{
    // "Paste exact formulas" from a non-contiguous copy (MITEZA.ExcelCopyPaste), on the Excel stand-in.
    public class ExcelCopyPasteTests
    {
        [Fact]
        public void ExactFormulasOfANonContiguousCopyArePastedUnchangedKeepingTheirGap()
        {
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            using (var source = sheet.GetRange("A1,A3"))
            using (var target = sheet.GetRange("C1"))
            {
                using (var a1 = sheet.GetRange("A1"))
                {
                    a1.SetFormula("=B1*2");
                }
                using (var a3 = sheet.GetRange("A3"))
                {
                    a3.SetFormula("=B3+1");
                }
                // the user copies the two cells
                source.GetUnsafeRange().Copy();

                // The source "A1,A3" has two areas, so the paste takes the non-contiguous path.
                var paste = new PasteExactFormulasNC(app, target, book, source);
                Assert.True(paste.IsNonContiguous);
                paste.PasteFormulasNormalNC();
                paste.CleanNCUseCase();

                using (var c1 = sheet.GetRange("C1"))
                using (var c2 = sheet.GetRange("C2"))
                using (var c3 = sheet.GetRange("C3"))
                {
                    // The formulas are pasted exact, not shifted. C1 keeps =B1*2 rather than
                    // =D1*2, and the row gap survives, so C2 stays empty.
                    Assert.Equal("=B1*2", c1.Formula);
                    Assert.True(string.IsNullOrEmpty(c2.Formula as string));
                    Assert.Equal("=B3+1", c3.Formula);
                }
            }
        }
    }
}
