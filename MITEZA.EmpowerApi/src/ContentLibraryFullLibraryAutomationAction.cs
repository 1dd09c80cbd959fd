/*
 * Opens the Empower library in its advanced view; the base PreAutomationTasks throws first if the
 * bridge is missing or not ready.
 */
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class ContentLibraryFullLibraryAutomationAction : EmpowerAutomationAction
    {
        public ContentLibraryFullLibraryAutomationAction(PowerPointAutomationContext context)
            : base(context, "EmpowerContentLibraryFullLibrary")
        {
        }

        protected override void AutomationTask()
        {
            Bridge.OpenLibrary(FENDALIO.Interfaces.Empower.LibraryView.AdvancedLibrary);
        }
    }
}
