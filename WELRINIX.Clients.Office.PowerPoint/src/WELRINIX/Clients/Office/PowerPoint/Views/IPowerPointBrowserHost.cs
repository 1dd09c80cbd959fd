/*
 * Declares the browser host window that the PowerPoint add-in exposes to COM and script. It covers
 * the window's geometry and visibility, how it is shown and closed, navigation, access to the
 * PowerPoint model and the shared service adapters, and calls that report results asynchronously.
 * Being dual, it can be called by vtable or by name through IDispatch.
 */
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
using WELRINIX.Clients.Office.PowerPoint.Models;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WELRINIX.Services.Common.Client.Health;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
    /// <summary>
    /// Clients bind to this GUID and to the member order, so reordering or inserting members breaks
    /// existing callers.
    /// </summary>
    [ComVisible(true)]
    [Guid("85575AF0-9A06-4C12-8C3D-D259AEC3B387")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IPowerPointBrowserHost
    {
        int Hwnd { get; }
        /// <summary>
        /// An ordinary .NET event. It is a member of the interface, not a COM connection point.
        /// </summary>
        event EventHandler ScriptErrorOccurred;

        string CombinePaths(string part1, string part2);

        /// <summary>
        /// target arrives as IDispatch so any scriptable object can be watched. The monitorId
        /// supplied here is the key that Unobserve later takes to stop that watch.
        /// </summary>
        bool Observe([MarshalAs(UnmanagedType.IDispatch)] object target, string propertyName, string monitorId);

        void Unobserve(string monitorId);
        bool Disposing { get; }
        IBrowser Browser { get; }
        int ProcessId { get; }
        string Id { get; }
        string Title { get; }
        /// <summary>
        /// These position and size members are all read-write, so a caller can move or resize the
        /// host through this interface.
        /// </summary>
        bool Visible { get; set; }
        bool Resizable { get; set; }
        bool Critical { get; set; }
        HostPosition Position { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        Size ClientSize { get; set; }

        /// <summary>
        /// SaveWidth stores the current width, and RestoreWidth applies the stored value, so the
        /// two are called as a pair.
        /// </summary>
        void SaveWidth();

        void RestoreWidth();
        /// <summary>
        /// These getters give callers the PowerPoint model and the shared service adapters through
        /// a single host reference.
        /// </summary>
        IPowerPointModel PowerPointModel { get; }
        IActivityManagerAdapter ActivityManager { get; }
        IStorageFolderProviderAdapter StorageFolderProvider { get; }
        IFileProviderAdapter FileProvider { get; }
        IMetadataManagerAdapter MetadataManager { get; }
        IScriptInvoker ScriptInvoker { get; }
        IRegistryProviderAdapter RegistryProvider { get; }
        IMessageProvider MessageProvider { get; }
        ILanbeLioSettingsProviderAdapter LanbeLioSettingsProvider { get; }
        ISharedMemoryClipboardProviderAdapter ClipboardProvider { get; }
        IOfficeModelingApiProviderAdapter OfficeModelingApiProvider { get; }

        /// <summary>
        /// When exported to a type library, overloads get decorated names, so COM clients see the
        /// second Show under another name.
        /// </summary>
        void Show(object parent, bool allowBackground);

        void Show(Rectangle parentRect, Rectangle workingArea);

        /// <summary>
        /// Unlike Show, this returns a DialogResult, and SetDialogResult supplies that result as an
        /// int.
        /// </summary>
        DialogResult ShowDialog(object parent);
        string ActionName { get; set; }
        void SetDialogResult(int dialogResult);
        void Close();
        void SetFocus();
        void BringToFront();

        /// <summary>
        /// The work finishes asynchronously. These methods take a callbackId together with the
        /// names of the methods to call when the work is done.
        /// </summary>
        void InvokeWithAccessToken(string callbackId, string method);

        void SetCookie(string url, string cookie, string data);

        void SetApplicationCookie(string url, string cookie, string data);

        void InvokeProcessAsync(string fileName, string arguments, bool throwOnError, string callbackId, string doneMethod, string errorMethod);

        void ResetLocalStorageAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// setUrl defaults to true when a caller leaves it out.
        /// </summary>
        void Navigate(Uri uri, bool setUrl = true);

        void CompactMemory();
        /// <summary>
        /// Takes a signed delta, so each increment should be matched by an equal decrement.
        /// </summary>
        void ChangeBusyCount(int delta);
        void SetLoadComplete();
        string OriginalUri { get; }
        string GetProxyInformation(string requestUri);

        void Navigate2(string uri);

        /// <summary>
        /// Takes the error category, message, code and stack trace, and returns a bool to the
        /// caller.
        /// </summary>
        bool HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace);

        /// <summary>
        /// Takes a .NET Action, so this member is meant for managed callers.
        /// </summary>
        void InvokeOnMainThread(Action action);

        bool ScriptErrorTriggered { get; }
    }
}
