using System;
using FENDALIO.WordWrappers;
using MITEZA.Settings;
using MITEZA.UiOfficeComBridge;
using Microsoft.Practices.ServiceLocation;
using Core = FENDALIO.Settings;
using FENDALIO.Interfaces;

namespace MITEZA.Word
{
    /// <summary>
    /// The Word settings synchronizer.
    /// </summary>
    public class WordSettingsSynchronizer : SettingsSynchronizer
    {
        /// <summary>
        /// Instance maintained as singleton instance
        /// it is thread safe
        /// </summary>
        private static readonly Lazy<WordSettingsSynchronizer> _instance = new Lazy<WordSettingsSynchronizer>(() => new WordSettingsSynchronizer());

        /// <summary>
        /// The _application.
        /// </summary>
        private ApplicationWrapper _application;

        /// <summary>
        /// The bridge.
        /// </summary>
        private WordUiComBridge bridge;

        /// <summary>
        /// Gets the Instance.
        /// </summary>
        public static WordSettingsSynchronizer Instance
        {
            // Lazy builds the single instance on first read; later reads return the same object.
            get { return _instance.Value; }
        }

        /// <summary>
        /// Initializes the synchronizer.
        /// </summary>
        /// <param name="application">
        /// The application wrapper.
        /// </param>
        public void InitializeSynchronizer(ApplicationWrapper application)
        {
            _application = application;

            // The bridge must exist before Initialize runs, since RefreshOtm uses it and would
            // throw on a null bridge.
            bridge = new WordUiComBridge(_application);
            
            Initialize();
        }

        /// <summary>
        /// Re-populates the bindings when the Quick Key settings have been imported.
        /// </summary>
        public override void OnSettingsHaveImported()
        {
            base.OnSettingsHaveImported();

            // Only refreshes when the base import reports the settings were both imported and
            // updated, so an import that changed nothing leaves the open window alone.
            if (hasSettingsBeenImportedAndUpdated)
            {
                RefreshOtm();
            }
        }

        /// <summary>
        /// Re-populates the bindings when the Quick Key settings have been imported.
        /// </summary>
        public void RefreshOtm()
        {
            // Check if Add-In is open before any UI Changes.
            string uiWindow = UiActionConstants.OfficeToolsManager;
            // Nothing is sent unless the tools manager window is open, so a closed window is never
            // forced open or sent data.
            if (bridge.IsUiWindowOpen(uiWindow, true))
            {
                // send UI Window request for Refresh Otm by passing dummy object
                string receiverType = StorageItemIds.OtmRefresh;
                // The receiver reacts to the OtmRefresh id alone; the payload is a placeholder
                // with no content.
                object valueSent = new object();
                bridge.SendSessionDataToOpenUiWindow(receiverType, valueSent);
            }
        }
    }
}
