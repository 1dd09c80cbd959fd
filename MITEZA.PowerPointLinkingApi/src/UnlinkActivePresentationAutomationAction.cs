/*
 * Removes every link in the active presentation once the user confirms. A PresentationLinkManager
 * first answers in CanExecute, which disposes its instance in a finally block. It answers again in
 * PreAutomationTasks, and AutomationTask reuses that instance to collect the destinations. CleanUp
 * disposes the manager and those destinations.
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
    /// Removes the links from all shapes on all slides in the current presentation.
    /// </summary>
    public class UnlinkActivePresentationAutomationAction : PowerPointAutomationAction
    {
        private PresentationLinkManager _presLinkManager;

        private List<ILinkDestination> _linkDestinations;

        private PresentationLinkManager CurrentPresentationLinkManager
        {
            get
            {
                if (_presLinkManager == null)
                {
                    _presLinkManager = new PresentationLinkManager(Application.ActivePresentation);
                }

                return _presLinkManager;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="app">PowerPoint Application Object</param>
        public UnlinkActivePresentationAutomationAction(ApplicationWrapper app)
            : base(app, "UnlinkPresentation", "LINKING", true, true, true)
        {
        }

        protected override bool CanExecute()
        {
            try
            {
                return CurrentPresentationLinkManager.ContainsLinkedObjects();
            }
            finally
            {
                if (_presLinkManager != null)
                {
                    _presLinkManager.Dispose();
                }

                _presLinkManager = null;
            }
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // With no linked objects the action stops here, before any prompt is shown.
            if (!CurrentPresentationLinkManager.ContainsLinkedObjects())
            {
                throw new InvalidSelectionForUnlinkException();
            }
        }

        protected override void AutomationTask()
        {
            _linkDestinations = CurrentPresentationLinkManager.GetLinkedObjects(false);
            if (_linkDestinations.Count > 0)
            {
                // No throws a cancel exception while nothing has yet been unhighlighted or
                // unlinked.
                if (OfficeMessageBox.Instance.ShowPure(ResourceStrings.UnlinkConfirmationMessage, ResourceStrings.General_General_CompanyName, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    throw new AutomationActionCanceledException();
                }
                // Highlighting is removed from all destinations before any of them is unlinked.
                BaseHighlightLinkedItemsHelper.UnHighlightLinks(_linkDestinations);
                foreach (ILinkDestination destination in _linkDestinations)
                {
                    destination.Unlink();
                }
            }
        }

        protected override void HandleExceptions(Exception e)
        {
            base.HandleExceptions(e);
        }

        public override void CleanUp()
        {
            if (_presLinkManager != null)
            {
                _presLinkManager.Dispose();
                _presLinkManager = null;
            }
            if (_linkDestinations != null)
            {
                // Also runs after a declined prompt, since the list was already filled.
                _linkDestinations.DisposeAndClear();
            }
            base.CleanUp();
        }
    }
}
