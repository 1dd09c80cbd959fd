/*
 * Resizes the current Excel selection to match a PowerPoint shape, as an automation action.
 * PreAutomationTasks first asks the user to accept that the step cannot be undone, and a refusal
 * cancels the action before the base pre-tasks run. AutomationTask passes the application to
 * FitToPptShapeUtils. HandleExceptions turns a closed PowerPoint, an exceeded range limit and one
 * COM error code into toasts.
 */
using System;
using System.Runtime.InteropServices;

using MITEZA.ExcelAutomation;
using MITEZA.Localization;

using FENDALIO.Exceptions;
using FENDALIO.ExcelLinking.FitToShape;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Interfaces;
using FENDALIO.ExcelWrappers.Utils;

namespace FENDALIO.ExcelLinking
{
    public class FitToPptShapeAutomationAction : BaseExcelAutomationAction
    {
        private ExcelAutomationContext _automationContext;
        public FitToPptShapeAutomationAction(ExcelAutomationContext context)
            : base(context.ExcelApplication, "FitToPptShape", ActionCategoryEnum.LINKING.ToString())
        {
            this._automationContext = context;
        }

        public FitToPptShapeAutomationAction(Func<bool> specializedTestFunction)
            : base(specializedTestFunction, "FitToPptShape", ActionCategoryEnum.LINKING.ToString()) { }     

        protected override void PreAutomationTasks()
        {
            // The confirmation comes before the base pre-tasks, so declining changes nothing.
            if (!this._automationContext.PromptManager.WarnAboutNoUndo())
                throw new AutomationActionCanceledException();

            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            FitToPptShapeUtils.Default.FitSelectionToPPTShape(this._app);
        }

        protected override void HandleExceptions(Exception e)
        {
            if (e is PowerPointNotOpenException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_FitToPPTShape_PowerPointNotOpenErrorMsg, ToastNotificationType.InfoOrSuccess);
                return;
            }
            if (e is ExcelFitToShapeExcelRangeLimitException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_FitToPptShape_RangeLimitExceededErrorMsg, ToastNotificationType.InfoOrSuccess);
                return;
            }
            // Only this COM error code is shown as the protected-sheet warning; any other
            // COMException goes to the base handler.
            if (e is COMException && (e as COMException).ErrorCode == -2146827284)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_RunCommandOnProtectedSheetWarning, ToastNotificationType.ErrorOrWarning);
                return;
            }

            base.HandleExceptions(e);
        }
    }
}
