/*
 * Runs the copy-with-link command as an automation action. CanExecute and PreAutomationTasks both
 * require the active workbook's selection to pass IsSelectionValidForCopy. When it does not,
 * PreAutomationTasks shows a toast and cancels; it also runs the optional test function.
 * AutomationTask passes the application and usage-tracking token to ExcelLinkManager.Copy.
 * HandleExceptions turns missing-file and protection errors into warning toasts, shows
 * clipboard-copy failures as info toasts, and passes other exceptions to the base class.
 */
using System;

using MITEZA.ExcelAutomation;
using MITEZA.Localization;

using FENDALIO.Interfaces;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;

using MITEZA.Utilities;

namespace FENDALIO.ExcelLinking
{
    public class CopyAutomationAction : ExcelStateValidationAutomationAction
    {
        public CopyAutomationAction(ExcelAutomationContext context)
            : base(context, "CopyWithLink", ActionCategoryEnum.LINKING.ToString()) { }

        public CopyAutomationAction(ExcelAutomationContext context, Func<bool> specializedTestFunction)
            : base(context, specializedTestFunction, "CopyWithLink", ActionCategoryEnum.LINKING.ToString()) { }

        public CopyAutomationAction(ExcelAutomationContext context, string activityTypeId, string category, DestinationType dt = DestinationType.ClipboardExcel)
            : base(context, activityTypeId, category) { }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            using (Workbook workbook = this._app.GetActiveWorkbook(false))
            {
                // An invalid selection is reported to the user and ends the action through a
                // cancel exception, not an error.
                if (!ExcelLinkManager.IsSelectionValidForCopy(workbook))
                {
                    _automationContext.ToastNotificationManager.Show(ResourceStrings.Excel_Copy_SelectChartOrRangeFirst, ToastNotificationType.ErrorOrWarning);
                    throw new AutomationActionCanceledException();
                }
            }

            // A test function returning false aborts with a general exception carrying the
            // localized not-completed message.
            if (this._specializedTestFunction != null)
                if (!this._specializedTestFunction())
                    throw new Exception(ResourceStrings.CopyOperationNotCompletedError);
        }

        protected override bool CanExecute()
        {
            using (Workbook workbook = this._app.GetActiveWorkbook(false))
            {
                return ExcelLinkManager.IsSelectionValidForCopy(workbook);
            }
        }

        protected override void AutomationTask()
        {
            ExcelLinkManager.Copy(this._app, base._usageTrackingToken);
        }

        protected override void HandleExceptions(Exception e)
        {
            // These three exception types carry messages meant for users, so their own Message is
            // shown and nothing is rethrown.
            if (e is SourceFileNotFoundException
                || e is ProtectedWorkbookException
                || e is ProtectedWorksheetException)
            {
                _automationContext.ToastNotificationManager.Show(e.Message, ToastNotificationType.ErrorOrWarning);
                return;
            }

            // A range that cannot reach the clipboard is shown as an informational toast, not a
            // warning.
            if (e is CannotCopyRangeToClipboardException)
            {
                _automationContext.ToastNotificationManager.Show(e.Message, ToastNotificationType.InfoOrSuccess);
                return;
            }

            base.HandleExceptions(e);
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
