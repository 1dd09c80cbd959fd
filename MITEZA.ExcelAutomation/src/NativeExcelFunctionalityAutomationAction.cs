/*
 * Runs a single native Excel ribbon control by its id and reports availability from that control's
 * enabled state. Both the run and the check read _msoControlName, which subclasses can change
 * between calls. Errors from running the control, and exceptions passed to HandleExceptions, are
 * discarded.
 */
using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Automation action that executes a native Excel control
    /// </summary>
    public class NativeExcelFunctionalityAutomationAction : ExcelAutomationAction
    {
        protected Application _app;
        protected string _msoControlName;

        #region Constructors...
        /// <summary>
        /// Creates a new native Excel functionality automation action
        /// </summary>
        /// <param name="context">automation context</param>
        public NativeExcelFunctionalityAutomationAction(ExcelAutomationContext context, string msoControlName, string activityType, string category)
          : base(context, activityType, category, false)
        {
            // The base constructor is given false for the readiness-test flag, and local
            // performance logging is turned off for these actions.
            _shouldLogActionPerformanceLocally = false;
            _app = context.ExcelApplication;
            _msoControlName = msoControlName;
        }
        #endregion

        #region Overriden methods
        protected virtual void ExecuteCommand()
        {
            using (CommandBars cbs = _app.CommandBars)
            {
                try
                {
                    // Any error from the control is swallowed, so a disabled or unknown id simply
                    // does nothing.
                    cbs.ExecuteMso(_msoControlName);
                }
                catch
                {
                }
            }
        }

        protected override void AutomationTask()
        {
            ExecuteCommand();
        }

        protected override void HandleExceptions(Exception e)
        { }


        protected override bool CanExecute()
        {
            using (CommandBars cbs = _app.CommandBars)
            {
                // True only when Excel reports the control as enabled.
                return cbs.GetEnabledMso(_msoControlName);
            }
        }
        #endregion
    }
}
