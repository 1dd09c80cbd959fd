/*
 * Starts an automation action's Execute lifecycle, optionally running a caller-supplied pre-test
 * first.
 */
namespace FENDALIO.Automation
{
    public class AutomationActionInvoker
    {
        public static void ExecuteAction(AutomationAction action, IAutomationActionTest additionalPreTest)
        {
            // An exception from the test propagates, so the action never executes.
            additionalPreTest.ExecuteTest();
            action.Execute();
        }

        public static void ExecuteAction(AutomationAction action)
        {
            action.Execute();
        }
    }
}
