/*
 * Exports settings on a direct call, using the current export information from the shared
 * ImportAndExportInformation instance and false as Export's second argument. The boolean result of
 * ExportFile picks a success or a warning toast. Any exception reaching HandleExceptions is first
 * given to the base handler and then replaced by ExportActionFailedException.
 */
using FENDALIO.Exceptions;
using MITEZA.Localization;
using FENDALIO.Notification.ToastNotification;
using System;
using FENDALIO.Settings;
using FENDALIO.Interfaces;

namespace FENDALIO.OfficeAutomation
{
    public class ExportSettingsAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the ExportSettingsAutomationAction class.
        /// </summary>
        public ExportSettingsAutomationAction() : 
            base("ExportSettings", "SETTINGS",
                true, true, false, true, true, OfficeAutomationActionType.DirectCall)
        {
        }

        /// <summary>
        /// Runs the automation action based the defined automation task.
        /// </summary>
        protected override void AutomationTask()
        {
            var export = new Export(ImportAndExportInformation.Instance.GetExportInformation(), false);

            bool exportSuccessful = export.ExportFile();

            if (exportSuccessful)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_ExportSuccess, ToastNotificationType.Success);
            }
            else
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_ExportFailed, ToastNotificationType.Warning);
            }
        }

        protected override void HandleExceptions(Exception e)
        {
            base.HandleExceptions(e);
            // Once the base handler returns, the original exception is replaced, so callers see
            // ExportActionFailedException rather than the underlying error.
            throw new ExportActionFailedException();
        }
    }
}
