using System.Globalization;
using MITEZA.Localization;
using Xunit;

namespace Suite.Tests.Localization
{
    public class ResourceStringsTests
    {
        [Fact]
        public void PropertyReadsTheEmbeddedTextAndFillsItsPlaceholders()
        {
            // as MITEZA.PowerPointLayoutApi builds its progress text
            Assert.Equal("Inserting notes onto slide 4...",
                string.Format(ResourceStrings.PPT_Notes_ProgressDialogMessage, 4, 10, "Title"));
            Assert.Equal("Wrap any selected formula in a new IFERROR formula. E.g. =IFERROR(exisitng formula, \"\")",
                ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIfErrorDesc);
        }

        [Fact]
        public void CultureWithoutItsOwnTableFallsBackToTheNeutralText()
        {
            // FENDALIO.Settings CoreSettings.SetCultureInfo sets ResourceStrings.Culture to the user's culture
            CultureInfo before = ResourceStrings.Culture;
            try
            {
                // fr-FR has no table of its own here, so the English text is the neutral fallback.
                // Reading any other language would mean a table was added.
                ResourceStrings.Culture = new CultureInfo("fr-FR");
                Assert.Equal("Scenario Name", ResourceStrings.ScenarioManager_Create_Name);
            }
            finally
            {
                // Culture is static, so it is put back even when the assert fails. Otherwise later
                // tests would read French-culture lookups.
                ResourceStrings.Culture = before;
            }
        }
    }
}
