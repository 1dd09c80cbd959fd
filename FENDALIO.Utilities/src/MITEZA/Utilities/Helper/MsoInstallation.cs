/*
 * Models an Office installation as a version plus a bitness and detects which ones exist on this
 * machine. KnownMsoInstallations builds the candidates. KnownOfficeMsoInstallations probes the
 * local-machine registry in each candidate's own view and keeps only those whose Excel executable
 * exists on disk, filling in ClickToRun and DisplayVersion. SupportedInstallationForWindowsVersion
 * builds a wider candidate list without probing. Instances compare equal by version and bitness
 * alone.
 */
using FENDALIO.SystemConfiguration;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace MITEZA.Utilities.Helper
{
    public class MsoInstallation
    {
        private const string OFFICE_KEY_SUBPATH = @"Software\Microsoft\Office";

        public static List<MsoInstallation> KnownMsoInstallations()
        {
            List<MsoInstallation> installations = new List<MsoInstallation>();

            // Loops over the integers from 14 up to MsoVersion16's value and skips those that
            // GetMsoVersion maps to unknown. A 64-bit candidate is added only when the version
            // supports it and the OS is 64-bit, so a 32-bit OS yields only 32-bit candidates.
            for (int verInt = 14; verInt <= (int)MsoVersion.MsoVersion16; verInt++)
            {
                MsoVersion version = MsoVersionHelper.GetMsoVersion(verInt);
                if (version != MsoVersion.MsoVersionUnknown)
                {
                    installations.Add(new MsoInstallation(version, CpuArchitecture.CpuArchitecture32bit, ""));
                    if (MsoVersionHelper.MsoVersionSupports64Bit(version) && OSInformation.GetArchitecture() == CpuArchitecture.CpuArchitecture64bit)
                    {
                        installations.Add(new MsoInstallation(version, CpuArchitecture.CpuArchitecture64bit, ""));
                    }
                }
            }

            return installations;
        }

        public static List<MsoInstallation> KnownOfficeMsoInstallations()
        {
            List<MsoInstallation> installations = new List<MsoInstallation>();
            // The try wraps the whole loop. An exception for one candidate therefore ends
            // detection, is logged, and the installations found before it are returned.
            try
            {
                foreach (MsoInstallation msoInstallation in KnownMsoInstallations())
                {
                    bool isClickToRun = false;
                    bool isDesktop = false;

                    string CTRInstallPath = string.Empty;
                    string DesktopInstallPath = string.Empty;

                    //Get installation Path for Desktop Version of Excel
                    string desktopVersionInstallationKey = OFFICE_KEY_SUBPATH + @"\" + ((int)msoInstallation.Version).ToString() + @".0" + @"\" + @"Excel" + @"\" + @"InstallRoot";
                    // For a Version whose value is 16, this reads
                    // Software\Microsoft\Office\16.0\Excel\InstallRoot in the 32- or 64-bit view
                    // matching Bitness. Its Path value names the folder that must contain
                    // EXCEL.EXE.
                    DesktopInstallPath = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(desktopVersionInstallationKey, msoInstallation.Bitness).GetValueAsString(@"Path");
                    isDesktop = (!string.IsNullOrEmpty(DesktopInstallPath) && File.Exists(Path.Combine(DesktopInstallPath, @"EXCEL.EXE")));

                    // Only versions supporting Click-to-Run are probed here. The Excel value under
                    // ClickToRunStore\Applications holds a full file path, which is checked
                    // directly with File.Exists.
                    if (MsoVersionHelper.MsoVersionSupportsCTR(msoInstallation.Version))
                    {
                        string CTRVersionInstallationKey = OFFICE_KEY_SUBPATH + @"\" + ((int)msoInstallation.Version).ToString() + @".0" + @"\" + @"ClickToRunStore" + @"\" + @"Applications";
                        CTRInstallPath = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(CTRVersionInstallationKey, msoInstallation.Bitness).GetValueAsString(@"Excel");
                        isClickToRun = (!string.IsNullOrEmpty(CTRInstallPath) && File.Exists(CTRInstallPath));
                    }

                    // Click-to-Run wins when both probes succeed, so each candidate is added at
                    // most once. DisplayVersion comes from the executable's file version.
                    if (isClickToRun)
                    {
                        msoInstallation.ClickToRun = true;
                        string _displayVersion = SystemInfoHelper.GetDisplayVersionFromInstalledPath(CTRInstallPath);
                        msoInstallation.DisplayVersion = _displayVersion;
                        installations.Add(msoInstallation);
                    }
                    else if (isDesktop)
                    {
                        string displayVersion = SystemInfoHelper.GetDisplayVersionFromInstalledPath(Path.Combine(DesktopInstallPath, @"EXCEL.EXE"));
                        msoInstallation.DisplayVersion = displayVersion;
                        installations.Add(msoInstallation);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
            return installations;
        }

        public static List<MsoInstallation> SupportedInstallationForWindowsVersion(OSInformation.Version osVersion)
        {
            // Only an unknown OS version is rejected, with ArgumentNullException.
            if (osVersion == OSInformation.Version.OSVersionUnknown)
            {
                throw new ArgumentNullException(@"osVersion");
            }

            int minimumMsoVersionInt = (int)MsoVersion.MsoVersion12; //MsoVersion12 is Excel2007
            int maximalMsoVersionInt = (int)MsoVersion.MsoVersion16; //MsoVersion16 is for office 365 or 2019

            List<MsoInstallation> installations = new List<MsoInstallation>();

            // Unlike KnownMsoInstallations, this starts at MsoVersion12 and adds a 64-bit
            // candidate whenever the version supports it, whatever the machine's architecture.
            for (int verInt = minimumMsoVersionInt; verInt <= maximalMsoVersionInt; verInt++)
            {
                MsoVersion version = MsoVersionHelper.GetMsoVersion(verInt);
                if (version != MsoVersion.MsoVersionUnknown)
                {
                    installations.Add(new MsoInstallation(version, CpuArchitecture.CpuArchitecture32bit, ""));
                    if (MsoVersionHelper.MsoVersionSupports64Bit(version))
                    {
                        installations.Add(new MsoInstallation(version, CpuArchitecture.CpuArchitecture64bit, ""));
                    }
                }
            }
            return installations;
        }

        public MsoVersion Version
        {
            get;
            set;
        }

        /// <summary>
        /// Returns 32bit or 64bit
        /// </summary>
        public CpuArchitecture Bitness
        {
            get;
            set;
        }

        public bool ClickToRun
        {
            get;
            set;
        }

        public string DisplayVersion
        {
            get;
            set;
        }
        public MsoInstallation(MsoVersion version, CpuArchitecture bitness, string displayVersion)
        {
            Version = version;
            Bitness = bitness;
            ClickToRun = false;
            DisplayVersion = displayVersion;
        }

        public override string ToString()
        {
            // Gives the version's display name, then a space, then the bitness display string.
            return MsoVersionHelper.GetMsoVersionName(Version) + @" " + CpuArchitectureHelper.GetDisplayString(Bitness);
        }

        public override bool Equals(object obj)
        {
            // Equality ignores ClickToRun and DisplayVersion, so a detected installation equals a
            // fresh candidate with the same version and bitness, for example in List.Contains.
            MsoInstallation other = obj as MsoInstallation;
            if (other == null)
            {
                return false;
            }
            return (other.Bitness == Bitness) && (other.Version == Version);
        }

        public override int GetHashCode()
        {
            // XOR of the same two fields that Equals compares keeps the hash consistent with
            // equality.
            return (int)Version ^ (int)Bitness;
        }
    }
}
