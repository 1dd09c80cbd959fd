/*
 * Shows the document tools task pane. A pane already registered under the action's type id is made
 * visible again; otherwise a new view is created and hosted in a task pane.
 */
using Microsoft.Office.Tools;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.OfficeUi.Core;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentToolsUi;

namespace MITEZA.WordDocumentToolsApi
{
    public class LaunchDocumentToolsAutomationAction : FENDALIO.OfficeAutomation.OfficeAutomationAction
    {
        /// <summary>
        /// Width used only when the pane is first created; an existing pane is not resized here.
        /// </summary>
        private const int DOCUMENTPANE_WIDTH = 330;

        public LaunchDocumentToolsAutomationAction(WordAutomationContext applicationContext) :
            base("LaunchDocumentToolsPanel", "LAYOUT", true, true, true, true, true)
        {
        }
        /// <summary>
        /// Displays the Document Tools Pane
        /// </summary>
        protected override void AutomationTask()
        {
            if (MITEZA.OfficeToolsTaskPane.TaskPaneManager.Instance.TryGetExistingTaskPane(_activityTypeId,
                    out CustomTaskPane existingDocToolsPane))
            {
                if (!existingDocToolsPane.Visible) existingDocToolsPane.Visible = true;
            }
            else
            {
                // The factory singleton's CreateAdapter throws until Initialize has received an
                // application wrapper.
                new DocumentToolsView(DocumentToolsAdapterFactory.Instance).ShowOfficeFormInTaskPane(_activityTypeId,
                    true, DOCUMENTPANE_WIDTH);
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
