/*
 * Holds the text shown on an about page: plug-in versions, the Windows name, version and culture,
 * the Excel, browser and .NET versions, the plug-in install and log folders, memory, storage,
 * screen size, Office versions and admin rights. It has no logic of its own, and other code sets
 * every property and reads it back.
 */
using FENDALIO.Localization;
using MITEZA.Localization;
using MITEZA.Notification;
using MITEZA.SystemConfiguration;
using MITEZA.Utilities;
using MITEZA.Utilities.Helper;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xaml.Schema;

namespace MITEZA.PluginManager.Model
{
    public class AboutTabModel
    {
        public string PIMVersion { get; set; }
        public string ObleViaPluginVersion { get; set; }
        public string OfficeToolsPluginVersion { get; set; }
        public string WindowsOSName { get; set; }
        public string WindowsVersion { get; set; }
        public string WindowsCultureSetting { get; set; }
        public string ExcelVersion { get; set; }
        public string InternetExplorerVersion { get; set; }
        public string MicrosoftEdgeVersion { get; set; }
        public string DotNetFrameworkVersion { get; set; }
        public string ObleViaPluginInstallationDirectory { get; set; }
        public string ObleViaPluginLogDirectory { get; set; }
        /// <summary>
        /// Memory, storage, screen size and admin rights are strings like the rest, so any number
        /// or flag must be formatted by the code that assigns it.
        /// </summary>
        public string TotalPhysicalMemory { get; set; }
        public string AvailablePhysicalMemory { get; set; }
        public string AvailableStorageSpace { get; set; }
        public string ScreenSize { get; set; }
        public string OfficeVersions { get; set; }
        public string HasAdminRights { get; set; }
    }
}
