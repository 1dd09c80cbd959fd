/*
 * Passes only when the running Windows version is one of the four listed in the public field.
 * Anything else returns false, including a failure to read the version; an exception also sets
 * TestNotCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MITEZA.Localization;
using MITEZA.PluginManager.ViewModel;
using System.Windows;
using FENDALIO.SystemConfiguration;
using FENDALIO.Logging;

namespace MITEZA.PluginManager.Model
{
    class SupportedWindowsVersionTest : HealthTest
    {
        /// <summary>
        /// Compared with OSInformation.GetVersion through List.Contains; any version not listed
        /// here fails the test.
        /// </summary>
        public List<OSInformation.Version> _supportedWindowsVersions = new List<OSInformation.Version>
        {
            OSInformation.Version.WindowsXP,
            OSInformation.Version.WindowsVista,
            OSInformation.Version.Windows7,
            OSInformation.Version.Windows8
        };

        public SupportedWindowsVersionTest()
        {
            this.Name = "Supported Windows Version Test";
            this.Fixable = HealthTestFixable.NOT_FIXABLE;
            this.ErrorMessage = "Your Windows version is not supported by the installed plug-in version.";
            this.PromptToAbortUponFailure = true;
        }

        public override bool Test(bool disableErrorMessages = false)
        {
            try
            {
                // The result is discarded, but an exception it throws still reaches the catch and
                // marks the test incomplete.
                OSInformation.GetArchitecture();
                var windowsVersion = OSInformation.GetVersion();
                if (_supportedWindowsVersions.Contains(windowsVersion))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex.ToString());
                LoggingViewModel.Instance.UpdateLogFile("Test could not be completed, see error log for more details", LoggingViewModel.LogFileType.DIAGNOSTICS);
                TestNotCompleted = true;
            }

            return false;
        }


        public override bool Fix()
        {
            // Marked NOT_FIXABLE, so Fix only throws.
            throw new NotSupportedException();
        }
    }
}
