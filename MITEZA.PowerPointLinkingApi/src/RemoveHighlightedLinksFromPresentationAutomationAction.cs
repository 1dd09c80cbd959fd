/*
 * Removes the highlighting from every linked object in the active presentation, leaving the links
 * in place. CanExecute always allows the action; the check lives in PreAutomationTasks, which
 * throws InvalidSelectionForHighlightException with a localized no-links message. The manager
 * created there is reused by AutomationTask and disposed only in CleanUp, together with the
 * collected destinations.
 */
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Localization;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using MITEZA.Linking.Helper;
using MITEZA.PowerPointAutomation;
using System;
using System.Collections.Generic;

namespace MITEZA.PowerPointLinkingApi
{
    public class RemoveHighlightedLinksFromPresentationAutomationAction : PowerPointAutomationAction
    {
        private List<ILinkDestination> _linkDestinations;

        private PresentationLinkManager _presLinkManager;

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

        public RemoveHighlightedLinksFromPresentationAutomationAction(ApplicationWrapper app)
            : base(app, "RemoveHighlightedLinksFromPresentation", "LINKING", true, true, true)
        {
        }

        protected override bool CanExecute()
        {
            return true;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // This manager is not disposed after the check, so AutomationTask works on the same
            // instance.
            if (!CurrentPresentationLinkManager.ContainsLinkedObjects())
            {
                throw new InvalidSelectionForHighlightException(ResourceStrings.Linking_NoAvailableLinks);
            }
        }

        protected override void AutomationTask()
        {
            StartNewUndoEntry();

            base.AutomationTask();
            _linkDestinations = CurrentPresentationLinkManager.GetLinkedObjects(false);
            // An empty result leaves nothing to unhighlight, but the list is still handled in
            // CleanUp.
            if (_linkDestinations.Count > 0)
            {
                BaseHighlightLinkedItemsHelper.UnHighlightLinks(_linkDestinations);
            }
        }

        /// <summary>
        /// Adds no handling of its own; exceptions go to the base implementation.
        /// </summary>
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
                _linkDestinations.DisposeAndClear();
            }
            base.CleanUp();
        }
    }
}
