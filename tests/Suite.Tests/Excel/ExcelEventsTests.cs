/*
 * Checks that selecting cells in Excel reaches the wrappers' SelectionChangeEvent. Hooks are
 * enabled with an argument of 250 and a handler records each range address. A selection is then
 * made through the raw range, and the hooks are disabled before the test checks that exactly one
 * event was recorded.
 */
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using Xunit;

namespace Suite.Tests.Excel
{
    // The Excel application events re-raised by the wrappers (the hook-ups the tools listen through).
    public class ExcelEventsTests
    {
        [Fact]
        public void SelectingARangeRaisesTheSelectionChangeEvent()
        {
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                var selected = new List<string>();
                app.EnableWrapperEventHooks(250);
                app.SelectionChangeEvent += (ws, range) => selected.Add(range.Address.ToString());
                using (var range = sheet.GetRange("B2:C3"))
                {
                    // the user selects the cells in Excel
                    range.GetUnsafeRange().Select();
                }
                app.DisableWrapperEventHooks();

                Assert.Single(selected);
                // The address only has to contain "B2", so its exact form is left open.
                Assert.Contains("B2", selected[0]);
            }
        }
    }
}
