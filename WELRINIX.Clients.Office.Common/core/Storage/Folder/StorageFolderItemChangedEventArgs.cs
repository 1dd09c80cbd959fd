namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System;

    /// <summary>
    /// The setters are private, so folder, item and operation are fixed once built.
    /// </summary>
    [Serializable]
    public class StorageFolderItemChangedEventArgs : EventArgs
    {
        public string Folder { get; private set; }
        public string Item { get; private set; }
        public StorageFolderItemOperation Operation { get; private set; }

        public StorageFolderItemChangedEventArgs(string folder, string item, StorageFolderItemOperation operation)
        {
            Folder = folder;
            Item = item;
            Operation = operation;
        }
    }
}
