/*
 * Opens Empower's presentation settings through the bridge after the base readiness check.
 */
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class OpenPresentationSettingsAutomationAction : EmpowerAutomationAction
    {
        public OpenPresentationSettingsAutomationAction(PowerPointAutomationContext context) : base(context, "EmpowerContentLibraryPresentationSettings")
        {
        }

        protected override void AutomationTask()
        {
            Bridge.OpenPresentationSettings();
        }
    }
}
