/*
 * Defines the internal dual COM interface for a window that hosts a browser. It covers the
 * window's geometry and visibility, the provider adapters (storage, files, metadata, registry,
 * messages, clipboard, modeling) that it exposes, and operations run on request. Asynchronous
 * operations take a callback id and method names as strings rather than delegates, so a script
 * caller names the completion target. Member order fixes the vtable layout, so new members belong
 * at the end.
 */
using System;
using System.Runtime.InteropServices;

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
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;

namespace WELRINIX.Clients.Office.Word.Views
{
    [ComVisible(true)]
    [Guid("4C645062-292D-4C1F-A505-2BA6A426DDF2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface IWordBrowserHost
    {
        // Properties
        int Hwnd { get; }

        // Events
        event EventHandler ScriptErrorOccurred;

        // Methods
        string CombinePaths(string part1, string part2);
        /// <summary>
        /// The target is marshaled as IDispatch so any script object can be observed. monitorId is
        /// the key that Unobserve later uses to end the same observation.
        /// </summary>
        bool Observe([MarshalAs(UnmanagedType.IDispatch)] object target, string propertyName, string monitorId);
        void Unobserve(string monitorId);

        // Properties
        bool Disposing { get; }        
        IBrowser Browser { get; }
        int ProcessId { get; }

        string Id { get; }
        string Title { get; }
        bool Visible { get; set; }
        bool Resizable { get; set; }
        bool Critical { get; set; }
        HostPosition Position { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        System.Drawing.Size ClientSize { get; set; }

        /// <summary>
        /// Width is saved and later restored through an internal value, so RestoreWidth depends on
        /// an earlier SaveWidth.
        /// </summary>
        void SaveWidth();
        void RestoreWidth();
        /// <summary>
        /// Exposes the Word model that backs this host, which gives host code access to the
        /// application-level operations.
        /// </summary>
        IWordModel WordModel
        {
            get;
        }
        IActivityManagerAdapter ActivityManager
        {
            get;
        }
        IStorageFolderProviderAdapter StorageFolderProvider
        {
            get;
        }
        IFileProviderAdapter FileProvider
        {
            get;
        }
        IMetadataManagerAdapter MetadataManager
        {
            get;
        }
        IScriptInvoker ScriptInvoker
        {
            get;
        }
        IRegistryProviderAdapter RegistryProvider
        {
            get;
        }
        IMessageProvider MessageProvider
        {
            get;
        }
        ILanbeLioSettingsProviderAdapter LanbeLioSettingsProvider
        {
            get;
        }
        ISharedMemoryClipboardProviderAdapter ClipboardProvider
        {
            get;
        }
        IOfficeModelingApiProviderAdapter OfficeModelingApiProvider
        {
            get;
        }


        //
        // Methods
        //

        void Show(object parent, bool allowBackground);
        void Show([MarshalAs(UnmanagedType.IUnknown)] System.Drawing.Rectangle parentRect, [MarshalAs(UnmanagedType.IUnknown)] System.Drawing.Rectangle workingArea);
        System.Windows.Forms.DialogResult ShowDialog(object parent);
        void SetDialogResult(int dialogResult);

        void Close();

        void SetFocus();

        void BringToFront();

        /// <summary>
        /// The first of several members that report results by callbackId and method name strings
        /// rather than by a return value.
        /// </summary>
        void InvokeWithAccessToken(string callbackId, string method);

        void SetCookie(string url, string cookie, string data);

        void SetApplicationCookie(string url, string cookie, string data);

        /// <summary>
        /// Success and failure are reported through separate method names, doneMethod and
        /// errorMethod. throwOnError is passed in by the caller rather than fixed by the host.
        /// </summary>
        void InvokeProcessAsync(string fileName, string arguments, bool throwOnError, string callbackId, string doneMethod, string errorMethod);

        void ResetLocalStorageAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// setUrl defaults to true for managed callers. Passing false asks the host to navigate
        /// without updating its stored URL.
        /// </summary>
        void Navigate(Uri uri, bool setUrl = true);

        void CompactMemory();

        /// <summary>
        /// Takes a signed change rather than an absolute value, so callers can raise and lower the
        /// busy count independently.
        /// </summary>
        void ChangeBusyCount(int delta);

        void SetLoadComplete();

        string OriginalUri { get; }

        string GetProxyInformation(string requestUri);

        void Navigate2(string uri);
        bool HandleError(WELRINIX.Services.Common.Client.Health.ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace);
        /// <summary>
        /// Takes a managed Action, so this member is meant for in-process callers rather than COM
        /// script.
        /// </summary>
        void InvokeOnMainThread(Action action);

        bool ScriptErrorTriggered
        {
            get;
        }

        string ActionName { get; set; }
    }
}
