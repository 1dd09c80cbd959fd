using System;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    public interface IStorageFolderProviderEvents
    {
        event EventHandler<StorageFolderItemChangedEventArgs> ItemChanged;
    }
}
