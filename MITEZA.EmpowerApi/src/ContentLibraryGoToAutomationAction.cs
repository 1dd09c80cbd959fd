/*
 * Opens the Empower library in its go-to view, after the base class has confirmed the bridge is
 * ready.
 */
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class ContentLibraryGoToAutomationAction : EmpowerAutomationAction
    {
        public ContentLibraryGoToAutomationAction(PowerPointAutomationContext context)
            : base(context, "EmpowerContentLibraryGoTo")
        {
        }

        protected override void AutomationTask()
        {
            Bridge.OpenLibrary(FENDALIO.Interfaces.Empower.LibraryView.LibraryGoTo);
        }
    }
}
