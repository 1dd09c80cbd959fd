/*
 * Builds a plain-text diagnostic report by writing sections through the LoggingViewModel
 * singleton. The sections are, in order: general information, system details, the Office
 * environment and its add-ins, the plug-in's files and error-log tails, and finally a registry
 * dump. The constructor must run first, because it initializes the report, takes the AboutTabModel
 * snapshot that several section writers read, and appends each installed Office version's Excel
 * Options key to the registry list. WriteReportingData then calls the writers in a fixed order,
 * and the first four catch their own exceptions, so a failing section is logged through Logger and
 * the next one still runs. The helpers read the registry, WMI and the file system and return
 * strings, falling back to empty or partial text on error.
 */
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using Microsoft.Win32;
using MITEZA.PluginManager.Model;
using MITEZA.Utilities.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;

namespace MITEZA.PluginManager.ViewModel
{
    /// <summary>
    /// One instance produces one report; calling WriteReportingData again writes every section
    /// again from the same snapshot and the same registry list.
    /// </summary>
    public class ReportingDataViewModel
    {
        private AboutTabViewModel aboutTabViewModel;
        private AboutTabModel aboutTabModel;
        /// <summary>
        /// HKCU-relative Zones subkey whose CurrentLevel value GetInternetZoneSecurityDetails maps
        /// to a label.
        /// </summary>
        const string EXPLORER_ZONE_REGISTRYKEY = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\3";
        const string EXPLORER_POPUPBLOCKER_REGISTRYKEY = @"Software\Microsoft\Internet Explorer\New Windows";
        /// <summary>
        /// Ends with a backslash. GetInstalledCOMAddins appends "&lt;host&gt;\Addins" directly,
        /// while GetOptionsKeyForExcelVersion adds one more separator, and
        /// AddOfficeOptionsRegistryKeyPaths collapses the resulting doubled backslash.
        /// </summary>
        const string COM_ADDIN_REGISTRY = @"Software\Microsoft\Office\";
        const string COM_ADDIN_NAME = "Addins";

        /// <summary>
        /// Order matters here. Report data is initialized before any section is written, and
        /// aboutTabModel is filled once for all later writers. The Options keys are appended to
        /// formulaRefreshRelatedRegistryKeys, which its field initializer has already created
        /// before this body runs.
        /// </summary>
        public ReportingDataViewModel()
        {
            LoggingViewModel.Instance.InitializeReportData();
            aboutTabViewModel = new AboutTabViewModel();
            aboutTabModel = aboutTabViewModel.GetAboutTabInfo();
            AddOfficeOptionsRegistryKeyPaths();
        }

        /// <summary>
        /// Sections are written in report order. The registry dump is sent to the REPORT log here,
        /// although its public method accepts other log types.
        /// </summary>
        public void WriteReportingData()
        {
            GetGeneralReportingInformation();
            GetSystemInfomation();
            GetOfficeEnvironmentAndAddinDetails();
            GetObleViaDetails();
            GetFormulaRefreshRelatedRegistryKeysDetails(LoggingViewModel.LogFileType.REPORT);
        }

