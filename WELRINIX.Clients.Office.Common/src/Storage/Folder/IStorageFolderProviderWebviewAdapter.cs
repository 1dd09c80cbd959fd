/*
 * Mirrors the storage folder adapter for a webview host. Each callback-based Async method is
 * paired with a synchronous counterpart that returns its result directly as a string or a bool.
 */
namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dispatch-only and without a fixed Guid, unlike the dual storage adapter, so COM callers
    /// reach its members by late-bound name lookup.
    /// </summary>
    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IStorageFolderProviderWebviewAdapter
    {
        void GetItemAsync(string folder, string item, bool persistent, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// The synchronous forms drop the chunk size and callback arguments that their Async twins
        /// take.
        /// </summary>
        string GetItem(string folder, string item, bool persistent);

        void SetItemAsync(string folder, string item, bool persistent, object value, string callbackId, string doneMethod, string errorMethod);

        bool SetItem(string folder, string item, bool persistent, object value);

        void HasItemAsync(string folder, string item, bool persistent, string callbackId, string doneMethod, string errorMethod);

        bool HasItem(string folder, string item, bool persistent);

        void RemoveItemAsync(string folder, string item, bool persistent, string callbackId, string doneMethod, string errorMethod);

        bool RemoveItem(string folder, string item, bool persistent);

        void GetItemNamesAsync(string folder, bool persistent, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        string GetItemNames(string folder, bool persistent);
        
        void GetItemsAsync(string folder, bool persistent, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        string GetItems(string folder, bool persistent);

        void DownloadResourceAsync(string url, string resourceKey, string headersJson, string resourceFolderName, string callbackId, string doneMethod, string errorMethod);
        
        /// <summary>
        /// Returns a string, where DownloadResourceAsync has no return value and only takes the
        /// names of a done method and an error method.
        /// </summary>
        string DownloadResource(string url, string resourceKey, string headersJson, string resourceFolderName);
    }
}
