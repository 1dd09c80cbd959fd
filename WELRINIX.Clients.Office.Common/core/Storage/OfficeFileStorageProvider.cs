/*
 * Wraps one storage provider chosen at construction, preferring isolated storage and falling back
 * to file storage when isolated storage can't be used. All members forward to the chosen provider.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System;

    public class OfficeFileStorageProvider : IStorageProvider
    {
        private readonly IStorageProvider storageProvider;

        public OfficeFileStorageProvider(string configurationName, CommonDomain domain)
        {
            try
            {
                // Reading StorageLocation forces the isolated store to be resolved, so a missing
                // backing store fails inside this try rather than on first use.
                var isolatedStorageProvider = new IsolatedStorageProvider(configurationName, domain);

                // Ensure property value so would fail if no backing storage
                var dummy = isolatedStorageProvider.StorageLocation;

                storageProvider = isolatedStorageProvider;
            }
            catch
            {
                // Any exception from constructing or probing the isolated provider selects the
                // file provider instead.
                storageProvider = new FileStorageProvider(configurationName, domain);
            }
        }

        public string StorageLocation => storageProvider.StorageLocation;

        public StorageStreamWrapper GetReadStream(string name)
        {
            return storageProvider.GetReadStream(name);
        }

        public StorageStreamWrapper GetWriteStream(string name)
        {
            return storageProvider.GetWriteStream(name);
        }

        public bool StreamExists(string name)
        {
            return storageProvider.StreamExists(name);
        }

        public void DeleteStream(string name)
        {
            storageProvider.DeleteStream(name);
        }

        public void CreateFolder(string name)
        {
            storageProvider.CreateFolder(name);
        }

        public void DeleteFolder(string name)
        {
            storageProvider.DeleteFolder(name);
        }

        public string[] GetFolderItems(string name)
        {
            return storageProvider.GetFolderItems(name);
        }

        public IDisposable Lock(string name)
        {
            return storageProvider.Lock(name);
        }

        public void Reset()
        {
            storageProvider.Reset();
        }

        /// <summary>
        /// Disposes the wrapped provider only on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                storageProvider.Dispose();
            }
        }

        /// <summary>
        /// Disposes the wrapped provider directly rather than through Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            storageProvider.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
