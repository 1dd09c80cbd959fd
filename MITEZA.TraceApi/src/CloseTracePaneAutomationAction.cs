/*
 * Closes the trace tool that matches the current trace mode setting: either the task pane
 * registered under the tag LaunchTracePrecedents, or the basic trace window.
 */
using LanbeLio.Excel.Trace;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.OfficeToolsTaskPane;

namespace MITEZA.TraceApi
{
    public class CloseTracePaneAutomationAction : OfficeAutomationAction
    {
        public CloseTracePaneAutomationAction(ExcelAutomationContext context)
            : base("CloseTrace", "PRODUCTIVITY", true, true, true, true, true, OfficeAutomationActionType.MinimumTimeElapsed)
        { }
        protected override void AutomationTask()
        {
            // Only TraceToolMode.Advanced uses the task pane; every other mode value takes the
            // basic-window branch.
            if (CoreSettings.Instance.TraceToolMode == TraceToolMode.Advanced)
            {
                // close advanced formula auditing tool
                TaskPaneManager.Instance.CloseTaskPane("LaunchTracePrecedents");
            }
            else
            {
                // close basic formula auditing tool
                TraceForm.EnsureCloseWindow(false);
            }
        }
    }
}
