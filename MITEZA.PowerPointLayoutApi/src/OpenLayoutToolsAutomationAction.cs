/*
 * Opens the layout tools task pane. If the task pane manager already has a pane under the
 * "OpenLayoutsTool" key, that pane is made visible. Otherwise a new PresentationToolsView is built
 * from the shared adapter factory and shown as a task pane LAYOUTPANE_WIDTH wide. The
 * PowerPointUiComBridge created in the constructor is disposed in CleanUp before the base clean-up
 * runs.
 */
using FENDALIO.OfficeAutomation;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Exceptions;

using MITEZA.OfficeUi.Core;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.UiOfficeComBridge;
using MITEZA.PowerPointLayoutUi;
using MITEZA.PowerPointAutomation;

namespace MITEZA.PowerPointLayoutApi
{
    public class OpenLayoutToolsAutomationAction : OfficeAutomationAction
    {
        private PowerPointUiComBridge _bridge = null;
        /// <summary>
        /// Width passed only when a new pane is created; an existing pane keeps whatever width it
        /// has.
        /// </summary>
        private const int LAYOUTPANE_WIDTH = 330;

        public OpenLayoutToolsAutomationAction(ApplicationWrapper application)
            : base("OpenLayoutsTool", "LAYOUT", true, true, true, true, true)
        {
            this._bridge = new PowerPointUiComBridge(application);
        }

        protected override void AutomationTask()
        {
            Microsoft.Office.Tools.CustomTaskPane layoutToolsTaskPane;

            // The same key is passed to ShowOfficeFormInTaskPane below, so both strings must stay
            // identical.
            bool exists = TaskPaneManager.Instance.TryGetExistingTaskPane(
                "OpenLayoutsTool", out layoutToolsTaskPane);

            if (exists)
            {
                // show
                if (!layoutToolsTaskPane.Visible)
                {
                    // Visible is only set when the pane is hidden, so a pane that is already
                    // showing is left untouched.
                    layoutToolsTaskPane.Visible = true;
                }
            }
            else
            {
                // we don't need to keep a reference to the taskpane because the manager will manage the lifetime of the pane
                PresentationToolsView formHost = new PresentationToolsView(PresentationToolsAdapterFactory.Instance);

                formHost.ShowOfficeFormInTaskPane("OpenLayoutsTool", LAYOUTPANE_WIDTH);
            }
        }

        public override void CleanUp()
        {
            if (_bridge != null)
                this._bridge.Dispose();
            base.CleanUp();
        }
    }
}
