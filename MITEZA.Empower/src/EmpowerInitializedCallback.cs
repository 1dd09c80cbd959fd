/*
 * Receives Empower's initialized notification and reacts to it, and also detects Empower
 * customization left on disk. Initialize must run first to store the application and clear the
 * flags. Initialized marks Empower ready, records the edition and appends it to the content
 * library command category. It then starts two asynchronous queries, whose callbacks store the
 * update notification mode and admin status and ask the UI add-in to refresh the ribbon.
 * CheckEmpowerCustomization looks for a customization folder chosen by version, and if it exists,
 * stops the sync process before showing a notification on the UI thread.
 */
using FENDALIO.Interfaces;
using FENDALIO.Interfaces.Empower;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;
using MITEZA.Settings.QuickKeySettings;
using FENDALIO.UIHelper;
using MITEZA.EmpowerUi.Customization;
using MITEZA.UiOfficeComBridge;
using System;
using System.Diagnostics;
using System.IO;

namespace MITEZA.Empower
{
    public class EmpowerInitializedCallback : IInitializedCallback
    {
        private static readonly object _syncLock = new object();
        private static readonly string _contentLibraryBaseCategory = CommandCategory.CONTENT_LIBRARY;

        private static EmpowerInitializedCallback _instance;
        private ApplicationWrapper _app;
        /// <summary>
        /// Null until UpdateModeCallbackDelegate stores the mode reported by Empower.
        /// </summary>
        public UpdateNotificationMode? UpdateNotificationMode;

        public readonly string EMPOWER_CUSTOMIZATION_FOLDER = @"\empower\data\_newCustomizing";
        public readonly string EMPOWER_CUSTOMIZATION_FOLDER_20_7_TO_22_5 = @"\Made in Office\empower\data\_newCustomizing";
        public readonly string EMPOWER_CUSTOMIZATION_FOLDER_20_7_ANDEARLIER = @"\Made in Office\empower\_newCustomizing";
        private readonly string EMPOWER_SYNC = "empowerSync";
        private readonly string EMPOWER_SYNC_20_7_ANDEARLIER = "Mio.Empower.DataClient.Slides.Sync";

