/*
 * Offers to import the user's most recent server autobackup of settings. Execute skips the usual
 * automation task, calls ImportAutobackupSettings directly, and logs any exception instead of
 * throwing it. After a Yes answer, the server config and the shared setting for the newest backup
 * oid are imported, the shared imported flag is raised and a success toast is shown.
 */
using System;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using MITEZA.Localization;
using System.Windows.Forms;
using MITEZA.SharedSettings;
using MITEZA.OfficeUi.ConfirmationDialog;
using MITEZA.OfficeUi.Core;

namespace MITEZA.OfficeAutomation
{
    public  class ImportLatestAutobackupFromServerAutomationAction: OfficeAutomationAction
    {
        /// <summary>
        /// ImportSettingsAutomationAction uses the same channel name, so both actions write to one
        /// named shared-memory clipboard.
        /// </summary>
        private SharedMemoryClipboard _settingsHaveImportedFlag = new PubSubSharedMemoryClipboard("VALVOTRA.OfficeTools.SettingsImported", 100, 100, 1000);

        /// <summary>
        /// Initializes a new instance of the ImportLatestAutobackupFromServerAutomationAction class.
        /// </summary>
        public ImportLatestAutobackupFromServerAutomationAction() : 
            base("AutoBackUpSettings", "SETTINGS",
                true, false, false, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        public override void Execute()
        {
            try
            {
                ImportAutobackupSettings();
            }
            catch (Exception e)
            {
                // Only the message is logged. If the exception happens before the flag reset,
                // ImportLatestAutobackupSetting stays true.
                Logger.Default.Error("Error Importing Latest Autobackup Settings : " + e.Message);
            }
        }

        /// <summary>
        /// Launches the confirmation dialog asking whether to import the latest autobackup.
        /// </summary>
        /// <returns>Result of the click action.</returns>
        private DialogResult LaunchImportAutobackupConfirmationDialog()
        {
            DialogResult dialogResult;
            string reportName = ResourceStrings.ImportLatestAutobackup_Confirmation;
            // The view gets an empty string; its text comes from the view model built with the
            // confirmation message. The using block disposes the view once the result is read.
            using (ConfirmationDialogView confirmationDialogView = new ConfirmationDialogView(""))
            {
                confirmationDialogView.DataContext = new ConfirmationDialogViewModel(reportName);
                dialogResult = confirmationDialogView.ShowOfficeDialog();
            }
            
            return dialogResult;
        }

        /// <summary>
        /// Validates and Imports the latest backup file settings to the system.
        /// Also sends a success toast notification on successful import.
        /// </summary>
        public void ImportAutobackupSettings()
        {
            // Both conditions must hold; otherwise nothing runs and the flag keeps its value.
            if(CoreSettings.Instance.IsLoggedIn && CoreSettings.Instance.ImportLatestAutobackupSetting)
            {
                var isAutobackupDetailsFetched = AutoBackupSettingsInformation.Instance.GetAutobackupSettingsDetailsFromServer();
                if (isAutobackupDetailsFetched)
                {
                    var backupFileOid = AutoBackupSettingsInformation.Instance.GetMostRecentBackupFileOid();
                    // A null oid means there is no backup to offer, so no dialog appears, but the
                    // flag below is still cleared.
                    if(backupFileOid != null)
                    {
                        DialogResult dialogResult = LaunchImportAutobackupConfirmationDialog();
                        if (dialogResult == DialogResult.Yes)
                        {
                            var settingsImportPerformanceLogger = new MITEZA.Settings.PerformanceLogger.PerformanceLogger();
                            settingsImportPerformanceLogger.Start();
                            ImportingJsonInformation serverImportSettings = JsonUtilities.ParseJson<ImportingJsonInformation>(SharedSettingsManager.
                                Instance.GetServerSettingsConfigDetails(backupFileOid, false));
                            SettingsInformation settings = SharedSettingsManager.Instance.GetSharedSettingByOid(backupFileOid);
                            OfficeSettingsHelper.ImportSettings(serverImportSettings, settings);
                            // This is set only after ImportSettings returns, so a failing import
                            // raises neither the shared flag nor the success toast.
                            _settingsHaveImportedFlag.SetClipboardData(true);
                            ToastNotificationManager.Instance.Show(ResourceStrings.AutobackupSetting_ImportSuccess,
                               ToastNotificationType.Success);
                            settingsImportPerformanceLogger.LogAndResetStopwatch("Import Autobackup settings from server");
                        }
                        else
                        {
                            Logger.Default.Info("User chose not to import latest autobackup setting.");
                        }
                    }
                }
                // Reached after a fetch failure, a missing backup, a No answer or a finished
                // import, so the prompt is not offered again while the setting stays false.
                CoreSettings.Instance.ImportLatestAutobackupSetting = false;
            }
        }
        /// <summary>
        /// Dispose nulls the field, so a later CleanUp finds null and does nothing, skipping
        /// base.CleanUp as well.
        /// </summary>
        public void Dispose()
        {
            if (_settingsHaveImportedFlag != null)
            {
                _settingsHaveImportedFlag.Dispose();
                _settingsHaveImportedFlag = null;
            }
        }
        public override void CleanUp()
        {
            if (_settingsHaveImportedFlag != null)
            {
                _settingsHaveImportedFlag.Clear();
                _settingsHaveImportedFlag.Dispose();
                base.CleanUp();
            }
        }
    }
}
