/*
 * Runs a built-in Word command, identified by its control name, through the application's command
 * bars. The constructor keeps the Word application from the context along with the control name.
 * When the action runs, any exception from ExecuteMso is replaced by an automation action
 * exception that carries a localized message.
 */
using FENDALIO.WordWrappers;
using MITEZA.WordWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.Exceptions;
using System;
using MITEZA.Localization;
using MITEZA.WordAutomation;

namespace MITEZA.WordOfficeToolsManagerApi
{
    public class NativeWordFunctionalityAutomationAction : WordAutomationAction
    {
        protected ApplicationWrapper _application;
        protected string _msoControlName;

        public NativeWordFunctionalityAutomationAction(WordAutomationContext applicationContext, string activityID, string category, string msoControlName, bool returnFocus = false)
            : base(applicationContext, activityID, category, true, returnFocus)
        {
            _application = applicationContext.WordApplication;
            _msoControlName = msoControlName;
        }

        protected override void AutomationTask()
        {
            try
            {
                // The command bars wrapper is disposed as soon as the command finishes, whether or
                // not it throws.
                using (CommandBars toolbar = _application.CommandBars)
                {
                    toolbar.ExecuteMso(_msoControlName);
                }
            }
            catch (Exception)
            {
                // The original exception is not passed on as an inner exception, so callers see
                // only the localized message.
                throw new FENDALIO.Exceptions.AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }
    }
}
