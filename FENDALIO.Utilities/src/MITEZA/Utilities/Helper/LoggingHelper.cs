/*
 * Builds a multi-line system summary and writes it at info level through the default logger. The
 * summary holds the OS build, the installed Office versions, the supplied suite version and the
 * tools version. Any exception while gathering these values is caught and logged as an error
 * instead, so the summary is logged whole or not at all.
 */
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using Microsoft.VisualBasic.Devices;
using System;
using System.Deployment.Application;
using System.Text;

namespace MITEZA.Utilities.Helper
{
    public class LoggingHelper
    {
        public static void LogSystemInfo(ILogger logger, Version obleViaVersion)
        {
            StringBuilder strBuilder = new StringBuilder();
            // Each entry becomes a tab-indented "name: value" line.
            string strFormat = "\t{0}: {1}" + Environment.NewLine;
            try
            {
                strBuilder.AppendLine("System Info:");

                ComputerInfo computerInfo = new ComputerInfo();
                strBuilder.AppendFormat(strFormat, "Windows OS Build", SystemInfoHelper.GetOSVersion(computerInfo));
                strBuilder.AppendFormat(strFormat, "Office Version", SystemInfoHelper.GetOfficeVersions());
                strBuilder.AppendFormat(strFormat, "Insight Suite Version", obleViaVersion);
                strBuilder.AppendFormat(strFormat, "Office Tools Version", GetOfficeToolsVersion());

                string sysInfo = strBuilder.ToString();
                Logger.Default.Info(sysInfo);
            }
            catch (Exception error)
            {
                Logger.Default.Error(error, "Could not log system info");
            }
        }

        private static string GetOfficeToolsVersion()
        {
            string officeToolsVersion = string.Empty;
            // A network-deployed (ClickOnce) application reports its deployment version. Otherwise
            // the version comes from the registry office settings. The result stays empty if the
            // current deployment is null.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment oDeployment = ApplicationDeployment.CurrentDeployment;
                if (oDeployment != null)
                {
                    officeToolsVersion = oDeployment.CurrentVersion.ToString();
                }
            }
            else
            {
                officeToolsVersion = FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.OfficeToolsVersion;
            }
            return officeToolsVersion;
        }
    }
}
