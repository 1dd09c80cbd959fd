/*
 * Lets a COM caller, such as a webview script, reach file and folder operations without waiting on
 * a result. Every method hands a delegate to the browser's InvokeAsync along with a callback id
 * and the names of a done method and an error method, so each outcome goes back through those
 * names instead of being returned. Results that may be large (dialog selections, file contents,
 * directory listings) pass through ViewUtilities.TransferContent with the caller's chunk size and
 * the same callback id, after being converted to JSON where needed.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Models.Files
{
	[ComVisible(true)]
	[Guid("C9EFA147-799D-4BCC-BEC3-85F7E7C6FFF5")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IFileProviderAdapter))]
	public class FileProviderAdapter : IFileProviderAdapter
	{
		private readonly IBrowser browser;
		private readonly FileProvider fileProvider;
		private readonly FileDownloadProvider fileDownloadProvider;

		public FileProviderAdapter(FileProvider fileProvider, FileDownloadProvider fileDownloadProvider, IBrowser browser)
		{
			this.browser = browser;
			this.fileProvider = fileProvider;
			this.fileDownloadProvider = fileDownloadProvider;
		}

		/// <summary>
		/// The selection is converted to JSON before the transfer, whereas OpenFileAsync hands over
		/// whatever OpenFile returns unchanged.
		/// </summary>
		public void ShowOpenFileDialogAsync(string folder, string filter, bool multiSelect, int chunkSize, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return ViewUtilities.TransferContent(browser, chunkSize, callbackId, fileProvider
					.ShowOpenFileDialog(folder, filter, multiSelect, browser)
					.ToJson());
			});
		}

		/// <summary>
		/// Unlike the open and save dialogs, the chosen folder is returned as is, without the
		/// chunked transfer.
		/// </summary>
		public void ShowFolderBrowserDialogAsync(string selectedPath, int rootFolder, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return fileProvider.ShowFolderBrowserDialog(selectedPath, rootFolder, this.browser);
			});
		}

		public void FileExistsAsync(string file, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return fileProvider.FileExists(file);
			});
		}

		public void DirectoryExistsAsync(string path, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return fileProvider.DirectoryExists(path);
			});
		}

		public void OpenFileAsync(string file, int chunkSize, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return ViewUtilities.TransferContent(browser, chunkSize, callbackId, fileProvider.OpenFile(file));
			});
		}
		
		public void ShowSaveFileDialogAsync(string folder, string file, string filter, int chunkSize, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return ViewUtilities.TransferContent(browser, chunkSize, callbackId, fileProvider
					.ShowSaveFileDialog(folder, file, filter, browser)
					.ToJson());
			});
		}

		/// <summary>
		/// SaveFile returns nothing, so the delegate returns true to give the done method a value
		/// once the write completes without throwing.
		/// </summary>
		public void SaveFileAsync(string file, string content, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				fileProvider.SaveFile(file, content);
				return true;
			});
		}

		public void GetSpecialFolderPathAsync(int rootFolder, string subFolder, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return fileProvider.GetSpecialFolderPath(rootFolder, subFolder);
			});
		}

		public void GetLastModifiedDateAsync(string filePath, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return fileProvider.GetLastModifiedDate(filePath);
			});
		}

		/// <summary>
		/// Directory names come back as JSON and go through the same chunked transfer as file
		/// content.
		/// </summary>
		public void GetTopDirectoriesAsync(string path, string searchPattern, int chunkSize, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				return ViewUtilities.TransferContent(browser, chunkSize, callbackId, fileProvider
					.GetTopDirectories(path, searchPattern)
					.ToJson());
			});
		}
		
		/// <summary>
		/// The JSON is parsed inside the delegate, so a parse error is raised within the
		/// InvokeAsync work and not in this method. Reading Result blocks the delegate until the
		/// download task completes, and a faulted task surfaces as an AggregateException.
		/// </summary>
		public void SaveURLToFileAsync(string JSONString, string callbackId, string doneMethod, string errorMethod)
		{
			browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
			{
				FileDownloadItems fileDownloadItems = JsonConvert.DeserializeObject<FileDownloadItems>(JSONString);
				string result = fileDownloadProvider.RunFileDownloadItems(fileDownloadItems).Result;
				return result;
			});
		}
	}
}
