
/*
 * Collects the active presentation's link destinations into a dictionary keyed by each
 * destination's DestinationId as a string, and serves summary, navigation and highlight requests
 * from that dictionary. Initialize must run first, because every path that reaches the
 * presentation goes through _app. PopulateAndGetLinkDestinations rebuilds the dictionary under a
 * progress dialogue when nothing has been built yet or a refresh is asked for. It then hands the
 * dictionary to the inherited scenarioLinkManager. GetInitializeLimSummaryInfo, GoToSlideById and
 * HighlightLinks all read the dictionary that this build leaves behind.
 */
using FENDALIO.ExcelLinking.Api;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;

using FENDALIO.Notification.ProgressDialogue;

using FENDALIO.PowerPoint.Linking;
using FENDALIO.PowerPointWrappers;
using static FENDALIO.PowerPointWrappers.EnumsWrapper;
using MITEZA.Linking;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// Singleton links manager working on the active presentation.
    /// </summary>
    public class ApiPptLinksManager : ApiLinksManager
    {
        public ApplicationWrapper _app;
        private static Lazy<ApiPptLinksManager> _instance = new Lazy<ApiPptLinksManager>(() =>
        {
            return new ApiPptLinksManager();
        }
        );
        public static ApiPptLinksManager Instance =>_instance.Value;

        public void Initialize(ApplicationWrapper applicationWrapper)
        {
            _app = applicationWrapper;
        }


        public Dictionary<string, ILinkDestination> PopulateAndGetLinkDestinations(bool refreshLinks = false)
        {
            // The cloud linking cache is cleared on every call, including calls that reuse the
            // already built dictionary.
            MITEZA.Linking.CloudLinkingCache.Instance.ClearCache();
            // The non-short-circuit | evaluates both operands, but with plain flags it gives the
            // same result as ||: the build runs when nothing has been built yet or when
            // refreshLinks is true.
            if (!HasLinkDestinationsBeenBuilt | refreshLinks)
            {
                try
                {
                    FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.SetStatus(MITEZA.Localization.ResourceStrings.AquiringLinksStatus);
                    FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.Start();
                    base.ClearLinkDestinations();
                    this.GetLinkDestinationsFromActivePresentation();                                     
                }
                finally
                {
                    // Stop sits in finally so the dialogue closes even when collection throws; the
                    // exception still propagates to the caller.
                    FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.Stop();
                }
            }

            // This runs on both paths, so the scenario manager is re-initialised even when the
            // cached dictionary is returned.
            scenarioLinkManager.InitializeScenarioLinkManagerWithLinks(LinkDestinations);
            return LinkDestinations;
        }

        private void GetLinkDestinationsFromActivePresentation()
        {
            // A fresh dictionary replaces the old one, so destinations removed from the
            // presentation do not survive a refresh.
            this.LinkDestinations = new Dictionary<string, ILinkDestination>();
            using (var presLinkManager = new PresentationLinkManager(_app.ActivePresentation))
            {
                // The name and slide count are cached here only for GetInitializeLimSummaryInfo.
                _destinationFileName = presLinkManager.GetPresentationName();
                _slideCount = presLinkManager.GetSlideCount();
                if (presLinkManager.ContainsLinkedObjects())
                {
                    var links = presLinkManager.GetLinkedObjects(true);
                    foreach (var linkDestination in links)
                    {
                        // Dictionary.Add throws ArgumentException when two destinations share a
                        // DestinationId. That aborts the build before the built flag is set.
                        LinkDestinations.Add(linkDestination.LinkInfo.DestinationId.ToString(), linkDestination);
                    }
                }
            }            
            // The built flag is set only once collection has finished, so if collection throws, a
            // later call without refreshLinks rebuilds.
            this.HasLinkDestinationsBeenBuilt = true;
        }

       

        public ApiLimInitalizeModel GetInitializeLimSummaryInfo()
        {
            // No refresh is requested, so the build runs only the first time; later calls report
            // the cached counts.
            LinkDestinations = PopulateAndGetLinkDestinations();
            return new ApiLimInitalizeModel()
            {
                DestinationFile = this._destinationFileName,
                SlideCount = this._slideCount,
                LinkCount = LinkDestinations.Count,
            };
        }

        public override string GetPath()
        {
            using (var presentation = _app.ActivePresentation)
            {
                return presentation.Path;
            }
        }


        public override string ChangeSourceStringToDisplay()
        {
            return ResourceStrings.PPT_ChangeSource_Label_FilesInSameFolderAsPresentation;
        }



        public void GoToSlideById(string id)
        {
            ILinkDestination linkDest = null;
            // An id that is not in the dictionary does nothing.
            if (LinkDestinations.TryGetValue(id, out linkDest))
            {
                try
                {
                    // If the destination is not a BasePowerPointLinkDestination, as yields null
                    // and the call below throws. The catch swallows that NullReferenceException,
                    // so the request silently does nothing.
                    var linksDest = linkDest as BasePowerPointLinkDestination;
                    linksDest.GoToParentSlide();
                }
                catch (NullReferenceException)
                {

                }
            }
        }

        public void HighlightLinks(List<string> ids, bool executeValidate)
        {
            try
            {
            // When asked, validation runs over the same ids before any highlight is drawn.
            if (executeValidate)
                this.GetValidationResults(ids, true);
            
            foreach (var id in ids)
            {
                // The indexer throws KeyNotFoundException for an unknown id. Any exception stops
                // the loop, so ids already processed stay highlighted, and a single error toast is
                // shown.
                LinkDestinations[id].HighlightLinkDestination();
            }
            }
            catch (Exception)
            {
                Notification.ToastNotification.ToastNotificationManager.Instance.Show(MITEZA.Localization.ResourceStrings.LIM_HighlightLinks_FailedToHighlight, FENDALIO.Interfaces.ToastNotificationType.Error);
            }
        }
    }
}
