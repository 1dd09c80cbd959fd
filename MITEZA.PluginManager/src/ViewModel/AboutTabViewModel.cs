/*
 * Collects a one-time snapshot of the local environment into a single AboutTabModel and exposes
 * each value as a read-only string property for data binding. The constructor creates the model,
 * and GetAboutTabInfo then runs private helpers that each write their own fields on that shared
 * model. Plugin details, PIM version, OS, memory and disk, browser versions, .NET versions, screen
 * size, Office versions and admin rights are filled in that order. The order matters in one place:
 * GetPIMVersionDetails copies a field that GetObleViaPluginDetails sets, so it must run after it.
 */
using System;
using MITEZA.PluginManager.Model;
using MITEZA.Utilities;
using System.Collections.Generic;
using System.IO;
using MITEZA.Utilities.Helper;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;

namespace MITEZA.PluginManager.ViewModel
{
    public class AboutTabViewModel
    {
        /// <summary>
        /// Shared target of every helper below; each helper assigns only its own fields, so a
        /// helper that fails or skips leaves its fields untouched.
        /// </summary>
        private AboutTabModel model;
        
        private const string OBLEVIA_INSTALLED_PATH = @"C:\Program Files\Fabrikam Data\Fabrikam Insight Suite";
        private const string OBLEVIA_INSTALLED_PATH86 = @"C:\Program Files (x86)\Fabrikam Data\Fabrikam Insight Suite";
        /// <summary>
        /// Each entry of dotNetVersionsList is appended to this base path, for example giving
        /// "Software\Microsoft\Net Framework Setup\NDP\v3.5".
        /// </summary>
        private const string DOTNET_VERSION_REGISTRYMAINKEY = "Software\\Microsoft\\Net Framework Setup\\NDP\\";

        /// <summary>
        /// The order of this list sets the order of the versions in the joined
        /// DotNetFrameworkVersion text.
        /// </summary>
        private List<string> dotNetVersionsList = new List<string> { "v2.0.50727", "v3.0", "v3.5", "v4\\Full" };
        
        public AboutTabViewModel()
        {
            // The model must exist before GetAboutTabInfo runs, because every helper writes into
            // it; without it the first assignment would throw a NullReferenceException.
            model = new AboutTabModel();

            // GetAboutTabInfo returns the same instance it filled, so this assignment keeps the
            // object created above.
            model = GetAboutTabInfo();
        }

        /// <summary>
        /// Public, so a second call refills the same model object; the bound properties raise no
        /// change notification, so a view would not see the new values.
        /// </summary>
        public AboutTabModel GetAboutTabInfo()
        {
            GetObleViaPluginDetails();

            // Must follow GetObleViaPluginDetails, because it copies the plugin version that step
            // sets.
            GetPIMVersionDetails();

            PopulateSystemDetails();

            GetInternetExplorerDetails();

            GetInstalledDotNetVersions();

            GetScreenDetails();

            model.ExcelVersion = SystemInfoHelper.GetInstalledExcelVersions();

            model.OfficeVersions = SystemInfoHelper.GetOfficeVersions();

            GetAdminRights();

            return model;
        }
        
        /// <summary>
        /// Every property below is a plain getter over the model, so bound values show the snapshot
        /// taken when the view model was built.
        /// </summary>
        public string ObleViaPluginVersion
        {
            get
            { 
                return model.ObleViaPluginVersion;
            }
        }

        public string WindowsOSName
        {
            get
            {
                return model.WindowsOSName;
            }
        }


        public string WindowsVersion
        {
            get
            {
                return model.WindowsVersion;
            }
        }

        public string WindowsCultureSetting
        {
            get
            {
                return model.WindowsCultureSetting;
            }
        }

        public string OfficeToolsPluginVersion
        {
            get
            {
                return model.OfficeToolsPluginVersion;
            }
        }

        public string ExcelVersion
        {
            get
            {
                return model.ExcelVersion;
            }
        }

        public string InternetExplorerVersion
        {
            get
            {
                return model.InternetExplorerVersion;
            }
        }

        public string MicrosoftEdgeVersion
        {
            get
            {
                return model.MicrosoftEdgeVersion;
            }
        }

        public string DotNetFrameworkVersion
        {
            get
            {
                return model.DotNetFrameworkVersion;
            }
        }

        public string ObleViaPluginInstallationDirectory
        {
            get
            {
                return model.ObleViaPluginInstallationDirectory;
            }
        }

        public string ObleViaPluginLogDirectory
        {
            get
            {
                return model.ObleViaPluginLogDirectory;
            }
        }

        public string TotalPhysicalMemory
        {
            get
            {
                return model.TotalPhysicalMemory;
            }
        }

        public string AvailablePhysicalMemory
        {
            get
            {
                return model.AvailablePhysicalMemory;
            }
        }

        public string AvailableStorageSpace
        {
            get
            {
                return model.AvailableStorageSpace;
            }
        }

        public string ScreenSize
        {
            get
            {
                return model.ScreenSize;
            }
        }

        public string PIMVersion
        {
            get { return model.PIMVersion; }
        }

        public string OfficeVersions
        {
            get { return model.OfficeVersions; }
        }

        public string HasAdminRights
        {
            get { return model.HasAdminRights; }
        }

        // Screen size

