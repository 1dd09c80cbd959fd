using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;
using System.Windows;

using MITEZA.OfficeUi;
using FENDALIO.SystemConfiguration;
using MITEZA.Utilities.Helper;
using FENDALIO.PlatformInvoke;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Types;
using System.IO;
using MITEZA.Localization;
using System.Runtime.InteropServices;

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// Singleton reached through Default; the constructor scans installed Office versions once, and
    /// the admin check and SID are worked out lazily on first use.
    /// </summary>
    internal class InfoManager
    {
        /// <summary>
        /// Possible types of user elevation.
        /// </summary>
        private enum TOKEN_ELEVATION_TYPE
        {
            TokenElevationTypeDefault = 1,
            TokenElevationTypeFull,
            TokenElevationTypeLimited
        };

        private bool? _runningUserHasAdminRights = null; //nullable to support 'lazy' initialization
        private string _runningUserSid = null; //'lazy' initialization
        private List<MsoInstallation> _installedOfficeVersions;

        /// <summary>
        /// Gets the Office installations on the user's machine in which Excel was found,
        /// together with the display version of the installed Excel.
        /// </summary>
        public List<MsoInstallation> InstalledOfficeVersions
        {
            get { return _installedOfficeVersions; }
        }

        /// <summary>
        /// Returns whether the User has rights to perform all the things that the installer
        /// needs to be able to do.
        /// </summary>
        /// <returns></returns>
        public bool RunningUserHasAdminRights
        {
            get
            {
                if (!_runningUserHasAdminRights.HasValue)
                {
                    // Setting a value first makes a re-entrant read during the check see true
                    // instead of starting a second check.
                    _runningUserHasAdminRights = true;
                    _runningUserHasAdminRights = GetRunningUserHasAdminRights();
                }
                return _runningUserHasAdminRights.Value;
            }
        }

        private bool GetRunningUserHasAdminRights()
        {
            bool result = false;
            IntPtr tokenInformation = IntPtr.Zero;
            try
            {
                // Membership in Administrators is enough; the token-elevation path below applies
                // only when that test fails.
                if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                {
                    result = true;
                }
                else if (Environment.OSVersion.Version.Major > 5)
                {
                    // On systems with UAC, check to see if we're running elevated

                    // Redundant, but better safe than sorry, as we're about to pass an unsized 
                    // IntPtr to the OS with instructions to write into that buffer
                    tokenInformation = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(Int32));

                    SafeProcessHandle safeProcessHandle;
                    if (Advapi32.OpenProcessToken(Kernel32.GetCurrentProcess(), TokenAccessLevels.Query, out safeProcessHandle))
                    {
                        using (safeProcessHandle)
                        {
                            int returnLength;
                            // TokenElevationType is a single 32-bit value, which is why a
                            // four-byte buffer is enough.
                            Advapi32.GetTokenInformation(safeProcessHandle, TokenInformationClass.TokenElevationType, tokenInformation, sizeof(Int32), out returnLength);
                            TOKEN_ELEVATION_TYPE t = (TOKEN_ELEVATION_TYPE)System.Runtime.InteropServices.Marshal.ReadInt32(tokenInformation);

                            // Any elevation type other than Default counts here, but it only
                            // passes when the registry write test below succeeds as well.
                            result = (t == TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited);

                            result = result || (t == TOKEN_ELEVATION_TYPE.TokenElevationTypeFull);

                            // At this point, we need to attempt to modify certain parts of the registry to
                            // determine if we actually have the rights or not
                            result = result && TestUserPermissions();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in the check counts as no admin rights rather than letting the
                // exception reach the caller.
                FENDALIO.Logging.Logger.Default.Error(e.ToString());
                result = false;
            }
            finally
            {
                if (tokenInformation != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(tokenInformation);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Test to see if we can write to the registry
        /// </summary>
        /// <returns></returns>
        private bool TestUserPermissions()
        {
            // Each add-in setting is toggled and restored; a SecurityException on write is the
            // signal that the user lacks permission.
            ConfigTabModel model = new ConfigTabModel();

            // Test to see if we have the necessary permissions to write to the registry values
            // for our addins
            bool hasPerms = true;
            // The finally restores the original value even when the flip-back inside the try was
            // never reached.
            bool orig = model.ObleViaFunctionsAddinEnabled;
            try
            {
                // Flip it
                model.ObleViaFunctionsAddinEnabled = !orig;

                // Flip it back
                model.ObleViaFunctionsAddinEnabled = orig;
            }
            catch (System.Security.SecurityException)
            {
                LogRegistrySecurityException("Excel MI Add-in");
                hasPerms = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    model.ObleViaFunctionsAddinEnabled = orig;
                }
                catch (Exception)
                {
                }
            }

            orig = model.OfficeToolsExcelAddinEnabled;
            try
            {
                // Flip it
                model.OfficeToolsExcelAddinEnabled = !orig;

                // Flip it back
                model.OfficeToolsExcelAddinEnabled = orig;
            }
            catch (System.Security.SecurityException)
            {
                LogRegistrySecurityException("Excel Office Tools Add-in");
                hasPerms = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    model.OfficeToolsExcelAddinEnabled = orig;
                }
                catch (Exception)
                {
                }
            }

            orig = model.PPTMIAddinEnabled;
            try
            {
                // Flip it
                model.PPTMIAddinEnabled = !orig;

                // Flip it back
                model.PPTMIAddinEnabled = orig;
            }
            catch (System.Security.SecurityException)
            {
                LogRegistrySecurityException("Powerpoint MI Add-in");
                hasPerms = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    model.PPTMIAddinEnabled = orig;
                }
                catch (Exception)
                {
                }
            }

            orig = model.PPTAddinEnabled;
            try
            {
                // Flip it
                model.PPTAddinEnabled = !orig;

                // Flip it back
                model.PPTAddinEnabled = orig;
            }
            catch (System.Security.SecurityException)
            {
                LogRegistrySecurityException("Powerpoint Office Tools Add-in");
                hasPerms = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    model.PPTAddinEnabled = orig;
                }
                catch (Exception)
                {
                }
            }

            orig = model.WordMIAddinEnabled;
            try
            {
                // Flip it
                model.WordMIAddinEnabled = !orig;

                // Flip it back
                model.WordMIAddinEnabled = orig;
            }
            catch (System.Security.SecurityException)
            {
                LogRegistrySecurityException("Word MI Add-in");
                hasPerms = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    model.WordMIAddinEnabled = orig;
                }
                catch (Exception)
                {
                }
            }

            orig = model.WordAddinEnabled;
            try
            {
                // Flip it
                model.WordAddinEnabled = !orig;

                // Flip it back
                model.WordAddinEnabled = orig;
            }
            catch (System.Security.SecurityException)
            {
                LogRegistrySecurityException("Word Office Tools Add-in");
                hasPerms = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    model.WordAddinEnabled = orig;
                }
                catch (Exception)
                {
                }
            }

            // Every add-in is still tested after a failure, so each one that is denied gets its
            // own log line.
            if (!hasPerms)
            {
                FENDALIO.Logging.Logger.Default.Info(Localization.ResourceStrings.PluginManager_Registry_DisablingConfigurationMenu);
            }

            return hasPerms;
        }

        private void LogRegistrySecurityException(string addInName)
        {
            string message = string.Format(Localization.ResourceStrings.PluginManager_Registry_SecurityException, addInName);
            FENDALIO.Logging.Logger.Default.Info(message);
        }

        /// <summary>
        /// Returns the SID of the user running the installer.
        /// </summary>
        public string RunningUserSid
        {
            get
            {
                // A failed lookup leaves the field null, so the lookup is tried again on the next
                // read.
                if (_runningUserSid == null)
                {
                    _runningUserSid = GetRunningUserSid();
                }
                return _runningUserSid;
            }
        }

        /// <summary>
        /// Returns the SID of the user running the installer.
        /// </summary>
        /// <remarks>
        /// Factored out to a static so it can be used pre-InstallTab Ctor
        /// </remarks>
        /// <returns></returns>
        private static string GetRunningUserSid()
        {
            string value = null;
            try
            {
                // Any failure getting the identity yields null instead of an exception.
                value = WindowsIdentity.GetCurrent().User.ToString();
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Returns the location of this executing launcher.
        /// </summary>
        public static FileInfo RunningExe
        {
            get { return new FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location); }
        }

        const int INT_SIZE = 4;

        /// <summary>
        /// Private so that the only instance comes from Default.
        /// </summary>
        private InfoManager()
        {
            _installedOfficeVersions = new List<MsoInstallation>();
            try
            {
                // For each known installation, the Click-To-Run path is preferred; the MSI
                // InstallRoot is used only when no Click-To-Run Excel is found.
                IEnumerable<MsoInstallation> knownMsoInstallations = MsoInstallation.KnownMsoInstallations();
                foreach (var msoInstallation in knownMsoInstallations)
                {
                    bool clickToRunInstall = false;
                    bool nonClickToRunInstall = false;
                    string excelFilePath = String.Empty;

                    //Office MSI
                    string installedPathKey = @"Software\Microsoft\Office\" + ((int)msoInstallation.Version).ToString() + @".0\Excel\InstallRoot";
                    string installedPath = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(installedPathKey, msoInstallation.Bitness).GetValueAsString("Path");
                    // A registry path alone is not trusted; EXCEL.EXE must actually exist in that
                    // folder.
                    nonClickToRunInstall = !String.IsNullOrEmpty(installedPath) && File.Exists(Path.Combine(installedPath, "EXCEL.EXE"));

                    //Office Click-To-Run
                    if (MsoVersionHelper.MsoVersionSupportsCTR(msoInstallation.Version))
                    {
                        string installedCTRPathKey = @"Software\Microsoft\Office\" + ((int)msoInstallation.Version).ToString() + @".0\ClickToRunStore\Applications";
                        excelFilePath = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(installedCTRPathKey, msoInstallation.Bitness).GetValueAsString("Excel");
                        clickToRunInstall = !String.IsNullOrEmpty(excelFilePath) && File.Exists(excelFilePath);
                    }

                    if (clickToRunInstall)
                    {
                        msoInstallation.ClickToRun = true;
                        string excelVersionNumber = SystemInfoHelper.GetDisplayVersionFromInstalledPath(excelFilePath);
                        msoInstallation.DisplayVersion = excelVersionNumber;
                        _installedOfficeVersions.Add(msoInstallation);
                        continue;
                    }
                    else if (nonClickToRunInstall)
                    {
                        //If version is not installed click to run check if MSI InstallPath is available and use that the check if a supported MSO version is installed.
                        //This can happen in scenarios where MSI InstallPath is only accessible to Admin user.                        
                        string excelVersionNumber = SystemInfoHelper.GetDisplayVersionFromInstalledPath(Path.Combine(installedPath, "EXCEL.EXE"));
                        msoInstallation.DisplayVersion = excelVersionNumber;
                        _installedOfficeVersions.Add(msoInstallation);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure stops the scan, but installations already added are kept.
                FENDALIO.Logging.Logger.Default.Error(e);
            }
        }

        /// <summary>
        /// The latest .Net Version required by Excel 2007 or 2003.
        /// </summary>
        private string _requiredDotNet;

        /// <summary>
        /// The latest .Net Version required by Excel 2007 or 2003.
        /// </summary>
        public string RequiredDotNet
        {
            get { return _requiredDotNet; }
            set { _requiredDotNet = value; }
        }

        /// <summary>
        /// Provides a globally available instance of the InfoManager.
        /// </summary>
        public static InfoManager Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        private static object _lock = new object();

        /// <summary>
        /// Ensures that that the global default instance of this class is constructed.
        /// </summary>
        private static void EnsureDefault()
        {
            // Double-checked locking: the outer test avoids taking the lock once the instance
            // exists.
            if (_default == null)
            {
                lock (_lock)
                {
                    if (_default == null)
                    {
                        // force all writes to to _default complete before assigning the
                        // reference to it.
                        InfoManager newDefault = new InfoManager();
                        // The barrier stops the reference from being published before the
                        // constructor's writes are visible to other threads.
                        Thread.MemoryBarrier();
                        _default = newDefault;
                    }
                }
            }
        }

        private static InfoManager _default;

    }
}