        private void GetGeneralReportingInformation()
        {
            try
            {
                // Only this first write passes false; every later write in this class passes true.
                LoggingViewModel.Instance.UpdateLogFile(string.Empty, LoggingViewModel.LogFileType.REPORT, false);
                LoggingViewModel.Instance.UpdateLogFile("General Reporting Information", LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("==================================", LoggingViewModel.LogFileType.REPORT, true);
                // DateTime.Now.ToString() uses the current culture's format, so the timestamp
                // layout follows the machine's locale.
                LoggingViewModel.Instance.UpdateLogFile("Date and Time: " + DateTime.Now.ToString() + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);

            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while updating General Information to Plug-in Manager Report: " + logError.ToString());

            }
        }

        private void GetSystemInfomation()
        {
            try
            {
                LoggingViewModel.Instance.UpdateLogFile("System Information", LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("==================================", LoggingViewModel.LogFileType.REPORT, true);
                // These values come from aboutTabModel, captured once in the constructor, so they
                // describe the machine at construction time rather than at write time.
                LoggingViewModel.Instance.UpdateLogFile("Administrator Privileges: " + aboutTabModel.HasAdminRights + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Windows Version/Friendly Name: " + aboutTabModel.WindowsOSName + " " + aboutTabModel.WindowsVersion + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                // The helpers called in this block catch their own errors and return empty or
                // partial strings, so a failed lookup leaves a blank value instead of ending the
                // section.
                LoggingViewModel.Instance.UpdateLogFile("Windows Patches: " + this.GetInstalledUpdates() + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Installed .Net Versions: " + aboutTabModel.DotNetFrameworkVersion + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Screen Resolution/DPI: " + aboutTabModel.ScreenSize + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("System Locale Settings: " + aboutTabModel.WindowsCultureSetting + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Detected Browser Versions/ Default Browser: " + this.GetInstalledBrowsersInfo() + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Pop up blocker status: " + this.GetPopupBlockerStatus() + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Internet zone security: " + this.GetInternetZoneSecurityDetails() + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Free Physical Memory: " + aboutTabModel.AvailablePhysicalMemory + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Free Virtual Memory: " + aboutTabModel.AvailableStorageSpace + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Installed Antivirus: " + this.GetAntivirusInfo() + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while updating System information Details to Plug-in Manager Report: " + logError.ToString());

            }
        }

        private void GetOfficeEnvironmentAndAddinDetails()
        {
            try
            {
                LoggingViewModel.Instance.UpdateLogFile("Office Environment", LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("==================================", LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("List of Office Versions installed : " + aboutTabModel.ExcelVersion + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Installed automation add-ins : " + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                // GetAutomationAddInsDetails returns an empty list rather than null when nothing
                // is found or its read fails, so the loop then writes nothing under the heading.
                List<ExcelAddin> errorAddinsList = GetAutomationAddInsDetails();
                if (errorAddinsList != null && errorAddinsList.Count > 0)
                {
                    foreach (ExcelAddin addin in errorAddinsList)
                    {
                        LoggingViewModel.Instance.UpdateLogFile("Office version: " + addin.officeVersion, LoggingViewModel.LogFileType.REPORT, true);
                        LoggingViewModel.Instance.UpdateLogFile("Open key value: " + addin.openKey, LoggingViewModel.LogFileType.REPORT, true);
                        // The count reflects Options values that produced equal ExcelAddin
                        // entries, as merged by GetAutomationAddInsDetails.
                        LoggingViewModel.Instance.UpdateLogFile("Number of duplicate keys: " + addin.numberOfOccurences.ToString() + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                    }
                }
                // GetInstalledCOMAddins returns an empty string if its registry reads throw, which
                // leaves only the heading.
                LoggingViewModel.Instance.UpdateLogFile("Installed COM add-ins : " + Environment.NewLine + GetInstalledCOMAddins(), LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile(" ", LoggingViewModel.LogFileType.REPORT, true);

            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while updating Office Environment Details to Plug-in Manager Report: " + logError.ToString());

            }
        }
        private void GetObleViaDetails()
        {
            try
            {
                string obleViaPluginInstallationDirectory = aboutTabModel.ObleViaPluginInstallationDirectory;
                string fileInfo = string.Empty;
                string TempPath = Path.GetTempPath();
                // Joins the user's local app-data folder with a fixed folder name; it is used only
                // below, to check for matching install-log files.
                string localAppDataInstallLocation = Path.Combine(UserData.UserLocalAppDataDirectory, "OfficeTools Install");

                LoggingViewModel.Instance.UpdateLogFile("OBRENIX LanbeLio Pro Info", LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("==================================", LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Version : " + aboutTabModel.ObleViaPluginVersion + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                LoggingViewModel.Instance.UpdateLogFile("Installed location : " + obleViaPluginInstallationDirectory + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                // Each of the six log paths is followed by ", ", so the line ends with a trailing
                // separator before the newline.
                LoggingViewModel.Instance.UpdateLogFile("Logs Location : " + PIMConstants._excelOfficeToolsErrorLogLocation.ToString() + ", " + PIMConstants._powerPointOfficeToolsErrorLogLocation.ToString() + ", "
                                        + PIMConstants._wordOfficeToolsErrorLogLocation.ToString() + ", " + PIMConstants._excelObleViaErrorLogLocation.ToString() + ", "
                                        + PIMConstants._powerPointObleViaErrorLogLocation.ToString() + ", " + PIMConstants._wordObleViaErrorLogLocation.ToString() + ", " + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);

                // GetFiles lists top-level files only. If the path is null, empty or missing, the
                // exception jumps to the catch below, and the temp, install-log and error-log
                // parts of this section are not written.
                DirectoryInfo directoryCheck = new DirectoryInfo(obleViaPluginInstallationDirectory);
                foreach (FileInfo file in directoryCheck.GetFiles())
                {
                    string fileVersion = string.Empty;
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(obleViaPluginInstallationDirectory, file.Name));
                    // Files without version resources have a null or empty FileVersion, so their
                    // block leaves out the Version line.
                    if (!string.IsNullOrWhiteSpace(fileVersionInfo.FileVersion))
                    {
                        fileVersion = "Version: " + fileVersionInfo.FileVersion + Environment.NewLine;
                    }
                    // Each file adds a block of a blank line, File Name, an optional Version, Time
                    // Stamp and Read-only; blocks follow the order GetFiles returns.
                    fileInfo = fileInfo + Environment.NewLine + "File Name: " + file.Name + Environment.NewLine + fileVersion + "Time Stamp: " + file.LastWriteTime.ToString()
                                        + Environment.NewLine + "Read-only: " + file.IsReadOnly.ToString() + Environment.NewLine;
                }
                LoggingViewModel.Instance.UpdateLogFile("OBRENIX LanbeLio Pro installed files List: " + fileInfo + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);

                // The temp path is reported only when it holds at least one file matching the
                // prefix pattern, so a temp folder without such files adds nothing.
                if (Directory.Exists(TempPath) && Directory.GetFiles(TempPath, "OBRENIX_Global_Market_Intelligence_Office_*").Length > 0)
                {
                    LoggingViewModel.Instance.UpdateLogFile("OBRENIX LanbeLio Pro temporary files location: " + TempPath + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                }
                if (Directory.Exists(localAppDataInstallLocation) && Directory.GetFiles(localAppDataInstallLocation, "OfficeToolsInstallLog*").Length > 0)
                {
                    LoggingViewModel.Instance.UpdateLogFile("Office Tools installed files location: " + localAppDataInstallLocation + Environment.NewLine, LoggingViewModel.LogFileType.REPORT, true);
                }

                // Each GetMIErrorLogsInformation call yields at most 25 non-blank lines, newest
                // first, framed by newlines; a missing log file yields only two newlines after its
                // heading.
                LoggingViewModel.Instance.UpdateLogFile("OBRENIX LanbeLio Pro error logs information: " + Environment.NewLine + "Office Tools Excel error logs: "
                                        + Environment.NewLine + GetMIErrorLogsInformation(PIMConstants._excelOfficeToolsErrorLogLocation) +
                                         "Office Tools PowerPoint error logs: " + Environment.NewLine + GetMIErrorLogsInformation(PIMConstants._powerPointOfficeToolsErrorLogLocation)
                                         + "Office Tools Word error logs: " + Environment.NewLine + GetMIErrorLogsInformation(PIMConstants._wordOfficeToolsErrorLogLocation)
                                         + "OBRENIX LanbeLio Pro Excel error logs: " + Environment.NewLine + GetMIErrorLogsInformation(PIMConstants._excelObleViaErrorLogLocation)
                                         + "OBRENIX LanbeLio Pro PowerPoint error logs: " + Environment.NewLine + GetMIErrorLogsInformation(PIMConstants._powerPointObleViaErrorLogLocation)
                                         + "OBRENIX LanbeLio Pro Word error logs: " + Environment.NewLine + GetMIErrorLogsInformation(PIMConstants._wordObleViaErrorLogLocation), LoggingViewModel.LogFileType.REPORT, true);

            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while updating OBRENIX LanbeLio Pro Details to Plug-in Manager Report: " + logError.ToString());

            }

        }

        /// <summary>
        /// Reads PopupMgr under the HKCU New Windows key and maps it to ON or OFF. A missing key or
        /// value throws on the dereference, and a string that is not "yes", "no" or a number throws
        /// in Convert.ToInt32. Both are caught and give an empty string.
        /// </summary>
        private string GetPopupBlockerStatus()
        {
            string popupBlockerStatusVal = string.Empty;
            try
            {
                int PopUpBlockerStatus;

                RegistryKey popUpBlockerKey = Registry.CurrentUser.OpenSubKey(EXPLORER_POPUPBLOCKER_REGISTRYKEY);
                // Lower-casing makes "YES", "Yes" and "yes" all match the "yes" comparison below.
                string popUpBlockerStatus = popUpBlockerKey.GetValue("PopupMgr").ToString().ToLower();
                if (!string.IsNullOrWhiteSpace(popUpBlockerStatus))
                {

                    if (popUpBlockerStatus == "Yes".ToLower())
                    {
                        PopUpBlockerStatus = 1;
                    }
                    else if (popUpBlockerStatus == "No".ToLower())
                    {
                        PopUpBlockerStatus = 0;
                    }
                    else
                    {
                        PopUpBlockerStatus = Convert.ToInt32(popUpBlockerStatus);
                    }


                    // Traces: "yes" becomes 1 and gives "ON"; "0" becomes 0 and gives "OFF"; "5"
                    // becomes 5, matches neither branch and leaves the result empty.
                    if (PopUpBlockerStatus == 1)
                    {
                        popupBlockerStatusVal = "ON";
                    }
                    else if (PopUpBlockerStatus == 0)
                    {
                        popupBlockerStatusVal = "OFF";
                    }
                }
            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while reading Popup blocker status to Plug-in Manager Report: " + logError.ToString());

            }
            return popupBlockerStatusVal;
        }
        /// <summary>
        /// Queries the local machine's SecurityCenter2 namespace through WMI for AntivirusProduct
        /// instances. With no instances, or on a WMI error, the result is empty.
        /// </summary>
        private string GetAntivirusInfo()
        {
            String strAntiVirusInfo = string.Empty;

            try
            {
                // Invoked on our machine.
                using (ManagementObjectSearcher objSearcher = new ManagementObjectSearcher("\\\\" + Environment.MachineName + "\\root\\SecurityCenter2", "SELECT * FROM AntivirusProduct"))
                {
                    foreach (ManagementBaseObject obj in objSearcher.Get())
                    {
                        // Each instance overwrites the previous one, so when several products are
                        // registered the result is the displayName of the last one enumerated.
                        strAntiVirusInfo = obj["displayName"].ToString();
                    }
                }
            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while reading Antivirus information to Plug-in Manager Report: " + logError.ToString());

            }
            return strAntiVirusInfo;
        }

        /// <summary>
        /// Concatenates one line per detected browser in a fixed order, then the "Default: …" line.
        /// The first branch starts with a newline so the list begins below the report label;
        /// without it, the first line follows the label directly.
        /// </summary>
        private string GetInstalledBrowsersInfo()
        {
            string installedBrowsersinfo = string.Empty;
            try
            {
                // This runs first, so if it throws, the catch returns an empty string. An
                // exception further down returns whatever lines were built so far.
                string defaultBrowserInfo = GetDefaultBrowserInfo();

                if (!string.IsNullOrWhiteSpace(aboutTabModel.InternetExplorerVersion))
                {
                    installedBrowsersinfo = Environment.NewLine + "Internet Explorer " + aboutTabModel.InternetExplorerVersion + Environment.NewLine;
                }

                if (!string.IsNullOrWhiteSpace(aboutTabModel.MicrosoftEdgeVersion))
                {
                    installedBrowsersinfo = installedBrowsersinfo + "Microsoft Edge " + aboutTabModel.MicrosoftEdgeVersion + Environment.NewLine;
                }

                if (PluginUtilities.CheckIfInstalled("Google Chrome"))
                {
                    installedBrowsersinfo = installedBrowsersinfo + "Google Chrome " + PluginUtilities.GoogleChromeVersion + Environment.NewLine;
                }

                if (PluginUtilities.CheckIfInstalled("Firefox"))
                {
                    installedBrowsersinfo = installedBrowsersinfo + "Firefox " + PluginUtilities.MozillaFireFoxVersion + Environment.NewLine;
                }
                if (!string.IsNullOrWhiteSpace(defaultBrowserInfo))
                {
                    installedBrowsersinfo = installedBrowsersinfo + defaultBrowserInfo;
                }

            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while getting installed Browsers information to Plug-in Manager Report: " + logError.ToString());

            }
            return installedBrowsersinfo;
        }

        /// <summary>
        /// Reads the ProgId of the current user's http URL association, upper-cases it and maps it
        /// by prefix, checked in the order shown.
        /// </summary>
        private string GetDefaultBrowserInfo()
        {

            string defaultBrowserInfoLabel = "Default: ";

            // Registry.GetValue returns the "none" default when the value is absent, which falls
            // through to "Other browser". When the UserChoice key itself is absent it returns
            // null, ToString throws, and GetInstalledBrowsersInfo's catch handles it.
            string DefaultProgid = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice", "ProgId", "none").ToString().ToUpper();
            if (DefaultProgid.StartsWith("CHROME"))
            {
                return defaultBrowserInfoLabel + "Google Chrome";
            }
            //Edge Progid starts with MSEDGE
            else if (DefaultProgid.StartsWith("MSEDGE"))
            {
                return defaultBrowserInfoLabel + "Microsoft Edge";
            }
            else if (DefaultProgid.StartsWith("FIREFOX"))
            {
                return defaultBrowserInfoLabel + "Firefox";
            }
            //IE Progid starts with IE
            else if (DefaultProgid.StartsWith("IE"))
            {
                return defaultBrowserInfoLabel + "Internet Explorer";
            }
            return defaultBrowserInfoLabel + "Other browser";
        }

        /// <summary>
        /// Collects the HotFixID of every Win32_QuickFixEngineering instance into one string, each
        /// prefixed with a comma, so two updates A and B give ",A,B" with a leading comma. On a WMI
        /// error, the IDs gathered so far are returned.
        /// </summary>
        private string GetInstalledUpdates()
        {
            string winPatchVersions = string.Empty;
            try
            {
                var query = new ObjectQuery("select * from Win32_QuickFixEngineering");
                var mos = new ManagementObjectSearcher(query) { Options = { UseAmendedQualifiers = true } };
                // Requests amended qualifiers in the current culture's locale, written as "MS_"
                // plus the LCID in hex; LCID 1033 gives "MS_409".
                mos.Scope.Options.Locale = $"MS_{CultureInfo.CurrentCulture.LCID:X}";

                foreach (ManagementBaseObject managementBaseObject in mos.Get())
                {
                    foreach (PropertyData propertyData in ((ManagementObject)managementBaseObject).Properties)
                    {
                        if (propertyData.Name == "HotFixID")
                        {
                            winPatchVersions = winPatchVersions + "," + propertyData.Value.ToString();
                        }
                    }
                }
            }
            catch (Exception repError)
            {
                Logger.Default.Error("An error occurred while getting Windows Updates: " + repError);
            }
            return winPatchVersions;
        }

        /// <summary>
        /// Builds one section per host, each a heading followed by the add-in blocks from
        /// GetAddinInfoForReport, and joins them with blank lines. The result covers all three
        /// hosts; if any registry access throws, the whole result is empty.
        /// </summary>
        private string GetInstalledCOMAddins()
        {
            string excelComAddinsInReportFormat = string.Empty;
            try
            {
                string excelCOMAddinReport = Environment.NewLine + "Excel COM Add-ins: " + Environment.NewLine;
                string powerPointCOMAddinReport = Environment.NewLine + "PowerPoint COM Add-ins: " + Environment.NewLine;
                string wordCOMAddinReport = Environment.NewLine + "Word COM Add-ins: " + Environment.NewLine;

                // All three hosts read from the HKCU Office\<app>\Addins keys. A missing key is
                // treated as having no add-ins.
                RegistryKeyWrapper excelCOMAddInRegistry = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(COM_ADDIN_REGISTRY + "Excel" + "\\" + COM_ADDIN_NAME);
                RegistryKeyWrapper powerPointCOMAddInRegistry = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(COM_ADDIN_REGISTRY + "PowerPoint" + "\\" + COM_ADDIN_NAME);
                RegistryKeyWrapper wordCOMAddInRegistry = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(COM_ADDIN_REGISTRY + "Word" + "\\" + COM_ADDIN_NAME);

                // Reading subkey names only when the key exists means a missing key never reaches
                // GetAddinInfoForReport's per-subkey lookups.
                string[] excelComAddinKeyNames = excelCOMAddInRegistry.Exists() ? excelCOMAddInRegistry.GetSubKeyNames() : Array.Empty<string>();
                string[] powerPointComAddinKeyNames = powerPointCOMAddInRegistry.Exists() ? powerPointCOMAddInRegistry.GetSubKeyNames() : Array.Empty<string>();
                string[] wordComAddinKeyNames = wordCOMAddInRegistry.Exists() ? wordCOMAddInRegistry.GetSubKeyNames() : Array.Empty<string>();

                // Each call appends to the heading string passed in and returns it; with no
                // subkeys, the heading comes back unchanged.
                excelCOMAddinReport = GetAddinInfoForReport(excelComAddinKeyNames, excelCOMAddinReport, excelCOMAddInRegistry);
                powerPointCOMAddinReport = GetAddinInfoForReport(powerPointComAddinKeyNames, powerPointCOMAddinReport, powerPointCOMAddInRegistry);
                wordCOMAddinReport = GetAddinInfoForReport(wordComAddinKeyNames, wordCOMAddinReport, wordCOMAddInRegistry);

                excelComAddinsInReportFormat = excelCOMAddinReport + Environment.NewLine + powerPointCOMAddinReport + Environment.NewLine + wordCOMAddinReport;
            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while getting COM Addin details to Plug-in Manager Report: " + logError.ToString());

            }

            return excelComAddinsInReportFormat;
        }

        /// <summary>
        /// For each subkey name, appends a block with FriendlyName, the key name and the decoded
        /// LoadBehavior. A missing FriendlyName prints as empty through the null-conditional. A
        /// decoding exception is not caught here and reaches GetInstalledCOMAddins' catch.
        /// </summary>
        private string GetAddinInfoForReport(string[] addInNames, string addInReportName, RegistryKeyWrapper addInRegistry)
        {
            foreach (string subkeyName in addInNames)
            {
                addInReportName += Environment.NewLine +
                                    "Friendly Name: " + addInRegistry.GetSubKeyWrapper(subkeyName).GetValue("FriendlyName")?.ToString() + Environment.NewLine
                                    + "Key Name: " + subkeyName + Environment.NewLine
                                    + "Load Behavior: " + GetAddinLoadBehaviour(addInRegistry, subkeyName) + Environment.NewLine;
            }
            return addInReportName;
        }

        /// <summary>
        /// Decodes the subkey's LoadBehavior into a label. Convert.ToInt32 turns a missing (null)
        /// value into 0, so an absent value reads as the 0 label. Numbers outside the seven cases,
        /// for example 16, give an empty string, and a non-numeric value throws to the caller.
        /// </summary>
        private string GetAddinLoadBehaviour(RegistryKeyWrapper excelCOMAddin, string excelCOMAddinName)
        {
            string addInLoadBehaviour = string.Empty;
            switch (Convert.ToInt32(excelCOMAddin.GetSubKeyWrapper(excelCOMAddinName).GetValue("LoadBehavior")))
            {
                case 0:
                    addInLoadBehaviour = "Unloaded, No Automatic Loading (0)";
                    break;
                case 1:
                    addInLoadBehaviour = "Loaded, No Automatic Loading(1)";
                    break;
                case 2:
                    addInLoadBehaviour = "Unloaded, Load At StartUp(2)";
                    break;
                case 3:
                    addInLoadBehaviour = "Loaded, Load At StartUp(3)";
                    break;
                case 8:
                    addInLoadBehaviour = "Unloaded, Load On Demand(8)";
                    break;
                case 9:
                    addInLoadBehaviour = "Loaded, Load On Demand (9)";
                    break;
                case 12:
                    addInLoadBehaviour = "Loaded, Load First Time then Load On Demand(12)";
                    break;
            }

            return addInLoadBehaviour;
        }
        
        /// <summary>
        /// Builds the HKCU-relative path "Software\Microsoft\Office\\&lt;n&gt;.0\Excel\Options"
        /// from the numeric value of officeVer.Version; for example, 16 gives
        /// "…\Office\\16.0\Excel\Options". The installation's Bitness is passed to the wrapper
        /// together with the path.
        /// </summary>
        private RegistryKeyWrapper GetOptionsKeyForExcelVersion(MsoInstallation officeVer)
        {
            return RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(COM_ADDIN_REGISTRY + "\\" + ((int)officeVer.Version).ToString() + ".0" + "\\" + "Excel" + "\\" + "Options", officeVer.Bitness);
        }

        /// <summary>
        /// Scans each installed Office version's Excel Options key for value names that start with
        /// OPEN in any case. Each such value's string data is wrapped, with the version, in an
        /// ExcelAddin. On an exception, the entries found so far are returned, and the result is
        /// never null.
        /// </summary>
        private List<ExcelAddin> GetAutomationAddInsDetails()
        {
            List<ExcelAddin> errorAddinsList = new List<ExcelAddin>();
            try
            {
                foreach (var officeVer in InfoManager.Default.InstalledOfficeVersions)
                {
                    var optionsKey = GetOptionsKeyForExcelVersion(officeVer);
                    if (optionsKey.Exists())
                    {
                        string[] valuenames = optionsKey.GetValueNames();
                        if (valuenames != null)
                        {
                            foreach (string valuename in valuenames)
                            {
                                if (valuename.ToUpper().StartsWith("OPEN"))
                                {
                                    ExcelAddin myAddin = new ExcelAddin(optionsKey.GetValueAsString(valuename), officeVer.Version.ToString());

                                    // An entry that Equals one already in the list is not added
                                    // again; instead, that entry's counter is raised, so each
                                    // distinct add-in appears once with its occurrence count.
                                    if (!errorAddinsList.Exists(x => x.Equals(myAddin)))
                                    {
                                        errorAddinsList.Add(myAddin);
                                    }
                                    else
                                    {
                                        errorAddinsList[errorAddinsList.IndexOf(myAddin)].increaseOccurences();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while getting Automation Addin details to Plug-in Manager Report: " + logError.ToString());

            }
            return errorAddinsList;
        }
        
        private string GetMIErrorLogsInformation(string errorLogPath)
        {
            string strErrorsLogger = Environment.NewLine;
            try
            {
                string[] errorLogLines;
                int noOfLogsToCollect = 0;
                // Upper bound on collected lines; blank lines are skipped and do not count toward
                // it.
                int noOfLogsToStopCollectingAfter = 25;
                if (File.Exists(errorLogPath))
                {
                    try
                    {
                        errorLogLines = File.ReadAllLines(errorLogPath);
                    }
                    catch (Exception e)
                    {
                        Logger.Default.Error(e);
                        return strErrorsLogger;
                    }
                    // The loop stops at the start of the file or after 25 collected lines,
                    // whichever comes first, so output is in reverse file order.
                    for (int errorLogLineCount = errorLogLines.Length - 1; errorLogLineCount >= 0 && noOfLogsToCollect < noOfLogsToStopCollectingAfter; errorLogLineCount--)
                    {
                        string strErrorsLine = errorLogLines[errorLogLineCount];
                        if (!string.IsNullOrWhiteSpace(strErrorsLine))
                        {
                            strErrorsLogger = strErrorsLogger + strErrorsLine + Environment.NewLine;
                            noOfLogsToCollect++;
                        }
                    }
                }
                strErrorsLogger = strErrorsLogger + Environment.NewLine;

            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while getting OBRENIX LanbeLio Pro error logs information to Plug-in Manager Report: " + logError.ToString());

            }
            return strErrorsLogger;
        }

        /// <summary>
        /// Maps the Zones key's CurrentLevel to one of three labels; any other value gives an empty
        /// string. A missing value converts to 0 and so also gives empty, while a missing key
        /// throws on GetValue and is caught with the same result.
        /// </summary>
        private string GetInternetZoneSecurityDetails()
        {
            string internetZoneSecurityValue = string.Empty;
            try
            {
                RegistryKey Zone = Registry.CurrentUser.OpenSubKey(EXPLORER_ZONE_REGISTRYKEY);
                int zoneCurrentLevel = Convert.ToInt32(Zone.GetValue("CurrentLevel"));
                switch (zoneCurrentLevel)
                {
                    case 0x00011500:
                        internetZoneSecurityValue = "Medium-high Security";
                        break;
                    case 0x00012000:
                        internetZoneSecurityValue = "High Security";
                        break;
                    case 0x00011000:
                        internetZoneSecurityValue = "Medium Security";
                        break;
                    default:
                        internetZoneSecurityValue = string.Empty;
                        break;
                }
            }
            catch (Exception logError)
            {
                Logger.Default.Error("An error occurred while getting Internet Zone Security Details to Plug-in Manager Report: " + logError.ToString());

            }
            return internetZoneSecurityValue;
        }

        /// <summary>
        /// Writes each (key path, value names) entry in list order, with a line saying EXISTS or
        /// DOES NOT EXIST. A null name array dumps every subkey and its values, while an array logs
        /// only those named values, so an empty array logs just the EXISTS line. Failures are
        /// caught separately per entry, per subkey and per value, so one bad item does not stop the
        /// rest.
        /// </summary>
        private static void GetRegistryValues(List<Tuple<string, string[]>> keyPathsAndValues, LoggingViewModel.LogFileType logFileType)
        {
            foreach (var t in keyPathsAndValues)
            {
                try
                {
                    // A path without a backslash throws inside this call; the catch for this entry
                    // logs it, and the loop moves on to the next entry.
                    RegistryKeyWrapper regKey = GetFormulaRefreshRelatedRegistryKey(t.Item1);
                    // A null key means the hive prefix was not recognised. A key that is
                    // recognised but absent on this machine is still a non-null wrapper, so its
                    // existence is checked as well.
                    if (regKey == null || !regKey.Exists())
                    {
                        LoggingViewModel.Instance.UpdateLogFile(t.Item1 + ": DOES NOT EXIST", logFileType, true);
                        continue;
                    }

                    LoggingViewModel.Instance.UpdateLogFile(t.Item1 + ": EXISTS", logFileType, true);

                    if (t.Item2 == null)
                    {
                        string[] keyNames = regKey.GetSubKeyNames();
                        if (keyNames != null)
                        {
                            foreach (string keyName in keyNames)
                            {
                                try
                                {
                                    // GetValue(keyName) looks on the parent key for a value named
                                    // like the subkey. When there is none, the null-conditional
                                    // prints nothing after the colon.
                                    LoggingViewModel.Instance.UpdateLogFile("\t" + keyName + ": " + regKey.GetValue(keyName)?.ToString(), logFileType, true);
                                    var subKeyObj = regKey.GetSubKeyWrapper(keyName);
                                    if (subKeyObj != null)
                                    {
                                        string[] subKeyValueNames = subKeyObj.GetValueNames();
                                        if (subKeyValueNames != null)
                                        {
                                            foreach (string valueName in subKeyValueNames)
                                            {
                                                try
                                                {
                                                    // A value that reads as null throws on ToString; the
                                                    // catch logs it, and the loop continues with the
                                                    // next value.
                                                    LoggingViewModel.Instance.UpdateLogFile("\t\t" + valueName + ": " + subKeyObj.GetValue(valueName).ToString(), logFileType, true);
                                                }
                                                catch (Exception regValInnerInnerException)
                                                {
                                                    Logger.Default.Error("An error occurred while getting value for subKey for Refresh Related Registry Key Details in Plug-in Manager Report: " + regValInnerInnerException.ToString());
                                                }

                                            }
                                        }
                                    }
                                }
                                catch (Exception regValInnerException)
                                {
                                    Logger.Default.Error("An error occurred while getting subKey for regKey for Refresh Related Registry Key Details in Plug-in Manager Report: " + regValInnerException.ToString());
                                }

                            }
                        }
                        continue;
                    }

                    // A named value that is absent reads as null and throws on ToString, so it is
                    // logged through Logger instead of getting a report line.
                    foreach (string valueName in t.Item2)
                    {
                        try
                        {
                            LoggingViewModel.Instance.UpdateLogFile("\t" + valueName + ": " + regKey.GetValue(valueName).ToString(), logFileType, true);
                        }
                        catch (Exception regValInnerException)
                        {
                            Logger.Default.Error("An error occurred while getting valueName for regKey for Refresh Related Registry Key Details in Plug-in Manager Report: " + regValInnerException.ToString());
                        }

                    }
                }
                catch (Exception excep)
                {
                    Logger.Default.Error("An error occurred while getting Refresh Related Registry Key for: " + t.Item1 + " in Plug-in Manager Report: " + excep.ToString());
                }

                finally 
                {
                    // Runs after continue and after caught exceptions too, so every entry ends
                    // with a separator in the log.
                    LoggingViewModel.Instance.UpdateLogFile("\n", logFileType, true);
                }
            }
        }
        /// <summary>
        /// Entries with a null array have all their subkeys dumped, and the last entry lists one
        /// named value. As an instance field, each ReportingDataViewModel gets its own list, so the
        /// constructor's additions do not carry over to other instances.
        /// </summary>
        private List<Tuple<string, string[]>> formulaRefreshRelatedRegistryKeys = new List<Tuple<string, string[]>>
        {
            new Tuple<string, string[]>(@"HKEY_CLASSES_ROOT\CLSID\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}", null),
            new Tuple<string, string[]>(@"HKEY_CLASSES_ROOT\CLSID\{E2DD067E-3351-4679-962D-A5B8DD6E6F44}", null),
            new Tuple<string, string[]>(@"HKEY_CLASSES_ROOT\ciqfunctions.Udf", null),
            new Tuple<string, string[]>(@"HKEY_CLASSES_ROOT\ciqfunctions.Udf\CLSID", null),
            new Tuple<string, string[]>(@"HKEY_CURRENT_USER\SOFTWARE\Classes\ciqfunctions.Udf", null),
            new Tuple<string, string[]>(@"HKEY_CURRENT_USER\SOFTWARE\Classes\ciqfunctions.Udf\CLSID", null),
            new Tuple<string, string[]>(@"HKEY_CURRENT_USER\SOFTWARE\Classes\ciqfunctions.Udf", null),
            new Tuple<string, string[]>(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\ciqfunctions.Udf", null),
            new Tuple<string, string[]>(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\ciqfunctions.Udf\CLSID", null),
            new Tuple<string, string[]>(@"HKEY_CURRENT_USER\SOFTWARE\WELRINIX Financial\WELRINIX Office", new string[] { "DisableCIQUDF" })
        };

        /// <summary>
        /// For each installed Office version, turns the Excel Options key into a full hive-prefixed
        /// path and appends it with the names of its values that contain OPEN anywhere, ignoring
        /// case. This differs from the StartsWith test in GetAutomationAddInsDetails: a value named
        /// XOPEN matches here but not there.
        /// </summary>
        private void AddOfficeOptionsRegistryKeyPaths()
        {
            foreach (MsoInstallation officeVer in InfoManager.Default.InstalledOfficeVersions)
            {
                RegistryKeyWrapper optionsKeyPath = GetOptionsKeyForExcelVersion(officeVer);
                if (optionsKeyPath == null)
                {
                    Logger.Default.Error("options key path doesn't exist" + officeVer);
                    continue;
                }

                // Collapses the doubled separator from GetOptionsKeyForExcelVersion. With HiveRoot
                // "HKEY_CURRENT_USER", the path becomes
                // "HKEY_CURRENT_USER\Software\Microsoft\Office\16.0\Excel\Options". A prefix that
                // GetFormulaRefreshRelatedRegistryKey does not recognise is still added and later
                // reports DOES NOT EXIST.
                string path = (optionsKeyPath.HiveRoot + "\\" + optionsKeyPath.KeyPath).Replace("\\\\", "\\");

                string[] valueNames = Array.Empty<string>();
                try
                {
                    RegistryKeyWrapper regKey = GetFormulaRefreshRelatedRegistryKey(path);
                    if (regKey != null && regKey.Exists())
                    {
                        var testvalNames = regKey.GetValueNames();
                        if (testvalNames != null && testvalNames.Length > 0)
                        {
                            // IndexOf with OrdinalIgnoreCase matches OPEN anywhere in the name,
                            // such as "open" or "OPEN1", and the null-or-empty check skips the
                            // unnamed default value.
                            valueNames = testvalNames.Where((v) => !string.IsNullOrEmpty(v) && v.IndexOf("OPEN", StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Log the error and ensure valueNames remains empty if something goes wrong
                    Logger.Default.Error("Failed to collect OPEN values for registry key: " + path + ". Error: " + ex.Message);
                }

                // When the key is missing or has no matching values, the entry gets an empty array
                // rather than null, so GetRegistryValues logs only its EXISTS or DOES NOT EXIST
                // line.
                formulaRefreshRelatedRegistryKeys.Add(new Tuple<string, string[]>(path, valueNames));
            }
        }

        /// <summary>
        /// Splits a full path at its first backslash and opens the remainder under the matching
        /// hive wrapper. Only the exact, case-sensitive prefixes in the switch are recognised, and
        /// any other prefix returns null. For example, "HKEY_LOCAL_MACHINE\SOFTWARE\Classes\X"
        /// opens "SOFTWARE\Classes\X" under LocalMachine.
        /// </summary>
        private static RegistryKeyWrapper GetFormulaRefreshRelatedRegistryKey(string keyPath)
        {
            RegistryKeyWrapper regKey = null;
            try
            {
                // With no backslash, IndexOf returns -1 and Substring throws
                // ArgumentOutOfRangeException, which the catch below rethrows.
                string appendedKeyPath = keyPath.Substring(0, keyPath.IndexOf('\\'));
                switch (appendedKeyPath)
                {
                    case "HKEY_CLASSES_ROOT":
                        {
                            string path = keyPath.Substring(keyPath.IndexOf('\\') + 1);
                            regKey = RegistryKeyWrapper.ClassesRoot.GetSubKeyWrapper(path);
                            break;
                        }

                    case "HKEY_CURRENT_USER":
                        {
                            string path = keyPath.Substring(keyPath.IndexOf('\\') + 1);
                            regKey = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(path);
                            break;
                        }

                    case "HKEY_LOCAL_MACHINE":
                        {
                            string path = keyPath.Substring(keyPath.IndexOf('\\') + 1);
                            regKey = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(path);
                            break;
                        }
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; both callers wrap this call in their own
                // try blocks.
                throw;
            }
            return regKey;
        }

        /// <summary>
        /// Public so the same dump can be written to another log type. It writes the header, then
        /// every entry of formulaRefreshRelatedRegistryKeys, including those the constructor added.
        /// </summary>
        public void GetFormulaRefreshRelatedRegistryKeysDetails(LoggingViewModel.LogFileType logFileType = LoggingViewModel.LogFileType.REPORT)
        {
            LoggingViewModel.Instance.UpdateLogFile("Formula Refresh Related Registry Key Information:", logFileType, true);
            LoggingViewModel.Instance.UpdateLogFile("===================================================", logFileType, true);
            GetRegistryValues(formulaRefreshRelatedRegistryKeys, logFileType);
        }
    }
}
