/*
 * Opens the Empower design check through the bridge once the base readiness check passes.
 */
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class OpenDesignCheckAutomationAction : EmpowerAutomationAction
    {
        public OpenDesignCheckAutomationAction(PowerPointAutomationContext context)
            : base(context, "EmpowerDesignCheck")
        {
        }

        protected override void AutomationTask()
        {
            Bridge.OpenCdCheck();
        }
    }
}
