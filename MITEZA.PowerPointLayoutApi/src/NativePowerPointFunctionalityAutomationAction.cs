/*
 * Runs a built-in Office command, named by its Mso control id, through CommandBars.ExecuteMso as
 * the automation step. Any failure is either swallowed or turned into an AutomationActionException
 * with a localized invalid-selection message, depending on the silentFail flag.
 */
using MITEZA.Localization;
using System;
using FENDALIO.Exceptions;
using FENDALIO.OfficeWrappers;
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    public class NativePowerPointFunctionalityAutomationAction : PowerPointAutomationAction
    {
        protected ApplicationWrapper _application;

        protected string _msoControlName;

        private bool _failSilently;

        /// <summary>
        /// Forwards the readiness, locking, cache, activity and category settings to the base
        /// action and keeps the control id and failure mode.
        /// </summary>
        public NativePowerPointFunctionalityAutomationAction(ApplicationWrapper application, bool shouldRunAllReadinessTests, bool enableExcelInteractionLocking, string msoControlName, string activityTypeId, string category, bool enableExcelCache = false, bool silentFail = false)
            : base(application, activityTypeId, category, shouldRunAllReadinessTests, enableExcelInteractionLocking, enableExcelCache)
        {
            _application = application;
            _msoControlName = msoControlName;
            _failSilently = silentFail;
        }

        protected override void AutomationTask()
        {
            try
            {
                using (CommandBars commandBars = _application.CommandBars)
                {
                    commandBars.ExecuteMso(_msoControlName);
                }
            }
            catch (Exception)
            {
                // Whatever the cause of the failure, the user sees the same invalid-selection
                // message, and the original exception is not attached.
                if (!_failSilently)
                {
                    throw new AutomationActionException(ResourceStrings.PowerPoint_ExecuteNativeFunctionality_InvalidSelection);
                }
            }
        }
    }
}
