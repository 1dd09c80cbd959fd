/*
 * Runs an automatic settings backup when the shared backup-eligibility check passes. It builds an
 * Export with no export information and true as its second argument, then calls ExportFile once. A
 * false result only raises a warning toast; nothing is retried or thrown, and exceptions go to the
 * base handler unchanged.
 */
using MITEZA.Localization;
using FENDALIO.Notification.ToastNotification;
using System;
using FENDALIO.Settings;
using FENDALIO.Interfaces;

namespace FENDALIO.OfficeAutomation
{
    public class AutoBackUpSettingsAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the AutoBackUpSettingsAutomationAction class.
        /// </summary>
        public AutoBackUpSettingsAutomationAction() : 
            base("AutoBackUpSettings", "SETTINGS",
                true, false, false, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            // When the check fails, the action ends silently with no toast.
            if (AutoBackupSettingsInformation.Instance.IsEligibleToAutoBackup())
            {
                var export = new Export(null, true);
                if (!export.ExportFile())
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.AutoBackupFailedMessage, ToastNotificationType.Warning);
                }
            }
        }

        protected override void HandleExceptions(Exception e)
        {
            base.HandleExceptions(e);
        }
    }
}
