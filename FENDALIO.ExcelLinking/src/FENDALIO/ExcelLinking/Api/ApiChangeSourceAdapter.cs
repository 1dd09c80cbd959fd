/*
 * Exposes link change-source and new-version operations to COM callers through JSON strings. Each
 * method parses a JSON array of link IDs into a list of strings. It forwards that list to one
 * ApiLinksManager, which the constructor builds from the link destinations, and returns the
 * manager's result serialized back to JSON.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

using FENDALIO.Utilities;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking;
using MITEZA.Utilities;
using MITEZA.Linking;
using MITEZA.Scenarios;
using MITEZA.Notification;

namespace FENDALIO.ExcelLinking.Api
{
    [ComVisible(true)]
    public class ApiChangeSourceAdapter
    {
        /// <summary>
        /// Created once in the constructor and used by every call on this adapter.
        /// </summary>
        private readonly ApiLinksManager apiLinksManager;

        public ApiChangeSourceAdapter(Dictionary<string, ILinkDestination> linkDestinations)
        {
            this.apiLinksManager = new ApiLinksManager(linkDestinations);
        }

        public string ChangeSourceInitialize(string linkIds)
        {
            List<string> parsedlinkIDs = JsonUtilities.ParseJson<List<string>>(linkIds);
            return JsonUtilities.ToJson(this.apiLinksManager.ChangeSourceInitialize(parsedlinkIDs));
        }

        public string ChangeSourceValidatePathAndUpdate(string linkIds, string newPath)
        {
            List<string> parsedlinkIDs = JsonUtilities.ParseJson<List<string>>(linkIds);
            // The change-source path always passes true as the third argument.
            // NewVersionValidateAndUpdate calls the same manager method but forwards the caller's
            // hasSourceChanged flag.
            return JsonUtilities.ToJson(this.apiLinksManager.ChangeSourceOrNewVersionValidateNewPathAndUpdate(parsedlinkIDs, newPath, true));
        }

        public string NewVersionValidateAndUpdate(string linkIds, string newPath, bool hasSourceChanged)
        {
            List<string> parsedlinkIDs = JsonUtilities.ParseJson<List<string>>(linkIds);
            return JsonUtilities.ToJson(this.apiLinksManager.ChangeSourceOrNewVersionValidateNewPathAndUpdate(parsedlinkIDs, newPath, hasSourceChanged));
        }

        /// <summary>
        /// Takes no link IDs and passes true to the manager.
        /// </summary>
        public string ChangeSourceUpdate()
        {
            return JsonUtilities.ToJson(this.apiLinksManager.ChangeSourceUpdate(true));
        }

        public void Cleanup()
        {
        }
    }
}
