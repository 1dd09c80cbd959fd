/*
 * Opens the Empower library in whichever view the caller chooses, under a caller-supplied activity
 * name.
 */
using FENDALIO.Interfaces.Empower;
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class OpenLibraryAutomationAction : EmpowerAutomationAction
    {
        private LibraryView _view;

        public OpenLibraryAutomationAction(PowerPointAutomationContext context, LibraryView view, string activityType, bool canRunWithoutPresentation = false)
            : base(context, activityType)
        {
            // Passed to the base property; the default of false keeps the base class's behavior
            // when no presentation is open.
            CanRunWithoutPresentation = canRunWithoutPresentation;
            _view = view;
        }

        protected override void AutomationTask()
        {
            Bridge.OpenLibrary(_view);
        }
    }
}
