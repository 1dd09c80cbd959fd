/*
 * Imports settings on a direct call from the current import information, optionally into a
 * SettingsInformation given to the constructor. AutomationTask catches its own failures and shows
 * them as toasts. PostAutomationTasks publishes true on a named shared-memory clipboard, and
 * CleanUp clears and disposes that clipboard before running the base clean-up.
 */
using FENDALIO.Exceptions;
using FENDALIO.IPC.SharedMemory;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Utilities.Helper;
using System;
using FENDALIO.Interfaces;
using FENDALIO.Settings;

namespace FENDALIO.OfficeAutomation
{
    public class ImportSettingsAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// Null unless passed to the constructor; handed unchanged to
        /// OfficeSettingsHelper.ImportSettings.
        /// </summary>
        private SettingsInformation _settings;
        /// <summary>
        /// ImportLatestAutobackupFromServerAutomationAction uses the same channel name, so both
        /// actions write to one named shared-memory clipboard.
        /// </summary>
        private SharedMemoryClipboard _settingsHaveImportedFlag = new PubSubSharedMemoryClipboard(
            "VALVOTRA.OfficeTools.SettingsImported", 
            100, 
            100,
            1000);

        /// <summary>
        /// Initializes a new instance of the ImportSettingsAutomationAction class.
        /// </summary>
        public ImportSettingsAutomationAction(SettingsInformation settings = null) : 
            base("ImportSettings", "SETTINGS",
                true, true, false, true, true, OfficeAutomationActionType.DirectCall)
        {
            this._settings = settings;
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            try
            {
                OfficeSettingsHelper.ImportSettings(ImportAndExportInformation.Instance.GetImportInformation(), this._settings);

                ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_ImportSuccess, ToastNotificationType.Success);
            }
            catch (Exception e)
            {
                // Any exception from the import or the success toast is caught here and shown by
                // its message as a warning, instead of being rethrown from this method.
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Warning);
            }
        }

        protected override void PostAutomationTasks()
        {
            _settingsHaveImportedFlag.SetClipboardData(true);
        }

        protected override void HandleExceptions(Exception e)
        {
            // A missing import file is only logged here, but it is not ImportFileInvalidException,
            // so it also reaches the base handler below.
            if (e is ImportFileNotFoundException)
            {
                Logger.Default.Error(e.Message);
            }

            if (e is ImportFileInvalidException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Import_InvalidFile, ToastNotificationType.Warning);
            }
            else
            {
                base.HandleExceptions(e);
            }
            // Once the branches above return, the original exception is replaced, so callers see
            // ImportActionFailedException.
            throw new ImportActionFailedException();
        }
        
        public override void CleanUp()
        {
            // Clear runs while the clipboard is still live, before Dispose releases it.
            _settingsHaveImportedFlag.Clear();
            _settingsHaveImportedFlag.Dispose();
            base.CleanUp();
        }
    }
}
