/*
 * Declares the main dual COM interface of the Excel model, through which script and native callers
 * reach function refresh, browser host lifetime, UI windows, settings, diagnostics and environment
 * details. Hosts are created with CreateHost, looked up by id with GetHost and released with
 * DestroyHost. RefreshFunctions2/3 and InvokeActionAsync2/3 extend their predecessors with extra
 * arguments while the earlier members stay in place. Members of a COM interface are laid out in
 * declaration order, so reordering or inserting members changes the layout existing COM clients
 * rely on.
 */
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Controls;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;

using WELRINIX.Services.Common.Client.Health;
using System;
using System.Runtime.InteropServices;


namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("7FCC70D1-45BB-4E98-9E94-6628DD95F4AF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IExcelModel
    {
        IFunctionModel FunctionModel { get; }

        bool SupportsMultipleAuditWindows { get; }

        IExcelRefreshPerformanceLogger RefreshPerformanceLogger { get; }

        void RefreshFunctions(OfficeScope scope);

        void RefreshFunctions2(OfficeScope scope, bool isCommitted);

        void RefreshFunctions3(OfficeScope scope, bool isCommitted, string eventName);

        void PromptErrorSummary();

        void EnableAutoSizeColumns();

        string GetFunctionDescriptorsJson();

        void TriggerSubmitExecutableRequests(object varContext);

        /// <summary>
        /// Marshaled as IDispatch, so callers get a late-bound COM object rather than a typed
        /// wrapper.
        /// </summary>
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        IStorageFolderProvider StorageFolderProvider { get; }

        IErrorManager ErrorManager { get; }

        string StorageLocation { get; }

        string GetInstallPath();

        /// <summary>
        /// Memory figures return as ulong, while GetFreeDiskSpace returns a string.
        /// </summary>
        ulong GetAvailablePhysicalMemory();

        ulong GetTotalPhysicalMemory();

        string GetFreeDiskSpace();

        string GetLogDirectory();

        /// <summary>
        /// hwndParent arrives as an int, and closeIpcEventName defaults to null so callers may omit
        /// it.
        /// </summary>
        IBrowserHost CreateHost(
          ActionDescriptor action,
          int hwndParent,
          string closeIpcEventName = null);

        IBrowserHost GetHost(string id);

        void DestroyHost(string id);

        void BackgroundInitializationComplete();

        void SecurityInitializationComplete();

        void SecuritySynchronizationComplete();

        IControlModel GetControl(string id);

        void SyncControlProps(string ctrls);

        void UpdateControls();

        int GetTicks();

        string OfficeVersion { get; }

        string ClientVersion { get; }

        string FriendlyClientVersion { get; }

        string OperatingSystemVersion { get; }

        string OperatingSystemBitness { get; }

        string ScriptVersion { get; set; }

        /// <summary>
        /// An int, unlike OperatingSystemBitness, which is a string.
        /// </summary>
        int Bitness { get; }

        string MachineId { get; }

        string GetLegacySettings();

        string DefaultOfficeSettings();

        void InvokeCommandAsync(string command);

        bool InvokeActionAsync(string id);

        bool InvokeActionAsync2(string id, string closeIpcEventName);

        /// <summary>
        /// Adds a JSON parameters payload to the arguments of InvokeActionAsync2.
        /// </summary>
        bool InvokeActionAsync3(
          string id,
          string closeIpcEventName,
          string parametersJson);

        object GetSetting(string key);

        void SetSessionStoreItemValue(
          string storageFolderName,
          string storageItemId,
          string value);

        bool IsUiWindowOpen(string uiAction, bool treatHibernatedWindowAsOpen);

        void FocusOnTraceUi();

        void InvokeViewAction(
          string uiAction,
          string actionName,
          string actionParametersJson);

        void CloseUiWindow(string uiAction);

        void LogMessage(string message);

        bool CommandFailed(string actionId, string commandId);

        string OfficeLocaleName { get; }

        string DataLocaleName { get; }

        bool ResetLocalStorage();

        void SetClientCodesAreValid(bool valid);

        IFunctionPromptProvider PromptProvider { get; }

        void TriggerIPCEvent(string eventName);

        object OfficeApiSettings();

        void UpdateHostVisibility(
          string actionaName,
          bool visibility,
          string actionParametersJson);

        bool SetMelmefenFormulaRefresh(bool enable);

        bool IsValidMELMEFENUser();

        void TriggerLogRefreshPerformance();

        void StartRefreshProgressIndicator();

        void StopRefreshProgressIndicator();

        void ValidateAndFixFormulaRefreshRegistryKeys();

        /// <summary>
        /// Read-only state flags that callers can check before they start work.
        /// </summary>
        bool WorkbookSaveEventInProgress { get; }

        bool IsCurrentCalcModeManual { get; }
    }
}
