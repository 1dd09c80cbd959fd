using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using LanbeLio.Excel;
using LanbeLio.OfficeFormula.UI.Windows.Sticky;
using LanbeLio.OfficeFormulas;
using LanbeLio.OfficeFormulas.FormulaBuilder.Services;
using LanbeLio.OfficeFormulas.FormulaBuilder.ViewModels;
using Xunit;

namespace Suite.Tests.Formulas
{
    // OK/Apply of the formula builder: the built formulas go to the sheet from the output cell.
    public class AddFormulasTests
    {
        [Fact]
        public void BuiltFormulasAreWrittenAcrossFromTheActiveCell()
        {
            // Runs against a real Excel instance through COM interop.
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                // B2 becomes the active cell, and the output is written from there.
                using (var b2 = sheet.GetRange("B2"))
                {
                    b2.Select();
                }
                // The service works through the add-in, so a dummy one is set up. It is disposed
                // in the finally so it does not outlast the test.
                Addin.InitializeDummyMELMEFENAddin(app);
                try
                {
                    var options = new OutputOptionsViewModel { StickyProperties = new FormPropertyCollection("FormulaBuilder") };
                    IFormula revenue, close;
                    Assert.True(Formula.TryParse("=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", out revenue));
                    Assert.True(Formula.TryParse("=MELMEFEN(\"IBM\",\"IQ_CLOSEPRICE\")", out close));

                    // The two formulas land across the row, one a cell: B2, then C2.
                    Assert.True(new AddFormulasToClientService().Add(new List<IFormula> { revenue, close }, options));

                    using (var b2 = sheet.GetRange("B2"))
                    using (var c2 = sheet.GetRange("C2"))
                    {
                        // The sheet gets the formula's written form, with a space after each
                        // comma.
                        Assert.Equal("=MELMEFEN(\"IBM\", \"IQ_TOTAL_REV\")", b2.Formula);
                        Assert.Equal("=MELMEFEN(\"IBM\", \"IQ_CLOSEPRICE\")", c2.Formula);
                    }
                }
                finally
                {
                    Addin.Default.Dispose();
                }
            }
        }
    }
}
