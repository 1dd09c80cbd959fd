/*
 * Main COM surface of the Office add-in model, dual so both script and early-bound clients can
 * reach it. Read-only properties report client, Office, locale, machine and operating system
 * details. The methods create, find and destroy browser hosts, update controls, signal
 * initialization stages, log messages and query memory and disk. Several members come in pairs:
 * the second form adds an optional parameter, and the first stays for callers that do without it.
 */
namespace WELRINIX.Clients.Office.Common.Models {
    using System.Runtime.InteropServices;
    using WELRINIX.Clients.Office.Common.Models.Controls;
    using WELRINIX.Clients.Office.Common.Storage.Folder;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Services.Common.Client.Health;

    [ComVisible(true)]
    [Guid("3C6BB090-94F8-4B74-9008-9675036F5A16")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeModel {
        object Application {
            // Marshalled as IDispatch, so COM clients receive a late-bound object they can script
            // against.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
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
        /// ScriptVersion is the only property here with a setter.
        /// </summary>
        string ScriptVersion { get; set; }
        IStorageFolderProvider StorageFolderProvider { get; }
        string StorageLocation { get; }
        string OfficeAppName { get;  }

        string OfficeAppBuild { get;  }

        string OfficeAppFullName { get; }
        void BackgroundInitializationComplete();
        void SecuritySynchronizationComplete();
        bool CommandFailed(string actionId, string commandId);
        /// <summary>
        /// closeIpcEventName defaults to null. The default is recorded only as parameter metadata,
        /// so COM callers that ignore optional parameters must pass it themselves.
        /// </summary>
        IBrowserHost CreateHost(WELRINIX.Clients.Office.Common.Models.Actions.ActionDescriptor action, int hwndParent, string closeIpcEventName = null);
        void DestroyHost(string id);
        /// <summary>
        /// Same as DestroyHost but with forceClose, which defaults to false, so calling it with
        /// only an id matches the one-argument form's parameter list.
        /// </summary>
        void DestroyHost2(string id, bool forceClose = false);
        ulong GetAvailablePhysicalMemory();
        IControlModel GetControl(string id);
        
        void SyncControlProps(string ctrls);
        string GetFreeDiskSpace();
        IBrowserHost GetHost(string id);
        /// <summary>
        /// taskPaneHwndParent is nullable; null means no parent window handle was given.
        /// </summary>
        IBrowserHost GetHost2(string id, System.Nullable<int> taskPaneHwndParent = null);
        string GetInstallPath();
        string GetLegacySettings();
        string DefaultOfficeSettings();
        string GetLogDirectory();
        int GetTicks();
        ulong GetTotalPhysicalMemory();
        void CloseUiWindow(string id);
        void LogMessage(string id);
        bool InvokeActionAsync(string id);
        void InvokeCommandAsync(string command);
        bool ResetLocalStorage();
        void SecurityInitializationComplete();
        void SetClientCodesAreValid(bool valid);
        void UpdateControls();
        void TriggerIPCEvent(string eventName);
        /// <summary>
        /// The parameters JSON is taken as a raw string, so any parsing happens inside the
        /// implementation.
        /// </summary>
        void UpdateHostVisibility(string actionaName, bool visibility,string actionParametersJson);
        bool SetMelmefenFormulaRefresh(bool enable);
        bool IsValidMELMEFENUser();
        /// <summary>
        /// closingWindow tells the implementation whether the selection is being read as the host
        /// window closes.
        /// </summary>
        string GetAuditDataSelection(string hostId, bool closingWindow);
        bool IsRefreshProgressIndicatorEnabled();
        bool SetRefreshProgressIndicatorEnabled(bool enable);
        bool SetContextMenuVisiblity(bool enable);
        string GetPerformanceMetrics();
    }
}
