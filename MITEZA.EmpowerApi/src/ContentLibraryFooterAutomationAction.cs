/*
 * Runs the content library footer command through PowerPoint's command bars as an Empower action.
 * CanExecute allows it only when the bridge reports ready and the active window's selection holds
 * a slide range. Any exception from ExecuteMso is logged and not rethrown.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointAutomation;

namespace MITEZA.EmpowerApi
{
    public class ContentLibraryFooterAutomationAction : EmpowerAutomationAction
    {
        private ApplicationWrapper _app;

        public ContentLibraryFooterAutomationAction(PowerPointAutomationContext context, ApplicationWrapper app) : base(context, "EmpowerContentLibraryFooter")
        {
            _app = app;
        }

        protected override bool CanExecute()
        {
            bool result = false;
            if (Bridge != null && Bridge.IsEmpowerReady())
            {
                // The window and selection wrappers are disposed before returning; result stays
                // false when the bridge is missing or not ready.
                using(DocumentWindowWrapper docWind = _app.ActiveWindow)
                {
                    using(SelectionWrapper selection = docWind.Selection)
                    {
                        result = selection.HasSlideRange();
                    }
                }
            }

            return result;
        }
        
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            try
            {
                using (var command = _app.CommandBars)
                {
                    command.ExecuteMso(PowerPointidMso.ContentLibraryFooter);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Default.Error(ex);
            }

        }
    }
}
