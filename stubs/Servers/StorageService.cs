// Stand-in for the vendor's storage service (WELRINIX.Services.Storage.Service/v1/StoredObjects): keeps the
// JSON objects signed-in users post, each keyed "<StoredObjectType>_<oid>", answers one by a key with its oid, and lists
// a user's auto-backups ($filter on StoredObjectType '37'). Sharing groups are readable here as
// "OfficeToolsSharingGroup_<group key>".
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public class StorageService
    {
        public const string StoredObjectsPath = "/WELRINIX.Services.Storage.Service/v1/StoredObjects";

        private const string AutoBackupType = "37";

        // the listing keys a backup under the stored type it is filtered on
        private const string AutoBackupKeyPrefix = "OfficeToolsAutobackup_";

        private readonly SignInService signIn;
        private readonly SharingService sharing;
        private readonly ConcurrentDictionary<string, Tuple<string, JObject>> objects = new ConcurrentDictionary<string, Tuple<string, JObject>>();

        public StorageService(SignInService signIn, SharingService sharing)
        {
            this.signIn = signIn;
            this.sharing = sharing;
        }

        public void Handle(HttpListenerContext context)
        {
            string user = this.signIn.Authorize(context.Request);
            if (user == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "application/json", "{}");
                return;
            }

            string rest = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring(StoredObjectsPath.Length));
            if (context.Request.HttpMethod == "POST" && rest.Length == 0)
            {
                this.Store(context, user);
            }
            else if (context.Request.HttpMethod == "GET" && rest.StartsWith("('") && rest.EndsWith("')"))
            {
                this.Get(context, rest.Substring(2, rest.Length - 4));
            }
            else if (context.Request.HttpMethod == "GET" && rest.Length == 0)
            {
                this.ListAutoBackups(context, user, context.Request.QueryString["$filter"] ?? string.Empty);
            }
            else
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "Unknown storage request");
            }
        }

        private void Store(HttpListenerContext context, string user)
        {
            JObject stored = JObject.Parse(ServerHost.ReadBody(context.Request));
            string type = (string)stored["StoredObjectType"];
            if (string.IsNullOrEmpty(type))
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "StoredObjectType missing");
                return;
            }

            string oid = Guid.NewGuid().ToString("N");
            string key = type + "_" + oid;
            stored["Key"] = key;
            this.objects[oid] = Tuple.Create(user, stored);
            ServerHost.Reply(context, HttpStatusCode.Created, "application/json", new JObject(new JProperty("Key", key)).ToString(Formatting.None));
        }

        private void Get(HttpListenerContext context, string key)
        {
            // an object is found by its oid, whichever type prefix the key carries
            Tuple<string, JObject> stored;
            JObject found = this.objects.TryGetValue(key.Substring(key.LastIndexOf('_') + 1), out stored) ? stored.Item2 : this.sharing.GroupObject(key);
            if (found == null)
            {
                ServerHost.Reply(context, HttpStatusCode.NotFound, "application/json", "{}");
                return;
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "application/json", found.ToString(Formatting.None));
        }

        private void ListAutoBackups(HttpListenerContext context, string user, string filter)
        {
            if (!filter.Replace(" ", string.Empty).EndsWith("StoredObjectType'" + AutoBackupType + "'"))
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "Only the auto-backup filter is served");
                return;
            }

            var backups = this.objects
                .Where(o => o.Value.Item1 == user && (bool?)o.Value.Item2["AutoBackup"] == true)
                .Select(o =>
                {
                    var backup = (JObject)o.Value.Item2.DeepClone();
                    backup["Key"] = AutoBackupKeyPrefix + o.Key;
                    backup["AutoBackupSettingsName"] = o.Value.Item2["OfficeSettingName"];
                    return backup;
                });
            var answer = new JObject(
                new JProperty("@odata.context", "$metadata#StoredObjects"),
                new JProperty("value", new JArray(backups)));
            ServerHost.Reply(context, HttpStatusCode.OK, "application/json", answer.ToString(Formatting.None));
        }
    }
}
