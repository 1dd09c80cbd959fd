/*
 * Declares the COM-visible dual interface through which storage folder items are read, written,
 * checked, removed, listed and downloaded. Every method returns void and takes a callback
 * identifier plus the names of a done method and an error method, so no result can come back as a
 * return value.
 */
namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// An adapter interface for the storage folder provider.
    /// </summary>
    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("297C0703-EB3F-40DA-AFBA-4A44F9D59D7D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IStorageFolderProviderAdapter
    {
        /// <summary>
        /// Takes a chunk size, as the two listing methods do, unlike the set, has and remove calls.
        /// </summary>
        void GetItemAsync(string folder, string item, bool persistent, int chunkSize, string callbackId, string doneMethod, string errorMethod);
    
        void SetItemAsync(string folder, string item, bool persistent, object value, string callbackId, string doneMethod, string errorMethod);
    
        void HasItemAsync(string folder, string item, bool persistent, string callbackId, string doneMethod, string errorMethod);

        void RemoveItemAsync(string folder, string item, bool persistent, string callbackId, string doneMethod, string errorMethod);

        void GetItemNamesAsync(string folder, bool persistent, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        void GetItemsAsync(string folder, bool persistent, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        void DownloadResourceAsync(string url, string resourceKey, string headersJson, string resourceFolderName, string callbackId, string doneMethod, string errorMethod);
    }
}
