namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    public enum StorageFolderItemOperation
    {
        Add,
        Update,
        Remove,
    }
}
