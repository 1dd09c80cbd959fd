/*
 * Opens the Set Scale dialog when shapes are selected in PowerPoint. PreAutomationTasks stores the
 * active window's selection, and AutomationTask shows SetScaleView only if that selection has a
 * shape range. The dialog is built from the presentation tools adapter rather than from the
 * selection. CleanUp disposes the COM bridge created in the constructor and the stored selection.
 */
using FENDALIO.Interfaces;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointLayoutUi.Sizing.SetScale;
using MITEZA.UiOfficeComBridge;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    public class LaunchSetScaleAutomationAction : PowerPointAutomationAction
    {
        private PowerPointUiComBridge _bridge;
        private SelectionWrapper _selection;
        private ApplicationWrapper _application;

        public LaunchSetScaleAutomationAction(
            ApplicationWrapper application) : 
            base(application, "LaunchSetScale", "LAYOUT", true, true, true)
        {
            _application = application;
            _bridge = new PowerPointUiComBridge(application);
        }

        /// <summary>
        /// The window wrapper is disposed on return; the selection is kept and disposed later in
        /// CleanUp.
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using (DocumentWindowWrapper pptDocumentWindow = application.ActiveWindow)
            {
                return pptDocumentWindow.Selection;
            }
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            _selection = GetCurrentSelection(base.Application);
        }

        protected override void AutomationTask()
        {
            // Without a selected shape the dialog is not opened.
            if ( _selection != null && _selection.HasShapeRange() )
            {
                using (SetScaleView newDialogWindow = new SetScaleView(PresentationToolsAdapterFactory.Instance))
                {
                    newDialogWindow.ShowOfficeDialog();
                }
            }
        }

        public override void CleanUp()
        {
            if (_bridge != null) { _bridge.Dispose(); }
            if (_selection != null) { _selection.Dispose(); }

            base.CleanUp();
        }
    }
}
