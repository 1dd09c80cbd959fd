/*
 * Runs the Word "update links" command on the active selection, with a shared base class that does
 * the update itself. The selection action's PreAutomationTasks fills ListOfLinkDestinations from
 * the selection, or throws InvalidSelectionException when it finds no links. It also turns off
 * Word screen updating. The base AutomationTask then passes that list through the cloud linking
 * feature-discovery check, the new-source-version check and the update, and asks any open Linked
 * Item Manager views to refresh. If an error occurs, the same list drives the validation display,
 * and CleanUp disposes it, so the list must be filled before the base AutomationTask runs.
 */
using FENDALIO.Automation;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelLinking.Api;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using MITEZA.PubSub;
using FENDALIO.Utilities;
using FENDALIO.WordLinking;
using FENDALIO.WordWrappers;
using MITEZA.Automators;
using MITEZA.ExcelLinking.Api;
using MITEZA.Linking;
using MITEZA.LinkingUi.CloudLinking.FeatureDiscovery;
using MITEZA.OfficeAutomation;
using MITEZA.UiOfficeComBridge;
using MITEZA.WordAutomation;
using MITEZA.WordLinking;
using MITEZA.WordLinkingApi;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MITEZA.WordLinkingApi

{
#region - Word - Update links in Active Selection
    /// <summary>
    /// Updates links only inside the active Word selection, using one selection link manager that
    /// lives until CleanUp.
    /// </summary>
    public class UpdateActiveWordSelectionAutomationAction : UpdateBaseAutomationAction
    {
        private WordSelectionLinkManager _wordSelectionLinkManager;
        /// <summary>
        /// Lazily created on first access and reused afterwards, so CanExecute and
        /// PreAutomationTasks work on the same manager; CleanUp nulls it, and a later access would
        /// build a new one.
        /// </summary>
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

        public UpdateActiveWordSelectionAutomationAction(WordAutomationContext context) : base(context, /* Automation API command type - MUST BE UNIQUE AND MATCH LINKING API CALL */ "UpdateSelection", /* Automation API category */ "LINKING") { }

        protected override void AutomationTask()
        {
            base.AutomationTask();
        }


        #region Overrides
        protected override bool CanExecute()
        {
            // Reading the property here is what creates the selection manager, so a CanExecute
            // check alone leaves a manager for CleanUp to dispose.
            return WordUtils.ContainsLinkedObjects(CurrentWordSelectionLinkManager.Selection);
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            //  Get collection for read mode batch
            ListOfLinkDestinations = CurrentWordSelectionLinkManager.GetLinkedObjects();

            // An empty selection stops here, before ScreenUpdating is changed, so nothing is left
            // to restore except through CleanUp.
            if (ListOfLinkDestinations.Count == 0)
            {
                throw new InvalidSelectionException();
            }
            
            //  Screen updating is turned off as a performance optimization
            _context.WordApplication.ScreenUpdating = false;
        }

        protected override void PostAutomationTasks()
        {
            base.PostAutomationTasks();
        }

        public override void CleanUp()
        {
            // Restored without condition because CleanUp also runs when PreAutomationTasks threw
            // before screen updating was turned off; setting it to true again is harmless.
            _context.WordApplication.ScreenUpdating = true;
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

    #region  - Base class for Word API - Update Links

    /// <summary>
    /// Holds the update flow shared by the Word link update commands; each subclass only decides
    /// which link destinations go into ListOfLinkDestinations.
    /// </summary>
    public class UpdateBaseAutomationAction : ReadableWordAutomationAction
    {
        /// <summary>
        /// Taken from the context at construction and used for the window handle, the active
        /// document and the UI bridge.
        /// </summary>
        protected ApplicationWrapper  application;
        /// <summary>
        /// Null until a subclass fills it; AutomationTask, the version check, HandleExceptions and
        /// CleanUp all read it.
        /// </summary>
        protected List<ILinkDestination> ListOfLinkDestinations;

        public UpdateBaseAutomationAction(WordAutomationContext context, string commandType, string category) : base(context, commandType, category, OfficeReadinessTestScope.OfficeApplication, true)
        {
            application = context.WordApplication;
       }

        protected override void AutomationTask()
        {
            // Points the progress dialogue at the Word window handle before any update work
            // begins.
            ProgressDialogueManager.Instance.RefreshAppHandle(application.Handle);

            // Returns false only when the feature-discovery dialog was shown and answered No, in
            // which case no update or version check happens.
            if (CloudLinkingCheckShouldContinueExecute())
            {

                // The document wrapper is disposed once the version check and update finish.
                using (DocumentWrapper document = application.ActiveDocument)
                {

                    // If new source versions are found, the change-source prompt replaces the
                    // update, so links are not updated in this run.
                    if (CheckForNewVersion(document))
                    {
                        ShowNewVersionDetectionPrompt();
                    }
                    else
                    {
                        UpdateTask.Update(ListOfLinkDestinations, true);
                        // Refreshing comes after the update so the views show the new values.
                        MessageLimToRefreshDataIfOpen();
                    }

                }
            }

        }




        #region Overrides
        /// <summary>
        /// The cloud linking cache is cleared before the base post-tasks run.
        /// </summary>
        protected override void PostAutomationTasks()
        {
            // Clear cached cloud App Settings
            CloudLinkingCache.Instance.ClearCache();

            base.PostAutomationTasks();
        }

        /// <summary>
        /// Sends the refresh in two ways: a refresh command with an empty model to a bridge UI
        /// window, only if one is open, and then a RefreshLinks PubSub broadcast to any subscriber,
        /// which always happens.
        /// </summary>
        private void MessageLimToRefreshDataIfOpen()
        {
           // Refresh LIM data if its open
           using (WordUiComBridge wordUiComBridge = new WordUiComBridge(_context.WordApplication))
               {
                  string linkManagerWindowName = UiActionConstants.LaunchLinkManager;

                  if (wordUiComBridge.IsUiWindowOpen(linkManagerWindowName, true))
                  {
                      string refreshAllDataCommand = MITEZA.UiOfficeComBridge.StorageItemIds.LimRefreshAllData;
                      var model = new object();

                      wordUiComBridge.SendSessionDataToOpenUiWindow(refreshAllDataCommand, model);
                  }
                }

            // Update LIM in WPF
            PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, this, PubSub.Message.Empty);
        }

        /// <summary>
        /// Replaces normal error handling with link validation whenever the list exists and at
        /// least one link is invalid. A "GLOBALERROR" result becomes a warning toast, and any other
        /// result opens the Linked Item Manager with the results. The base handler runs only if the
        /// list is null or every link is valid.
        /// </summary>
        protected override void HandleExceptions(Exception e)
        {
            bool alreadyHandled = false;
            if( ListOfLinkDestinations != null)
            { 
                var allLinksValid = LinksValidationUiHelper.AreAllLinksValid(ListOfLinkDestinations);
                if (!allLinksValid)
                {
                    var apiErrorDictionary = LinksValidationUiHelper.CreateDictionaryOfILinkDestinationsToConvert(ListOfLinkDestinations);
                    var apiValidationResult = LinksValidationUiHelper.BuildApiLimValidationErrorResult(apiErrorDictionary, false);
                    if(apiValidationResult.Result == "GLOBALERROR")
                    {
                        ToastNotificationManager.Instance.Show(apiValidationResult.Message, ToastNotificationType.Warning);
                    }
                    else
                    {
                        LaunchLimWpf(apiValidationResult);
                    }
                    alreadyHandled = true;
                    DisposableListManager.DisposeAndClear(apiErrorDictionary);
                }
            }
            if (!alreadyHandled)
            {
                base.HandleExceptions(e);
            }
        }
        #endregion

        #region New Version Detection
        /// <summary>
        /// Passes the document's path and name with the open Excel files outside the source or
        /// document folder, so the helper can decide whether any link has a newer source.
        /// </summary>
        private bool CheckForNewVersion(DocumentWrapper document)
        {
            OpenExcelFiles excelFiles = new OpenExcelFiles();
            return ChangeSourceFileHelper.AreThereNewVersions(ListOfLinkDestinations, document.Path, document.Name, excelFiles.OpenFilesNotInSourceOrPresDocFolder);
        }

        /// <summary>
        /// Gathers the DestinationId of each link as a string, one per destination, so the
        /// change-source view starts with exactly the links in this update.
        /// </summary>
        private void ShowNewVersionDetectionPrompt()
        {
            //Determine values to send to initialize
            var selectedIds = new List<string>();

            foreach (var linkInfo in ListOfLinkDestinations)
            {
                selectedIds.Add(linkInfo.LinkInfo.DestinationId.ToString());
            }

            LaunchNewVersionDetectedWpf(selectedIds);
        }

        /// <summary>
        /// Marks the model as having the manager open only when the bridge finds that window, then
        /// launches the manager and sends the new-versions data to it.
        /// </summary>
        private void LaunchNewVersionDetected(ApiNewVersionDetectionInitializeModel newVersionsDetectionInitializeModel)
        {
            using (WordUiComBridge wordUiComBridge = new WordUiComBridge(application))
            {
                string linkManagerWindowName = UiActionConstants.LaunchLinkManager;

                var isLimOpen = wordUiComBridge.IsUiWindowOpen( linkManagerWindowName, true );

                if (isLimOpen)
                {
                    newVersionsDetectionInitializeModel.isLimOpen = isLimOpen;
                }

                const string newVersionsCommand = "officeTools/lim/newVersions";

                wordUiComBridge.InvokeAction( linkManagerWindowName );
                wordUiComBridge.SendSessionDataToOpenUiWindow( newVersionsCommand, newVersionsDetectionInitializeModel );
            }
        }

        /// <summary>
        /// Shows the Linked Item Manager form first, then the change-source dialog for the given
        /// destination ids.
        /// </summary>
        private void LaunchNewVersionDetectedWpf(List<string> selectedIds)
        {
            MITEZA.LinkingUi.LinkedItemManager lim = new MITEZA.LinkingUi.LinkedItemManager(WordLinkingAdapterFactory.Instance, OfficeApplicationType.Word);
            lim.ShowOfficeForm(null, false);
            MITEZA.LinkingUi.ChangeSource.ChangeSourceView changeSourceView = new MITEZA.LinkingUi.ChangeSource.ChangeSourceView(selectedIds, WordLinkingAdapterFactory.Instance, OfficeApplicationType.Word, true);
            changeSourceView.ShowOfficeDialog(null);
        }

        #endregion


        #region LIM and Validation

        /// <summary>
        /// Launches the link manager through the bridge, then sends the validation results to its
        /// validation view.
        /// </summary>
        private void LaunchLim(ApiLimValidationResult validationResults)
        {
            using (WordUiComBridge wordUiComBridge = new WordUiComBridge(application))
            {
                string linkManagerWindowName = UiActionConstants.LaunchLinkManager;
                const string launchValidationWindowName = "officeTools/lim/validationResults";

                wordUiComBridge.InvokeAction( linkManagerWindowName );
                wordUiComBridge.SendSessionDataToOpenUiWindow( launchValidationWindowName, validationResults );
            }
        }

        /// <summary>
        /// The form is shown before the broadcast, so it exists when the JSON-serialised validation
        /// result is sent as LaunchValidation.
        /// </summary>
        private void LaunchLimWpf(ApiLimValidationResult validationResults)
        {
            MITEZA.LinkingUi.LinkedItemManager lim = new MITEZA.LinkingUi.LinkedItemManager(WordLinkingAdapterFactory.Instance, OfficeApplicationType.Word);
            lim.ShowOfficeForm(null, false);
            var jsonResult = new MITEZA.PubSub.Message(JsonUtilities.ToJson(validationResults, true, false));
            PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, this, jsonResult);
        }

        #endregion

        #region - Cloud Linking Feature Discovery

        /// <summary>
        /// If Cloud Linking should launch Feature Discovery and the user response is "No" this should return false
        /// </summary>
        /// <returns>bool identifies shouldContinueExecution </returns>
        private bool CloudLinkingCheckShouldContinueExecute()
        {
            // Continuation is the default; the user's answer matters only when the discovery check
            // says the dialog should appear.
            bool continueExecute = true;
            if (CloudLinking.CloudLinkingFeatureDiscoveryCheck(ListOfLinkDestinations))
            {
                continueExecute = LaunchCloudLinkingFeatureDiscovery();
            }
            return continueExecute;
        }

        private bool LaunchCloudLinkingFeatureDiscovery()
        {
            bool userCanceled = false;
            var view = new FeatureDiscoveryView(WordLinkingAdapterFactory.Instance);
            var result = view.ShowOfficeDialog(null);
            // Only an explicit No cancels; any other dialog result lets the update continue.
            if (result == DialogResult.No )
            {
                userCanceled = true;
            }
            return !userCanceled;
        }

        #endregion

        /// <summary>
        /// Runs after a subclass's own CleanUp, which calls this last.
        /// </summary>
        public override void CleanUp()
        {

            // Dispose to unsubscriber from PubSubs
            ListOfLinkDestinations.DisposeAndClear();

            base.CleanUp();
        }

    }

    #endregion

}
