/*
 * Opens the Empower customizing tool. CanExecute requires the initialized callback to report
 * IsCdAdmin and the bridge to report ready, and returns false otherwise.
 */
using MITEZA.PowerPointAutomation;
using MITEZA.Empower;

namespace MITEZA.EmpowerApi
{
    public class OpenCustomizingToolAutomationAction : EmpowerAutomationAction
    {
        public OpenCustomizingToolAutomationAction(PowerPointAutomationContext context)
            : base(context, "EmpowerContentLibraryCustomizingTool")
        {
        }

        protected override bool CanExecute()
        {
            // Admin status comes from the cached singleton; the bridge is checked only after it
            // passes.
            if (EmpowerInitializedCallback.Instance.IsCdAdmin)
            {
                if (Bridge != null && Bridge.IsEmpowerReady())
                {
                    return true;
                }
            }
            
            return false;
        }

        protected override void AutomationTask()
        {
            Bridge.OpenCustomizing();
        }
    }
}
