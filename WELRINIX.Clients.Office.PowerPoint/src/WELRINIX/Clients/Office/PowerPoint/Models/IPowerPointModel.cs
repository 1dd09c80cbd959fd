/*
 * Declares the PowerPoint model that is exposed to COM clients. It covers version and environment
 * information, hosts for actions and their windows, control state, settings and lifecycle
 * notifications. The interface is dual, so clients can call it either through the vtable or
 * through IDispatch by name.
 */
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Controls;
using WELRINIX.Clients.Office.Common.Models.Legacy;
using WELRINIX.Clients.Office.Common.Models.Messages;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.Registry;
using WELRINIX.Clients.Office.Common.Models.ScriptInvoker;
using WELRINIX.Clients.Office.Common.Modeling;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using WELRINIX.Services.Common.Client.Health;

namespace WELRINIX.Clients.Office.PowerPoint.Models
{
    /// <summary>
    /// Clients bind to this GUID and to the member order, so changing either, or inserting members,
    /// breaks existing callers.
    /// </summary>
    [ComVisible(true)]
    [Guid("A845A16A-A313-4A78-AF69-B1CCC315AE4B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPowerPointModel
    {
        /// <summary>
        /// Handed out as IDispatch, so script clients can call the host application late-bound.
        /// </summary>
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// The model's reported bitness, as an int.
        /// </summary>
        int Bitness { get; }
        string ClientVersion { get; }
        string DataLocaleName { get; }
        IErrorManager ErrorManager { get; }
        string FriendlyClientVersion { get; }
        string MachineId { get; }
        string OfficeLocaleName { get; }
        string OfficeVersion { get; }
        string OperatingSystemBitness { get; }
        string OperatingSystemVersion { get; }
        /// <summary>
        /// The only settable property on this interface. Every other property is read-only.
        /// </summary>
        string ScriptVersion { get; set; }
        IStorageFolderProvider StorageFolderProvider { get; }
        string StorageLocation { get; }
        /// <summary>
        /// These completion calls carry no arguments, so callers signal each stage only by calling
        /// in.
        /// </summary>
        void BackgroundInitializationComplete();
        bool CommandFailed(string actionId, string commandId);
        /// <summary>
        /// closeIpcEventName is optional and defaults to null when the caller leaves it out.
        /// </summary>
        IBrowserHost CreateHost(ActionDescriptor action, int hwndParent, string closeIpcEventName = null);
        void DestroyHost(string id);
        /// <summary>
        /// Memory sizes come back as 64-bit unsigned values, unlike GetFreeDiskSpace, which returns
        /// a string.
        /// </summary>
        ulong GetAvailablePhysicalMemory();
        IControlModel GetControl(string id);
        void SyncControlProps(string ctrls);
        string GetFreeDiskSpace();
        IBrowserHost GetHost(string id);
        string GetInstallPath();
        string GetLegacySettings();
        string DefaultOfficeSettings();
        string GetLogDirectory();
        int GetTicks();
        ulong GetTotalPhysicalMemory();
        /// <summary>
        /// Each numbered variant takes one more argument than the last. The existing signatures and
        /// their order must stay fixed for clients already bound to them.
        /// </summary>
        bool InvokeActionAsync(string id);
        bool InvokeActionAsync2(string id, string closeIpcEventName);
        bool InvokeActionAsync3(string id, string closeIpcEventName, string parametersJson);
        void InvokeCommandAsync(string command);
        void PromptForProxyCredentials(Uri destinationUri);
        bool ResetLocalStorage();
        void SecurityInitializationComplete();
        void SecuritySynchronizationComplete();
        void SetClientCodesAreValid(bool valid);
        void UpdateControls();

        /// <summary>
        /// Returned as object, so COM clients get a VARIANT whose type depends on the stored value.
        /// </summary>
        object GetSetting(string key);

        void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value);

        /// <summary>
        /// The flag decides whether a window that is hibernated counts as open.
        /// </summary>
        bool IsUiWindowOpen(string uiAction, bool treatHibernatedWindowAsOpen);

        void CloseUiWindow(string uiAction);

        void InvokeViewAction(string uiAction, string actionName, string actionParametersJson);

        object OfficeApiSettings();

        void LogMessage(string message);

        void UpdateHostVisibility(string actionaName, bool visibility, string actionParametersJson);
    }
}
