using System;

namespace WELRINIX.Clients.Office.Common.Storage
{
    /// <summary>
    /// A store of named streams in folders.
    /// </summary>
    public interface IStorageProvider : IDisposable
    {
        string StorageLocation { get; }

        StorageStreamWrapper GetReadStream(string name);

        StorageStreamWrapper GetWriteStream(string name);

        bool StreamExists(string name);

        void DeleteStream(string name);

        void CreateFolder(string name);

        void DeleteFolder(string name);

        string[] GetFolderItems(string name);

        IDisposable Lock(string name);

        void Reset();
    }
}
