using MITEZA.ExcelAutomation;
using FENDALIO.Exceptions;
using FENDALIO.ExcelLinking.FitToShape;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.UsageTracking;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using System;
using System.Runtime.InteropServices;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// A specialized Automation Action for Excel related operations.
    /// </summary>
    public class FitToWordShapeAutomationAction : BaseExcelAutomationAction
    {
        ExcelAutomationContext _automationContext;
        /// <summary>
        /// Only this constructor sets the context; PreAutomationTasks dereferences it.
        /// </summary>
        public FitToWordShapeAutomationAction(ExcelAutomationContext context) : base(context.ExcelApplication, "FitToWordShape", "LINKING")
        {
            _automationContext = context;
        }

        public FitToWordShapeAutomationAction(Func<bool> specializedTestFunction) : base(specializedTestFunction, "FitToWordShape", "LINKING")
        {

        }

        #region Main processing engine, collection AND non-collection

        protected override void PreAutomationTasks()
        {
            // The user confirms the no-undo warning before any checks run; declining cancels
            // silently.
            if(!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }

            base.PreAutomationTasks();
        }

        /// <summary>
        /// Fits the current selection to the target shape.
        /// </summary>
        protected override void AutomationTask()
        {
            // Resizes the selected range to fit the target shape.
            FitToWordShapeUtils.Default.FitSelectionToShape(_app);
        }
        #endregion

        #region Error handling fixups

        protected override void HandleExceptions(Exception e)
        {
            if (e is ExcelFitToShapeExcelRangeLimitException)
            {
                // Fit to Shape resizing beyond Excel range limit.
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_FitToWordShape_RangeLimitExceededErrorMsg, ToastNotificationType.WARNING);
            }
            // Perform fit to shape on a protected sheet fails with 0x800A03EC. There is no specific exception for it.
            else if (e is COMException && (e as COMException).ErrorCode == -2146827284)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_RunCommandOnProtectedSheetWarning, ToastNotificationType.ERROR);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }
        #endregion
    }
}
