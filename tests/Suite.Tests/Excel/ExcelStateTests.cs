using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Xunit;

namespace Suite.Tests.Excel
{
    // Saving and restoring Excel's state around an automation (ExcelState), on the Excel stand-in.
    public class ExcelStateTests
    {
        [Fact]
        public void PushSetsTheRequestedStateAndPopPutsBackTheUsersStateAndSelection()
        {
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                // B2 is selected before Push so that MaintainSelection has a selection to bring
                // back.
                using (var b2 = sheet.GetRange("B2"))
                {
                    b2.GetUnsafeRange().Select();
                }

                var state = new ExcelState(book)
                {
                    ScreenUpdating = ExcelState.ExcelStatus.False,
                    Calculation = ExcelState.ExcelCalculationStatus.Manual,
                    MaintainSelection = true
                };
                state.Push();
                Assert.False(app.ScreenUpdating);
                Assert.Equal(ExcelCalculation.xlCalculationManual, app.Calculation);

                using (var d5 = sheet.GetRange("D5"))
                {
                    // The selection is moved during the automation. Pop must return it to B2.
                    d5.GetUnsafeRange().Select();
                }
                state.Pop();

                // Pop restores the values that were in effect at Push, not the ones Push set.
                Assert.True(app.ScreenUpdating);
                Assert.Equal(ExcelCalculation.xlCalculationAutomatic, app.Calculation);
                Range selected;
                using (var selection = app.Selection)
                {
                    Assert.True(selection.TryGetRange(out selected));
                }
                // TryGetRange hands out a range that the caller must dispose.
                using (selected)
                {
                    Assert.Equal("$B$2", selected.GetAddressLocal(ExcelReferenceStyle.xlA1));
                }
            }
        }

        [Fact]
        public void PopPutsBackScreenUpdatingWhenNoWindowWasActiveAtPush()
        {
            // As the background automator does on an Excel it attaches to: no workbook is open.
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            {
                // The state is built on the application with no workbook open. ActiveWindowView
                // has no window to apply to, yet Pop must still restore screen updating.
                var state = new ExcelState(app)
                {
                    ActiveWindowView = ExcelState.ExcelWindowView.xlPageBreakPreview,
                    ScreenUpdating = ExcelState.ExcelStatus.xlOff
                };
                state.Push();
                Assert.False(app.ScreenUpdating);

                state.Pop();

                Assert.True(app.ScreenUpdating);
            }
        }
    }
}
