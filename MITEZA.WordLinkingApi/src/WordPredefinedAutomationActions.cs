namespace MITEZA.WordLinkingApi
{
    using FENDALIO.Exceptions;
    using FENDALIO.Interfaces;
    using FENDALIO.IPC.SharedMemory;
    using FENDALIO.Linking.Interfaces;
    using FENDALIO.Logging;
    using FENDALIO.Notification.ProgressDialogue;
    using FENDALIO.Notification.ToastNotification;
    using FENDALIO.Settings;
    using FENDALIO.UIHelper;
    using FENDALIO.Utilities;
    using FENDALIO.WordLinking;
    using FENDALIO.WordWrappers;
    using MITEZA.Linking;
    using MITEZA.Linking.Helper;
    using MITEZA.LinkingUi;
    using MITEZA.LinkingUi.CloudLinking.FeatureDiscovery;
    using MITEZA.Localization;
    using MITEZA.OfficeUi.Core;
    using MITEZA.UiOfficeComBridge;
    using MITEZA.WordAutomation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(true)]
    public class ApiWordLinkAdapter : ILinkingAdapter
    {
        private PubSubSharedMemoryClipboard _sendToWordIpcPubSub;

        public ApiWordLinkAdapter()
        {
            // Shared-memory pub/sub channel with the send-to-Word sender. The channel name has to
            // match on both sides, or notifications never arrive.
            _sendToWordIpcPubSub = new PubSubSharedMemoryClipboard("MITEZA.OfficeTools.SendToWord", 100, 100, 1000, SharedClipboardFormat.Custom);
            _sendToWordIpcPubSub.Subscribe(OnSendToWord);
        }

        public string GetInitializeLimInformation()
        {
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.GetInitializeLimSummaryInfo());
        }

        public string GetAllLinksBySlide(bool refreshLinks = false)
        {
            ApiWordLinksManager.Instance.PopulateAndGetLinkDestinations(refreshLinks);
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.GetLinksByLocation());
        }

        public string GetAllLinksBySource(bool refreshLinks = false)
        {
            ApiWordLinksManager.Instance.PopulateAndGetLinkDestinations(refreshLinks);
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.GetLinksBySource());
        }

        public void GoToDestinationById(string id)
        {
            ApiWordLinksManager.Instance.GoToDestinationById(id);
        }

        public void GoToSourceById(string id)
        {
            ApiWordLinksManager.Instance.GoToSourceById(id, "GoToSource", "LINKING");
        }

        /// <summary>
        /// Goes to the same destination as GoToDestinationById; the slide wording is kept for the
        /// shared adapter interface.
        /// </summary>
        public void GoToSlideById(string id)
        {
            ApiWordLinksManager.Instance.GoToDestinationById(id);
        }

        public string UpdateAllLinks()
        {
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.UpdateLinks());
        }

        public string UpdateLinks(string linkIds)
        {
            List<string> ids;
            // Only the exact empty string means "all links" (ids = null). A null argument is
            // handed to the JSON parser instead.
            if (linkIds != "")
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            else
                ids = null;
            // Refreshes first so the update works on destinations that match the document as it
            // stands now, while keeping scenario choices.
            RefreshLinksMaintainingScenarios(ids);
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.UpdateLinks(ids));
        }

        public string GetAllScenarios()
        {
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.GetAllScenariosForDestinationFile());
        }

        /// <summary>
        /// Unlike UpdateLinks, a null or empty argument here expands to every key currently in
        /// LinkDestinations instead of passing null down.
        /// </summary>
        public bool CheckForNewVersionsOnUpdate(string linkIds)
        {
            List<string> ids;
            if (!string.IsNullOrEmpty(linkIds))
            {
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            }
            else
            {
                ids = ApiWordLinksManager.Instance.LinkDestinations.Keys.ToList();
            }
            return ApiWordLinksManager.Instance.CheckForNewVersions(ids);
        }

        public string UnlinkLinks(string linkIds)
        {
            List<string> ids;
            if (linkIds != "")
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            else
                ids = null;
            // Re-reads the links before unlinking so the ids are resolved against the document as
            // it stands now, keeping the pending scenarios.
            RefreshLinksMaintainingScenarios(ids);
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.UnlinkLinks(ids));
        }

        public string ChangeSourceInitialize(string linkIds)
        {
            List<string> ids;
            if (!string.IsNullOrEmpty(linkIds))
            {
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            }
            else
            {
                ids = ApiWordLinksManager.Instance.LinkDestinations.Keys.ToList();
            }
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.ChangeSourceInitialize(ids));
        }

        public string GetFileDetails(string fullFilename)
        {
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.GetFileDetails(fullFilename));
        }

        /// <summary>
        /// linkIds must be a non-empty JSON array here; there is no fallback to all links as in
        /// ChangeSourceInitialize. The last argument is always true, marking the source as changed.
        /// </summary>
        public string ChangeSourceValidatePathAndUpdate(string linkIds, string newPath)
        {
            var ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.ChangeSourceOrNewVersionValidateNewPathAndUpdate(ids, newPath, true));
        }

        /// <summary>
        /// Same path as ChangeSourceValidatePathAndUpdate, but the caller says whether the source
        /// itself changed or only a newer version is being used.
        /// </summary>
        public string NewVersionValidateAndUpdate(string linkIds, string newPath, bool hasSourceChanged)
        {
            var ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.ChangeSourceOrNewVersionValidateNewPathAndUpdate(ids, newPath, hasSourceChanged));
        }

        public string ChangeSourceUpdate()
        {
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.ChangeSourceUpdate(true));
        }

        public string GetPath()
        {
            return ApiWordLinksManager.Instance.GetPath();
        }

        public void UpdateLinkInfoDisplayName(string linkId, string displayName)
        {
            ApiWordLinksManager.Instance.ChangeDisplayName(linkId, displayName);
        }

        public void UpdateScenarioInformation(string linkId, string scenarioId)
        {
            ApiWordLinksManager.Instance.ChangeScenario(linkId, scenarioId);
        }

        public void DisableNewVersionDetectionForFile()
        {
            ApiWordLinksManager.Instance.DisableNewVersionDetectionForFileForSession();
        }

        public void HighlightLinks(string linkIds)
        {
            // An empty string does nothing here rather than meaning "all links".
            if (linkIds != string.Empty)
            {
                var ids = JsonUtilities.ParseJson<List<string>>(linkIds);
                ApiWordLinksManager.Instance.HighlightLinks(ids, true);
            }
        }

        /// <summary>
        /// A null id list asks for results on every link. runValidate is passed straight through to
        /// GetValidationResults.
        /// </summary>
        public string ValidateAllLinks(bool runValidate = true)
        {
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.GetValidationResults(null, runValidate));
        }

        public string ValidateLinks(string linkIds, bool runValidate = true)
        {
            List<string> ids;
            if (linkIds != "")
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            else
                ids = null;
            // Same refresh as in UpdateLinks. Validation then runs on reloaded destinations, with
            // the pending scenarios put back.
            RefreshLinksMaintainingScenarios(ids);
            return JsonUtilities.ToJson(ApiWordLinksManager.Instance.GetValidationResults(ids, runValidate));
        }

        /// <summary>
        /// Disposes the shared manager singleton first, then unsubscribes and releases the IPC
        /// channel. The null check lets Cleanup be called more than once.
        /// </summary>
        public void Cleanup()
        {
            ApiWordLinksManager.Instance.Dispose();
            if (_sendToWordIpcPubSub != null)
            {
                _sendToWordIpcPubSub.Unsubscribe(OnSendToWord);
                _sendToWordIpcPubSub.Dispose();
                _sendToWordIpcPubSub = null;
            }
        }

        public void CleanNewValidLinkCache()
        {
            ApiWordLinksManager.Instance.CleanNewSourceLinkDestinationCache();
        }

        /// <summary>
        /// Snapshots each link's scenario before the forced re-read and puts it back afterwards,
        /// because a refresh rebuilds LinkDestinations and would otherwise lose scenario choices
        /// made in the window but not yet applied. A null ids list is passed on unchanged to
        /// IdToScenarioMapping.
        /// </summary>
        private void RefreshLinksMaintainingScenarios(List<string> ids = null)
        {
            // This must run before PopulateAndGetLinkDestinations(true); read afterwards, the
            // mapping would only hold the reloaded scenarios.
            Dictionary<string, string> idScenario = ApiWordLinksManager.Instance.IdToScenarioMapping(ids);
            ApiWordLinksManager.Instance.PopulateAndGetLinkDestinations(true);
            foreach (var kvp in idScenario)
            {
                // Ids that no longer exist after the refresh are skipped, so the remaining
                // scenarios are still restored.
                if (!ApiWordLinksManager.Instance.LinkDestinations.ContainsKey(kvp.Key))
                    continue;
                ApiWordLinksManager.Instance.LinkDestinations[kvp.Key].LinkInfo.SetScenario(kvp.Value, null);
            }
        }

        public void SetCloudLinkingDoNotShow(bool doNotShow)
        {
            CoreSettings.Instance.CloudLinkingDoNotShowDialog = doNotShow;
        }

        public bool CloudLinkingShowPrompt(string linkIds)
        {
            // ids stays null for an empty string, so the prompt check runs on all links.
            List<string> ids = null;
            if (linkIds != "")
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            return ApiWordLinksManager.Instance.CloudLinkingCheckShouldShowPrompt(ids);
        }

        /// <summary>
        /// The IPC callback can arrive on a worker thread, so the broadcast is marshalled onto the
        /// main UI thread before listeners refresh their link data.
        /// </summary>
        private void OnSendToWord()
        {
            MainUiThreadInvoker.Default.Invoke(new MethodInvoker(() =>
            {
                MITEZA.PubSub.PubSubManager.NotifyBroadcast(FENDALIO.Interfaces.PubSubEvents.LinkedItemManager.RefreshLinks, this, MITEZA.PubSub.Message.Empty);
            }));
        }
    }

    /// <summary>
    /// Represents a GoToSource action
    /// </summary>
    public class GoToSourceAutomationAction : ReadableWordAutomationAction
    {
        /// <summary>
        /// WordSelectionLinkManager.
        /// </summary>
        private WordSelectionLinkManager _selectionLinkManager;

        /// <summary>
        /// Initializes a new instance of the GoToSourceAction class.
        /// </summary>
        public GoToSourceAutomationAction(WordAutomationContext context)
            : base(context, "GoToSource", "LINKING", true)
        {
        }

        #region Private Properties

        /// <summary>
        /// Gets or creates the link manager for the Word selection based on the current selection.
        /// </summary>
        private WordSelectionLinkManager CurrentSelectionLinkManager
        {
            get
            {
                // Rebuilds the manager when its Selection has gone null, so a stale wrapper from
                // an earlier selection is never used.
                if (this._selectionLinkManager == null || _selectionLinkManager.Selection == null)
                {
                    this._selectionLinkManager = WordSelectionLinkManager.GetForActiveSelection(this._context);
                }

                return this._selectionLinkManager;
            }
        }

        #endregion

        #region Overriden methods

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // Run for its checks before AutomationTask; the return value is ignored.
            this.CurrentSelectionLinkManager.CanGoToSource();
        }

        /// <summary>
        /// Checks if the action can be executed
        /// </summary>
        /// <returns>Returns true if the action can be executed</returns>
        protected override bool CanExecute()
        {
            return WordUtils.ContainsLinkedObjects(this.CurrentSelectionLinkManager.Selection);
        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        protected override void AutomationTask()
        {
            // Feature discovery can stop the action. When it does, neither the go-to-source step
            // nor the refresh runs.
            if (CloudLinkingCheckShouldContinueExecute())
            {
                this.CurrentSelectionLinkManager.GoToSource(this._usageTrackingToken);

                MessageLimToRefreshDataIfOpen();
            }
        }

        protected override void PostAutomationTasks()
        {
            CloudLinkingCache.Instance.ClearCache();
            base.PostAutomationTasks();
        }


        #endregion

        #region Lim dialog refreshes

        /// <summary>
        /// Make lim to refresh data if it is open
        /// </summary>
        private void MessageLimToRefreshDataIfOpen()
        {
            // The bridge is created and disposed on each call. The window is only told to reload
            // when the link manager UI is already open.
            using (var bridge = new WordUiComBridge(this._context.WordApplication))
            {
                string uniqueId = FENDALIO.Interfaces.UiActionConstants.LaunchLinkManager;
                if (bridge.IsUiWindowOpen(uniqueId, true) == true)
                {
                    string id = StorageItemIds.LimRefreshAllData;
                    // A placeholder payload; only the id tells the window to reload everything.
                    object data = new object();
                    bridge.SendSessionDataToOpenUiWindow(id, data);
                }
            }

            // Broadcast whether or not the window is open, so other listeners refresh as well.
            PubSub.PubSubManager.NotifyBroadcast(FENDALIO.Interfaces.PubSubEvents.LinkedItemManager.RefreshLinks, this, MITEZA.PubSub.Message.Empty);
        }

        #endregion

        /// <summary>
        /// Cloud linking feature discovery check. 
        /// If needed launch feature discovery.
        /// </summary>
        /// <returns>True if we need to continue execute, False if, we need to stop</returns>
        private bool CloudLinkingCheckShouldContinueExecute()
        {
            bool result = true;
            if (CloudLinking.CloudLinkingFeatureDiscoveryCheck(CurrentSelectionLinkManager.GetLinkedObjects()))
            {
                result = LaunchCloudLinkingFeatureDiscovery();
            }
            return result;
        }

        /// <summary>
        /// If the user is eligible the feature discovery will launch and
        /// ask the user if they want to upgrade files 
        /// </summary>
        /// <returns> Returns true if the user pressed no. </returns>
        private bool LaunchCloudLinkingFeatureDiscovery()
        {
            bool shouldStop = false;
            FeatureDiscoveryView view = new FeatureDiscoveryView(WordLinkingAdapterFactory.Instance);
            DialogResult collectDataResult = view.ShowOfficeDialog();
            if (collectDataResult == DialogResult.No)
                shouldStop = true;

            return shouldStop;
        }

        /// <summary>
        /// GoToSourceAutomationAction CleanUp.
        /// </summary>
        public override void CleanUp()
        {
            if (this._selectionLinkManager != null)
            {
                this._selectionLinkManager.Dispose();
                this._selectionLinkManager = null;
            }

            base.CleanUp();
        }
    }

    /// <summary>
    /// Base for the highlight actions. Subclasses supply the link manager (document or page scope)
    /// and the message shown when nothing is linked.
    /// </summary>
    public abstract class HighlightLinksBaseAutomationAction : WordAutomationAction
    {
        protected List<ILinkDestination> _linkDestinations;

        private WordLinkManager _linkManager;

        public HighlightLinksBaseAutomationAction(WordAutomationContext context, string wordCommand, string commandCategory)
          : base(context, wordCommand, commandCategory, true, false)
        {
        }

        protected WordLinkManager LinkManager
        {
            get
            {
                // Created lazily and reused, so the subclass factory runs at most once per action
                // until CleanUp.
                if (_linkManager == null)
                {
                    _linkManager = GetLinkManager();
                }
                return _linkManager;
            }
        }

        /// <summary>
        /// Performs the highlight links action.
        /// </summary>
        protected override void AutomationTask()
        {
            if (CloudLinkingCheckShouldContinueExecute())
            {
                ProgressDialogueManager.Instance.RefreshAppHandle(_context.WordApplication.Handle);

                //get down revision links
                ValidateTask.ValidateLinks(_linkDestinations);

                //highlight link
                BaseHighlightLinkedItemsHelper.HighlightLinks(_linkDestinations);
            }
        }

        protected abstract string InvalidSelectionMessage { get; }

        protected abstract WordLinkManager GetLinkManager();

        #region Abstract Override Methods

        /// <summary>
        /// Prepare to execute the highlight links action.
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // get the destinations in the current context.
            _linkDestinations = LinkManager.GetLinkedObjects();

            // With no links, the action throws so HandleExceptions shows the subclass message
            // instead of highlighting an empty list.
            if (_linkDestinations.Count == 0)
            {
                throw new InvalidSelectionException();
            }

            // set Word screen updating off.
            _context.WordApplication.ScreenUpdating = false;
        }

        protected override void PostAutomationTasks()
        {
            CloudLinkingCache.Instance.ClearCache();
            base.PostAutomationTasks();
        }

        /// <summary>
        /// Cloud linking feature discovery check. 
        /// If needed launch feature discovery.
        /// </summary>
        /// <returns>True if we need to continue execute, False if, we need to stop</returns>
        private bool CloudLinkingCheckShouldContinueExecute()
        {
            bool result = true;
            if (CloudLinking.CloudLinkingFeatureDiscoveryCheck(_linkDestinations))
            {
                result = LaunchCloudLinkingFeatureDiscovery();
            }
            return result;
        }

        /// <summary>
        /// If the user is eligible the feature discovery will launch and
        /// ask the user if they want to upgrade files 
        /// </summary>
        /// <returns> Returns true if the user pressed no. </returns>
        private bool LaunchCloudLinkingFeatureDiscovery()
        {
            bool shouldStop = false;
            FeatureDiscoveryView view = new FeatureDiscoveryView(WordLinkingAdapterFactory.Instance);
            DialogResult collectDataResult = view.ShowOfficeDialog();
            if (collectDataResult == DialogResult.No)
                shouldStop = true;

            return shouldStop;
        }

        /// <summary>
        /// Handles the general exceptions that occur during the execution of the action.
        /// </summary>
        /// <param name="e">The occurred exception.</param>
        protected override void HandleExceptions(Exception e)
        {
            if (e is InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(this.InvalidSelectionMessage, ToastNotificationType.Information);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        /// <summary>
        /// Performs the clean up operations for the action.
        /// </summary>
        public override void CleanUp()
        {
            // Restored unconditionally, since PreAutomationTasks may have turned it off before
            // failing.
            _context.WordApplication.ScreenUpdating = true;

            if (_linkDestinations != null)
            {
                FENDALIO.ComWrappers.DisposableListManager.DisposeAndClear(_linkDestinations);
                _linkDestinations = null;
            }

            if (_linkManager != null)
            {
                // The manager is only disposed and cleared when it implements IDisposable;
                // otherwise the field is kept.
                var linkManager = _linkManager as IDisposable;
                if (linkManager != null)
                {
                    linkManager.Dispose();
                    linkManager = null;
                    _linkManager = null;
                }
            }

            base.CleanUp();
        }

        #endregion Abstract Override Methods
    }

    /// <summary>
    /// Represents a RemmoveHighlightLinksActiveDocument action.
    /// </summary>
    public class RemoveHighlightLinksActiveDocumentAutomationAction : WordAutomationAction
    {
        private WordDocumentLinkManager _wordDocumentLinkManager;
        protected List<ILinkDestination> _linkDestinations;

        /// <summary>
        /// Gets or creates the link manager for the active document.
        /// </summary>
        private WordDocumentLinkManager CurrentWordDocumentLinkManager
        {
            get
            {
                if (this._wordDocumentLinkManager == null)
                {
                    this._wordDocumentLinkManager = WordDocumentLinkManager.GetForActiveDocument(_context, _context.WordApplication.ActiveDocument);
                }

                return this._wordDocumentLinkManager;
            }
        }

        /// <summary>
        /// Initializes a new instance of the RemoveHighlightLinksActiveDocument class.
        /// </summary>
        /// <param name="context"> Automation context. </param>
        public RemoveHighlightLinksActiveDocumentAutomationAction(WordAutomationContext context)
            : base(context, "RemoveHighlightLinks", "LINKING", true, false)
        {
        }

        #region Private Methods

        /// <summary>
        /// Checks if the action can be executed.
        /// </summary>
        /// <returns> Returns true if the action can be executed. </returns>
        protected override bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        protected override void AutomationTask()
        {
            // The progress dialogue covers only the link collection and is stopped before any
            // highlight work or toast.
            ProgressDialogueManager.Instance.SetStatus(ResourceStrings.AquiringLinksStatus, string.Empty, string.Empty);
            ProgressDialogueManager.Instance.Start();
            _linkDestinations = this.CurrentWordDocumentLinkManager.GetLinkedObjects();
            ProgressDialogueManager.Instance.Stop();
            // An empty document gives an information toast rather than an exception.
            if (_linkDestinations.Count > 0)
            {
                BaseHighlightLinkedItemsHelper.UnHighlightLinks(_linkDestinations);
            }
            else
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Linking_NoAvailableLinks, ToastNotificationType.Information);
            }
        }

        /// <summary>
        /// Handles the exceptions.
        /// </summary>
        /// <param name="e">Exception to handle.</param>
        protected override void HandleExceptions(Exception e)
        {
            if (e is InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Linking_NoAvailableLinks, ToastNotificationType.Information);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        /// <summary>
        /// Performs the clean up.
        /// </summary>
        public override void CleanUp()
        {
            if (this._wordDocumentLinkManager != null)
            {
                this._wordDocumentLinkManager.Dispose();
                this._wordDocumentLinkManager = null;
            }

            if (_linkDestinations != null)
            {
                FENDALIO.ComWrappers.DisposableListManager.DisposeAndClear(_linkDestinations);
                _linkDestinations = null;
            }

            base.CleanUp();
        }

        #endregion    
    }

    /// <summary>
    /// Represents a Launch LinkedItemManager action
    /// </summary>
    public class LaunchLinkedItemManagerAutomationAction : WordAutomationAction
    {
        private WordUiComBridge _bridge;
        public LaunchLinkedItemManagerAutomationAction(WordAutomationContext context)
            : base(context, "LaunchLinkedItemManager", "LINKING", OfficeReadinessTestScope.OfApplication, true, false)
        {
            // The bridge is made in the constructor, so it exists even if the action never runs.
            // CleanUp disposes it but does not null it.
            _bridge = new WordUiComBridge(context.WordApplication);
        }

        #region Private Methods
        /// <summary>
        /// Performs the action
        /// </summary>
        protected override void AutomationTask()
        {
            ProgressDialogueManager.Instance.RefreshAppHandle(_context.WordApplication.Handle);

            // Shows the link manager window for the Word adapter. The cloud linking cache is
            // cleared once the action finishes.
            BaseOfficeWPFHost linkedItemManager = new MITEZA.LinkingUi.LinkedItemManager(WordLinkingAdapterFactory.Instance, OfficeApplicationType.Word);
            linkedItemManager.ShowOfficeForm();
        }

        protected override void PostAutomationTasks()
        {
            CloudLinkingCache.Instance.ClearCache();
            base.PostAutomationTasks();
        }

        #endregion

        /// <summary>
        /// LaunchLinkedItemManagerAutomationAction CleanUp.
        /// </summary>
        public override void CleanUp()
        {
            if (this._bridge != null)
            {
                this._bridge.Dispose();
            }

            base.CleanUp();
        }
    }


    /// <summary>
    /// Represents a PasteIntoActiveWordSelection action
    /// </summary>
    public class PasteIntoActiveWordSelectionAutomationAction : ReadableWordAutomationAction
    {
        private readonly DestinationType _destinationType;
        private FENDALIO.WordWrappers.ApplicationWrapper _wordapp;
        private FENDALIO.WordLinking.PasteOptions.WordBasePasteOption _option;

        /// <summary>
        /// The activity id used for tracking comes from the destination type, so each paste kind is
        /// recorded separately.
        /// </summary>
        public PasteIntoActiveWordSelectionAutomationAction(WordAutomationContext context, DestinationType _desType)
            : base(context, FENDALIO.Linking.DestinationTypeActivityMapping.GetPasteWdActivityIDByDestinationType(_desType), "LINKING", true)
        {
            _destinationType = _desType;
            _wordapp = context.WordApplication;
            // Must run in the constructor because CanExecute reads _option. An unknown type leaves
            // _option null, and CanExecute would then throw NullReferenceException.
            SetOptionType();
        }

        protected override bool CanExecute()
        {
            return _option.IsApplicable(_wordapp);
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Checks again here so an inapplicable paste raises
            // UnsupportedLinkDestinationException, which turns into an information toast.
            if (!CanExecute())
                throw new UnsupportedLinkDestinationException();
        }

        /// <summary>
        /// Paste the linked object.
        /// </summary>
        protected override void AutomationTask()
        {
            // The selection manager only lives for the paste. The window refresh happens after it
            // is disposed.
            using (FENDALIO.WordLinking.WordSelectionLinkManager selectionManager = FENDALIO.WordLinking.WordSelectionLinkManager.GetForActiveSelection(this._context))
            {
                selectionManager.Paste(this._destinationType, null);
            }
            MessageLimToRefreshDataIfOpen();
        }

        #region Exceptions handling

        protected override void HandleExceptions(Exception e)
        {
            if (e is UnsupportedLinkDestinationException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_Linking_UnsupportedLinkDestination, ToastNotificationType.Information);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }
        #endregion

        #region Lim dialog refreshes

        /// <summary>
        /// Make lim to refresh data if it is open
        /// </summary>
        private void MessageLimToRefreshDataIfOpen()
        {
            using (var bridge = new WordUiComBridge(this._wordapp))
            {
                string uniqueId = FENDALIO.Interfaces.UiActionConstants.LaunchLinkManager;
                if (bridge.IsUiWindowOpen(uniqueId, true) == true)
                {
                    string id = StorageItemIds.LimRefreshAllData;
                    object data = new object();
                    bridge.SendSessionDataToOpenUiWindow(id, data);
                }
            }
            PubSub.PubSubManager.NotifyBroadcast(FENDALIO.Interfaces.PubSubEvents.LinkedItemManager.RefreshLinks, this, MITEZA.PubSub.Message.Empty);
        }

        #endregion

        private void SetOptionType()
        {
            switch (_destinationType)
            {
                case DestinationType.Picture:
                    _option = FENDALIO.WordLinking.PasteOptions.WordPasteAsPictureOption.Default;
                    break;

                case DestinationType.Text:
                    _option = FENDALIO.WordLinking.PasteOptions.WordPasteAsTextOption.Default;
                    break;

                case DestinationType.Table:
                    _option = FENDALIO.WordLinking.PasteOptions.WordPasteAsTableOption.Default;
                    break;

                case DestinationType.Default:
                    _option = FENDALIO.WordLinking.PasteOptions.WordPasteAsDefaultOption.Default;
                    break;

                default:
                    Logger.Default.Error("Default type is invalid.");
                    break;
            }
        }
    }

    /// <summary>
    /// Represents an action that requires a Word document as part of the automation objects list.        
    /// </summary>
    public class ReadableWordAutomationAction : WordAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the ReadableWordAutomationAction class.
        /// </summary>
        /// <param name="context">The automation context.</param>
        /// <param name="activityTypeId">The type id of the activity.</param>
        /// <param name="category">The category of the activity.</param>
        /// <param name="checkForActiveForm">Indicated if the action should check for active forms.</param>
        public ReadableWordAutomationAction(WordAutomationContext context, string activityTypeId, string category, bool checkForActiveForm = true)
            : this(context, activityTypeId, category, OfficeReadinessTestScope.OfAnyPivotComActiveDocument, checkForActiveForm)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ReadableWordAutomationAction class.
        /// </summary>
        /// <param name="context">The automation context.</param>
        /// <param name="activityTypeId">The type id of the activity.</param>
        /// <param name="category">The category of the activity.</param>
        /// <param name="readinessTestScope">The scope to test office readiness.</param>
        /// <param name="checkForActiveForm">Indicated if the action should check for active forms.</param>
        public ReadableWordAutomationAction(WordAutomationContext context, string activityTypeId, string category, OfficeReadinessTestScope readinessTestScope, bool checkForActiveForm = true)
            : base(context, activityTypeId, category, readinessTestScope, checkForActiveForm, false)
        {
        }

        #region Overriden methods

        /// <summary>
        /// Checks if the action can be executed in readable context
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Any action derived from this class refuses to run on a read-only active document by
            // throwing ReadOnlyDocumentStateException.
            using (FENDALIO.WordWrappers.DocumentWrapper doc = this._context.WordApplication.ActiveDocument)
            {
                if (doc.ReadOnly == true)
                {
                    throw new ReadOnlyDocumentStateException();
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Represent a HighlightLinksActiveDocument action request to highlight
    /// all linked objects of the active document.
    /// </summary>
    public class HighlightLinksActiveDocumentAutomationAction : HighlightLinksBaseAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the HighlightLinksActiveDocument class.
        /// </summary>
        /// <param name="context"> Automation context. </param>
        public HighlightLinksActiveDocumentAutomationAction(WordAutomationContext context)
            : base(context, "HighlightLinksForDocument", "LINKING")
        {
        }

        protected override string InvalidSelectionMessage
        {
            get
            {
                return ResourceStrings.Word_Linking_HighlightDocNoLinkedItems;
            }
        }

        protected override WordLinkManager GetLinkManager()
        {
            return WordDocumentLinkManager.GetForActiveDocument(_context, _context.WordApplication.ActiveDocument);
        }
    }

    /// <summary>
    /// Represent an update all action request for links in the active document
    /// </summary> 
    public class UpdateActiveDocumentAutomationAction : UpdateBaseAutomationAction
    {
        private WordDocumentLinkManager _wordDocumentLinkManager;

        /// <summary>
        /// Gets or creates the link manager for the active document.
        /// </summary>
        private WordDocumentLinkManager CurrentWordDocumentLinkManager
        {
            get
            {
                if (this._wordDocumentLinkManager == null)
                {
                    this._wordDocumentLinkManager = WordDocumentLinkManager.GetForActiveDocument(_context, _context.WordApplication.ActiveDocument);
                }

                return this._wordDocumentLinkManager;
            }
        }

        /// <summary>
        /// Initializes a new instance of the UpdateActiveDocument class.
        /// </summary>
        /// <param name="context">The automation context.</param>
        public UpdateActiveDocumentAutomationAction(WordAutomationContext context)
            : base(context, "UpdateDocument", "LINKING")
        {
        }

        /// <summary>
        /// Checks if the action can be executed.
        /// </summary>
        /// <returns>Returns true if the action can be executed.</returns>
        protected override bool CanExecute()
        {
            return this.CurrentWordDocumentLinkManager.ContainsLinkedObjects();
        }

        /// <summary>
        /// Performs the active document update action.
        /// </summary>
        protected override void AutomationTask()
        {
            // The destinations are filled in here rather than earlier, so the base update works on
            // the links present at execution time.
            this.ListOfLinkDestinations = this.CurrentWordDocumentLinkManager.GetLinkedObjects();

            base.AutomationTask();
        }

        /// <summary>
        /// Handles the specific exceptions for the update action.
        /// </summary>
        /// <param name="e">The occurred exception.</param>
        protected override void HandleExceptions(Exception e)
        {
            if (e is InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_Linking_UpdateDocNoLinkedItems, ToastNotificationType.Information);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        /// <summary>
        /// Performs the clean up operations for the action.
        /// </summary>
        public override void CleanUp()
        {
            if (this._wordDocumentLinkManager != null)
            {
                this._wordDocumentLinkManager.Dispose();
                this._wordDocumentLinkManager = null;
            }

            base.CleanUp();
        }
    }

    /// <summary>
    /// Represents a HighlightLinksActivePage action request
    /// to highlight all linked objects in the active page.
    /// </summary>
    public class HighlightLinksActivePageAutomationAction : HighlightLinksBaseAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the HighlightLinksActive.
        /// </summary>
        /// <param name="context"> Automation context. </param>
        public HighlightLinksActivePageAutomationAction(WordAutomationContext context)
            : base(context, "HighlightLinksForPage", "LINKING")
        {
        }

        protected override string InvalidSelectionMessage
        {
            get
            {
                return ResourceStrings.Word_Linking_HighlightPageNoLinkedItems;
            }
        }

        protected override WordLinkManager GetLinkManager()
        {
            return WordRangeLinkManager.GetForActivePage(_context);
        }
    }

    /// <summary>
    /// Represent an update all action request for links in the active page
    /// </summary>
    public class UpdateActivePageAutomationAction : UpdateBaseAutomationAction
    {
        /// <summary>
        /// Initializes a new instance of the UpdateActivePage class.
        /// </summary>
        /// <param name="context">The automation context.</param>
        public UpdateActivePageAutomationAction(WordAutomationContext context)
            : base(context, "UpdatePage", "LINKING")
        {
        }

        /// <summary>
        /// Checks if the action can be executed.
        /// </summary>
        /// <returns>Returns true if the action can be executed.</returns>
        protected override bool CanExecute()
        {
            bool hasLinkedItem = false;

            // The page range wrapper is disposed as soon as the check is done.
            using (RangeWrapper range = WordRangeLinkManager.GetRangeForActivePage(this._context.WordApplication))
            {
                hasLinkedItem = WordUtils.ContainsLinkedObjects(range);
            }

            return hasLinkedItem;
        }

        /// <summary>
        /// Performs the active page update action.
        /// </summary>
        protected override void AutomationTask()
        {
            // The base update has to run inside this using block, because the destinations belong
            // to a manager that is disposed when the block ends.
            using (WordRangeLinkManager rangeLinkManager = WordRangeLinkManager.GetForActivePage(this._context))
            {
                this.ListOfLinkDestinations = rangeLinkManager.GetLinkedObjects();

                base.AutomationTask();
            }
        }

        /// <summary>
        /// Handles the specific exceptions for the update action.
        /// </summary>
        /// <param name="e">The occurred exception.</param>
        protected override void HandleExceptions(Exception e)
        {
            if (e is InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_Linking_UpdatePageNoLinkedItems, ToastNotificationType.Information);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        /// <summary>
        /// Performs the clean up operations for the action.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
