/*
 * Runs a "smart" link update in Word that picks its scope in order: the selection if a selection
 * update could run, else the active page, else the whole document. The links from the chosen scope
 * go into ListOfLinkDestinations, and the shared base AutomationTask then updates them. The run is
 * wrapped in building and then releasing the open-Excel-application cache. The selection and
 * document link managers are created lazily and disposed in CleanUp.
 */
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelLinking.Api;
using FENDALIO.Exceptions;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.WordLinking;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using MITEZA.WordAutomation;
using System;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using MITEZA.LinkingUi.CloudLinking.FeatureDiscovery;
using System.Windows.Forms;
using MITEZA.OfficeAutomation;
using MITEZA.WordLinkingApi;
using MITEZA.WordLinking;
using FENDALIO.Automation;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.OfficeAutomation;
using MITEZA.Linking;

namespace MITEZA.WordLinkingApi
{
    #region - Word - Update Links (Smart)

    public class UpdateSmartAutomationAction : UpdateBaseAutomationAction
    {

        private WordSelectionLinkManager _wordSelectionLinkManager;
        private WordSelectionLinkManager CurrentWordSelectionLinkManager
        {
            get
            {
                if (_wordSelectionLinkManager == null)
                {
                    _wordSelectionLinkManager = WordSelectionLinkManager.GetForActiveSelection(_context);
                }
                return _wordSelectionLinkManager;
            }
        }

        private WordDocumentLinkManager _wordDocumentLinkManager;
        /// <summary>
        /// Bound to the document that is active on first access; later accesses reuse that manager
        /// until CleanUp.
        /// </summary>
        private WordDocumentLinkManager CurrentWordDocumentLinkManager
        {
            get
            {
                if (_wordDocumentLinkManager == null)
                {
                    _wordDocumentLinkManager = WordDocumentLinkManager.GetForActiveDocument(_context, _context.WordApplication.ActiveDocument);
                }
                return _wordDocumentLinkManager;
            }
        }

        public UpdateSmartAutomationAction(WordAutomationContext context) : base(context, /* Automation API command type - MUST BE UNIQUE AND MATCH LINKING API CALL */ "UpdateSmart", /* Automation API category */ "LINKING") { }


        #region Overrides
        protected override bool CanExecute()
        {
            // Checks the whole document, so the command is available whenever the document has
            // links, even if the selection has none.
            return CurrentWordDocumentLinkManager.ContainsLinkedObjects();
        }

        protected override void AutomationTask()
        {
            //Currently Smart is re-using the existing LIM commands which don't  have the WordUpdateOption and make a list and only link to it.
            //  Determine which command to run - Collect ListOfLinkDestinations then chain onto the base AutomationTask - Chain 
            if ( new UpdateActiveWordSelectionAutomationAction(_context).CanExecuteAction(true))
            {   //  run Update on the current selection
                // The probe actions are built only to ask whether they could execute. For example,
                // a selection with no links on a page that has some fails the first test and takes
                // the page branch.
                ListOfLinkDestinations = CurrentWordSelectionLinkManager.GetLinkedObjects();
            }
            else if (new UpdateActivePageAutomationAction(_context).CanExecuteAction(true))
            {   //  run Update page

                // The page manager is disposed as soon as its links are read, unlike the selection
                // and document managers, which are kept until CleanUp.
                using (var wordRangeLinkManager = WordRangeLinkManager.GetForActivePage(_context))
                {
                    ListOfLinkDestinations = wordRangeLinkManager.GetLinkedObjects();
                }

            }
            else if (new UpdateActiveDocumentAutomationAction(_context).CanExecuteAction(true))
            {   //  run Update document

                // If no branch matches, the list stays null and the base update is skipped below.
                ListOfLinkDestinations = CurrentWordDocumentLinkManager.GetLinkedObjects();
            }

            // need to get OpenExcelWorkbooks and cache them.

            if (!OpenExcelApplicationCache.Instance.Initialized)
                OpenExcelApplicationCache.Instance.BuildCache(); // Prevent multiple instances of the cache from being created.
            if (ListOfLinkDestinations != null)
                base.AutomationTask();
            // The cache is released only when it is initialized, after the update.
            if (OpenExcelApplicationCache.Instance.Initialized)
                OpenExcelApplicationCache.Instance.ReleaseCache();
        }
        protected override void HandleExceptions(Exception e)
        {
            // A selection with no links becomes a warning toast saying the document has no linked
            // items; every other exception goes to the base validation handling.
            if (e is InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_Linking_UpdateDocNoLinkedItems, ToastNotificationType.Warning);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }
        /// <summary>
        /// Disposes both lazily created managers, then lets the base dispose the link destinations.
        /// </summary>
        public override void CleanUp()
        {
            if (_wordDocumentLinkManager != null)
            {
                _wordDocumentLinkManager.Dispose();
                _wordDocumentLinkManager = null;
            }

            if (_wordSelectionLinkManager != null)
            {
                _wordSelectionLinkManager.Dispose();
                _wordSelectionLinkManager = null;
            }

            base.CleanUp();
        }
        #endregion
    }
    #endregion

}
