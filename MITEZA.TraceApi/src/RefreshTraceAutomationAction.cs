/*
 * Asks an open advanced trace pane to refresh its current trace. PreAutomationTasks throws for no
 * active workbook, a final or structure-protected workbook, or a protected active worksheet.
 * Unlike the launch actions, it checks neither edit mode nor the active cell.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelAutomation;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.Trace;

namespace MITEZA.TraceApi
{
    public class RefreshTraceAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {
        public RefreshTraceAutomationAction(ExcelAutomationContext context)
            : base(context, TraceGuidHelper.RefreshTraceTaskPaneTag, "PRODUCTIVITY")
        { }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (!App.HasActiveWorkbook())
                throw new ActiveWorkbookDoesNotExistException();

            using (var wb = App.GetActiveWorkbook())
            {
                if (wb.Final)
                    throw new ExcelMarkedAsFinalStateException();

                if (wb.IsStructureProtected)
                    throw new ProtectedWorkbookException();

                // When there is no active worksheet, the protection check is skipped.
                if (wb.TryGetActiveWorksheet(out var worksheet))
                    using (worksheet)
                    {
                        if (worksheet.IsProtected)
                            throw new ProtectedWorksheetException();
                    }
            }
        }

        protected override void AutomationTask()
        {
            // The refresh is broadcast only when the shared trace pane exists and is visible;
            // otherwise the action does nothing. The message carries null rather than a trace
            // type.
            if (TaskPaneManager.Instance.TryGetExistingTaskPane(TraceGuidHelper.LaunchTracePrecedentsTaskPaneTag, out var taskPane)
                && taskPane.Visible)
            {
                TraceEventManager.NotifyScopedBroadcast(
                        App.Handle.ToString(),
                        EventHubEventNames.TraceUiRefreshTrace,
                        this,
                        new PubSub.Message(null)
                    );
            }
        }
    }
}
