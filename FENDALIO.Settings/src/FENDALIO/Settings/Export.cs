/*
 * Snapshots the current settings into a SettingsInformation and either writes them as JSON to a
 * local .mi file or uploads them as an auto-backup object to a storage service. ExportFile picks
 * the branch from the constructor arguments. The upload builds an OfficeSettingsObject, posts it
 * with one retry that has a longer timeout, and refreshes the server backup list on success.
 */
using System;
using System.IO;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Settings;

namespace FENDALIO.Settings
{
    /// <summary>
    /// This class is for export of only settings
    /// </summary>
    public class Export
    {
        private string _path;
        private bool _isAutobackup;

        public Export(string path, bool isAutobackup = false)
        {
            _path = path;
            _isAutobackup = isAutobackup;
        }

        /// <summary>
        /// Auto-backup takes priority, and the path is then ignored. Without auto-backup and with a
        /// null path, nothing is written and false is returned. The local write has no try block,
        /// so IO errors reach the caller, while upload failures are caught and give false.
        /// </summary>
        public bool ExportFile()
        {
            bool isSaved = false;
            var settingsInfo = new SettingsInformation(ExportSettingsBuilderHelper.CreateSettingsValues());
            if (_path != null && !_isAutobackup)
            {
                _path = CheckPath(_path);
                ExportFile(_path, JsonConvert.SerializeObject(settingsInfo));
                isSaved = true;
            }
            //if Autobackup is true then save the settings with UserId and created on date
            if (_isAutobackup)
            {
                isSaved = AutoBackupSettingsToServer(settingsInfo);
            }
            return isSaved;
        }

        /// <summary>
        /// The comparison is case-sensitive: "report" becomes "report.mi", "report.json" becomes
        /// "report.json.mi", and "report.MI" becomes "report.MI.mi".
        /// </summary>
        private string CheckPath(string path)
        {
            if (Path.GetExtension(path) != ".mi")
            {
                path += ".mi";
            }
            return path;
        }

        private bool AutoBackupSettingsToServer(SettingsInformation settings)
        {
            bool isSaved = false;
            try
            {
                var autoBackupSettingsObject = CreateAutobackupSettingJson(settings);
                if (autoBackupSettingsObject != null)
                {
                    string autoBackupSettingsObjectJson = JsonConvert.SerializeObject(autoBackupSettingsObject);
                    bool isEksFeatureFlagEnabled = CoreSettings.Instance.IsEKSFeatureFlagEnabled;
                    Logger.Default.Error($"isEksFeatureFlagEnabled from AutoBackupSettingsToServer: {isEksFeatureFlagEnabled}");
                    // The relative path is chosen by the feature flag. Uri(Uri, string) resolves
                    // it against the base, so a base without a trailing slash loses its last
                    // segment.
                    string autoBackupSettingStorageServiceUri = $"{(isEksFeatureFlagEnabled? "apisv3/storage-service/v1/StoredObjects" : "WELRINIX.Services.Storage.Service/v1/StoredObjects")}";
                    var baseStorageServiceUri = AutoBackupSettingsInformation.Instance.GetBaseUri();
                    var storageSettingsWriterUri = new Uri(baseStorageServiceUri, autoBackupSettingStorageServiceUri);
                    var performanceLogger = new MITEZA.Settings.PerformanceLogger.PerformanceLogger();
                    performanceLogger.Start();
                    // A null response counts as failure and triggers one retry with timeout 8000
                    // instead of 3000 and a final argument of false. Only a non-null response
                    // updates the backup list and returns true.
                    var response = HTTPWebRequestClient.Post(storageSettingsWriterUri, autoBackupSettingsObjectJson, 3000, true);
                    performanceLogger.LogAndResetStopwatch(" Export AutoBackupSettingsToServer api call");
                    if (response == null)
                    {
                        int retryAutoBackupSettingsToServerTimeout = 8000;
                        performanceLogger.Start();
                        var retryResponse = HTTPWebRequestClient.Post(storageSettingsWriterUri, autoBackupSettingsObjectJson, retryAutoBackupSettingsToServerTimeout, false);
                        performanceLogger.LogAndResetStopwatch("Retry Export AutoBackupSettingsToServer api call");
                        if (retryResponse != null)
                        {
                            AutoBackupSettingsInformation.Instance.UpdateServerAutobackupFiles();
                            isSaved = true;
                        }
                    }
                    else
                    {
                        AutoBackupSettingsInformation.Instance.UpdateServerAutobackupFiles();
                        isSaved = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Unable to Autobackup Settings to server");
            }
            return isSaved;
        }

        /// <summary>
        /// One DateTime.Now value feeds both Created and the file name, so they match. The settings
        /// JSON is embedded as a string and serialized again by the caller. On any exception this
        /// returns null, which makes AutoBackupSettingsToServer skip the upload and return false.
        /// </summary>
        private OfficeSettingsObject CreateAutobackupSettingJson(SettingsInformation settings)
        {
            try
            {
                var officeSettings = new OfficeSettingsObject
                {
                    OdataType = "#StorageService.OfficeSettingsObject",
                    StoredObjectType = "OfficeToolsSharing"
                };
                var currentDate = DateTime.Now;
                string fileName = AutoBackupSettingsInformation.Instance.GetAutoBackUpFileNameForServer(currentDate);
                officeSettings.Created = currentDate;
                officeSettings.OfficeSettingDescription = fileName;
                officeSettings.OfficeSettingName = fileName;
                officeSettings.OfficeSettingsJson = JsonUtilities.ToJson(settings, false, false);
                officeSettings.AutoBackup = true;
                return officeSettings;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Unable to create Autobackup Settings JSON");
            }
            return null;
        }

        /// <summary>
        /// File.WriteAllText creates the file or overwrites an existing one.
        /// </summary>
        private void ExportFile(string path, string exportValues)
        {
            File.WriteAllText(path, exportValues);
        }
    }
}
