/*
 * Reads the .NET Framework 4 full-install registry key and passes only if its Release value
 * reaches the required constant and its InstallPath folder exists; on success it records the
 * release in InfoManager. Test wraps that check so any exception is logged and marked as not
 * completed, and Fix always throws.
 */
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using MITEZA.Localization;
using MITEZA.PluginManager.ViewModel;
using System;
using System.IO;
using System.Windows;

namespace MITEZA.PluginManager.Model
{
    class SupportedDotNetVersionTest : HealthTest
    {
        private bool dfi;

        public SupportedDotNetVersionTest()
        {
            this.Name = "Supported .NET Version Test";
            this.ErrorMessage = "The .NET Framework version required by the installed plug-in version is missing or corrupted.";
            this.Fixable = HealthTestFixable.NOT_FIXABLE;
            this.PromptToAbortUponFailure = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so name, message and flags are set before
        /// dfi.
        /// </summary>
        public SupportedDotNetVersionTest(bool isDFI) : this()
        {
            dfi = isDFI;
        }
        public override bool Test(bool disableErrorMessages = false)
        {
            bool returnStatus = false;

            try
            {
                returnStatus = IsDotNet462Installed();
            }//try
            catch (Exception ex)
            {
                Logger.Default.Error(ex.ToString());
                LoggingViewModel.Instance.UpdateLogFile("Test could not be completed. See error log for more details", LoggingViewModel.LogFileType.DIAGNOSTICS);
                // returnStatus stays false, so this flag is what tells an exception apart from a
                // real failed check.
                TestNotCompleted = true;
            }//catch
            return returnStatus;
        }


        /// <summary>
        /// Release 394802 is the threshold used here; the install path must also exist before the
        /// version is recorded in InfoManager.
        /// </summary>
        private bool IsDotNet462Installed()
        {
            int latestReleaseVersion = -1;
            // Any exception from these lookups, including a missing key, ends up in Test's catch.
            var dotNetVersions = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(@"Software\Microsoft\Net Framework Setup\NDP\v4\Full");
            var release = dotNetVersions.GetValueAsString("Release");
            if (!String.IsNullOrEmpty(release))
            {
                // A non-numeric value leaves latestReleaseVersion at 0, so the check below fails.
                int.TryParse(release, out latestReleaseVersion);
                if (latestReleaseVersion >= PIMConstants.DOTNET_RELEASE_462)
                {
                    var installPath = dotNetVersions.GetValueAsString("InstallPath");
                    // A high enough release whose folder is gone still fails, which fits the error
                    // message's "missing or corrupted".
                    if (installPath != null && Directory.Exists(installPath))
                    {
                        // Stores the raw registry string as read, not the parsed number.
                        InfoManager.Default.RequiredDotNet = release;
                        return true;
                    }
                    else
                    {
                        return false;
                    }//else
                }
            }
            return false;
        }


        public override bool Fix()
        {
            // Goes with NOT_FIXABLE in the constructor, since this test offers no repair.
            throw new NotSupportedException();
        }
    }
}
