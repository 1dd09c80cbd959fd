using System;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    /// <summary>
    /// Items in logical folders, kept in the local (persistent) or the session store.
    /// </summary>
    public interface IStorageFolderProvider
    {
        object GetItem(string folder, string item, bool persistent);

        bool SetItem(string folder, string item, bool persistent, object value);

        bool HasItem(string folder, string item, bool persistent);

        bool RemoveItem(string folder, string item, bool persistent);

        void DeleteFolder(string folder, bool persistent);

        string[] GetItemNames(string folder, bool persistent);

        object[] GetItems(string folder, bool persistent);

        IDisposable Lock(string folder, bool persistent);
    }
}
