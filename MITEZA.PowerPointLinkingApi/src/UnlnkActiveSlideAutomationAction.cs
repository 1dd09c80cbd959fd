/*
 * Removes the links from the shapes on the active slide after a confirmation that reports how many
 * links are affected. When SlideLinkManager.GetForActiveSlide yields null, CanExecute returns
 * false and PreAutomationTasks skips its check. CanExecute also refuses when several slides are
 * selected, and it disposes its manager every time. The manager created in PreAutomationTasks is
 * reused by AutomationTask and disposed in CleanUp along with the destinations.
 */
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Localization;
using FENDALIO.Notification;
using FENDALIO.PowerPoint.Linking;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.PowerPointWrappers.Utils;
using MITEZA.Linking.Helper;
using MITEZA.PowerPointAutomation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MITEZA.PowerPointLinkingApi
{
    /// <summary>
    /// Removes the links from all shapes on the currently selected silde
    /// </summary>
    public class UnlnkActiveSlideAutomationAction : PowerPointAutomationAction
    {
        private SlideLinkManager _slideLinkManager;

        private List<ILinkDestination> _linkDestinations;

        private SelectionLinkManager _selectionLinkManager;

        private SlideLinkManager CurrentSlideLinkManager
        {
            get
            {
                if (_slideLinkManager == null)
                {
                    // A null result is not cached, so every read calls GetForActiveSlide again.
                    _slideLinkManager = SlideLinkManager.GetForActiveSlide(Application);
                }

                return _slideLinkManager;
            }
        }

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

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="app">PowerPoint Application Object</param>
        public UnlnkActiveSlideAutomationAction(ApplicationWrapper app)
            : base(app, "UnlinkSlide", "LINKING", true, true, true)
        {
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // A null manager lets the action continue; only a manager that reports no linked
            // objects stops it.
            if (CurrentSlideLinkManager != null)
            {
                if (!CurrentSlideLinkManager.ContainsLinkedObjects())
                {
                    throw new InvalidSelectionForUnlinkException();
                }
            }
        }

        protected override bool CanExecute()
        {
            try
            {
                if (CurrentSlideLinkManager != null)
                {
                    // Both conditions must hold: the slide has linked objects, and
                    // MultipleSlidesSelected reports false.
                    return CurrentSlideLinkManager.ContainsLinkedObjects() && !SelectionStateHelper.MultipleSlidesSelected(Application);
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                if (_slideLinkManager != null)
                {
                    _slideLinkManager.Dispose();
                }

                _slideLinkManager = null;
            }
        }

        protected override void AutomationTask()
        {
            _linkDestinations = CurrentSlideLinkManager.GetLinkedObjects();
            if (_linkDestinations.Count > 0)
            {
                // The message is formatted with the company name and the number of destinations;
                // No throws a cancel exception before anything changes.
                if (OfficeMessageBox.Instance.Show(string.Format(ResourceStrings.UnlinkConfirmationMessage, ResourceStrings.General_General_CompanyName, _linkDestinations.Count), MessageBoxButtons.YesNo, false) == DialogResult.No)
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
            // Adds no handling of its own; exceptions go to the base implementation.
            base.HandleExceptions(e);
        }

        public override void CleanUp()
        {
            if (_slideLinkManager != null)
            {
                _slideLinkManager.Dispose();
                _slideLinkManager = null;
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
