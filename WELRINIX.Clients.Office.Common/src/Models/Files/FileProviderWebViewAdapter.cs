/*
 * Exposes the file operations to browser script through COM, binding each call to the browser
 * given at construction. Most members pass straight through to FileProvider. The dialog methods
 * also keep their last result in fileNames. GetTopDirectoriesAsync runs through
 * AsyncUtilities.InvokeAsync and sends its JSON through ViewUtilities.TransferContent in chunks.
 * SaveURLToFile deserializes a download batch and waits for FileDownloadProvider before returning
 * the result JSON.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Models.Files
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6FD47244-3FC3-4699-83ED-B048340D9310")]
    [ComDefaultInterface(typeof(IFileProviderWebViewAdapter))]
    public class FileProviderWebViewAdapter
        : IFileProviderWebViewAdapter
    {
        private readonly IBrowser browser;
        private readonly FileProvider fileProvider;
        private readonly FileDownloadProvider fileDownloadProvider;



        /// <summary>
        /// Holds the result of the most recent open or save dialog; the folder dialog does not
        /// touch it.
        /// </summary>
        public string[] fileNames { get; private set; }

        public FileProviderWebViewAdapter(FileProvider fileProvider, FileDownloadProvider fileDownloadProvider,IBrowser browser)
        {
            this.browser = browser;
            this.fileProvider = fileProvider;
            this.fileDownloadProvider = fileDownloadProvider;
        }

        public string[] ShowOpenFileDialog(string folder, string filter, bool multiSelect)
        {
            fileNames = fileProvider.ShowOpenFileDialog(folder, filter, multiSelect, browser);

            return fileNames;
        }

        public string ShowFolderBrowserDialog(string selectedPath, int rootFolder)
        {
            return fileProvider.ShowFolderBrowserDialog(selectedPath, rootFolder, browser);
        }

        public bool FileExists(string file)
        {
            return fileProvider.FileExists(file);
        }

        public bool DirectoryExists(string path)
        {
            return fileProvider.DirectoryExists(path);
        }

        public string OpenFile(string file)
        {
            return fileProvider.OpenFile(file);
        }

        public string[] ShowSaveFileDialog(string folder, string file, string filter)
        {
            fileNames = fileProvider.ShowSaveFileDialog(folder, file, filter, browser);

            return fileNames;
        }

        public void SaveFile(string file, string content)
        {
            fileProvider.SaveFile(file, content);
        }

        public string GetSpecialFolderPath(int rootFolder, string subFolder)
        {
            return fileProvider.GetSpecialFolderPath(rootFolder, subFolder);
        }

        public string GetLastModifiedDate(string filePath)
        {
            return fileProvider.GetLastModifiedDate(filePath);
        }

        /// <summary>
        /// The callback id and method names are handed to AsyncUtilities.InvokeAsync for reporting
        /// the result. The directory list is serialized to JSON and passed to TransferContent with
        /// chunkSize.
        /// </summary>
        public void GetTopDirectoriesAsync(string path, string searchPattern, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
            {
                var directories = fileProvider.GetTopDirectories(path, searchPattern);
                return ViewUtilities.TransferContent(browser, chunkSize, callbackId, JsonUtilities.ToJson(directories));
            });
        }

        /// <summary>
        /// Blocks the calling thread until every download in the batch finishes, because .Result
        /// waits on the task. The returned JSON is the input batch with the per-item status, code,
        /// length and final path filled in.
        /// </summary>
        public string SaveURLToFile(string JSONString)
        {
            var documentDownloadItems = JsonConvert.DeserializeObject<FileDownloadItems>(JSONString);
            var result = this.fileDownloadProvider.RunFileDownloadItems(documentDownloadItems).Result;
            return result;
        }
    }
}
