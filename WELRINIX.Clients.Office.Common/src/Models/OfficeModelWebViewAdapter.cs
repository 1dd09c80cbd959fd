/*
 * Presents an IOfficeModel to the web view as one COM-visible object with a flat set of properties
 * and methods. Each member forwards straight to the wrapped model, with two exceptions.
 * GetCongurations reads twelve values back through the adapter's own members and serialises them
 * as one JSON string. GetAuditDataSelection supplies fixed arguments. The adapter keeps no state
 * beyond the model reference, so each result reflects the model at the moment of the call.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Controls;
using WELRINIX.Services.Common.Client.Json;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models
{
    /// <summary>
    /// Wraps IOfficeModel to provide IOfficeModelWebViewAdapter in order to flatten
    /// the class hierarchy which is difficult to use in the web view.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("98B66D8F-BF95-4D7D-B170-6539857B120B")]
    [ComSourceInterfaces(typeof(IOfficeModelWebViewAdapter))]
    public class OfficeModelWebViewAdapter : IOfficeModelWebViewAdapter
    {
        /// <summary>
        /// The single model that every member delegates to; it is assigned once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly IOfficeModel officeModel;

        public OfficeModelWebViewAdapter(IOfficeModel officeModel)
        {
            this.officeModel = officeModel;
        }

        public object Application
        {
            get { return officeModel.Application; }
        }

        public string ClientVersion
        {
            get { return officeModel.ClientVersion; }
        }

        public string FriendlyClientVersion
        {
            get { return officeModel.FriendlyClientVersion; }
        }

        public string OfficeVersion
        {
            get { return officeModel.OfficeVersion; }
        }

        public string ScriptVersion
        {
            get { return officeModel.ScriptVersion; }
            // ScriptVersion is the only property the web view can write, and the value goes
            // straight into the model.
            set { officeModel.ScriptVersion = value; }
        }

        public string MachineId
        {
            get { return officeModel.MachineId; }
        }

        public string OperatingSystemBitness
        {
            get { return officeModel.OperatingSystemBitness; }
        }

        public int Bitness
        {
            get { return officeModel.Bitness; }
        }

        public string OfficeLocaleName
        {
            get { return officeModel.OfficeLocaleName; }
        }

        public string DataLocaleName
        {
            get { return officeModel.DataLocaleName; }
        }

        public string StorageLocation
        {
            get { return officeModel.StorageLocation; }
        }

        public string OfficeAppName
        {
            get { return officeModel.OfficeAppName; }
        }

        public string OfficeAppBuild
        {
            get { return officeModel.OfficeAppBuild; }
        }

        public string OfficeAppFullName
        {
            get { return officeModel.OfficeAppFullName; }
        }

        public string GetLegacySettings()
        {
            return officeModel.GetLegacySettings();
        }

        public string DefaultOfficeSettings()
        {
            return officeModel.DefaultOfficeSettings();
        }

        public void SetClientCodesAreValid(bool valid)
        {
            officeModel.SetClientCodesAreValid(valid);
        }

        public void UpdateControls()
        {
            officeModel.UpdateControls();
        }

        public int GetTicks()
        {
            return officeModel.GetTicks();
        }

        /// <summary>
        /// Returns the model's control typed as IControlModel, so the script works with that
        /// interface rather than through the adapter.
        /// </summary>
        public IControlModel GetControl(string id)
        {
            return officeModel.GetControl(id);
        }

        /// <summary>
        /// GetHost returns object, so whatever the model hands back reaches the script without a
        /// typed interface.
        /// </summary>
        public object GetHost(string id)
        {
            return officeModel.GetHost(id);
        }

        public void SecurityInitializationComplete()
        {
            officeModel.SecurityInitializationComplete();
        }

        public void SecuritySynchronizationComplete()
        {
            officeModel.SecuritySynchronizationComplete();
        }

        public void BackgroundInitializationComplete()
        {
            officeModel.BackgroundInitializationComplete();
        }

        public void InvokeCommandAsync(string command)
        {
            officeModel.InvokeCommandAsync(command);
        }

        /// <summary>
        /// Passes the model's boolean result back unchanged; unlike InvokeCommandAsync, the caller
        /// gets a value.
        /// </summary>
        public bool InvokeActionAsync(string id)
        {
            return officeModel.InvokeActionAsync(id);
        }

        public void CloseUiWindow(string id)
        {
            officeModel.CloseUiWindow(id);
        }

        public string GetInstallPath()
        {
            return officeModel.GetInstallPath();
        }

        public string GetLogDirectory()
        {
            return officeModel.GetLogDirectory();
        }

        public ulong GetTotalPhysicalMemory()
        {
            return officeModel.GetTotalPhysicalMemory();
        }

        public string GetFreeDiskSpace()
        {
            return officeModel.GetFreeDiskSpace();
        }

        public ulong GetAvailablePhysicalMemory()
        {
            return officeModel.GetAvailablePhysicalMemory();
        }

        /// <summary>
        /// Builds a dictionary of twelve entries, calling each getter once in the order listed, and
        /// returns it as JSON. The keys are distinct literals, so Add cannot throw on a duplicate.
        /// </summary>
        public string GetCongurations()
        {
            var congurationsDictionary = new Dictionary<string, object>();
            congurationsDictionary.Add("InstallPath", GetInstallPath());
            congurationsDictionary.Add("LogDirectory", GetLogDirectory());
            // The memory figures are ulong and Bitness is int; they go into the object-valued
            // dictionary as boxed numbers, not as strings.
            congurationsDictionary.Add("TotalPhysicalMemory", GetTotalPhysicalMemory());
            congurationsDictionary.Add("AvailablePhysicalMemory", GetAvailablePhysicalMemory());
            congurationsDictionary.Add("FreeDiskSpace", GetFreeDiskSpace());
            congurationsDictionary.Add("ClientVersion", ClientVersion);
            congurationsDictionary.Add("FriendlyClientVersion", FriendlyClientVersion);
            // The JSON key ApplicationName carries OfficeAppFullName, not OfficeAppName.
            congurationsDictionary.Add("ApplicationName", OfficeAppFullName);
            congurationsDictionary.Add("ApplicationBuild", OfficeAppBuild);
            congurationsDictionary.Add("Bitness", Bitness);
            congurationsDictionary.Add("OfficeVersion", OfficeVersion);
            congurationsDictionary.Add("OperatingSystemBitness", OperatingSystemBitness);

            return JsonUtilities.ToJson(congurationsDictionary, true, false);
        }

        public bool IsValidMELMEFENUser()
        {
            return officeModel.IsValidMELMEFENUser();
        }

        /// <summary>
        /// This setter and the two after it return the model's boolean result to the script
        /// unchanged.
        /// </summary>
        public bool SetMelmefenFormulaRefresh(bool enable)
        {
            return officeModel.SetMelmefenFormulaRefresh(enable);
        }
        public bool SetRefreshProgressIndicatorEnabled(bool enable)
        {
            return officeModel.SetRefreshProgressIndicatorEnabled(enable);
        }
        public bool SetContextMenuVisiblity(bool enable)
        {
            return officeModel.SetContextMenuVisiblity(enable);
        }

        public string GetAuditDataSelection()
        {
            // The web view passes no arguments here; the model is always called with null and
            // false.
            return officeModel.GetAuditDataSelection(null, false);
        }

        public void LogMessage(string message)
        {
            officeModel.LogMessage(message);
        }

        /// <summary>
        /// The control data arrives as a single string and is handed to the model unparsed.
        /// </summary>
        public void SyncControlProps(string ctrls)
        {
            officeModel.SyncControlProps(ctrls);
        }

        public string GetPerformanceMetrics()
        {
            // Returns the model's string as it is; unlike GetCongurations, the adapter builds no
            // JSON here.
            return officeModel.GetPerformanceMetrics();
        }
    }
}
