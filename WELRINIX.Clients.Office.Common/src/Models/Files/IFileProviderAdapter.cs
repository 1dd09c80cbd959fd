/*
 * Asynchronous file and folder operations for script callers. Each method starts the work and
 * returns nothing. The result or failure is reported through the named done or error method,
 * together with the caller's callbackId. Methods that can return larger results also take a
 * chunkSize, which sets the size of each response page.
 */
namespace WELRINIX.Clients.Office.Common.Models.Files {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("995DF63A-4B0F-46A7-9F4B-BA4E96B3151D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileProviderAdapter {
        /// <summary>
        /// The request arrives as one JSON string instead of separate arguments.
        /// </summary>
        void SaveURLToFileAsync(string JSONString, string callbackId, string doneMethod, string errorMethod);
        void ShowOpenFileDialogAsync(string folder, string filter, bool multiSelect, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        /// <summary>
        /// rootFolder is an int code, so script can pass it as a plain number; its meaning is set
        /// by the implementation.
        /// </summary>
        void ShowFolderBrowserDialogAsync(string selectedPath, int rootFolder, string callbackId, string doneMethod, string errorMethod);
        void FileExistsAsync(string file, string callbackId, string doneMethod, string errorMethod);
        void DirectoryExistsAsync(string filePath, string callbackId, string doneMethod, string errorMethod);
        void OpenFileAsync(string file, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        void ShowSaveFileDialogAsync(string folder, string file, string filter, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        void SaveFileAsync(string file, string content, string callbackId, string doneMethod, string errorMethod);
        void GetSpecialFolderPathAsync(int rootFolder, string subFolder, string callbackId, string doneMethod, string errorMethod);
        void GetLastModifiedDateAsync(string filePath, string callbackId, string doneMethod, string errorMethod);
        /// <summary>
        /// Listing directories is paged by chunkSize, like the dialog and file reads above.
        /// </summary>
        void GetTopDirectoriesAsync(string path, string searchPattern, int chunkSize, string callbackId, string doneMethod, string errorMethod);
    }
}