        private void GetScreenDetails()
        {
            // Height and width of the primary screen's bounds, turned to text; they are joined
            // width first, for example "1920 x 1080".
            string height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height.ToString();
            string width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width.ToString();

            model.ScreenSize = width + " x " + height;
        }

        private void GetInternetExplorerDetails()
        {
            // IE Version

            RegistryKeyWrapper key = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(@"Software\Microsoft\Internet Explorer");

            // The version is read from the svcVersion value under the machine-wide Internet
            // Explorer key.
            model.InternetExplorerVersion = key.GetValueAsString("svcVersion");

            // Microsoft Edge version

            RegistryKeyWrapper edgeKey = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(@"SOFTWARE\Microsoft\Edge\BLBeacon");

            // The Edge key sits under CurrentUser, so this value is read per user, unlike the
            // machine-wide key above.
            model.MicrosoftEdgeVersion = edgeKey.GetValueAsString("version");
        }

        private void GetObleViaPluginDetails()
        {
            // When the application is not installed, the version, install directory and log
            // directory keep whatever the model already held.
            if(ObleViaApplicationInformation.IsApplicationInstalled())
            {
                model.ObleViaPluginVersion = ObleViaApplicationInformation.GetApplicationVersion();

                model.ObleViaPluginInstallationDirectory = PluginUtilities.GetObleViaInstallDirectory();

                // The log directory is built from the user's local app data folder plus
                // Office\EXCEL, not from the install directory.
                model.ObleViaPluginLogDirectory = Path.Combine(UserData.UserLocalAppDataDirectory, "Office", "EXCEL");
            }

            // Either check alone is enough to report the OfficeTools version.
            if(PluginUtilities.CheckIfInstalled("MITEZA.OfficeTools") || PluginUtilities.IsOfficeToolsMsiInstalled())
            {
                // A null or empty version is shown as "-".
                model.OfficeToolsPluginVersion = GetDefaultString(PluginUtilities.OTVersion, "-");
            }
        }


        private void GetInstalledDotNetVersions()
        {
            string version = string.Empty;
            foreach (string item in dotNetVersionsList)
            {
                RegistryKeyWrapper key = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(DOTNET_VERSION_REGISTRYMAINKEY + item);
                // Versions are joined with ", "; an empty first result leaves the list empty, so
                // the next key starts the list again.
                version = string.IsNullOrEmpty(version) ? key.GetValueAsString("Version") : version + ", " + key.GetValueAsString("Version");
            }

            model.DotNetFrameworkVersion = version;
        }

        // Get C: Available space

        private string GetAvailableStorage()
        {
            string storage = string.Empty;
            foreach (DriveInfo r in DriveInfo.GetDrives())
            {
                // Only the C:\ drive is measured, and only when it is ready; otherwise the result
                // stays an empty string.
                if (r.Name == @"C:\" && r.IsReady)
                {
                    // Integer division by 1024*1024*1000 = 1,048,576,000 bytes truncates; for
                    // example 50,000,000,000 free bytes gives 47 GB.
                    storage = Convert.ToUInt64(r.AvailableFreeSpace.ToString()) / (1024 * 1024 * 1000) + @" GB";
                }
            }
            return storage;
        }
        
        /// <summary>
        /// Initializes the system info fields
        /// </summary>
        private void PopulateSystemDetails()
        {
            // One exception stops the remaining assignments in this block, including storage
            // space; it is logged, and GetAboutTabInfo still goes on to the next helpers.
            try
            {
                Microsoft.VisualBasic.Devices.ComputerInfo currentSystemInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();

                // Integer division to whole megabytes; for example 17,179,869,184 bytes gives
                // "16384 MB".
                model.TotalPhysicalMemory = Convert.ToUInt64(currentSystemInfo.TotalPhysicalMemory / (1024 * 1024)) + " MB";

                model.AvailablePhysicalMemory = Convert.ToUInt64(currentSystemInfo.AvailablePhysicalMemory / (1024 * 1024)) + " MB";

                model.WindowsCultureSetting = currentSystemInfo.InstalledUICulture.Name;

                model.WindowsOSName = currentSystemInfo.OSFullName;

                model.WindowsVersion = SystemInfoHelper.GetOSVersion(currentSystemInfo);

                model.AvailableStorageSpace = GetAvailableStorage();
            }
            catch (Exception exception)
            {
                Logger.Default.Error(exception, "Could not determine System Details for PIM Log.");
            }
        }

        // Handle empty OfficeTools version
        private string GetDefaultString(object input, string def)
        {
            // Null input or input whose text is empty returns the given default; anything else
            // returns its text.
            if (input == null || string.IsNullOrEmpty(input.ToString()))
            {
                return def;
            }

            return input.ToString();
        }

        private void GetPIMVersionDetails()
        {
            // Copies the plugin version, so PIMVersion stays unset whenever
            // GetObleViaPluginDetails set no version.
            model.PIMVersion = model.ObleViaPluginVersion;
        }

        private void GetAdminRights()
        {
            bool isAdminRightsPresent = InfoManager.Default.RunningUserHasAdminRights;
            // Turns the admin-rights flag into the display strings "Yes" or "No".
            model.HasAdminRights = isAdminRightsPresent ? "Yes" : "No";
        }
    }
}
