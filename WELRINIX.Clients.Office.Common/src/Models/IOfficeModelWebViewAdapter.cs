/*
 * A narrower view of the Office model for a web view host, dual for script access. It carries the
 * same environment properties as the full model, but all of them are read-only here. It adds
 * control, host, initialization, command, memory and logging calls. It declares no CreateHost or
 * DestroyHost, and GetHost returns a plain object instead of a host type.
 */
namespace WELRINIX.Clients.Office.Common.Models {
    using System.Runtime.InteropServices;
    using WELRINIX.Clients.Office.Common.Models.Controls;

    [ComVisible(true)]
    [Guid("C3125D50-C1B2-49EC-A33D-DC5D194B9574")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeModelWebViewAdapter {
        /// <summary>
        /// No IDispatch marshalling is declared here, so the object goes out as a VARIANT.
        /// </summary>
        object Application { get; }
        string ClientVersion { get; }
        string FriendlyClientVersion { get; }
        string OfficeVersion { get; }
        /// <summary>
        /// Get-only here, although the full model also lets callers set it.
        /// </summary>
        string ScriptVersion { get; }
        string MachineId { get; }
        string OperatingSystemBitness { get; }
        int Bitness { get; }
        string OfficeLocaleName { get; }
        string DataLocaleName { get; }
        string StorageLocation { get; }
        string OfficeAppName { get; }
        string GetLegacySettings();
        string DefaultOfficeSettings();
        void SetClientCodesAreValid(bool valid);
        void UpdateControls();
        int GetTicks();
        IControlModel GetControl(string id);
        /// <summary>
        /// Returns object, so the web view receives whatever host object the implementation hands
        /// back, with no typed contract.
        /// </summary>
        object GetHost(string id);
        void SecurityInitializationComplete();
        void SecuritySynchronizationComplete();
        void BackgroundInitializationComplete();
        void InvokeCommandAsync(string command);
        bool InvokeActionAsync(string id);
        void CloseUiWindow(string id);
        string GetInstallPath();
        string GetLogDirectory();
        ulong GetTotalPhysicalMemory();
        string GetFreeDiskSpace();
        string GetCongurations();
        bool IsValidMELMEFENUser();
        bool SetMelmefenFormulaRefresh(bool enable);
        bool SetRefreshProgressIndicatorEnabled(bool enable);
        bool SetContextMenuVisiblity(bool enable);
        void LogMessage(string message);
        void SyncControlProps(string ctrls);
    }
}
