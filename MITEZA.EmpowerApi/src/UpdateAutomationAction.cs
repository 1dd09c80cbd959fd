/*
 * Asks Empower to check for updates. CanExecute returns false until the initialized callback has
 * reported an update notification mode.
 */
using MITEZA.PowerPointAutomation;
using MITEZA.Empower;

namespace MITEZA.EmpowerApi
{
    public class UpdateAutomationAction : EmpowerAutomationAction
    {
        public UpdateAutomationAction(PowerPointAutomationContext context)
            : base(context, "EmpowerUpdate")
        {
        }
        protected override bool CanExecute()
        {
            bool result = false;
            // Once a mode is known, a missing or not-ready bridge throws
            // EmpowerNotEnabledException instead of returning false.
            if (EmpowerInitializedCallback.Instance.UpdateNotificationMode != null)
            {
                if (Bridge != null && Bridge.IsEmpowerReady())
                {
                    result = true;
                }
                else
                {
                    throw new EmpowerNotEnabledException();
                }
            }
            return result;
        }

        protected override void AutomationTask()
        {
            Bridge.CheckForUpdates();
        }
    }
}
