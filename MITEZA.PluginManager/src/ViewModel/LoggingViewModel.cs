using MITEZA.PluginManager.Model;
using FENDALIO.SystemConfiguration;
using System;
using System.Collections.Generic;
using System.IO;

namespace MITEZA.PluginManager.ViewModel
{

    /// <summary>
    /// Writes the diagnostics, report and error text files into the PluginManager folder under the
    /// user's local app data.
    /// </summary>
    public class LoggingViewModel
    {
        /// <summary>
        /// Callers are expected to share this instance. Constructing it also registers the log4net
        /// error file appender, so creating more instances would register it again.
        /// </summary>
        public static LoggingViewModel Instance = new LoggingViewModel(); // make sure this instance is a static one.

        private AboutTabViewModel aboutTabViewModel;
        private AboutTabModel aboutTabInfo;

        /// <summary>
        /// This list is declared but nothing in this file uses it.
        /// </summary>
        private List<string> _logFileInformation = new List<string>();

        private string _userLocalAppDataPath = UserData.UserLocalAppDataDirectory;
        /// <summary>
        /// The diagnostics and report paths stay empty until their Initialize methods run.
        /// UpdateLogFile skips the write while the path is empty, so early writes are dropped
        /// silently.
        /// </summary>
        private string _fullDiagnosticsFilePath = String.Empty;
        private string _fullReportDataFilePath = String.Empty;
        private string _fullErrorLogFilePath = String.Empty;

        private const string REPORT_DATA_FILENAME = "Plugin Manager Report.txt";

        // Need a constant for the Error log file name due to the properties structure

        private const string ERROR_LOG_FILENAME = "PluginManager_Error"; // this constant will be used during creation of Logger instance.


        public LoggingViewModel()
        {
            _fullErrorLogFilePath = InitializeFile(ERROR_LOG_FILENAME); // get the error log file name

            //adding the custom file appender
            FENDALIO.Logging.Log4netLogger.CreateFileLog(
                Path.Combine(_userLocalAppDataPath, "PluginManager"),
                ERROR_LOG_FILENAME,
                5);
        }



        /// <summary>
        /// Used to initialize the LoggingViewModel for Diagnostics, Reporting and add About Tab Information.
        /// </summary>
        public void InitializeLoggingViewModel()
        {
            InitializeAboutTab();
            _fullDiagnosticsFilePath = InitializeFile("Plugin Manager Diagnostics Log.txt");
            AddAboutTabInfoToLogFile(aboutTabInfo);
        }

        public void InitializeReportData()
        {
            _fullReportDataFilePath = InitializeFile(REPORT_DATA_FILENAME);
        }


        private void InitializeAboutTab()
        {
            // This runs the test and fills the Model with all information
            // That information is then used in the logger, and the remaining initialized in LoggerWriter

            aboutTabViewModel = new AboutTabViewModel();
            aboutTabInfo = aboutTabViewModel.GetAboutTabInfo();
        }

        private string InitializeFile(string fileName)
        {
            string logFileFolder = Path.Combine(_userLocalAppDataPath, "PluginManager");
            CreateLogFileDirectory(logFileFolder);
            return Path.Combine(logFileFolder, fileName).ToString();
        }

        private void AddAboutTabInfoToLogFile(AboutTabModel aboutTabInfo)
        {
            // Written without append, so this first line truncates the diagnostics log from any
            // previous run.
            UpdateLogFile("Plug-in Manager System Information", LogFileType.DIAGNOSTICS, false);
            UpdateLogFile("==================================", LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Northwind Analytics Version: " + aboutTabInfo.ObleViaPluginVersion, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Office Tools Version: " + aboutTabInfo.OfficeToolsPluginVersion, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Microsoft Windows OS Name: " + aboutTabInfo.WindowsOSName, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Microsoft Windows Version: " + aboutTabInfo.WindowsVersion, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Microsoft Windows Culture Setting: " + aboutTabInfo.WindowsCultureSetting, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Microsoft Excel Version: " + aboutTabInfo.ExcelVersion, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Microsoft Edge Version: " + aboutTabInfo.MicrosoftEdgeVersion, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Microsoft .NET Framework Version: " + aboutTabInfo.DotNetFrameworkVersion, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Northwind Analytics Installation Directory: " + aboutTabInfo.ObleViaPluginInstallationDirectory, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Northwind Analytics Log Directory: " + aboutTabInfo.ObleViaPluginLogDirectory, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Total Physical Memory: " + aboutTabInfo.TotalPhysicalMemory, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Available Physical Memory: " + aboutTabInfo.AvailablePhysicalMemory, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Available Storage Space: " + aboutTabInfo.AvailableStorageSpace, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Screen Resolution: " + aboutTabInfo.ScreenSize, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile("Administrator Privileges: " + aboutTabInfo.HasAdminRights, LogFileType.DIAGNOSTICS, true);
            UpdateLogFile(" ", LogFileType.DIAGNOSTICS, true);
        }

        /// <summary>
        /// Helper method that creates the logfile directory in which the Log and Report files have to be created, if it doesn't exist yet.
        /// </summary>
        /// <param name="logFileFolderPath">Directory in which files have to be created</param>
        internal void CreateLogFileDirectory(string logFileFolderPath)
        {
            if (!Directory.Exists(logFileFolderPath))
            {
                Directory.CreateDirectory(logFileFolderPath);
            }
        }

        /// <summary>
        /// Writes the information to the log file of the given type, either appending to it or overwriting it.
        /// </summary>
        /// <param name="logInformation">Information to be written</param>
        public void UpdateLogFile(string logInformation, LogFileType logFileName = LogFileType.DIAGNOSTICS, bool appendToLogFile = true)
        {
            //Getting correct path info
            string fullfilepath = GetSpecificFilePathForWriting(logFileName);

            if (!String.IsNullOrEmpty(fullfilepath))
            {
                // The file is opened and closed for every line. This is simple but costly when a
                // run writes many lines.
                using (StreamWriter sw = new StreamWriter(fullfilepath, appendToLogFile))
                {
                    sw.WriteLine(logInformation);
                }
            }
        }

        internal string GetSpecificFilePathForWriting(LogFileType logFileName)
        {
            String path = string.Empty;
            switch (logFileName)
            {
                case LogFileType.DIAGNOSTICS:
                    path = _fullDiagnosticsFilePath;
                    break;
                case LogFileType.REPORT:
                    path = _fullReportDataFilePath;
                    break;
                case LogFileType.ERROR:
                    path = _fullErrorLogFilePath;
                    break;
                // An unknown enum value gives an empty path, so nothing is written.
                default:
                    path = string.Empty;
                    break;
            }
            return path;
        }
                

        public enum LogFileType
        {
            /// <summary>
            /// The enum starts at 1, so default(LogFileType), which is 0, falls into the default
            /// branch.
            /// </summary>
            ERROR = 1,
            DIAGNOSTICS,
            REPORT
        }
    }
}
