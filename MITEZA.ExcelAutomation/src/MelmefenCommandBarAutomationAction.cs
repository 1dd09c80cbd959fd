using System;
using FENDALIO.Utilities.Helper;
using FENDALIO.Settings;
using FENDALIO.ExcelWrappers;
using FENDALIO.UsageTracking;
using MITEZA.ExcelWrappers;
using FENDALIO.Logging;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Automation action that executes a MELMEFEN command bar control
    /// </summary>
    public class MelmefenCommandBarAutomationAction : ExcelAutomationAction
    {
        protected Application _app;
        protected string _msoControlName;

        #region Constructors...
        /// <summary>
        /// Creates a new MELMEFEN command bar automation action
        /// </summary>
        /// <param name="context">automation context</param>
        public MelmefenCommandBarAutomationAction(ExcelAutomationContext context, string msoControlName, string activityType, string category)
          : base(context, activityType, category, false)
        {
            _app = context.ExcelApplication;
            _msoControlName = msoControlName;
        }
        #endregion

        #region Overriden methods
        protected override void AutomationTask()
        {
            try
            {
                // Runs only when the MELMEFEN plugin is enabled, its own quick keys are off, these
                // quick keys are on and the function is enabled for this Excel version, so the
                // command never runs twice.
                if (RegistryOfficeSettings.Default.IsMELMEFENPluginEnabled &&
                    !RegistryOfficeSettings.Default.IsMELMEFENQuickKeyEnabled &&
                    CoreSettings.Instance.EnableFENDALIOQuickKeys &&
                    RegistryOfficeSettings.Default.IsMelmefenFunctionEnabled(_app.Version))
                {
                    // Any failure is logged and does not reach the caller.
                    ExecuteCommandBar.ExecuteMelmefenExcelCommandBar(_msoControlName, _app, false, 1000);
                }
            }
            catch (Exception e)
            {
                FENDALIO.Logging.Logger.Default.Error(e);
            }
        }
        #endregion
    }
}
