namespace WELRINIX.Clients.Office.Common.Views
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using WELRINIX.Clients.Office.Common.Activities;
    using WELRINIX.Clients.Office.Common.IPC;
    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Models.Actions;
    using WELRINIX.Clients.Office.Common.Models.Files;
    using WELRINIX.Clients.Office.Common.Models.Legacy;
    using WELRINIX.Clients.Office.Common.Models.Messages;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Models.Registry;
    using WELRINIX.Clients.Office.Common.Models.ScriptInvoker;
    using WELRINIX.Clients.Office.Common.Modeling;
    using WELRINIX.Clients.Office.Common.Storage.Folder;
    using WELRINIX.Services.Common.Client.Health;

    /// <summary>
    /// A browser host interface that is used to manage browser window interactions.
    /// </summary>
    public interface IBrowserHost : IDisposable
    {
        /// <summary>
        /// Gets the hwnd.
        /// </summary>
        /// <value>The hwnd.</value>
        int Hwnd { get; }

        /// <summary>
        /// Occurs when a script error is encountered.
        /// </summary>
        event EventHandler ScriptErrorOccurred;

        /// <summary>
        /// Combines the paths.
        /// </summary>
        /// <param name="part1">The part1.</param>
        /// <param name="part2">The part2.</param>
        /// <returns>System.String.</returns>
        string CombinePaths(string part1, string part2);

        /// <summary>Observes the specified target.</summary>
        /// <param name="target">The target.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="monitorId">The monitor identifier.</param>
        /// <returns>True of the target can be observed, false otherwise..</returns>
        bool Observe([MarshalAs(UnmanagedType.IDispatch)] object target, string propertyName, string monitorId);

        /// <summary>Unobserves the specified monitor identifier.</summary>
        /// <param name="monitorId">The monitor identifier.</param>
        void Unobserve(string monitorId);

        /// <summary>Gets a value indicating whether the host is disposing.</summary>
        /// <value><c>true</c> if disposing; otherwise, <c>false</c>.</value>
        bool Disposing { get; }

        /// <summary>Gets the browser reference.</summary>
        /// <value>The browser.</value>
        IBrowser Browser { get; }

        /// <summary>Gets the process id.</summary>
        /// <value>The process identifier.</value>
        int ProcessId { get; }

        /// <summary>Gets the identifier of this instance.</summary>
        /// <value>The identifier.</value>
        string Id { get; }

        /// <summary>Gets the window title.</summary>
        /// <value>The title.</value>
        string Title { get; }

        /// <summary>Gets or sets a value indicating whether the window is visible.</summary>
        /// <value>True if visible, false if not.</value>
        bool Visible { get; set; }

        /// <summary>Gets or sets a value controlling whether the window can be resized.</summary>
        /// <value>True if resizable, false if not.</value>
        bool Resizable { get; set; }

        /// <summary>Gets or sets a value controlling whether the window is critical.</summary>
        /// <value>True if critical, false if not.</value>
        bool Critical { get; set; }

        /// <summary>Gets or sets the opacity of the window.</summary>
        /// <value>The opacity.</value>
        double Opacity { get; set; }

        /// <summary>Gets or sets a value controlling whether the window is displayed in the task bar.</summary>
        /// <value>True of displayed in the task bar, false if not</value>
        bool ShowInTaskbar { get; set; }

        /// <summary>Gets or sets the style of the border.</summary>
        /// <value>The border style.</value>
        FormBorderStyle FormBorderStyle { get; set; }

        /// <summary>Gets or sets the position.</summary>
        /// <value>The position.</value>
        HostPosition Position { get; set; }

        /// <summary>Gets or sets the top.</summary>
        /// <value>The top.</value>
        int Top { get; set; }

        /// <summary>Gets or sets the left.</summary>
        /// <value>The left.</value>
        int Left { get; set; }

        /// <summary>Gets or sets the height.</summary>
        /// <value>The height.</value>
        int Height { get; set; }

        /// <summary>Gets or sets the width.</summary>
        /// <value>The width.</value>
        int Width { get; set; }

        /// <summary>Gets or sets a value controlling whether the window will be on top.</summary>
        /// <value>True if on top, false if not.</value>
        bool TopMost { get; set; }

        /// <summary>Gets or sets the size of the client.</summary>
        /// <value>The size of the height.</value>
        Size ClientSize { get; set; }

        /// <summary>
        /// Gets or sets a value controlling whether the window should be hidden on close.
        /// </summary>
        /// <value>True if hidden on close, false if not.</value>
        bool HideOnClose { get; set; }

        /// <summary>
        /// Saves the current width of the window.
        /// </summary>
        void SaveWidth();

        /// <summary>
        /// Restores the saved width of the window.
        /// </summary>
        void RestoreWidth();
        
        /// <summary>
        /// Gets the office model.
        /// </summary>
        /// <value>The model.</value>
        IOfficeModel Model { get; }

        /// <summary>
        /// Gets the activity manager.
        /// </summary>
        /// <value>The activity manager.</value>
        IActivityManagerAdapter ActivityManager { get; }

        /// <summary>
        /// Gets the storage folder provider.
        /// </summary>
        /// <value>The storage folder provider.</value>
        IStorageFolderProviderAdapter StorageFolderProvider { get; }

        /// <summary>
        /// Gets the file provider.
        /// </summary>
        /// <value>The file provider.</value>
        IFileProviderAdapter FileProvider { get; }

        /// <summary>
        /// Gets the metadata manager.
        /// </summary>
        /// <value>The metadata manager.</value>
        IMetadataManagerAdapter MetadataManager { get; }

        /// <summary>Gets the script invoker.</summary>
        /// <value>The script invoker.</value>
        IScriptInvoker ScriptInvoker { get; }

        /// <summary>
        /// Gets the registry provider.
        /// </summary>
        /// <value>The registry provider.</value>
        IRegistryProviderAdapter RegistryProvider { get; }

        /// <summary>Gets the message provider.</summary>
        /// <value>The message provider.</value>
        IMessageProvider MessageProvider { get; }

        /// <summary>
        /// Gets the lanbelio settings provider.
        /// </summary>
        /// <value>The lanbelio settings provider.</value>
        ILanbeLioSettingsProviderAdapter LanbeLioSettingsProvider { get; }

        /// <summary>
        /// Gets the clipboard provider.
        /// </summary>
        /// <value>The clipboard provider.</value>
        ISharedMemoryClipboardProviderAdapter ClipboardProvider { get; }

        /// <summary>
        /// Gets the office modeling API provider.
        /// </summary>
        /// <value>The office modeling API provider.</value>
        IOfficeModelingApiProviderAdapter OfficeModelingApiProvider { get; }

        /// <summary>Shows the specified parent.</summary>
        /// <param name="parent">The parent.</param>
        /// <param name="allowBackground">If true allow the server to send response processing calls for execution on the main thread.</param>
        void Show(
            object parent,
            bool allowBackground);

        /// <summary>Shows the specified parent rect.</summary>
        /// <param name="parentRect">The parent rect.</param>
        /// <param name="workingArea">The working area.</param>
        void Show(
            [MarshalAs(UnmanagedType.IUnknown)] Rectangle parentRect,
            [MarshalAs(UnmanagedType.IUnknown)] Rectangle workingArea);

        /// <summary>Sets the control owner.</summary>
        /// <param name="owner">The owner.</param>
        void SetControlOwner(IntPtr owner);

        /// <summary>Shows the dialog.</summary>
        /// <param name="parent">The parent.</param>
        /// <returns>DialogResult.</returns>
        DialogResult ShowDialog(object parent);

        /// <summary>Sets the dialog result.</summary>
        /// <param name="dialogResult">The dialog result.</param>
        void SetDialogResult(int dialogResult);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();

        /// <summary>
        /// Sets the input focus.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Brings the window to the front.
        /// </summary>
        void BringToFront();

        /// <summary>Invokes the provided method with the access token.</summary>
        /// <param name="callbackId">The callback identifier to use for the result.</param>
        /// <param name="method">The method to call.</param>
        void InvokeWithAccessToken(string callbackId, string method);

        /// <summary>Sets the cookie.</summary>
        /// <param name="url">URL.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="data">The data.</param>
        void SetCookie(string url, string cookie, string data);

        /// <summary>
        /// Application-scope counterpart of SetCookie with the same parameters in the same order:
        /// url, cookie name, then data. IBrowser declares the same member, so any change to this
        /// signature must be made in both interfaces.
        /// </summary>
        void SetApplicationCookie(string url, string cookie, string data);
        
        /// <summary>Invokes the process.</summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="throwOnError">if set to <c>true</c> [throw on error].</param>
        /// <param name="callbackId">The callback identifier to use for the result.</param>
        /// <param name="doneMethod">The done method to call.</param>
        /// <param name="errorMethod">The error method to call.</param>
        void InvokeProcessAsync(string fileName, string arguments, bool throwOnError, string callbackId, string doneMethod, string errorMethod);

        /// <summary>Attempts to invoke an external process.</summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="throwOnError">if set to <c>true</c> [throw on error].</param>
        /// <returns>True if the process was invoked, false if not.</returns>
        bool InvokeProcess(string fileName, string arguments, bool throwOnError);

        /// <summary>Resets the local storage.</summary>
        /// <param name="callbackId">The callback identifier to use for the result.</param>
        /// <param name="doneMethod">The done method to call.</param>
        /// <param name="errorMethod">The error method to call.</param>
        void ResetLocalStorageAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>Resets the local storage.</summary>
        /// <returns>True if the local storage was successfully reset, false if not.</returns>
        bool ResetLocalStorage();


        /// <summary>
        /// Navigates this instance to the given uri.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <param name="setUrl">if set to <c>true</c> [set URL].</param>
        void Navigate(Uri uri, bool setUrl = true);

        /// <summary>Compacts the memory.</summary>
        void CompactMemory();

        /// <summary>Changes the busy count.</summary>
        /// <param name="delta">The delta.</param>
        void ChangeBusyCount(int delta);

        /// <summary>Sets the load complete.</summary>
        void SetLoadComplete();

        /// <summary>Gets the original URI.</summary>
        /// <value>The original URI.</value>
        string OriginalUri { get; }

        /// <summary>Gets the proxy information.</summary>
        /// <param name="requestUri">The request URI.</param>
        /// <returns>System.String.</returns>
        string GetProxyInformation(string requestUri);

        /// <summary>Navigates to the given uri.</summary>
        /// <param name="uri">The URI.</param>
        void Navigate2(string uri);

        /// <summary>Handles the error.</summary>
        /// <param name="exceptionCategory">The exception category.</param>
        /// <param name="message">The message.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="stackTrace">The stack trace.</param>
        /// <returns>True if the error was successfully logged, false if not.</returns>
        bool HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace);

        /// <summary>Default method to invoke on the main UI thread.</summary>
        /// <param name="action">The action.</param>
        void InvokeOnMainThread(Action action);
        
        /// <summary>Default method to invoke on the main UI thread.</summary>
        /// <param name="action">The action.</param>
        void BeginInvokeOnMainThread(Action action);

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        /// <param name="message">The message.</param>
        void LogInfo(string message);

        /// <summary>Gets a value indicating whether [script error triggered].</summary>
        /// <value><c>true</c> if [script error triggered]; otherwise, <c>false</c>.</value>
        bool ScriptErrorTriggered { get; }

        /// <summary>Gets or sets the name of the action.</summary>
        /// <value>The name of the action.</value>
        string ActionName { get; set; }

        /// <summary>
        /// Gets a value indicating whether hibernating.
        /// </summary>
        bool IsHibernating { get; }
    }
}
