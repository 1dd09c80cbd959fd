using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    /// <summary>
    /// Represents an <see cref="IStreamProvider"/> that can provide
    /// streams to and from an IsolatedStorage area.
    /// </summary>
    public class IsolatedStorageStreamProvider : IStreamProvider
    {
        private const string SettingsFileName = "SNLXLClientSettings.xml";

        private readonly IIsolatedStorageProvider isolatedStorageProvider;
    
        /// <summary>
        /// Initializes a new instance of the <see cref="IsolatedStorageStreamProvider"/> class.
        /// </summary>
        public IsolatedStorageStreamProvider() :
            this(new IsolatedStorageProvider())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsolatedStorageStreamProvider"/> class.
        /// </summary>
        /// <param name="isolatedStorageProvider">The provider of <seealso cref="IsolatedStorageFile"/> instances to use.</param>
        public IsolatedStorageStreamProvider(IIsolatedStorageProvider isolatedStorageProvider)
        {
            Guard.ArgumentNotNull(isolatedStorageProvider, "isolatedStorageProvider");
            this.isolatedStorageProvider = isolatedStorageProvider;
        }

        /// <summary>
        /// Opens and returns a <see cref="Stream"/> that can be used
        /// to read settings.
        /// </summary>
        /// <returns>
        /// A <see cref="Stream"/> used to read the settings. If no settings exist, <see langword="null"/> is returned instead.
        /// </returns>
        public Stream OpenStream()
        {
            // The store is disposed on return while the returned stream still refers to it; the
            // caller owns and must dispose the stream.
            using (var store = this.isolatedStorageProvider.GetIsolatedStorage())
            {
                // GetFileNames is used as an existence check for the settings file.
                var files = store.GetFileNames(SettingsFileName);
                if (files.Length != 0)
                {
                    return new IsolatedStorageFileStream(SettingsFileName, FileMode.Open, FileAccess.Read, store);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
