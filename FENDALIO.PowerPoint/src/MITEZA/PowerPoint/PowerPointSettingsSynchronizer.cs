/*
 * Refreshes PowerPoint's Office Tools Manager window after settings are imported.
 * InitializeSynchronizer stores the application wrapper, builds a UI bridge from it and then runs
 * the base initialization. When the base class reports an import, RefreshOtm sends a refresh item
 * through that bridge, but only if the Office Tools Manager window is open.
 */
using System;
using FENDALIO.IPC.SharedMemory;
using MITEZA.PowerPointLinking;
using FENDALIO.UIHelper;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPoint
{
    using MITEZA.UiOfficeComBridge;
    using Settings;
    using FENDALIO.Settings;
    using FENDALIO.Interfaces;

    public class PowerPointSettingsSynchronizer: Settings.SettingsSynchronizer
    {
        private ApplicationWrapper _application;
        private PowerPointUiComBridge bridge;

        private static readonly Lazy<PowerPointSettingsSynchronizer> _instance = new Lazy<PowerPointSettingsSynchronizer>(() => new PowerPointSettingsSynchronizer());

        public static PowerPointSettingsSynchronizer Instance
        {
            get { return _instance.Value; }
        }

        public void InitializeSynchronizer(ApplicationWrapper application)
        {
            _application = application;
            // The bridge is created before base Initialize runs, so it already exists for
            // RefreshOtm.
            bridge = new PowerPointUiComBridge(_application);
            this.Initialize();
        }

        public override void OnSettingsHaveImported()
        {
            base.OnSettingsHaveImported();
            // The flag is set by the base class, so an import that it does not mark as updated
            // leaves the window untouched.
            if (hasSettingsBeenImportedAndUpdated)
            {
                RefreshOtm();
            }
        }

        public void RefreshOtm()
        {
            //  refresh the OTM window

            string uiName = UiActionConstants.OfficeToolsManager;

            if (bridge.IsUiWindowOpen(uiName, true))
            {
                string storageItemName = MITEZA.UiOfficeComBridge.StorageItemIds.OtmRefresh;
                object refreshFlagValue = new object();

                bridge.SendSessionDataToOpenUiWindow(storageItemName, refreshFlagValue);
            }
        }

        public override void Dispose()
        {
            bridge.Dispose();
            base.Dispose();
        }
    }
}
