/*
 * Starts an Empower save through the bridge once the base readiness check in PreAutomationTasks
 * has passed.
 */
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class ContentLibrarySaveAutomationAction : EmpowerAutomationAction
    {
        public ContentLibrarySaveAutomationAction(PowerPointAutomationContext context) : base(context, "EmpowerContentLibrarySave")
        {
        }

        protected override void AutomationTask()
        {
            Bridge.StartSave();
        }
    }
}
