/*
 * Passes when at least one installed Office version appears in the list of Office installations
 * supported on the current Windows version. With no installed versions, or on any exception, it
 * returns false; an exception also marks the test as not completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MITEZA.Localization;
using MITEZA.PluginManager.ViewModel;
using MITEZA.Notification;
using MITEZA.Utilities;
using MITEZA.Utilities.Helper;
using System.Windows;
using FENDALIO.SystemConfiguration;
using FENDALIO.PlatformInvoke.Types;
using FENDALIO.Logging;

namespace MITEZA.PluginManager.Model
{
    class SupportedOfficeVersionTest : HealthTest
    {

        public SupportedOfficeVersionTest()
        {
            this.Name = "Supported Office Version Test";
            this.Fixable = HealthTestFixable.NOT_FIXABLE;
            this.ErrorMessage = "You do not have version of Microsoft Office supported by the installed plug-in version.";
            this.PromptToAbortUponFailure = true;
        }

        public override bool Test(bool disableErrorMessages = false)
        {
            bool returnStatus = false;
            try
            {

                // The supported list depends on the Windows version, so the same Office install
                // can pass on one system and fail on another.
                List<MsoInstallation> supportedOfficeVersions = MsoInstallation.SupportedInstallationForWindowsVersion(OSInformation.GetVersion());
                foreach (MsoInstallation version in InfoManager.Default.InstalledOfficeVersions)
                {
                    // List.Contains compares using MsoInstallation's equality; the first match is
                    // enough to stop the scan.
                    if (supportedOfficeVersions.Contains(version))
                    {
                        returnStatus = true;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex.ToString());
                LoggingViewModel.Instance.UpdateLogFile("Test could not be completed, see error log for more details", LoggingViewModel.LogFileType.DIAGNOSTICS);
                TestNotCompleted = true;
            }
            return returnStatus;
        }


        public override bool Fix()
        {
            // Marked NOT_FIXABLE, so Fix only throws.
            throw new NotSupportedException();
        }
    }
}
