/*
 * Turns detected Office installations and registry data into display strings. Both Office
 * summaries call MsoInstallation.KnownOfficeMsoInstallations, which in turn uses
 * GetDisplayVersionFromInstalledPath here for each executable it finds. GetOSVersion reads Windows
 * version values from the local-machine registry and appends the OS architecture.
 */
using FENDALIO.Utilities.Helper;
using Microsoft.VisualBasic.Devices;
using System;
using System.Diagnostics;
using System.Text;

namespace MITEZA.Utilities.Helper
{
    public static class SystemInfoHelper
    {
        public static string GetInstalledExcelVersions()
        {
            string excelVersionInfo = string.Empty;
            //Traverse through the List of MsoInstallation
            foreach (MsoInstallation msoInstallation in MsoInstallation.KnownOfficeMsoInstallations())
            {
                string bitness = (msoInstallation.Bitness == FENDALIO.SystemConfiguration.CpuArchitecture.CpuArchitecture64bit) ? " (64-bit)" : " (32-bit)";
                // Entries are joined as "display version (64-bit)" or "(32-bit)" with ", " between
                // them. No installations give an empty string.
                if (string.IsNullOrEmpty(excelVersionInfo))
                {
                    excelVersionInfo = msoInstallation.DisplayVersion.ToString() + bitness;
                }
                else
                {
                    excelVersionInfo = excelVersionInfo + ", " + msoInstallation.DisplayVersion.ToString() + bitness;
                }
            }
            return excelVersionInfo;
        }

        /// <summary>
        /// Returns file property's Product version from the installed path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetDisplayVersionFromInstalledPath(string path)
        {
            string displayVersion = string.Empty;
            // A null or empty path yields an empty string; otherwise the file's FileVersion
            // resource is returned.
            if (!string.IsNullOrEmpty(path))
            {
                displayVersion = FileVersionInfo.GetVersionInfo(path).FileVersion.ToString();
            }
            return displayVersion;
        }

        public static string GetOfficeVersions()
        {
            var msoInstallations = MsoInstallation.KnownOfficeMsoInstallations();
            StringBuilder builder = new StringBuilder();
            if (msoInstallations.Count > 0)
            {
                foreach (MsoInstallation installation in msoInstallations)
                {
                    // Each entry is "Version DisplayVersion (Bitness) ; " using the enum names.
                    // The final " ; " (three characters) is then stripped, so two installations
                    // read "A a (X) ; B b (Y)".
                    builder.AppendFormat("{0} {1} ({2}) ; ", installation.Version, installation.DisplayVersion, installation.Bitness);
                }

                builder.Remove(builder.Length - 3, 3);
            }
            return builder.ToString();
        }

        public static string GetOSVersion(ComputerInfo computerInfo)
        {
            RegistryKeyWrapper regKey32 = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(@"SOFTWARE\Microsoft\WIndows NT\CurrentVersion");
            if (regKey32 == null)
            {
                regKey32 = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(@"SOFTWARE\Microsoft\WIndows NT\CurrentVersion", FENDALIO.SystemConfiguration.CpuArchitecture.CpuArchitecture64bit);
            }
            // Convert.ToInt32 turns a missing value (null) into 0, and a missing build falls back
            // to "0". With major 10, minor 0 and build "100", the result is "10.0.100 Build 100 "
            // followed by the architecture's display string.
            int major = Convert.ToInt32(regKey32.GetValueAsString(@"CurrentMajorVersionNumber"));
            int minor = Convert.ToInt32(regKey32.GetValueAsString(@"CurrentMinorVersionNumber"));
            string build = regKey32.GetValueAsString(@"CurrentBuildNumber") ?? "0";
            Version winVersion = new Version(major, minor, Convert.ToInt32(build));
            return GetDefaultString(winVersion.ToString() + " Build " +  build + " " + FENDALIO.SystemConfiguration.CpuArchitectureHelper.GetDisplayString(FENDALIO.SystemConfiguration.OSInformation.GetArchitecture()), "-");
        }

        private static string GetDefaultString(object input, string def)
        {
            // Falls back to def when input is null or its text is empty.
            if (input != null && !string.IsNullOrEmpty(input.ToString()))
            {
                return input.ToString();
            }
            else
            {
                return def;
            }
        }
    }
}
