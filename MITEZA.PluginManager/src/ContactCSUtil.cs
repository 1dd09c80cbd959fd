/*
 * Builds a support bundle of log files. GetZipLogFiles first exports the Windows Application and
 * System event logs into UserData.UserLocalAppDataDirectory, then ZipLogFiles prepares the bundle.
 * ZipLogFiles deletes this user's earlier bundles and copies that folder's top-level contents,
 * except excluded folders and .sdf files, into a fresh PIMLogLocation staging subfolder. It also
 * copies the newest content-library .txt error logs, zips the staging folder beside the source and
 * removes it. CreateBodyMessage reads the user's default mailto handler from the registry and, for
 * two recognised kinds, runs that export and either returns mail body text or fills the shared
 * static messageToBeDisplayed. Failures are logged or swallowed, so callers get a null path or an
 * empty string rather than an exception.
 */
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using MITEZA.PluginManager.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace MITEZA.PluginManager
{
    public static class ContactCSUtil
    {
        /// <summary>
        /// Name of the staging subfolder created inside UserData.UserLocalAppDataDirectory. It is
        /// also in CopyFilesToTempDirectory's excluded folders, because the staging folder already
        /// exists when the source folder is listed and must not be copied into itself.
        /// </summary>
        public const string PIMLOGDIRECTORY = "PIMLogLocation";
        /// <summary>
        /// Format string: {0} takes the zip file name without its leading backslash, {1} the folder
        /// that holds the zip.
        /// </summary>
        private const string _messageToBeDisplayed = "Thank you for reaching out to the Northwind Insight Pro Support team.\n\nA compressed (zipped) file \"{0}\" has been created successfully in the '{1}' location.\n\nFor effective troubleshooting, please send the file to support@northwind-insight.example";
        /// <summary>
        /// Set only by the second branch of CreateBodyMessage and never reset here, so after a call
        /// that takes another branch it still holds the text from an earlier call.
        /// </summary>
        public static string messageToBeDisplayed = string.Empty;

        public static string ZipLogFiles()
        {
            #region zip file name

            // Upper-cased day, abbreviated month and two-digit year; the time part is added on the
            // next line.
            string dateStamp = DateTime.Now.Date.ToString("ddMMMyy").ToUpper();
            // Minute and second are appended without padding, so minute 5 and second 7 give "-57",
            // while minute 50 and second 7 give "-507". The leading backslash lets the name be
            // appended straight to the directory string, which is why callers strip it with
            // Substring(1) before showing it.
            string zipFileName = @"\MITEZA_Logs_" + Environment.UserName + "_" + dateStamp + "-" + DateTime.Now.Minute.ToString()
                + DateTime.Now.Second.ToString() + ".zip";

            #endregion

            // Stays null unless a zip was actually written, so null means either a failure or
            // nothing to copy.
            string zipFileSourcePath = null;
            try
            {
                //Get path of source folder and Destination folder
                string zipFileDestinationPath = UserData.UserLocalAppDataDirectory + zipFileName;
                string logDirectory = Path.Combine(UserData.UserLocalAppDataDirectory, PIMLOGDIRECTORY);

                // Old bundles are removed before copying; otherwise they would sit in the source
                // folder and be swept into the new bundle as ordinary files.
                DeleteOldLogZipFiles();

                //forcefully delete PIMLogLocation is its exists & create one at start of each click of Export button 
                if (Directory.Exists(logDirectory))
                {
                    // A recursive delete clears leftovers from a run that failed before its own
                    // cleanup step.
                    Directory.Delete(logDirectory, true);
                }
                // Created before CopyFilesToTempDirectory lists the source folder, so that method
                // must exclude it by name.
                Directory.CreateDirectory(logDirectory);

                //Get files from Local App Data directory and copy them to the PIMLogLocation directory
                if (CopyFilesToTempDirectory(logDirectory))
                {
                    //compress PIMLogLocation directory and copy it to local App Dat directory
                    ZipFile.CreateFromDirectory(logDirectory, zipFileDestinationPath);
                    // The return value is the backslash-prefixed file name, not the full
                    // destination path.
                    zipFileSourcePath = zipFileName;
                }
                //Delete the folder PIMLogLocation
                Directory.Delete(logDirectory, true);

            }
            catch (Exception ex)
            {
                // Any failure, including in deletion or zipping, is only logged. A staging folder
                // left behind is removed by the recursive delete at the start of the next run.
                Logger.Default.Error("Unable to create Zip file at '" + zipFileName + "': " + ex.Message);
            }

            return zipFileSourcePath;
        }

        /// <summary>
        /// function to delete old export logs of pluign manager
        /// </summary>
        private static void DeleteOldLogZipFiles()
        {
            // Errors are only logged, so a locked old zip does not stop the new export.
            try
            {
                // Matches every bundle of the current user whatever its date and time suffix.
                // Windows file-name matching ignores case, so this also matches the MITEZA_Logs_
                // names that ZipLogFiles writes.
                string searchPattern = "MITEZA_LOGS_" + Environment.UserName + "_*.zip";
                DirectoryInfo dInfo = new DirectoryInfo(UserData.UserLocalAppDataDirectory);
                FileInfo[] zipInfo = dInfo.GetFiles(searchPattern);

                foreach (var zipFile in zipInfo)
                {
                    zipFile.Delete();
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Unable to Delete old Zip file " + ex.ToString());
            }
        }

        // copy files in local App Data to the PIMLogLocation folder
        private static bool CopyFilesToTempDirectory(string logDirectory)
        {
            // Becomes true once any folder or file has been copied; ZipLogFiles creates the zip
            // only when this is true.
            bool isSuccessful = false;
            try
            {
                // Folders are skipped by case-sensitive substring match on their name, so a folder
                // named "old charting" is excluded as well as "charting".
                List<string> excludedDirs = new List<string> { PIMLOGDIRECTORY, "TempImage", "LocaleMetaData", "Formula Builder", "charting" };
                // Files are excluded by suffix match on the file name.
                List<string> excludedFiles = new List<string> { ".sdf" }; // user shapes DB

                // When the source folder is missing, nothing is copied and false is returned, so
                // no zip is made.
                if (Directory.Exists(UserData.UserLocalAppDataDirectory))
                {
                    // Only the top level is listed here; each kept subfolder is copied with its
                    // whole tree.
                    string[] directories = Directory.GetDirectories(UserData.UserLocalAppDataDirectory);

                    string[] files = Directory.GetFiles(UserData.UserLocalAppDataDirectory);

                    foreach (string localDir in directories)
                    {
                        string dirName = new DirectoryInfo(localDir).Name;

                        if (!excludedDirs.Any(excludeDir => dirName.Contains(excludeDir)))
                        {
                            string destinationDir = System.IO.Path.Combine(logDirectory, dirName);

                            // The Visual Basic FileSystem.CopyDirectory copies the folder
                            // recursively, including nested subfolders.
                            FileSystem.CopyDirectory(localDir, destinationDir);
                            isSuccessful = true;
                        }
                    }

                    foreach (string file in files)
                    {
                        FileInfo fileInfo = new FileInfo(file);

                        if (!excludedFiles.Any(excludeFile => fileInfo.Name.EndsWith(excludeFile)))
                        {
                            string destinationFile = System.IO.Path.Combine(logDirectory, fileInfo.Name);

                            // Copies without overwrite; the destination folder was freshly
                            // created, so collisions can only come from the content-library copies
                            // further down.
                            System.IO.File.Copy(file, destinationFile);
                            isSuccessful = true;
                        }

                        // The event log exports written by GetZipLogFiles live in this same
                        // folder. They are deleted from the source once copied, so they travel
                        // only in the bundle. The suffix test runs on the full path, whether or
                        // not the file was excluded above.
                        if (file.EndsWith(PIMConstants.APPLICATION_EVENT_LOG_NAME))
                        {
                            fileInfo.Delete();
                        }
                        if (file.EndsWith(PIMConstants.SYSTEM_EVENT_LOG_NAME))
                        {
                            fileInfo.Delete();
                        }
                    }

                    // Content-library logs live outside the source folder. Only the newest .txt
                    // file of each folder is copied, under a fixed name, so earlier logs there are
                    // not bundled.
                    if (Directory.Exists(PIMConstants._contentLibraryClientErrorLogLocation))
                    {
                        DirectoryInfo directory = new DirectoryInfo(PIMConstants._contentLibraryClientErrorLogLocation);
                        // A non-empty folder can still hold no .txt file, in which case
                        // GetNewestFileInDirectory returns null and nothing is copied.
                        if (directory.GetFiles().Length > 0)
                        {
                            FileInfo file = GetNewestFileInDirectory(PIMConstants._contentLibraryClientErrorLogLocation, ".txt");
                            if (file != null)
                            {
                                file.CopyTo(System.IO.Path.Combine(logDirectory, PIMConstants.CONTENT_LIBRARY_ADDIN_LOG_NAME));
                                isSuccessful = true;
                            }
                        }
                    }

                    if (Directory.Exists(PIMConstants._contentLibrarySyncErrorLogLocation))
                    {
                        DirectoryInfo directory = new DirectoryInfo(PIMConstants._contentLibrarySyncErrorLogLocation);
                        if (directory.GetFiles().Length > 0)
                        {
                            FileInfo file = GetNewestFileInDirectory(PIMConstants._contentLibrarySyncErrorLogLocation, ".txt");
                            if (file != null)
                            {
                                file.CopyTo(System.IO.Path.Combine(logDirectory, PIMConstants.CONTENT_LIBRARY_SYNC_LOG_NAME));
                                isSuccessful = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops all remaining copies. The flag still reflects what was copied
                // before it, so a partly filled staging folder can still be zipped.
                Logger.Default.Error(ex, "Error copying logs for export");
            }

            return isSuccessful;
        }

        /// <summary>
        /// Returns the file in the folder with the latest LastWriteTime among those whose extension
        /// matches. The extension includes the dot and is compared without case, so ".TXT" matches
        /// ".txt"; an empty extension accepts every file.
        /// </summary>
        private static FileInfo GetNewestFileInDirectory(string directory, string extension = "")
        {
            DirectoryInfo di = new DirectoryInfo(directory);
            FileInfo[] files = di.GetFiles();

            FileInfo newestFile = null;
            foreach (FileInfo file in files)
            {
                if (string.IsNullOrEmpty(extension) || file.Extension.Equals(extension, StringComparison.OrdinalIgnoreCase))
                {
                    // Uses >= so that on equal timestamps the file enumerated later replaces the
                    // one found first.
                    if (newestFile == null || file.LastWriteTime >= newestFile.LastWriteTime)
                    {
                        newestFile = file;
                    }
                }
            }

            // Null when the folder has no matching file.
            return newestFile;
        }

        /// <summary>
        /// function to create body Message
        /// </summary>
        /// <returns></returns>
        public static String CreateBodyMessage()
        {
            // Stays empty for unrecognised mail handlers, for the second branch and for any
            // exception.
            string bodyMessage = String.Empty;

            try
            {
                //Check what Email Client user is using
                var checkForProgId = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\mailto\UserChoice", "ProgId", "none");

                if (checkForProgId != null)
                {
                    // Upper-casing makes both tests case-insensitive.
                    bool isOutlook = checkForProgId.ToString().ToUpper().Contains("OUTLOOK");
                    // Evaluated for every ProgId, but used only when the OUTLOOK test fails, so a
                    // ProgId matching both takes the first branch.
                    bool isNewOutlook = checkForProgId.ToString().ToUpper().Contains("CHROMEHTML") || checkForProgId.ToString().ToUpper().Contains("MSEDGEHTM");

                    if (isOutlook)
                    {
                        // The event export and zip are built only after a recognised handler is
                        // found.
                        string zipFilePath = GetZipLogFiles();

                        if (zipFilePath != null)
                        {
                            // {0} receives the folder path shown in step 1 and {1} the zip name
                            // without its leading backslash.
                            bodyMessage = string.Format("Thank you for reaching out to the Northwind Insight Pro Support team. In order to effectively troubleshoot your issue, we require the zip file mentioned below. Please do the following:\n\n"
                            + " 1. Click the following link in order to access the local folder on your machine:\n  {0}" + "\n"
                            + " 2. Drag and drop the \"{1}\" file into this email.\n 3. Briefly describe your issue below.\n\nStart Message:", UserData.UserLocalAppDataDirectory, zipFilePath.Substring(1));
                        }
                    }
                    else if (isNewOutlook)
                    {
                        string zipFilePath = GetZipLogFiles();
                        if (zipFilePath != null)
                        {
                            // This branch leaves the returned body empty and puts its text into
                            // messageToBeDisplayed instead.
                            messageToBeDisplayed = string.Format(_messageToBeDisplayed, zipFilePath.Substring(1), UserData.UserLocalAppDataDirectory);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            return bodyMessage;
        }

        private static bool EnsureOutlookIsRunning()
        {
            var existingProcesses = Process.GetProcessesByName("OUTLOOK");

            if (existingProcesses.Length != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the Application and System logs to the fixed paths in PIMConstants. Each export
        /// has its own try block, so a failure in one does not stop the other.
        /// </summary>
        private static void ExportApplicationAndSystemWindowsEvents()
        {
            string eventQuery = "<QueryList><Query Id=\"0\" Path= \"Application\"><Select Path = \"Application\">*[System[TimeCreated[timediff(@SystemTime) &lt;= 2592000000]]]</Select> </Query></QueryList>"; //to get logs from last 30 days
            string systemEventQuery = "<QueryList><Query Id=\"0\" Path= \"System\"><Select Path = \"System\">*[System[TimeCreated[timediff(@SystemTime) &lt;= 2592000000]]]</Select> </Query></QueryList>"; //to get logs from last 30 days

            // Existing exports are removed first, so a file present afterwards comes from this
            // run.
            if (File.Exists(PIMConstants._applicationEventLogLocation))
            {
                File.Delete(PIMConstants._applicationEventLogLocation);
            }

            if (File.Exists(PIMConstants._systemEventLogLocation))
            {
                File.Delete(PIMConstants._systemEventLogLocation);
            }

            // The parameterless EventLogSession works against the local computer.
            EventLogSession eventLogSession = new EventLogSession();

            // Export Logs
            try
            {
                eventLogSession.ExportLogAndMessages("Application", PathType.LogName, eventQuery, PIMConstants._applicationEventLogLocation);
            }
            catch (Exception ex)
            {
                // A failure whose message equals the system text for Win32 error 267 is not
                // logged; every other failure is logged and then ignored.
                if (!new Win32Exception(267).Message.Equals(ex.Message))
                {
                    Logger.Default.Error(ex, "Error exporting Application Event Viewer logs: " + ex.Message);
                }
            }

            try
            {
                eventLogSession.ExportLogAndMessages("System", PathType.LogName, systemEventQuery, PIMConstants._systemEventLogLocation);
            }
            catch (Exception ex)
            {
                if (!new Win32Exception(267).Message.Equals(ex.Message))
                {
                    Logger.Default.Error(ex, "Error exporting System Event Viewer logs: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs the event export and then the zip, and returns the zip's backslash-prefixed name or
        /// null. A failure in the export is only written to the LoggingViewModel log, and zipping
        /// still goes ahead without those files.
        /// </summary>
        private static string GetZipLogFiles()
        {
            try
            {
                ExportApplicationAndSystemWindowsEvents();
            }
            catch (Exception ex)
            {
                LoggingViewModel.Instance.UpdateLogFile("Error exporting Event Viewer logs: " + ex.Message, LoggingViewModel.LogFileType.ERROR, true);
            }
            return ContactCSUtil.ZipLogFiles();
        }

    }
}
