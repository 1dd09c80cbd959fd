using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using FENDALIO.UsageTracking;
using Xunit;

namespace Suite.Tests.Automation
{
    // Every Office tools command runs through OfficeAutomationAction: shared lock, usage token,
    // readiness tests (no other Office window, nothing in the running-object table but the stand-in),
    // Excel interaction lock, then the command's own steps.
    public class OfficeAutomationActionTests
    {
        private class ShiftDecimalRightAction : OfficeAutomationAction
        {
            private readonly Range _range;
            public UsageTrackingToken Token;
            public bool CleanedUp;
            public System.Exception Failure;

            public ShiftDecimalRightAction(Range range) : base("ShiftDecimalRight", "FORMATTING")
            {
                _range = range;
            }

            protected override void AutomationTask()
            {
                // The base action's usage token is kept so it can be checked after Execute.
                Token = _usageTrackingToken;
                if (Failure != null)
                {
                    throw Failure;
                }
                // Value2 is an object and must be cast; 1.5 becomes 15.0.
                _range.Value2 = (double)_range.Value2 * 10;
            }

            public override void CleanUp()
            {
                CleanedUp = true;
                // The base cleanup still runs.
                base.CleanUp();
            }
        }

        private static void WithCell(System.Action<Range> use)
        {
            // The wrappers are disposed in reverse order: cell, sheet, book, workbooks, then the
            // application.
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            using (var a1 = sheet.GetRange("A1"))
            {
                a1.Value2 = 1.5;
                use(a1);
            }
        }

        [Fact]
        public void AnActionRunsItsTaskOnTheWorkbookAndTracksSuccess()
        {
            WithCell(a1 =>
            {
                var action = new ShiftDecimalRightAction(a1);
                action.Execute();

                Assert.Equal(15.0, a1.Value2);
                Assert.True(action.Token.HasBeenTracked);
                Assert.Equal("Success", action.Token.StatusValue);
                Assert.True(action.CleanedUp);
            });
        }

        [Fact]
        public void ACancelledTaskIsTrackedAsAFailureAndEndsQuietly()
        {
            WithCell(a1 =>
            {
                var action = new ShiftDecimalRightAction(a1) { Failure = new AutomationActionCanceledException() };
                // A cancellation does not leave Execute. The cell keeps 1.5, the token records
                // Failure, and CleanUp still runs.
                action.Execute();

                Assert.Equal(1.5, a1.Value2);
                Assert.Equal("Failure", action.Token.StatusValue);
                Assert.True(action.CleanedUp);
            });
        }
    }
}
