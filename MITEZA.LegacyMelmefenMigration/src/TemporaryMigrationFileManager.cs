/*
 * Writes three settings strings to fixed files in the user's local app data folder, reads each
 * back as a string, and deletes all three. CreateTemporaryFilesForRemindMeLater stores them, each
 * Load method returns one file's text or null if it is absent, and DeleteTheTempUserOfficeSettings
 * removes them. The paths are shared static state, built once when the class is first used.
 */
using System;
using System.IO;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;

namespace MITEZA.LegacyMelmefenMigration
{
    public static class TemporaryMigrationFileManager
    {
        private static string FILE_PATH_OF_USER_SETTINGS = Path.Combine(UserData.UserLocalAppDataDirectory, "UserOfficeSettings.dic");
        private static string FILE_PATH_OF_EXCEL_QUICKKEY_SETTINGS = Path.Combine(UserData.UserLocalAppDataDirectory, "ExcelQuickKeySettings.dic");
        private static string FILE_PATH_OF_PPT_QUICKKEY_SETTINGS = Path.Combine(UserData.UserLocalAppDataDirectory, "PptQuickKeySettings.dic");
        /// <summary>
        /// File.CreateText overwrites an existing file. Writes run in order, so an exception on one
        /// file leaves the earlier files written and skips the later ones. The exception is logged,
        /// not rethrown.
        /// </summary>
        public static void CreateTemporaryFilesForRemindMeLater(string userOfficeSettings, string excelQuickKeySettings, string pptQuickKeySettings)
        {
            try
            {
                using(StreamWriter streamWriter = File.CreateText(FILE_PATH_OF_USER_SETTINGS))
                {
                    streamWriter.Write(userOfficeSettings);
                }
                using (StreamWriter streamWriter = File.CreateText(FILE_PATH_OF_EXCEL_QUICKKEY_SETTINGS))
                {
                    streamWriter.Write(excelQuickKeySettings);
                }
                using (StreamWriter streamWriter = File.CreateText(FILE_PATH_OF_PPT_QUICKKEY_SETTINGS))
                {
                    streamWriter.Write(pptQuickKeySettings);
                }
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }
        }

        /// <summary>
        /// Removes all three files, not only the user settings file. Each file is checked before it
        /// is deleted, so missing files are skipped. An exception stops the remaining deletes and
        /// is only logged.
        /// </summary>
        public static void DeleteTheTempUserOfficeSettings()
        {
            try
            {
                if(File.Exists(FILE_PATH_OF_USER_SETTINGS))
                {
                    File.Delete(FILE_PATH_OF_USER_SETTINGS);
                }
                if (File.Exists(FILE_PATH_OF_EXCEL_QUICKKEY_SETTINGS))
                {
                    File.Delete(FILE_PATH_OF_EXCEL_QUICKKEY_SETTINGS);
                }
                if (File.Exists(FILE_PATH_OF_PPT_QUICKKEY_SETTINGS))
                {
                    File.Delete(FILE_PATH_OF_PPT_QUICKKEY_SETTINGS);
                }
            }
            catch (Exception e)
            {
                Logger.Default.Error(e.ToString());
            }
        }

        /// <summary>
        /// Returns null when the file does not exist. A read error is not caught here and reaches
        /// the caller.
        /// </summary>
        public static string LoadUserSettings()
        {
            if(File.Exists(FILE_PATH_OF_USER_SETTINGS))
            {
                return File.ReadAllText(FILE_PATH_OF_USER_SETTINGS);
            }
            return null;
        }
        public static string LoadExcelQuickKeys()
        {
            if (File.Exists(FILE_PATH_OF_EXCEL_QUICKKEY_SETTINGS))
            {
                return File.ReadAllText(FILE_PATH_OF_EXCEL_QUICKKEY_SETTINGS);
            }
            return null;
        }
        public static string LoadPptQuickKeys()
        {
            if (File.Exists(FILE_PATH_OF_PPT_QUICKKEY_SETTINGS))
            {
                return File.ReadAllText(FILE_PATH_OF_PPT_QUICKKEY_SETTINGS);
            }
            return null;
        }
    }
}
