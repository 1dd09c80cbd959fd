/*
 * Checks that Internet Explorer is version 10 or later by reading svcVersion under the machine's
 * Internet Explorer registry key. The test cannot be fixed.
 */
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using MITEZA.Localization;
using MITEZA.PluginManager.ViewModel;
using System;
using System.Windows;

namespace MITEZA.PluginManager.Model
{
    class SupportedBrowserTest : HealthTest
    {
        public SupportedBrowserTest()
        {
            this.Name = "Supported Browser Test";
            this.Fixable = HealthTestFixable.NOT_FIXABLE;
            this.ErrorMessage = "Your internet browser version is not supported by the installed plug-in version.";
            this.PromptToAbortUponFailure = true;
        }

        public override bool Test(bool disableErrorMessages = false)
        {
            bool returnStatus = false;
            try
            {
                var internetExplorerVersionRegKey = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(@"Software\Microsoft\Internet Explorer");
                // Only the text before the first dot is compared, so "11.0.9600" gives 11 and
                // passes. A missing svcVersion makes Split throw, which ends in the catch with
                // TestNotCompleted set and a false result.
                if (internetExplorerVersionRegKey != null && Convert.ToInt32(internetExplorerVersionRegKey.GetValueAsString("svcVersion").Split('.')[0]) >= 10)
                {
                    returnStatus = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex.ToString());
                LoggingViewModel.Instance.UpdateLogFile("Test could not be completed. See error log for more details", LoggingViewModel.LogFileType.DIAGNOSTICS);
                TestNotCompleted = true;
            }//try-catch

            return returnStatus;
        }
        public override bool Fix()
        {
            // Marked NOT_FIXABLE, so calling Fix is an error.
            throw new NotSupportedException();
        }
    }
}
