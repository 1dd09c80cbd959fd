namespace WELRINIX.Clients.Office.Common.OnlineStorage
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;

    using global::Microsoft.Practices.Unity;

    using Newtonsoft.Json.Linq;

    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.OnlineStorage.StorageService;
    using WELRINIX.Clients.Office.Common.Security;

    /// <summary>
    /// Reads the user's objects from the storage service (StorageUri), with the access token.
    /// </summary>
    public class OnlineStorageClientService
    {
        /// <summary>
        /// Maps StoredObjectType to the type to deserialize into, ignoring case. Unknown or missing
        /// kinds fall back to IStoredObject.
        /// </summary>
        private static readonly Dictionary<string, Type> storedObjectTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "ScreenerProject", typeof(ScreenerProject) },
            { "ScreenerScreen", typeof(ScreenerScreen) },
            { "ScreenerReport", typeof(ScreenerReport) },
            { "ScreenerSet", typeof(ScreenerSet) },
            { "Portfolio", typeof(Portfolio) },
            { "MineEconomicsScenario", typeof(MineEconomicsAssumptions) },
            { "UserPreferences", typeof(UserPreferences) },
            { "UserDefinedFormula", typeof(UserDefinedFormula) },
        };

        [Dependency]
        public MetadataManager MetadataManager { get; set; }

        [Dependency]
        public SecurityProvider SecurityProvider { get; set; }

        /// <summary>
        /// The saved screening projects and screens, whose requests can be embedded as queries.
        /// </summary>
        public IEnumerable<IStoredObject> GetOnlineQueries()
        {
            // The whole filter is escaped, so its quotes and spaces survive in the query string.
            var response = this.Get("StoredObjects?$filter=" + Uri.EscapeDataString(
                "StoredObjectType eq StorageService.StoredObjectType'ScreenerProject' or StoredObjectType eq StorageService.StoredObjectType'ScreenerScreen'"));

            // OData returns collections under "value". A missing or non-array value gives an empty
            // list. ToList parses eagerly, so errors surface here.
            var values = response["value"] as JArray;
            return values == null
                ? Enumerable.Empty<IStoredObject>()
                : values.OfType<JObject>().Select(ToStoredObject).ToList();
        }

        public IStoredObject GetStoredObjectByKey(string key)
        {
            // The key is escaped before it is placed inside the OData key quotes.
            return ToStoredObject(this.Get(string.Format(CultureInfo.InvariantCulture, "StoredObjects('{0}')", Uri.EscapeDataString(key))));
        }

        private JObject Get(string relativeUri)
        {
            // The storage URI is read from settings on every request. A relative path replaces the
            // base's last segment unless the base ends with a slash: "/api/v1" plus
            // "StoredObjects" gives "/api/StoredObjects".
            var storageUri = this.MetadataManager.GetObject<string>(MetadataType.Settings, CommonConstants.SettingsStorageUriName);
            var request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(storageUri), relativeUri));
            request.Accept = "application/json";

            var accessToken = this.SecurityProvider.AccessToken;
            // Without a token the request is sent with no Authorization header.
            if (!string.IsNullOrEmpty(accessToken))
            {
                request.Headers["Authorization"] = string.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken);
            }

            // GetResponse throws WebException on an error status. The using blocks dispose the
            // response and reader either way.
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return JObject.Parse(reader.ReadToEnd());
            }
        }

        private static IStoredObject ToStoredObject(JObject value)
        {
            Type type;
            var kind = (string)value["StoredObjectType"];
            if (kind == null || !storedObjectTypes.TryGetValue(kind, out type))
            {
                type = typeof(IStoredObject);
            }

            // ToObject fills the chosen type from matching JSON properties. Properties with no
            // match are ignored.
            return (IStoredObject)value.ToObject(type);
        }
    }
}
