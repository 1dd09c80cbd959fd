using MITEZA.Settings;
using MITEZA.Settings.AutobackupModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using FENDALIO.Logging;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace FENDALIO.Settings
{
    /// <summary>
    /// AutoBackupSettingsInformation class
    /// </summary>
    public class AutoBackupSettingsInformation
    {
        /// <summary>
        /// Instance of AutobackupSettingsInformation.
        /// </summary>
        private static Lazy<AutoBackupSettingsInformation> _instance =
            new Lazy<AutoBackupSettingsInformation>(
                () => new AutoBackupSettingsInformation(),
                System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

        /// <summary>
        /// Instance of AutobackupSettingsInformation
        /// </summary>
        public static AutoBackupSettingsInformation Instance
        {
            // The first read builds the instance under ExecutionAndPublication, so concurrent
            // first callers all get the same object.
            get { return _instance.Value; }
        }

        /// <summary>
        /// Minutes that must pass since the newest server backup before IsEligibleToAutoBackup
        /// returns true.
        /// </summary>
        private const int _autoBackUpSettingsInterval = 15;
        private const string _delimiter = "-";
        private const string _filter = "*.mi";
        private const int _maxBackUpFilesCount = 10;
        private const string timeFormat = "HHmmss";
        private const string _shortDateFormat = "ddMMMyyyy";
        /// <summary>
        /// These three are set once in the private constructor; StorageLocation combines the
        /// application data folder with the settings root.
        /// </summary>
        private readonly string _appDataPath;
        private readonly string _automaticBackUpString;
        private readonly string _settingsRoot;

        private DirectoryInfo _autoBackUpDirectory;
        private Uri _baseUri;

        /// <summary>
        /// Initializes Server Url
        /// </summary>
        /// <param name="environment">Server base url</param>
        public void Initialize(Uri environment)
        {
            if (environment != null)
            {
                _baseUri = environment;
            }
        }

        /// <summary>
        /// Gets the list of autobackup setting details from Server
        /// </summary>
        public List<AutobackupSettingDetails> ServerAutobackupFiles
        {
            get
            {
                // Null means "not loaded yet", so the server is queried on first read and again
                // after UpdateServerAutobackupFiles. If the request fails, the field stays null
                // and every later read asks the server again.
                if (_serverAutobackupFiles == null)
                {
                    GetAutobackupSettingsDetailsFromServer();
                }
                return _serverAutobackupFiles;
            }
            set { _serverAutobackupFiles = value; }
        }

        private List<AutobackupSettingDetails> _serverAutobackupFiles;

        /// <summary>
        /// Gets autobackup file information
        /// </summary>
        /// <returns>Array of FileInfo objects </returns>

        public FileInfo[] AutoBackUpFiles
        {
            get
            {
                if (Directory.Exists(StorageLocation))
                {
                    // Reads through the DirectoryInfo built in the constructor, which points at
                    // StorageLocation; null is returned, not an empty array, when the folder is
                    // missing.
                    return _autoBackUpDirectory.GetFiles(_filter);
                }
                return null;
            }
        }

        /// <summary>
        /// Get the latest autobackup file information
        /// </summary>
        public AutobackupSettingDetails LastSavedFileInfo
        {
            get
            {
                // Index 0 is taken as the latest backup, so this relies on the server list
                // arriving newest first.
                if (ServerAutobackupFiles != null && ServerAutobackupFiles.Count > 0)
                {
                    return ServerAutobackupFiles[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the settings root path
        /// </summary>
        public string StorageLocation => Path.Combine(_appDataPath, _settingsRoot);

        private AutoBackupSettingsInformation()
        {
            // Gives "MITEZA\Settings" on Windows, relative to the roaming application data
            // folder.
            _settingsRoot = "MITEZA" + Path.DirectorySeparatorChar + "Settings";
            _appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            _automaticBackUpString = ResourceStrings.AutoBackUpType;
            _autoBackUpDirectory = new DirectoryInfo(StorageLocation);
        }

        /// <summary>
        /// Delete all the local Autobackup files
        /// </summary>
        public void DeleteAllLocalAutobackupFiles()
        {
            if (Directory.Exists(StorageLocation))
            {
                // Only the "*.mi" backup files in the settings folder are deleted; other settings
                // stay.
                foreach (var file in _autoBackUpDirectory.GetFiles(_filter))
                {
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// Creates a Json Object of OID, filename, lastModifiedDate and auto backup type of a File.
        /// </summary>
        /// <returns>string Json Object</returns>
        public string GetBackUpFileInfoList()
        {
            var fileObjectList = new List<FileInfoModel>();

            if (ServerAutobackupFiles != null && ServerAutobackupFiles.Count > 0)
            {
                foreach (var file in ServerAutobackupFiles)
                {
                    // The key is expected to start with "OfficeToolsAutobackup" plus one separator
                    // character; that prefix and separator are cut off to leave the OID. Example:
                    // "OfficeToolsAutobackup-abc" gives "abc". A shorter key throws
                    // ArgumentOutOfRangeException.
                    var fileKey = file.Key.Substring("OfficeToolsAutobackup".Length + 1);
                    var fileName = GetAutoBackUpFileName(file.Created);
                    var fileObject = new FileInfoModel()
                    {
                        Oid = fileKey,
                        Name = fileName,
                        LastModifiedDate = file.Created,
                        Type = _automaticBackUpString
                    };
                    fileObjectList.Add(fileObject);
                }
            }
            // The camel-case resolver writes the properties as oid, name, lastModifiedDate and
            // type. With no server backups the result is "[]".
            var jsonObject = JsonConvert.SerializeObject(fileObjectList, new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            });
            return jsonObject;
        }

        /// <summary>
        /// Gets AutoBackupFile name
        /// </summary>
        /// <param name="createdTime">date time to format the filename</param>
        /// <returns>AutoBackupFile name</returns>
        public string GetAutoBackUpFileName(DateTime createdTime)
        {
            // The last segment of the user profile path is used as the user name.
            var username = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).Name; //Windows login user name

            // The invariant culture keeps the month abbreviation in English whatever the UI
            // culture is, and ToUpper turns "Aug" into "AUG". Example: 24 Aug 2020 15:03:48 gives
            // "AutoBackup-<user>-24AUG2020-150348".
            var pstDate = createdTime.Date.ToString(_shortDateFormat, DateTimeFormatInfo.InvariantInfo).ToUpper(); //date in this format 24AUG2020
            var lastSavedDateInHoursAndSeconds = createdTime.ToString(timeFormat); //Get hours, minutes and seconds in this format 150348

            return string.Join(_delimiter, "AutoBackup", username, pstDate, lastSavedDateInHoursAndSeconds);
        }

        /// <summary>
        /// Gets AutoBackupFile name for server
        /// </summary>
        /// <param name="createdTime">date to format the filename</param>
        /// <returns>AutoBackupFile name</returns>
        public string GetAutoBackUpFileNameForServer(DateTime createdTime)
        {
            var pstDate = createdTime.Date.ToString(_shortDateFormat, DateTimeFormatInfo.InvariantInfo).ToUpper(); //date in this format 24AUG2020
            // Date and time are joined with no delimiter, so the same moment gives
            // "AutoBackup-24AUG2020150348".
            var lastSavedDateInHoursAndSeconds = createdTime.ToString(timeFormat); //Get hours, minutes and seconds in this format 150348
            var value = pstDate + lastSavedDateInHoursAndSeconds;
            return string.Join(_delimiter, "AutoBackup", value);
        }

        /// <summary>
        /// Returns true, when CurrentDate time has 15 minutes difference compared to LastSavedDate
        /// and when AutoBackup setting is enabled otherwise false.
        /// </summary>
        /// <returns>true if the last saved time exceeds 15 mins otherwise false</returns>
        public bool IsEligibleToAutoBackup()
        {
            bool isEligible = false;
            if (CoreSettings.Instance.EnableAutoBackupOfSettings)
            {
                if (LastSavedFileInfo == null)
                {
                    isEligible = true;
                }
                else
                {
                    // Compares local DateTime.Now with Created as it was deserialized, so the gap
                    // is only right if Created is in local time. Example: Created 10:00, now 10:16
                    // gives 16 minutes, which is over 15, so a backup is due.
                    var timeDiff = DateTime.Now.Subtract(LastSavedFileInfo.Created);
                    if (timeDiff.TotalMinutes > _autoBackUpSettingsInterval)
                    {
                        isEligible = true;
                    }
                }
            }
            return isEligible;
        }

        /// <summary>
        /// Gets base uri
        /// </summary>
        /// <returns></returns>
        public Uri GetBaseUri()
        {
            return _baseUri;
        }

        /// <summary>
        /// Gets Autobackup Settings Information
        /// </summary>
        /// <returns></returns>
        public bool GetAutobackupSettingsDetailsFromServer()
        {
            return GetLatestAutobackupSettings();
        }

        /// <summary>
        /// Gets the latest Autobackup settings information
        /// </summary>
        private bool GetLatestAutobackupSettings()
        {
            bool isSuccess = false;

            try
            {
                string responseJson = null;
                // The path depends on the feature flag, but both forms filter stored objects by
                // type '37'.
                string autobackupSettingsURL = CoreSettings.Instance.IsEKSFeatureFlagEnabled ? "apisv3/storage-service/v1/StoredObjects?$filter=StoredObjectType eq StorageService.StoredObjectType'37'" : "WELRINIX.Services.Storage.Service/v1/StoredObjects?$filter=StoredObjectType eq StorageService.StoredObjectType'37'";
                // Throws if Initialize has not set _baseUri, because new Uri(null, string) fails.
                // That exception is caught below and logged.
                responseJson = HTTPWebRequestClient.Get(new Uri(_baseUri, autobackupSettingsURL), false);
                if(responseJson!=null)
                {
                    var latestAutobackupSettings = JsonConvert.DeserializeObject<LatestAutobackupSettings>(responseJson);
                    // Replaces the cached list. A JSON body of "null" gives a null object, which
                    // throws here and ends up in the catch.
                    ServerAutobackupFiles = latestAutobackupSettings.AutobackupSettings;

                    isSuccess = true;
                }
            }
            catch (Exception)
            {
                Logger.Default.Error("Unable to get autobackup files from server.");
            }

            return isSuccess;
        }

        /// <summary>
        /// Gets most recent autobackup file oid
        /// </summary>
        public string GetMostRecentBackupFileOid()
        {
            string oid = null;
            if (LastSavedFileInfo != null)
            {
                // The same prefix stripping as in GetBackUpFileInfoList, applied to the newest
                // entry.
                oid = LastSavedFileInfo.Key.Substring("OfficeToolsAutobackup".Length + 1);
            }
            return oid;
        }

        /// <summary>
        /// Sets ServerAutobackupFiles to null so that it gets refreshed when the setting is next accessed
        /// </summary>
        public void UpdateServerAutobackupFiles()
        {
            // Goes through the setter, so the next read of ServerAutobackupFiles fetches from the
            // server again.
            ServerAutobackupFiles = null;
        }
    }
}
