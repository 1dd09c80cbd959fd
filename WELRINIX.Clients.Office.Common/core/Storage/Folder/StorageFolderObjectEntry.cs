namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System;

    /// <summary>
    /// Key can be set only through this constructor.
    /// </summary>
    [Serializable]
    public abstract class StorageFolderObjectEntry
    {
        public string Key { get; private set; }

        protected StorageFolderObjectEntry(string key)
        {
            Key = key;
        }
    }
}
