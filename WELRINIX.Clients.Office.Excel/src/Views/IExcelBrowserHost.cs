using WELRINIX.Clients.Office.Common.Activities;
using WELRINIX.Clients.Office.Common.IPC;
using WELRINIX.Clients.Office.Common.Modeling;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Files;
using WELRINIX.Clients.Office.Common.Models.Legacy;
using WELRINIX.Clients.Office.Common.Models.Messages;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.ProductQuery;
using WELRINIX.Clients.Office.Common.Models.Registry;
using WELRINIX.Clients.Office.Common.Models.ScriptInvoker;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Models;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Services.Common.Client.Health;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Excel.Views
{
    [ComVisible(true), Guid("8DF3174A-05D3-4429-A920-7A6C25EFE66B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface IExcelBrowserHost
    {
        #region Constraint

        /// <summary>
        /// Gets the set of COM components in which to interact with the Excel application.
        /// </summary>
        IOfficeDocumentServiceAdapter OfficeDocumentService { get; }

        /// <summary>
        /// Gets the service which is used to query product data.
        /// </summary>
        IProductQueryProvider ProductQueryProvider { get; }

        /// <summary>
        /// Gets the window handle of the host.
        /// </summary>
        int Hwnd { get; }

        /// <summary>
        /// Occurs when the browser coannot process or parse the script of a web page.
        /// </summary>
        event EventHandler ScriptErrorOccurred;

        /// <summary>
        /// Creates a file system path based on a combination of two path parts.
        /// </summary>
        /// <param name="part1">The first path part.</param>
        /// <param name="part2">The second path part.</param>
        string CombinePaths(string part1, string part2);

        /// <summary>
        /// Adds a new item to the collection of property change monitors based on the supplied
        /// target object, property name, and unique identifier.
        /// </summary>
        /// <param name="target">The target whose properties to observe.</param>
        /// <param name="propertyName">The name of the property to observe.</param>
        /// <param name="monitorId">The unique identifier of the monitor to use.</param>
        bool Observe([MarshalAs(UnmanagedType.IDispatch)] Object target, string propertyName, string monitorId);

        /// <summary>
        /// Removes the property change monitor and listener based on the supplied unique identifier.
        /// </summary>
        /// <param name="monitorId">The unique identifier to use to lookup the monitor to remove.</param>
        void Unobserve(string monitorId);

        #endregion

        #region Conforms to IHost

        /// <summary>
        /// Gets a flag indicating whether the current window is in the process of being closed.
        /// </summary>
        bool Disposing { get; }

        /// <summary>
        /// Gets the host browser.
        /// </summary>
        IBrowser Browser { get; }

        #endregion

        #region Conforms to properties and methods of System.Windows.Form

        /// <summary>
        /// Gets the operating system process identifier of the host.
        /// </summary>
        int ProcessId { get; }

        /// <summary>
        /// Gets a unique identifier assigned to a host window.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the title of the host window.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets or sets a flag indicating whether the host window is currently visible on the screen. 
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the host window can be resized by the user. 
        /// </summary>
        bool Resizable { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the host window is a critical action dialog.
        /// </summary>
        bool Critical { get; set; }

        /// <summary>
        /// Gets or sets the position of the host window.
        /// </summary>
        HostPosition Position { get; set; }

        /// <summary>
        /// Gets or sets the top of the host window.
        /// </summary>
        int Top { get; set; }

        /// <summary>
        /// Gets or sets the left of the host window.
        /// </summary>
        int Left { get; set; }

        /// <summary>
        /// Gets or sets the height of the host window.
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Gets or sets the width of the host window.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Gets or sets the client area size of the host window.
        /// </summary>
        Size ClientSize { get; set; }

        /// <summary>
        /// Saves the current width of the host window.
        /// </summary>
        void SaveWidth();

        /// <summary>
        /// Restores the current width of the host window.
        /// </summary>
        void RestoreWidth();

        #endregion

        #region Conforms to IExcelHost

        /// <summary>
        /// Gets the Excel model.
        /// </summary>
        IExcelModel ExcelModel { get; }

        #endregion

        #region Conforms to IBrowserHost

        /// <summary>
        /// Gets the service which is used to manage foreground and background activities.
        /// </summary>
        IActivityManagerAdapter ActivityManager { get; }

        /// <summary>
        /// Gets the service which is used to interact with the services storage folder.
        /// </summary>
        IStorageFolderProviderAdapter StorageFolderProvider { get; }

        /// <summary>
        /// Gets the service which is used to interact with the local file system.
        /// </summary>
        IFileProviderAdapter FileProvider { get; }

        /// <summary>
        /// Gets the service which is used to manage metadata.
        /// </summary>
        IMetadataManagerAdapter MetadataManager { get; }

        /// <summary>
        /// Gets the service which is used to invoke JavaScript functions in the web view.
        /// </summary>
        IScriptInvoker ScriptInvoker { get; }

        /// <summary>
        /// Gets the service which is used to interact with the Windows registry.
        /// </summary>
        IRegistryProviderAdapter RegistryProvider { get; }

        /// <summary>
        /// Gets the service which is used to communicate with web browser components.
        /// </summary>
        IMessageProvider MessageProvider { get; }

        /// <summary>
        /// Gets the service which is used to manage legacy application settings.
        /// </summary>
        ILanbeLioSettingsProviderAdapter LanbeLioSettingsProvider { get; }

        /// <summary>
        /// Gets the service which is used to interact with the shared clipboard memory segment.
        /// </summary>
        ISharedMemoryClipboardProviderAdapter ClipboardProvider { get; }

        /// <summary>
        /// Gets the service which is used to interact with the local modeling application programming
        /// interface.
        /// </summary>
        IOfficeModelingApiProviderAdapter OfficeModelingApiProvider { get; }

        /// <summary>
        /// Displays a non-blocking modal dialog.
        /// </summary>
        /// <param name="parent">The window that owns this request.</param>
        /// <param name="allowBackground">A flag indicating whether background processes may use the modal window to perform actions.</param>
        /// <remarks>
        /// This method is considered non-blocking because an execution context exists in the appliction message queue
        /// to process additional messages.
        /// </remarks>
        void Show(object parent, bool allowBackground);

        /// <summary>
        /// This overload passes each rectangle by value as a structure.
        /// </summary>
        void Show(Rectangle parentRect, Rectangle workingArea);

        /// <summary>
        /// Displays a blocking modal dialog.
        /// </summary>
        /// <param name="parent">The window that owns this request.</param>
        /// <remarks>
        /// This method is considered blocking because no execution context exists in the application's message queue
        /// to process additional messages. Instead the modal dialog has its own message queue.
        /// </remarks>
        DialogResult ShowDialog(object parent);

        /// <summary>
        /// Sets the desired dialog result of the window in a modal or non-modal context.
        /// </summary>
        /// <param name="dialogResult">The desired dialog result.</param>
        void SetDialogResult(int dialogResult);

        /// <summary>
        /// Closes the window.
        /// </summary>
        void Close();

        /// <summary>
        /// Gives the input focus to the host window.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Brings the window to the front.
        /// </summary>
        void BringToFront();

        /// <summary>
        /// Attempts to acquire an access token for the Office application and then invoke a callback.
        /// </summary>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="method">The name of the method on the supplied window object to call when the execution completes.</param>
        void InvokeWithAccessToken(string callbackId, string method);

        /// <summary>
        /// Sets a cookie associated with a website via the browser cookie container.
        /// </summary>
        /// <param name="url">The developers website, or website URI, to associate with the specified cookie.</param>
        /// <param name="cookie">The name of the cookie to associate with the host page in the cookie container.</param>
        /// <param name="data">The data from the specified cookie to associate with the host page in the cookie container.</param>
        void SetCookie(string url, string cookie, string data);

        /// <summary>
        /// Sets an application cookie associated with a website via the browser cookie container.
        /// </summary>
        /// <param name="url">The developers website, or website URI, to associate with the specified application cookie.</param>
        /// <param name="cookie">The name of the application cookie to associate with the host page in the cookie container.</param>
        /// <param name="data">The data from the specified application cookie to associate with the host page in the cookie container.</param>
        void SetApplicationCookie(string url, string cookie, string data);

        /// <summary>
        /// Immediately executes a process without waiting until it has completed.
        /// </summary>
        /// <param name="fileName">The name of the file the execute.</param>
        /// <param name="arguments">The command line arguments to passed to the executable program.</param>
        /// <param name="throwOnError">True to throw an exception on error; otherwise false.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void InvokeProcessAsync(string fileName, string arguments, bool throwOnError, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Immediately executes a process and blocks information while waiting until it has completed.
        /// </summary>
        /// <param name="fileName">The name of the file the execute.</param>
        /// <param name="arguments">The command line arguments to passed to the executable program.</param>
        /// <param name="throwOnError">True to throw an exception on error; otherwise false.</param>
        bool InvokeProcess(string fileName, string arguments, bool throwOnError);

        /// <summary>
        /// Resets the web browser local storage cache.
        /// </summary>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void ResetLocalStorageAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Resets the web browser local storage cache.
        /// </summary>
        /// <returns>True on success; false on failure.</returns>
        bool ResetLocalStorage();

        /// <summary>
        /// Navigates the browser to the supplied URL and then optionally calls PostTransactionBootstrapScript.
        /// </summary>
        /// <param name="uri">The URI to use in the browser navigation.</param>
        /// <param name="setUrl">A flag to indicate if the URL state value should be set to reflect the new URI.</param>
        void Navigate(Uri uri, bool setUrl = true);

        /// <summary>
        /// Call the Resources.CompactMemory method on the browser COM component.
        /// </summary>
        void CompactMemory();

        /// <summary>
        /// Adjust the data busy state count.
        /// </summary>
        /// <param name="delta">The number of busy actions to add or subtract.</param>
        /// <remarks>
        /// Called from JavaScript only.
        /// </remarks>
        void ChangeBusyCount(int delta);

        /// <summary>
        /// Called by JavaScript window.onload event handler when JavaScript signals browser load complete.
        /// </summary>
        void SetLoadComplete();

        /// <summary>
        /// Gets the URI of the currently loaded document.
        /// </summary>
        string OriginalUri { get; }

        /// <summary>
        /// Gets the proxy infomration to use in a request to the supplied request URI.
        /// </summary>
        /// <param name="requestUri">The request URI whose proxy information should be pulled.</param>
        string GetProxyInformation(string requestUri);

        /// <summary>
        /// Redirects the user agent to the supplied URI (second parameter based on typeof(string) overload).
        /// </summary>
        /// <param name="uri">The URI to use in the redirection.</param>
        void Navigate2(string uri);

        /// <summary>
        /// Handles an error which has been triggered by a host.
        /// </summary>
        /// <param name="exceptionCategory">The exception category.</param>
        /// <param name="message">The error message.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="stackTrace">The internal stack trace from the error.</param>
        /// <returns>True to re-throw the exception; otherwise false.</returns>
        bool HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace);

        /// <summary>
        /// Marshals an action delegate to the main thread using the dispatcher.
        /// </summary>
        /// <param name="action">The action to invoke.</param>
        void InvokeOnMainThread(Action action);

        /// <summary>
        /// Logs information which has been triggered by the host.
        /// </summary>
        /// <param name="message">The information message.</param>
        void LogInfo(string message);

        /// <summary>
        /// Gets a flag indicating whether the host browser script is in an error or faulted state.
        /// </summary>
        bool ScriptErrorTriggered { get; }

        /// <summary>
        /// Gets or sets the name of the current action, to be used in breadcrumbs and action success
        /// notifications.
        /// </summary>
        string ActionName { get; set; }

        #endregion

    }
}
