/*
 * Asks the trace user interface to take focus by broadcasting TraceUiEnsureFocus, scoped to this
 * Excel application's handle string, with this action as sender and no message payload.
 */
using MITEZA.ExcelAutomation;
using MITEZA.Trace;
namespace MITEZA.TraceApi
{
    public class FocusOnTraceUiAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {
        public FocusOnTraceUiAutomationAction(ExcelAutomationContext context)
            : base(context, "LaunchTracePrecedents", "PRODUCTIVITY")
        { }

        protected override void AutomationTask()
        {
            TraceEventManager.NotifyScopedBroadcast(
                    App.Handle.ToString(),
                    EventHubEventNames.TraceUiEnsureFocus,
                    this,
                    null
                );
        }
    }
}
