/*
 * Opens a fixed file path for reading. A null or empty path is rejected at construction, and
 * OpenStream returns null instead of throwing when the file does not exist.
 */
using System.IO;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public class FileStreamProvider : IStreamProvider
    {
        private string filePath;

        public FileStreamProvider(string filePath)
        {
            Guard.ArgumentNotNullOrEmpty(filePath, "filePath");

            this.filePath = filePath;
        }

        public Stream OpenStream()
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            return File.Open(filePath, FileMode.Open, FileAccess.Read);
        }
    }
}
