using FENDALIO.Exceptions;
using MITEZA.Localization;
using Xunit;

namespace Suite.Tests.Core
{
    public class LocalizedExceptionTests
    {
        [Fact]
        public void ExceptionMessageIsTheTextFromTheStringTable()
        {
            // OfficeAutomationAction shows this message as the toast text
            AutomationActionException e = new AutomationActionCanceledException();
            // The exact English text is pinned, so this assumes the English string table is in
            // effect.
            Assert.Equal("Action Canceled", e.Message);
            Assert.Equal(ResourceStrings.Office_Automation_ActionCanceled, e.Message);
        }

        [Fact]
        public void CallerMessageIsFilledIntoTheLocalizedTemplate()
        {
            var e = new PrerequisiteException(".NET 4.8");
            // The caller's text is filled into the template through string.Format.
            Assert.Equal(string.Format(ResourceStrings.PrerequisiteException, ".NET 4.8"), e.Message);
            Assert.Contains(".NET 4.8", e.Message);
        }
    }
}
