/*
 * CanExecute and PreAutomationTasks both ask a selection link manager whether the selection holds
 * linked objects. CanExecute discards its manager each time, while the one created in
 * PreAutomationTasks is reused by AutomationTask. The links are removed only after a Yes/No
 * confirmation. CleanUp disposes the manager and the destinations it returned.
 */
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Localization;
using FENDALIO.Notification;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using MITEZA.Linking.Helper;
using MITEZA.PowerPointAutomation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MITEZA.PowerPointLinkingApi
{
    /// <summary>
    /// Unlinks the currently selected links
    /// </summary>
    public class UnlinkActivePowerPointSelectionAutomationAction : PowerPointAutomationAction
    {
        private SelectionLinkManager _selectionLinkManager;
        private List<ILinkDestination> _linkDestinations;

        private SelectionLinkManager CurrentSelectionLinkManager
        {
            get
            {
                if (_selectionLinkManager == null)
                {
                    // Bound to the selection active when first read; resetting the field to null
                    // makes the next read use the current selection.
                    _selectionLinkManager = SelectionLinkManager.GetForActiveSelection(Application);
                }

                return _selectionLinkManager;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="app">Application</param>
        public UnlinkActivePowerPointSelectionAutomationAction(ApplicationWrapper app)
            : base(app, "UnlinkSelection", "LINKING", true, true, true)
        {
        }

        /// <summary>
        /// determine whether this action can run
        /// </summary>
        /// <returns>Boolean</returns>
        protected override bool CanExecute()
        {
            bool canExecute = false;

            try
            {
                // The button is disabled when the selection holds no links.
                if (CurrentSelectionLinkManager.ContainsLinkedObjects())
                {
                    canExecute = true;
                }
            }
            finally
            {
                // Disposing in finally keeps the manager from outliving the check, whether
                // ContainsLinkedObjects returns or throws.
                if (_selectionLinkManager != null)
                {
                    _selectionLinkManager.Dispose();
                }

                _selectionLinkManager = null;
            }

            return canExecute;
        }

        /// <summary>
        /// Method implements all the procedure to be followed before going to AutomationTask.
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // A new manager is created here for the selection as it stands when the action runs,
            // and AutomationTask keeps using it.
            if (!CurrentSelectionLinkManager.ContainsLinkedObjects())
            {
                throw new InvalidSelectionForUnlinkException();

            }
        }

        protected override void AutomationTask()
        {
            base.AutomationTask();
            _linkDestinations = CurrentSelectionLinkManager.GetLinkedObjects();
            if (_linkDestinations.Count > 0)
            {
                // Answering No throws a cancel exception before any destination is unlinked, so a
                // declined prompt changes nothing.
                if (OfficeMessageBox.Instance.ShowPure(ResourceStrings.UnlinkConfirmationMessage, ResourceStrings.General_General_CompanyName, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    throw new AutomationActionCanceledException();
                }
                // Each destination is unlinked first, and the whole list is unhighlighted
                // afterwards.
                foreach (ILinkDestination destination in _linkDestinations)
                {
                    destination.Unlink();
                }
                BaseHighlightLinkedItemsHelper.UnHighlightLinks(_linkDestinations);
            }
        }

        public override void CleanUp()
        {
            if (_selectionLinkManager != null)
            {
                _selectionLinkManager.Dispose();
                _selectionLinkManager = null;
            }
            if (_linkDestinations != null)
            {
                // Also runs after a declined prompt, since the list was already filled.
                _linkDestinations.DisposeAndClear();
            }
            base.CleanUp();
        }

        /// <summary>
        /// Adds no handling of its own; exceptions go to the base implementation.
        /// </summary>
        protected override void HandleExceptions(Exception e)
        {
            base.HandleExceptions(e);
        }
    }
}
