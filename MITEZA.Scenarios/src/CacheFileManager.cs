/*
 * Wraps the shared TempFileManager instance to store a ScenarioList as JSON text under a
 * caller-chosen filename, and to check for, read back or delete that file by the same name.
 * CreateTempFile and UpdateTempFile make the identical save call.
 */
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities;

namespace MITEZA.Scenarios
{
    public static class CacheFileManager
    {
        public static void CreateTempFile(ScenarioList list, string filename)
        {
            TempFileManager.Instance.SaveToFile(JsonUtilities.ToJson(list, true), filename);
        }

        public static bool DoesFileExist(string filename)
        {
            return TempFileManager.Instance.DoesTempFileExist(filename);
        }

        /// <summary>
        /// Returns the stored JSON unparsed; turning it back into a ScenarioList is left to the
        /// caller.
        /// </summary>
        public static string ReadTempFile(string filename)
        {
            return TempFileManager.Instance.LoadTempText(filename);
        }

        public static void UpdateTempFile(ScenarioList list, string filename)
        {
            TempFileManager.Instance.SaveToFile(JsonUtilities.ToJson(list, true), filename);
        }

        public static void DeleteTempFile(string filename)
        {
            TempFileManager.Instance.DeleteFile(filename);
        }
    }
}
