/*
 * Opens the Empower agenda through the bridge after the base readiness check.
 */
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class OpenAgendaAutomationAction : EmpowerAutomationAction
    {
        public OpenAgendaAutomationAction(PowerPointAutomationContext context)
            : base(context, "EmpowerAgenda")
        {
        }

        protected override void AutomationTask()
        {
            Bridge.OpenAgenda();
        }
    }
}
