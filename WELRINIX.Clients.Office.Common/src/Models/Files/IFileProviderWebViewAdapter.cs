/*
 * Synchronous counterparts of the file adapter for a web view host. Each call returns its result
 * directly instead of through callbacks. GetTopDirectoriesAsync is the exception: it keeps the
 * callback form.
 */
namespace WELRINIX.Clients.Office.Common.Models.Files {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("F2FEE004-2064-478D-8D7C-2437FC2CB9A0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileProviderWebViewAdapter {
        string SaveURLToFile(string JSONString);
        string[] ShowOpenFileDialog(string folder, string filter, bool multiSelect);
        string ShowFolderBrowserDialog(string selectedPath, int rootFolder);
        bool FileExists(string file);
        bool DirectoryExists(string filePath);
        string OpenFile(string file);
        string[] ShowSaveFileDialog(string folder, string file, string filter);
        /// <summary>
        /// SaveFile returns nothing, so a failure can reach the caller only as an exception, which
        /// COM turns into an error HRESULT.
        /// </summary>
        void SaveFile(string file, string content);
        string GetSpecialFolderPath(int rootFolder, string subFolder);
        string GetLastModifiedDate(string filePath);
        void GetTopDirectoriesAsync(string path, string searchPattern, int chunkSize, string callbackId, string doneMethod, string errorMethod);
    }
}
