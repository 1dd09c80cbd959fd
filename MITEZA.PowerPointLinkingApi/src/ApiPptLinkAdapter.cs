/*
 * A COM-visible adapter that exposes PowerPoint link operations as string-based calls. Most public
 * methods forward to the ApiPptLinksManager singleton and, when they return data, serialize the
 * result to JSON. Link id lists arrive as JSON arrays, and an empty argument is turned into null
 * or into every current key of LinkDestinations, depending on the method. The update, unlink and
 * validate calls first run RefreshLinksMaintainingScenarios, which repopulates link destinations
 * and then reapplies each link's captured scenario. The constructor subscribes to a shared-memory
 * pub/sub channel and rebroadcasts its notifications as a RefreshLinks event on the main UI
 * thread. Cleanup disposes the manager and removes that subscription.
 */
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.PowerPointLinking;
using FENDALIO.Settings;
using FENDALIO.UIHelper;
using FENDALIO.Utilities;
using MITEZA.PubSub;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MITEZA.PowerPointLinkingApi
{
    [ComVisible(true)]
    public class ApiPptLinkAdapter : ILinkingAdapter
    {
        /// <summary>
        /// Shared-memory pub/sub channel created by the constructor; Cleanup sets it to null, so a
        /// second Cleanup call leaves the disposed channel alone.
        /// </summary>
        private PubSubSharedMemoryClipboard _sendToPptIpcPubSub;

        public ApiPptLinkAdapter()
        {
            // Payloads on this channel use the Json clipboard format.
            this._sendToPptIpcPubSub = new PubSubSharedMemoryClipboard(
                "MITEZA.OfficeTools.SendToPowerPoint",
                100L,
                100L,
                1000,
                SharedClipboardFormat.Json);
            // Notifications on the channel are delivered to OnSendToPowerPoint; Cleanup must
            // unsubscribe this same delegate before disposing the channel.
            this._sendToPptIpcPubSub.Subscribe(OnSendToPowerPoint);
        }

        public string GetInitializeLimInformation()
        {
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.GetInitializeLimSummaryInfo(), true, false);
        }

        /// <summary>
        /// Population runs first so that GetLinksByLocation groups the current destinations;
        /// refreshLinks is passed straight through to PopulateAndGetLinkDestinations.
        /// </summary>
        public string GetAllLinksBySlide(bool refreshLinks = false)
        {
            ApiPptLinksManager.Instance.PopulateAndGetLinkDestinations(refreshLinks);
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.GetLinksByLocation(), true, false);
        }

        /// <summary>
        /// Same populate-then-read order as GetAllLinksBySlide, but the result is grouped by source
        /// instead of by location.
        /// </summary>
        public string GetAllLinksBySource(bool refreshLinks = false)
        {
            ApiPptLinksManager.Instance.PopulateAndGetLinkDestinations(refreshLinks);
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.GetLinksBySource(), true, false);
        }

        public void GoToDestinationById(string id)
        {
            ApiPptLinksManager.Instance.GoToDestinationById(id);
        }

        /// <summary>
        /// The activity type and category strings match the ones GoToSourceAutomationAction passes
        /// to its base constructor.
        /// </summary>
        public void GoToSourceById(string id)
        {
            ApiPptLinksManager.Instance.GoToSourceById(
                id,
                "GoToSource",
                "LINKING");
        }

        public void GoToSlideById(string id)
        {
            ApiPptLinksManager.Instance.GoToSlideById(id);
        }

        public string GetAllScenarios()
        {
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.GetAllScenariosForDestinationFile(), true, false);
        }

        /// <summary>
        /// Unlike UpdateLinks, this method does not run RefreshLinksMaintainingScenarios first.
        /// </summary>
        public string UpdateAllLinks()
        {
            // must pass null to update all
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.UpdateLinks((List<string>)null), true, false);
        }

        /// <summary>
        /// Only the exact empty string selects every link; any other value, including null, is
        /// handed to ParseJson.
        /// </summary>
        public string UpdateLinks(string linkIds)
        {
            List<string> ids;
            if (linkIds != "")
            {
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            }
            else
            {
                // The keys are copied before the refresh below, so an id that disappears during
                // repopulation is still in the list passed to UpdateLinks.
                ids = ApiPptLinksManager.Instance.LinkDestinations.Keys.ToList();
            }

            // Repopulates the destinations and restores their scenarios, so UpdateLinks works on
            // the current link data.
            RefreshLinksMaintainingScenarios(ids);

            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.UpdateLinks(ids), true, false);
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so both null and "" check every link; no refresh runs before the
        /// check.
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
                ids = ApiPptLinksManager.Instance.LinkDestinations.Keys.ToList();
            }

            return ApiPptLinksManager.Instance.CheckForNewVersions(ids);
        }

        public void DisableNewVersionDetectionForFile()
        {
            ApiPptLinksManager.Instance.DisableNewVersionDetectionForFileForSession();
        }

        /// <summary>
        /// An empty string becomes null, and both the refresh and UnlinkLinks receive that null
        /// rather than an explicit list of keys.
        /// </summary>
        public string UnlinkLinks(string linkIds)
        {
            List<string> ids;
            if (linkIds != "")
            {
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            }
            else
            {
                ids = null;
            }

            RefreshLinksMaintainingScenarios(ids);

            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.UnlinkLinks(ids), true, false);
        }

        /// <summary>
        /// Null or empty selects a snapshot of every current key; no scenario-preserving refresh
        /// runs here.
        /// </summary>
        public string ChangeSourceInitialize(string linkIds)
        {
            List<string> ids;
            if (!string.IsNullOrEmpty(linkIds))
            {
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            }
            else
            {
                ids = ApiPptLinksManager.Instance.LinkDestinations.Keys.ToList();
            }

            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.ChangeSourceInitialize(ids), true, false);
        }

        public string GetFileDetails(string fullFilename)
        {
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.GetFileDetails(fullFilename), true, false);
        }

        /// <summary>
        /// Passes true as the third argument, the slot that NewVersionValidateAndUpdate fills from
        /// its hasSourceChanged parameter.
        /// </summary>
        public string ChangeSourceValidatePathAndUpdate(string linkIds, string newPath)
        {
            List<string> ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.ChangeSourceOrNewVersionValidateNewPathAndUpdate(ids, newPath, true), true, false);
        }

        public string NewVersionValidateAndUpdate(string linkIds, string newPath, bool hasSourceChanged)
        {
            List<string> ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.ChangeSourceOrNewVersionValidateNewPathAndUpdate(ids, newPath, hasSourceChanged), true, false);
        }

        public string ChangeSourceUpdate()
        {
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.ChangeSourceUpdate(true), true, false);
        }

        public string GetPath()
        {
            return ApiPptLinksManager.Instance.GetPath();
        }

        public void UpdateLinkInfoDisplayName(string linkId, string displayName)
        {
            ApiPptLinksManager.Instance.ChangeDisplayName(linkId, displayName);
        }

        /// <summary>
        /// An empty string does nothing here; it does not fall back to highlighting every link.
        /// </summary>
        public void HighlightLinks(string linkIds)
        {
            if (linkIds != string.Empty)
            {
                List<string> ids = JsonUtilities.ParseJson<List<string>>(linkIds);
                ApiPptLinksManager.Instance.HighlightLinks(ids, true);
            }
        }

        public void UpdateScenarioInformation(string linkId, string scenarioId)
        {
            ApiPptLinksManager.Instance.ChangeScenario(linkId, scenarioId);
        }

        /// <summary>
        /// A null id list goes to GetValidationResults with no refresh beforehand.
        /// </summary>
        public string ValidateAllLinks(bool runValidate = true)
        {
            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.GetValidationResults(null, runValidate), true, false);
        }

        /// <summary>
        /// An empty string becomes null, so the refresh captures scenarios with a null list and
        /// validation also receives null.
        /// </summary>
        public string ValidateLinks(string linkIds, bool runValidate = true)
        {
            List<string> ids;
            if (linkIds != "")
            {
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            }
            else
            {
                ids = null;
            }

            RefreshLinksMaintainingScenarios(ids);

            return JsonUtilities.ToJson(ApiPptLinksManager.Instance.GetValidationResults(ids, runValidate), true, false);
        }

        /// <summary>
        /// The manager singleton is disposed first. The channel is then unsubscribed, disposed and
        /// cleared, after which OnSendToPowerPoint no longer fires.
        /// </summary>
        public void Cleanup()
        {
            ApiPptLinksManager.Instance.Dispose();
            if (_sendToPptIpcPubSub != null)
            {
                _sendToPptIpcPubSub.Unsubscribe(OnSendToPowerPoint);
                _sendToPptIpcPubSub.Dispose();
                _sendToPptIpcPubSub = null;
            }
        }

        public void CleanNewValidLinkCache()
        {
            ApiPptLinksManager.Instance.CleanNewSourceLinkDestinationCache();
        }

        /// <summary>
        /// Captures the link-to-scenario map, forces a full repopulation, and then writes the
        /// scenarios back. For example, if ids A and B map to s1 and s2 and only A exists after
        /// repopulation, A gets s1 again and B is skipped. The finally block restores scenarios
        /// even when repopulation throws. The outer catch then swallows every exception, so the
        /// caller's update, unlink or validate still proceeds.
        /// </summary>
        private void RefreshLinksMaintainingScenarios(List<string> ids = null)
        {
            try
            {
                // Capture current scenarios
                // This is done because we are re-initializing all Link Destinations due to caching in powerpoint (no easy way to observe changes)
                Dictionary<string, string> idToScenario = ApiPptLinksManager.Instance.IdToScenarioMapping(ids);

                // When resync occurs, re-populate link destinations to pick up any changes (link info might not have been saved to ppt)
                // This would be caused by changes made to excel scenarios
                try
                {
                    ApiPptLinksManager.Instance.PopulateAndGetLinkDestinations(true);
                }
                finally
                {
                    // Captured ids that no longer exist after repopulation are skipped so the
                    // remaining scenarios are still restored.
                    foreach(KeyValuePair<string, string> kvp in idToScenario)
                    {
                        // A key is looked up again after repopulation, because the indexer on the
                        // next line would fail for an id that no longer exists.
                        if (!ApiPptLinksManager.Instance.LinkDestinations.ContainsKey(kvp.Key))
                        {
                            continue;
                        }
                        ApiPptLinksManager.Instance.LinkDestinations[kvp.Key].LinkInfo.SetScenario(kvp.Value, null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the flag straight into the shared CoreSettings instance instead of going through
        /// the links manager.
        /// </summary>
        public void SetCloudLinkingDoNotShow(bool doNotShow)
        {
            CoreSettings.Instance.CloudLinkingDoNotShowDialog = doNotShow;
        }

        /// <summary>
        /// An empty string leaves ids null; any other value, including null, goes to ParseJson.
        /// </summary>
        public bool CloudLinkingShowPrompt(string linkIds)
        {
            List<string> ids = null;
            if (linkIds != "")
            {
                ids = JsonUtilities.ParseJson<List<string>>(linkIds);
            }
            return ApiPptLinksManager.Instance.CloudLinkingCheckShouldShowPrompt(ids);
        }

        /// <summary>
        /// Marshals onto the main UI thread through MainUiThreadInvoker before broadcasting
        /// RefreshLinks, with this adapter as the sender.
        /// </summary>
        private void OnSendToPowerPoint()
        {
            MainUiThreadInvoker.Default.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                // Notify that presentation changed (need to refresh links)
                PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, this, Message.Empty);
            }));
        }
    }
}
