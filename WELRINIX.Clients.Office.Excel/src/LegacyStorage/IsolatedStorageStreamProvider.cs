/*
 * Hands out a read-only stream over the settings XML file in the isolated store, or null when the
 * file is absent. The caller owns any stream it gets back.
 */
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public class IsolatedStorageStreamProvider : IStreamProvider
    {
        private const string SettingsFileName = "SNLXLClientSettings.xml";
        private readonly IIsolatedStorageProvider isolatedStorageProvider;

        /// <summary>
        /// The default constructor uses the real isolated store. Tests or callers can pass any
        /// non-null provider instead.
        /// </summary>
        public IsolatedStorageStreamProvider()
            : this(new IsolatedStorageProvider())
        {
        }

        public IsolatedStorageStreamProvider(IIsolatedStorageProvider isolatedStorageProvider)
        {
            Guard.ArgumentNotNull(isolatedStorageProvider, "isolatedStorageProvider");
            this.isolatedStorageProvider = isolatedStorageProvider;
        }

        public Stream OpenStream()
        {
            using (IsolatedStorageFile isolatedStorage = this.isolatedStorageProvider.GetIsolatedStorage())
            {
                // GetFileNames takes a search pattern. Given the exact file name, it returns an
                // empty array when the file does not exist.
                string[] fileNames = isolatedStorage.GetFileNames(SettingsFileName);

                if (fileNames.Length == 0)
                {
                    // Null, not an exception, means no saved settings. StreamSettingsProvider then
                    // leaves its document unset.
                    return null;
                }
                else
                {
                    return new IsolatedStorageFileStream(SettingsFileName, FileMode.Open, FileAccess.Read, isolatedStorage);
                }
            }
        }
    }
}
