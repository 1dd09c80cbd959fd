/*
 * A highlight action limited to the links in the current selection. A SelectionLinkManager is
 * created lazily and supplies the linked objects to the shared highlight base class. A selection
 * without linked items is rejected before the task by throwing
 * InvalidSelectionForHighlightException. CleanUp disposes the manager.
 */
using FENDALIO.Exceptions;
using FENDALIO.Linking.Interfaces;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using System.Collections.Generic;

namespace MITEZA.PowerPointLinkingApi
{
    public class HighlightPowerPointSelectionLinksAutomationAction : HighlightPowerPointLinksAutomationAction
    {
        private SelectionLinkManager _selectionLinkManager;

        /// <summary>
        /// Created on first access from the active selection; the same instance serves both the
        /// pre-task check and GetLinkedObjects.
        /// </summary>
        private SelectionLinkManager CurrentSelectionLinkManager
        {
            get
            {
                if (_selectionLinkManager == null)
                {
                    _selectionLinkManager = SelectionLinkManager.GetForActiveSelection(Application);
                }
                return _selectionLinkManager;
            }
        }


        public HighlightPowerPointSelectionLinksAutomationAction(ApplicationWrapper app) :
            base(app, "HighlightLinksSelection")
        {
        }

        protected override List<ILinkDestination> GetLinkedObjects()
        {
            return CurrentSelectionLinkManager.GetLinkedObjects();
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Throws before the automation task, so no undo entry is started and no prompt is
            // shown for an empty selection.
            if (!CurrentSelectionLinkManager.ContainsLinkedObjects())
            {
                throw new InvalidSelectionForHighlightException(ResourceStrings.PowerPoint_Linking_HighlightSelectionNoLinkedItems);
            }

        }

        /// <summary>
        /// Disposes the selection manager before the base cleanup.
        /// </summary>
        public override void CleanUp()
        {
            if(_selectionLinkManager != null)
            {
                _selectionLinkManager.Dispose();
                _selectionLinkManager = null;
            }
            base.CleanUp();
        }
    }
}
