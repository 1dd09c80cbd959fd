/*
 * Defines the COM-visible model that the Word add-in exposes to script and other COM clients. It
 * combines read-only environment facts (bitness, versions, locales, machine id, memory and disk
 * queries) with operations for actions, UI hosts, controls, settings and storage. Because it is a
 * dual interface, callers can reach it either through the vtable or late-bound through IDispatch.
 * The vtable follows declaration order, so members must only be appended: inserting or reordering
 * them would shift the slots that early-bound clients already use.
 */
using System;
using System.Runtime.InteropServices;

using WELRINIX.Clients.Office.Common.Activities;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Controls;
using WELRINIX.Clients.Office.Common.Models.Legacy;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Health;

namespace WELRINIX.Clients.Office.Word.Models
{
    [ComVisible(true)]
    [Guid("AF6F4A2B-48AD-45FC-8BE0-9B543D100E51")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWordModel
    {
        /// <summary>
        /// Marshaled as IDispatch, so script callers receive a late-bound Word application object
        /// that they drive by member name.
        /// </summary>
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get; // IDispatch
        }

        int Bitness
        {
            get;
        }

        string ClientVersion
        {
            get;
        }

        string DataLocaleName
        {
            get;
        }

        IErrorManager ErrorManager
        {
            get;
        }

        string FriendlyClientVersion
        {
            get;
        }

        string MachineId
        {
            get;
        }

        string OfficeLocaleName
        {
            get;
        }

        string OfficeVersion
        {
            get;
        }

        string OperatingSystemBitness
        {
            get;
        }

        string OperatingSystemVersion
        {
            get;
        }

        /// <summary>
        /// The only settable property here. Every other property is read-only to COM callers.
        /// </summary>
        string ScriptVersion
        {
            get; set;
        }

        IStorageFolderProvider StorageFolderProvider
        {
            get;
        }

        string StorageLocation
        {
            get;
        }

        void BackgroundInitializationComplete();
        bool CommandFailed(string actionId, string commandId);
        /// <summary>
        /// The default for closeIpcEventName helps only managed callers. COM clients see the
        /// parameter as optional metadata at most.
        /// </summary>
        IBrowserHost CreateHost(ActionDescriptor action, int hwndParent, string closeIpcEventName = null);
        void DestroyHost(string id);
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
        /// Rather than overloading, the parameter sets have distinct names (…Async, …Async2,
        /// …Async3). Overloads would be renamed when exported to COM, so separate names keep each
        /// variant addressable by a stable name through late binding.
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
        /// Returns object, which is marshaled as a VARIANT, so one method can return settings of
        /// different types.
        /// </summary>
        object GetSetting(string key);
        void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value);
        bool IsUiWindowOpen(string uiAction, bool treatHibernatedWindowAsOpen);
        void CloseUiWindow(string uiAction);
        void InvokeViewAction(string uiAction, string actionName, string actionParametersJson);
        object OfficeApiSettings();
        void LogMessage(string message); // // For Logging WDS JS messages.
        /// <summary>
        /// Visibility is set per action name. The JSON parameters are passed as a string rather
        /// than a structured type, so COM callers need no shared type definitions.
        /// </summary>
        void UpdateHostVisibility(string actionaName, bool visibility, string actionParametersJson);

    }
}
