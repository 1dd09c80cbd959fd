/*
 * Exposes link validation to COM callers as JSON strings: each call forwards to the wrapped
 * ApiLinksManager and serializes the ApiLimValidationResult it returns with JsonUtilities.
 */
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Utilities;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FENDALIO.ExcelLinking.Api
{
    [ComVisible(true)]
    public class ApiLinkValidationAdapter
    {
        private readonly ApiLinksManager apiLinksManager;

        public ApiLinkValidationAdapter(ApiLinksManager manager)
        {
            this.apiLinksManager = manager;
        }

        public string ValidateAllLinks(bool runValidate = true)
        {
            return JsonUtilities.ToJson(apiLinksManager.GetValidationResults(runValidateForLinks: runValidate), true, false);
        }

        /// <summary>
        /// linkIds is a JSON array of link ids. An empty string passes null instead, which
        /// GetValidationResults treats as every link.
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
            return JsonUtilities.ToJson(apiLinksManager.GetValidationResults(ids, runValidate), true, false);
        }

        public void Cleanup()
        {
        }
    }
}