        public static EmpowerInitializedCallback Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new EmpowerInitializedCallback();
                        }
                    }
                }
                return _instance;
            }
        }

        public void Initialize(ApplicationWrapper app)
        {
            _app = app;
            EmpowerInitialized = false;
            IsCdAdmin = false;
        }

        /// <summary>
        /// Virtual, so a subclass can supply the settings that GetEmpowerCustomizationFolder reads.
        /// GetEmpowerSyncProcess uses CoreSettings.Instance directly.
        /// </summary>
        public virtual CoreSettings CoreSettings
        {
            get { return CoreSettings.Instance; }
        }

        public bool EmpowerInitialized { get; set; }

        public Edition EmpowerEdition { get; set; }

        public bool IsCdAdmin { get; set; }

        /// <summary>
        /// Callback for Empower Initialized
        /// </summary>
        public void Initialized()
        {
            // Set before the bridge is created, so the flag is true even when the add-in cannot be
            // found.
            EmpowerInitialized = true;
            using (EmpowerBridge bridge = new EmpowerBridge(_app))
            {
                PowerPointQuickKeyManager.Instance.IsEmpowerEnabled = bridge.IsEnabled;
                if (bridge.IsEnabled)
                {
                    EmpowerEdition = bridge.GetEdition();
                    // Guards against a numeric value with no named member, whose ToString would
                    // give digits instead of a name.
                    if (Enum.IsDefined(typeof(Edition), EmpowerEdition))
                    {
                        // Builds the name from the original category each time this runs, so the
                        // edition suffix appears once, for example "X_ENTERPRISE".
                        CommandCategory.CONTENT_LIBRARY = _contentLibraryBaseCategory + "_" + EmpowerEdition.ToString().ToUpper();
                    }

                    bridge.GetUpdateNotificationMode(new EmpowerGetUpdateNotificationModeCallback(UpdateModeCallbackDelegate));

                    // Check if user is an MIO Admin Role
                    bridge.GetIsCurrentUserCdAdmin(new EmpowerCdAdminCallback());
                }
            }
            // Runs whether or not the add-in was found, after IsEmpowerEnabled has been updated.
            PowerPointQuickKeyManager.Instance.InvalidateBindings();
        }

        public void CheckEmpowerCustomization()
        {
            if (EmpowerHasNewCustomization())
            {
                // The notification is shown only when stopping the sync process did not throw.
                if (KillEmpowerSyncProcess())
                {
                    MainUiThreadInvoker.Default.BeginInvoke(() =>
                    {
                        CustomizationNotificationView.ShowView();
                    });
                }
            }
        }

        private bool EmpowerHasNewCustomization()
        {
            bool hasNewCustomization = false;
            try
            {
                var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var folderPath = GetEmpowerCustomizationFolder();
                // The folder constants begin with a backslash, so plain concatenation yields a
                // full path under the common application data folder.
                var customizationFolder = localAppDataFolder + folderPath;

                // Existence alone counts. The folder's contents are not inspected.
                if (Directory.Exists(customizationFolder))
                {
                    hasNewCustomization = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
            return hasNewCustomization;
        }

        private bool KillEmpowerSyncProcess()
        {
            bool success = false;
            try
            {
                var empowerSyncProcess = GetEmpowerSyncProcess();
                // If no process is running, this still counts as success, so the notification
                // appears. An exception from any Kill stops the loop and returns false.
                foreach (var process in Process.GetProcessesByName(empowerSyncProcess))
                {
                    process.Kill();
                }
                success = true;
            }
            catch (Exception e)
            {
                Logger.Default.Error("Failed to kill Empower Sync process: " + e);
            }
            return success;
        }

        private string GetEmpowerSyncProcess()
        {
            var empowerSyncProcess = EMPOWER_SYNC;
            if (!CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                empowerSyncProcess = EMPOWER_SYNC_20_7_ANDEARLIER;
            }
            return empowerSyncProcess;
        }

        public string GetEmpowerCustomizationFolder()
        {
            var empowerCusomizationFolder = EMPOWER_CUSTOMIZATION_FOLDER;

            Version mioClientVersion = CoreSettings.ObleViaClientVersion;
            Version femVersionHavingDifferentFolder = new Version(1, 0, 22132, 2);

            // Versions before 20.10 use the oldest path whatever the client version. Otherwise, a
            // client version below 1.0.22132.2, such as 1.0.22000.0, selects the middle path, and
            // an equal or higher one keeps the newest path. Version compares its components in
            // order.
            if (!CoreSettings.IsEmpowerVersion20_10_OrLater)
            {
                empowerCusomizationFolder = EMPOWER_CUSTOMIZATION_FOLDER_20_7_ANDEARLIER;
            }
            else if (mioClientVersion < femVersionHavingDifferentFolder) // indicates Empower 20.7 and 20.10
            {
                empowerCusomizationFolder = EMPOWER_CUSTOMIZATION_FOLDER_20_7_TO_22_5;
            }
            return empowerCusomizationFolder;
        }

        private void UpdateModeCallbackDelegate(UpdateNotificationMode result)
        {
            using (PowerPointUiComBridge uiComBridge = new PowerPointUiComBridge(_app))
            {
                UpdateNotificationMode = result;
                // A new unique string is passed on each call, so no two invalidation requests
                // carry the same argument.
                string text = Guid.NewGuid().ToString();
                uiComBridge.InvokeAsyncAction("invalidateRibbon", text);
            }
        }

        public void InvalidateRibbon()
        {
            using (PowerPointUiComBridge uiComBridge = new PowerPointUiComBridge(_app))
            {
                string text = Guid.NewGuid().ToString();
                uiComBridge.InvokeAsyncAction("invalidateRibbon", text);
            }
        }
    }
}
