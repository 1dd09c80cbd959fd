/*
 * Base action for Excel-side automation. Each constructor passes the activity type and category to
 * OfficeAutomationAction with all five flags set to true. One constructor stores an Excel
 * Application and the other a test function, and both are kept for subclasses. Before the task
 * runs, an active workbook marked final stops the action. When an exception is thrown, a user
 * cancel is dropped silently, a missing-shape case shows a warning toast, and anything else goes
 * to the base handler.
 */
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.UsageTracking;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using System;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// A specialized Automation Action for Excel related operations.
    /// </summary>
    public class BaseExcelAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// Constructor specifying all settings
        /// </summary>
        /// <param name="app"></param>
        /// <param name="activityType"></param>
        /// <param name="category"></param>
        public BaseExcelAutomationAction(Application app, string activityType, string category)
            : base(activityType,category,true,true,true,true,true)
        {
            // Only this constructor sets _app, so only actions built with an Application get the
            // final-workbook check in PreAutomationTasks.
            _app = app;
        }

        public BaseExcelAutomationAction(Func<bool> specializedTestFunction, string activityType, string category)
            : base(activityType, category, true, true, true, true, true)
        {
            _specializedTestFunction = specializedTestFunction;
        }

        #region Pre-processing & post-processing

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // The test-function constructor leaves _app null, so actions built that way skip the
            // final-state check entirely.
            if (_app != null)
            using (Workbook workBook = _app.GetActiveWorkbook())
            {
                // Final is compared with true, so any value other than true lets the action go
                // ahead.
                if(workBook.Final == true)
                {
                    throw new ExcelMarkedAsFinalStateException();
                }
            }

        }
        #endregion
        #region Error handling fixups
        /// <summary>
        /// The order of the checks matters: a cancel returns before any toast or base handling can
        /// run.
        /// </summary>
        protected override void HandleExceptions(Exception e)
        {
            if (e is AutomationActionCanceledException)
            {
                // Not an erro because user canceled, just exit
                return;
            }
            // User tried to use Fit to Shape with a table in the selection.
            else if (e is NoTablesInSelectionException)
            {
                // This case shows only a warning toast and does not call the base handler.
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_FitToWordShape_NoShapeSelectedErrorMsg, ToastNotificationType.WARNING);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }
        #endregion

        protected Application _app;
        /// <summary>
        /// Stored for subclasses; nothing in this class reads it.
        /// </summary>
        protected Func<bool> _specializedTestFunction;
    }
}
