using System;
using System.IO;

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// UserData has useful paths for each user's data
    /// </summary>
    public class UserData
    {
        public const string TEMP_IMAGE_DIR_NAME = "TempImage";
        public const string OFFICE_APPDATA_DIR = "MITEZA";

        /// <summary>
        /// Directory under application data directory
        /// where temp files are stored.
        /// </summary>
        private static string _tempFileDir;

        /// <summary>
        /// Gets the user local app data directory specific for Office.
        /// </summary>
        public static string UserLocalAppDataDirectory
        {
            get
            {
                var localApplicationData =
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // The folder is created on every read if missing, so callers can write into the
                // returned path at once.
                localApplicationData = Path.Combine(localApplicationData, OFFICE_APPDATA_DIR);

                if (!Directory.Exists(localApplicationData))
                {
                    Directory.CreateDirectory(localApplicationData);
                }

                return localApplicationData;
            }
        }

        /// <summary>
        /// Gets the dir for temp file.
        /// </summary>
        public static string TempFileDir
        {
            get
            {
                // Cached after the first call; if the folder is later deleted it is not recreated.
                if (_tempFileDir != null)
                {
                    return _tempFileDir;
                }

                _tempFileDir = Path.Combine(UserLocalAppDataDirectory, TEMP_IMAGE_DIR_NAME);
                if (!Directory.Exists(_tempFileDir))
                {
                    Directory.CreateDirectory(_tempFileDir);
                }

                return _tempFileDir;
            }
        }
    }
}
