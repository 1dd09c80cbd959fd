/*
 * Asks the Excel add-in to refresh its functions in the active cells, then blocks until the add-in
 * signals completion. The wait goes through a named event whose name is sent to the add-in.
 */
using WELRINIX.Clients.Office.Common;
using MITEZA.ExcelAutomation;
using MITEZA.UiOfficeComBridge;
using System;
using System.Threading;

namespace MITEZA.ExcelLinking.AutomationAction
{
    /// <summary>
    /// Refreshes the add-in functions in the active cells and waits until the refresh is signalled as done.
    /// </summary>
    public class RefreshObleViaFunctionsAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {
        public RefreshObleViaFunctionsAutomationAction(ExcelAutomationContext context)
            : base(context, "RefreshObleViaFunctions", "CORE")
        {
        }

        protected override void AutomationTask()
        {
            using (ExcelUiComBridge comBridge = new ExcelUiComBridge(App))
            {
                // A fresh GUID gives each run its own event name, so a signal from another run
                // cannot end this wait.
                string eventName = Guid.NewGuid().ToString();
                // The event starts unset and resets itself after one wait succeeds.
                using (EventWaitHandle refreshCompleted = new EventWaitHandle(false, EventResetMode.AutoReset, eventName))
                {
                    comBridge.RefreshActiveCells2(eventName);
                    CancellationTokenSource cancellationSource = new CancellationTokenSource();
                    // Nothing here cancels the token, so the wait ends when the event is set or
                    // when WaitWithMessagePump stops on its own. Pumping messages keeps the host
                    // responsive meanwhile.
                    CommonUtilities.WaitWithMessagePump(refreshCompleted, cancellationSource.Token, null);
                }
            }
        }
    }
}
