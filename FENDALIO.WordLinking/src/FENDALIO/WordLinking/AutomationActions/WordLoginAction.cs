/*
 * Runs the login action through the Word UI add-in unless the user is already logged in. It
 * creates a named system event under a fresh GUID and passes that name to the add-in's async login
 * call. It then blocks until the event is signalled.
 */
using System;
using System.Threading;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.WordAutomation;

namespace FENDALIO.WordLinking.AutomationActions
{
    public class WordLoginAction: ComBridgeAutomationAction
    {
        public WordLoginAction(WordAutomationContext context) : base(context, "Login", "CORE")
        {
        }

        protected override bool CanExecute()
        {
            return true;
        }

        public override void Execute()
        {
            if (CoreSettings.Instance.IsLoggedIn)
                return;

            // A missing add-in yields false, which this cast turns into null, so the action ends
            // without waiting.
            var userInterface = GetUserInterfaceAddIn() as IGObleViaWord;
            if (userInterface != null)
            {
                var guid = Guid.NewGuid().ToString();

                //wait for the login event to complete
                using (var newEventHandle = new EventWaitHandle(false, EventResetMode.AutoReset, guid))
                {
                    //send the event, once the event exists, so a quick signal is not lost
                    userInterface.InvokeAsyncAction(UiActionConstants.Login, guid);

                    // Waits with no timeout, so this thread stays blocked until the add-in signals
                    // the event.
                    newEventHandle.WaitOne();
                }
            }
        }
    }
}
