/*
 * Signals and reacts to a settings import through a boolean flag held in a named shared-memory
 * clipboard. SettingsImported writes true to that flag. OnSettingsHaveImported, subscribed through
 * Initialize, rebuilds or invalidates the style, cycle and quick-key caches and then notifies
 * CoreSettings and PubSub subscribers. Initialize is protected, so a subclass must call it before
 * any notification is handled, and Dispose removes the subscription and releases the flag.
 */
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Settings;
using MITEZA.PubSub;
using MITEZA.Settings.QuickKeySettings;
using System;

namespace MITEZA.Settings
{
    public class SettingsSynchronizer : IDisposable
    {
        protected bool hasSettingsBeenImportedAndUpdated;

        protected PubSubSharedMemoryClipboard _settingsHaveImportedFlag =
        new PubSubSharedMemoryClipboard("VALVOTRA.OfficeTools.SettingsImported", 100, 100, 1000, SharedClipboardFormat.Bool);

        protected void Initialize()
        {
            _settingsHaveImportedFlag.Subscribe(OnSettingsHaveImported);
        }

        public void SettingsImported()
        {
            hasSettingsBeenImportedAndUpdated = true;
            _settingsHaveImportedFlag.SetClipboardData(hasSettingsBeenImportedAndUpdated);
        }

        public virtual void OnSettingsHaveImported()
        {
            if (_settingsHaveImportedFlag.DataAvailable)
            {
                // The caches are refreshed before CoreSettings and the broadcast run, so
                // subscribers that rebuild their own state read the imported settings.
                StylesManager.Instance.RebuildCache();
                ExcelCycleManager.Instance.Invalidate();
                PowerpointCycleManager.Instance.InvalidateCache();
                PowerPointQuickKeyManager.Instance.InvalidateBindings();
                WordQuickKeyManager.Instance.InvalidateBindings();
                ExcelQuickKeyManager.Instance.InvalidateBindings();

                hasSettingsBeenImportedAndUpdated = true;

                ////Allow our subscribers to do their own caching - needed for addins that use these settings.
                CoreSettings.Instance.OnSettingsImported();
                PubSubManager.NotifyBroadcast("General:SettingsImported", this);
            }
            else
            {
                // A notification with no data available marks the import as not applied and
                // refreshes nothing.
                hasSettingsBeenImportedAndUpdated = false;
            }
        }

        public virtual void Dispose()
        {
            _settingsHaveImportedFlag.Unsubscribe(OnSettingsHaveImported);
            _settingsHaveImportedFlag.Clear();
            _settingsHaveImportedFlag.Dispose();
        }
    }
}
