/*
 * Declares a check that AutomationActionInvoker runs before executing an action.
 */
namespace FENDALIO.Automation
{
    public interface IAutomationActionTest
    {
        void ExecuteTest();
    }
}
