/*
 * Static helpers that find processes by name and owner, end processes, detect installed
 * applications and locate add-in files. Ownership is checked by reading each process's token and
 * comparing its user SID, in string form, with InfoManager's running-user SID. Installation checks
 * scan the DisplayName of every entry under the Uninstall keys. As a side effect, they store the
 * matched entry's DisplayVersion in one of the public static version fields, which keep that value
 * until a later lookup overwrites it. File lookups try fixed Program Files paths first and fall
 * back to the ObleVia install directory.
 */
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Types;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using Microsoft.Win32;
using MITEZA.PluginManager.Properties;
using MITEZA.PluginManager.ViewModel;
using MITEZA.Utilities;
using MITEZA.Utilities.Helper;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace MITEZA.PluginManager.Model
{
    internal class PluginUtilities
    {
        /// <summary>
        /// Version caches written only by CheckRegistryForInstalledApplications and
        /// IsOfficeToolsMsiInstalled; each keeps its initial value until a lookup finds a match.
        /// </summary>
        public static string CurrentPluginVersion = String.Empty;
        public static string GoogleChromeVersion = String.Empty;
        public static string MozillaFireFoxVersion = String.Empty;
        public static string OTVersion = String.Empty;
        private const string INSTALLED_APPS_REGISTRYKEY1 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// The 32-bit registry view of the same Uninstall list on 64-bit Windows.
        /// </summary>
        private const string INSTALLED_APPS_REGISTRYKEY2 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// Managed copies of the Win32 SID_AND_ATTRIBUTES and TOKEN_USER layouts, read out of the
        /// buffer that GetTokenInformation fills.
        /// </summary>
        private struct SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;
            public int Attributes;
        }
        private struct TOKEN_USER
        {
            public SID_AND_ATTRIBUTES user;
        }
        /// <summary>
        /// Returns true at the first process with the given name whose owner SID equals the running
        /// user's. Errors reading a process's token are swallowed so the scan goes on to the next
        /// process.
        /// </summary>
        public static bool IsProcessRunningForCurrentUser(string procName)
        {
            foreach (var process in Process.GetProcessesByName(procName))
            {
                string sid = String.Empty;
                try
                {
                    sid = GetSIDRunningProcess(process.Handle);
                }
                catch { }

                if (InfoManager.Default.RunningUserSid == sid)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Calls Kill on each process with the given name. A Win32Exception for one process does
        /// not stop the loop, and each Process object is disposed.
        /// </summary>
        public static void KillProcessForCurrentUser(string procName)
        {
            foreach (var process in Process.GetProcessesByName(procName))
            {
                using (process)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Win32Exception)
                    {
                        // Processes of other users or elevated ones can't be killed; go on with the rest.
                    }
                }
            }
        }
        /// <summary>
        /// Throws ApplicationException carrying the Win32 error code when the token can't be opened
        /// or queried.
        /// </summary>
        private static string GetSIDRunningProcess(IntPtr procHandle)
        {
            SafeProcessHandle hToken;
            string strSid = string.Empty;
            if (!Advapi32.OpenProcessToken(procHandle, System.Security.Principal.TokenAccessLevels.Read, out hToken))
                throw new ApplicationException(string.Format("Could not get process token: Win32 Error: {0}", Marshal.GetLastWin32Error()));

            using (hToken)
            {
                // The first call passes no buffer, so GetTokenInformation only reports the needed
                // size in n. The second call fills a buffer of exactly that size.
                int n = 0;
                Advapi32.GetTokenInformation(hToken, TokenInformationClass.TokenUser, IntPtr.Zero, n, out n);

                IntPtr TokenInformation = Marshal.AllocHGlobal(n);
                try
                {
                    if (Advapi32.GetTokenInformation(hToken, TokenInformationClass.TokenUser, TokenInformation, n, out n))
                    {
                        // The SID pointer points into the same unmanaged buffer, so it must be
                        // converted to a string before the finally block frees that buffer.
                        TOKEN_USER user = (TOKEN_USER)Marshal.PtrToStructure(TokenInformation, typeof(TOKEN_USER));
                        Advapi32.ConvertSidToStringSid(user.user.Sid, ref strSid);
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("Could not get process token: Win32 Error: {0}", Marshal.GetLastWin32Error()));
                    }
                }
                finally
                {
                    if (TokenInformation != IntPtr.Zero) Marshal.FreeHGlobal(TokenInformation);
                }

                return strSid;
            }
        }

        public static bool CheckIfInstalled(string applicationName)
        {
            // All three lookups run even after a match, so each can overwrite the cached version
            // fields. The last to match wins, in the order: machine key, 32-bit machine key,
            // current-user key.
            bool installedFlag1 = CheckRegistryForInstalledApplications(INSTALLED_APPS_REGISTRYKEY1, applicationName);
            bool installedFlag2 = CheckRegistryForInstalledApplications(INSTALLED_APPS_REGISTRYKEY2, applicationName);
            // With the CU flag, the first Uninstall path is read under HKEY_CURRENT_USER instead.
            bool installedFlagCU = CheckRegistryForInstalledApplications(INSTALLED_APPS_REGISTRYKEY1, applicationName, true);
            if (installedFlag1 || installedFlag2 || installedFlagCU)
            {
                return true;
            }


            return false;
        }
        /// <summary>
        /// Matches DisplayName by substring, so "Firefox" also matches "Mozilla Firefox". The first
        /// matching entry ends the scan.
        /// </summary>
        private static bool CheckRegistryForInstalledApplications(string registryKey, string applicationName, bool CU_key = false)
        {
            bool retVal = false;
            try
            {
                RegistryKeyWrapper key;
                if (!CU_key)
                {
                    key = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(registryKey);
                }
                else
                {
                    key = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(registryKey);
                }

                if (key == null)
                {
                    return retVal;
                }
                // If the Uninstall key is missing, GetSubKeyNames returns null and Select throws,
                // which the catch turns into false.
                foreach (var subKey in key.GetSubKeyNames().Select(keyName => key.GetSubKeyWrapper(keyName)))
                {
                    string displayName = subKey.GetValueAsString("DisplayName");
                    if (displayName != null && displayName.Contains(applicationName))
                    {
                        retVal = true;
                        // The exact application name picks which field receives DisplayVersion;
                        // any name other than these three writes CurrentPluginVersion.
                        if (applicationName == "Google Chrome")
                        {
                            GoogleChromeVersion = subKey.GetValueAsString("DisplayVersion");
                            break;
                        }
                        else if (applicationName == "Firefox")
                        {
                            MozillaFireFoxVersion = subKey.GetValueAsString("DisplayVersion");
                            break;
                        }
                        else if (applicationName == "MITEZA.OfficeTools")
                        {
                            OTVersion = subKey.GetValueAsString("DisplayVersion");
                            break;
                        }
                        else
                        {
                            CurrentPluginVersion = subKey.GetValueAsString("DisplayVersion");
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any registry error during the scan reports the application as not installed.
                retVal = false;
            }
            return retVal;
        }

        public static bool IsOfficeToolsMsiInstalled()
        {
            // Reads the version from Office settings and caches it in OTVersion, replacing any
            // value CheckIfInstalled stored there.
            OTVersion = FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.OfficeToolsVersion;
            return !String.IsNullOrEmpty(OTVersion);
        }

        /// <summary>
        /// Returns the folder containing the reported install location, or an empty string when no
        /// location is reported or the folder is missing. For example, C:\App\bin\app.exe yields
        /// C:\App\bin.
        /// </summary>
        public static string GetObleViaInstallDirectory()
        {
            var retVal = String.Empty;

            var path = ObleViaApplicationInformation.GetApplicationInstalledLocation();
            if (!String.IsNullOrEmpty(path))
            {
                //Check which path exists
                var directoryToCheck = Path.GetDirectoryName(path);
                if (Directory.Exists(directoryToCheck))
                {
                    retVal = directoryToCheck;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Tries the 32-bit Program Files path, then Program Files, then the ObleVia install
        /// directory. Returns the first file that exists, or null without logging.
        /// </summary>
        public static string GetCompatibilityAddinLocation()
        {
            if (File.Exists(@"C:\Program Files (x86)\WELRINIX Financial\SNLxl\SNLXLAddin.xla"))
            {
                return @"C:\Program Files (x86)\WELRINIX Financial\SNLxl\SNLXLAddin.xla";
            }
            else if (File.Exists(@"C:\Program Files\WELRINIX Financial\SNLxl\SNLXLAddin.xla"))
            {
                return @"C:\Program Files\WELRINIX Financial\SNLxl\SNLXLAddin.xla";
            }
            else if (File.Exists(Path.Combine(GetObleViaInstallDirectory(), "SNLXLAddin.xla")))
            {
                return Path.Combine(GetObleViaInstallDirectory(), "SNLXLAddin.xla");
            }

            return null;
        }

        /// <summary>
        /// Same search order as GetCompatibilityAddinLocation, but uses an EXCEL subfolder of the
        /// install directory and logs an error before returning null.
        /// </summary>
        public static string GetPrescenterAddinLocation()
        {
            if (File.Exists(@"C:\Program Files (x86)\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam"))
            {
                return @"C:\Program Files (x86)\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam";
            }
            else if (File.Exists(@"C:\Program Files\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam"))
            {
                return @"C:\Program Files\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam";
            }
            else if (File.Exists(Path.Combine(GetObleViaInstallDirectory(), "EXCEL", "PresCenterAPI.xlam")))
            {
                return Path.Combine(GetObleViaInstallDirectory(), "EXCEL", "PresCenterAPI.xlam");
            }
            Logger.Default.Error("PrescenterAPI.xlam file not found.");
            return null;
        }
    }
}
