using System;
using System.Globalization;
using System.Threading;
using FENDALIO.SystemConfiguration;
using Xunit;

namespace Suite.Tests.Localization
{
    public class SystemConfigurationTests
    {
        [Theory]
        [InlineData("16.0 (32-bit)", MsoVersion.MSO16)]
        [InlineData("14.0", MsoVersion.Office2010)]
        [InlineData("", MsoVersion.Undefined)]
        [InlineData("v16", MsoVersion.Undefined)]
        public void OfficeVersionTextFromTheEnvironmentMapsToItsMsoVersion(string text, MsoVersion expected)
        {
            // Text after the number, as in "(32-bit)", still maps. A leading letter or empty text
            // gives Undefined rather than throwing.
            Assert.Equal(expected, MsoVersionHelper.GetMsoVersion(text));
        }

        /// <summary>
        /// 13 has no member and comes back unknown, which the installation walk skips. Any number
        /// above 16, such as 20, maps to MsoVersion16.
        /// </summary>
        [Theory]
        [InlineData(13, MsoVersion.MsoVersionUnknown)]
        [InlineData(15, MsoVersion.Mso15)]
        [InlineData(20, MsoVersion.MsoVersion16)]
        public void VersionNumberWalkSkipsUnknownNumbersAndCapsAtOffice16(int number, MsoVersion expected)
        {
            // FENDALIO.Utilities MsoInstallation walks 12..16 and skips what comes back unknown
            Assert.Equal(expected, MsoVersionHelper.GetMsoVersion(number));
        }

        [Fact]
        public void VersionNameComesFromTheMapAndUnmappedVersionsThrowTheLocalizedMessage()
        {
            Assert.Equal("2010", MsoVersionHelper.GetMsoVersionName(MsoVersion.Office2010));
            // The text overload takes the version string directly, so "16.0" maps to the name
            // "2016".
            Assert.Equal("2016", MsoVersionHelper.GetMsoVersionName("16.0"));
            // An unmapped version throws ArgumentException with the localized message; it does not
            // return an empty name.
            var error = Assert.Throws<ArgumentException>(() => MsoVersionHelper.GetMsoVersionName(MsoVersion.Undefined));
            Assert.StartsWith("No mapping is available for MSO library version", error.Message);
        }

        [Fact]
        public void DisablingEventHandlingIsSeenUntilItIsEnabledAgain()
        {
            // OfficeAutomationAction turns event handling off while a command runs
            GlobalSettings.Instance.DisableEventHandling();
            try
            {
                Assert.False(GlobalSettings.Instance.EventHandlingEnabled);
            }
            finally
            {
                // GlobalSettings.Instance is shared, so handling is re-enabled in finally. A
                // failed assert must not leave later tests with events off.
                GlobalSettings.Instance.EnableEventHandling();
            }
            Assert.True(GlobalSettings.Instance.EventHandlingEnabled);
        }

        [Fact]
        public void CultureContextSwitchesTheThreadCultureAndRestoresIt()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            using (new CultureContext(new CultureInfo("de-DE")))
            {
                // de-DE uses a comma as the decimal separator, so 1.5 prints as 1,5 only inside
                // the context.
                Assert.Equal("1,5", 1.5.ToString(CultureInfo.CurrentCulture));
            }
            Assert.Equal(before, Thread.CurrentThread.CurrentCulture);
        }
    }
}
