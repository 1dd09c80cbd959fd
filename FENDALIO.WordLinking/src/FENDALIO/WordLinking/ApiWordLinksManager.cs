/*
 * Reads the linked objects of the active Word document into the shared link-destination dictionary
 * and hands that dictionary to the linking UI and the scenario manager. The ApplicationWrapper
 * passed to Initialize must be set before any other call, because the reading, GetPath and the
 * summary all go through it. The dictionary is rebuilt only on the first call or when a refresh is
 * asked for. While it is rebuilt, a progress dialogue is shown. Link highlighting then works on
 * entries of that dictionary by destination id.
 */
using FENDALIO.ExcelLinking.Api;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.WordWrappers;
using MITEZA.Linking;
using MITEZA.Localization;
using MITEZA.WordAutomation;
using System;
using System.Collections.Generic;

namespace FENDALIO.WordLinking
{
    /// <summary>
    /// Word-specific link manager, used through the single Instance. Document name, page count and
    /// destinations are kept in fields of the base manager.
    /// </summary>
    public class ApiWordLinksManager : ApiLinksManager
    {
        #region Attributes

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the manager on the first read of Instance, and
        /// creates only one even when several threads read it at once.
        /// </summary>
        private static Lazy<ApiWordLinksManager> _instance =
            new Lazy<ApiWordLinksManager>(() => { return new ApiWordLinksManager(); });

        /// <summary>
        /// Set by Initialize. It stays null until then, so GetPath or a rebuild before Initialize
        /// fails.
        /// </summary>
        public ApplicationWrapper _app;

        private WordAutomationContext wordAutomationContext;

        #endregion

        #region Properities

        /// <summary>
        /// Hides the base class Instance, so only code that names this type gets the Word manager
        /// from this property.
        /// </summary>
        public new static ApiWordLinksManager Instance
        {
            get
            {
                return _instance.Value;
            }
        }
        #endregion

        #region Methods

        public void Initialize(ApplicationWrapper applicationWrapper)
        {
            _app = applicationWrapper;
        }

        /// <summary>
        /// The cloud cache is cleared on every call, even when the stored destinations are reused.
        /// The scenario manager is also re-initialised with the current dictionary on every call.
        /// The finally block stops the progress dialogue whether or not reading throws.
        /// </summary>
        public Dictionary<string, ILinkDestination> PopulateAndGetLinkDestinations(bool refreshLinks = false)
        {
            CloudLinkingCache.Instance.ClearCache();

            if (!HasLinkDestinationsBeenBuilt || refreshLinks)
            {
                try
                {
                    ProgressDialogueManager.Instance.SetStatus(ResourceStrings.AquiringLinksStatus,
                        "",
                        "");
                    ProgressDialogueManager.Instance.Start();
                    // Called before the rebuild so that the previous destinations are dropped even
                    // if reading fails partway.
                    ClearLinkDestinations();
                    GetLinkDestinationsFromActiveDocument();
                }
                finally
                {
                    ProgressDialogueManager.Instance.Stop();
                }
            }
            scenarioLinkManager.InitializeScenarioLinkManagerWithLinks(LinkDestinations);
            return LinkDestinations;
        }
        private void GetLinkDestinationsFromActiveDocument()
        {
            LinkDestinations = new Dictionary<string, ILinkDestination>();

            // A new automation context is created on each rebuild and is kept in the field
            // afterwards.
            wordAutomationContext = new WordAutomationContext(_app);

            // The using block disposes the document link manager once the name, page count and
            // linked objects have been read.
            using (var wordDocLinkManager = new WordDocumentLinkManager(wordAutomationContext, _app.ActiveDocument))
            {
                _destinationFileName = wordDocLinkManager.GetDocumentName();

                // The Word page count goes into the base field that the summary reports as
                // SlideCount.
                _slideCount = wordDocLinkManager.GetNumberOfPages();
                if (wordDocLinkManager.ContainsLinkedObjects())
                {
                    var wordLinkDestinations = wordDocLinkManager.GetLinkedObjects();
                    int numLinkDestinationsAssigned = 0;

                    foreach (var wordLinkDestination in wordLinkDestinations)
                    {
                        // Entries are keyed by the destination id as a string. If two objects
                        // share an id, Dictionary.Add throws, and the built flag then stays unset.
                        LinkDestinations.Add(wordLinkDestination.LinkInfo.DestinationId.ToString(), wordLinkDestination);
                        numLinkDestinationsAssigned++;
                    }
                }
            }

            // The built flag is set only once reading has finished, so if reading throws, a later
            // call without refreshLinks rebuilds.
            HasLinkDestinationsBeenBuilt = true;
        }

        public ApiLimInitalizeModel GetInitializeLimSummaryInfo()
        {
            // Builds the destinations only when they are not built yet. The counts in the summary
            // come from that read.
            LinkDestinations = PopulateAndGetLinkDestinations();
            var apiLimInitialize = new ApiLimInitalizeModel()
            {
                DestinationFile = _destinationFileName,
                SlideCount = _slideCount,
                LinkCount = LinkDestinations.Count
            };

            return apiLimInitialize;
        }

        public override string GetPath()
        {
            // The active-document wrapper is disposed as soon as its folder path has been read.
            using (var document = _app.ActiveDocument)
            {
                return document.Path;
            }
        }

        public override string ChangeSourceStringToDisplay()
        {
            return ResourceStrings.Word_ChangeSource_Label_FilesInSameFolderAsPresentation;
        }


        public void GoToPageById(string id)
        {
        }

        /// <summary>
        /// When executeValidate is true, the ids are validated first, so each highlight shows the
        /// new result. Any exception, such as an id that is not in LinkDestinations, stops the loop
        /// and shows one error toast. Ids that were handled before the failure stay highlighted.
        /// </summary>
        public void HighlightLinks(List<string> ids, bool executeValidate)
        {
            try
            {
                if (executeValidate)
                {
                    GetValidationResults(ids, true);
                }

                foreach (string id in ids)
                {
                    LinkDestinations[id].HighlightLinkDestination();
                }
            }
            catch (Exception e)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.LIM_HighlightLinks_FailedToHighlight,
                    FENDALIO.Interfaces.ToastNotificationType.Error);
            }
        }

        #endregion
    }
}
