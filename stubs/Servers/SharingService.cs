// Stand-in for the vendor's sharing service (MITEZA.Services.Sharing.Service): sharing groups of users (read from
// its Data/groups.csv at start, more set up with AddGroup), shared items and the groups or accounts they are
// shared to, and the items shared with a signed-in user through the groups they are in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public class SharingService
    {
        public const string SharingPath = "/MITEZA.Services.Sharing.Service/";

        private readonly SignInService signIn;
        private readonly ConcurrentDictionary<Guid, Tuple<string, string[]>> groups = new ConcurrentDictionary<Guid, Tuple<string, string[]>>();
        private readonly ConcurrentDictionary<string, int> userKeys = new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly List<JObject> accesses = new List<JObject>();

        public SharingService(SignInService signIn)
        {
            this.signIn = signIn;
            foreach (string[] cells in DataSet.Rows("groups.csv", 2))
            {
                this.AddGroup(cells[0], cells[1].Split(';'));
            }
        }

        /// <summary>A sharing group of the named users; answers its key.</summary>
        public Guid AddGroup(string name, params string[] members)
        {
            var key = Guid.NewGuid();
            this.groups[key] = Tuple.Create(name, members);
            return key;
        }

        /// <summary>The stored object of a group ("OfficeToolsSharingGroup_&lt;key&gt;"), or null.</summary>
        public JObject GroupObject(string storageKey)
        {
            const string prefix = "OfficeToolsSharingGroup_";
            Guid key;
            Tuple<string, string[]> group;
            if (!storageKey.StartsWith(prefix) || !Guid.TryParse(storageKey.Substring(prefix.Length), out key) || !this.groups.TryGetValue(key, out group))
            {
                return null;
            }

            return new JObject(new JProperty("Key", storageKey), new JProperty("SharingGroupName", group.Item1));
        }

        /// <summary>The key of a user (the user-profile stand-in answers it too).</summary>
        public int UserKey(string user)
        {
            return this.userKeys.GetOrAdd(user, u => this.userKeys.Count + 1);
        }

        public void Handle(HttpListenerContext context)
        {
            string user = this.signIn.Authorize(context.Request);
            if (user == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "application/json", "{}");
                return;
            }

            string operation = context.Request.Url.AbsolutePath.Substring(SharingPath.Length).ToLowerInvariant();
            JToken answer;
            switch (operation)
            {
                case "sharinggroup/getmysharinggroup":
                    answer = new JArray(this.groups.Where(g => g.Value.Item2.Contains(user, StringComparer.OrdinalIgnoreCase)).Select(g => new JObject(
                        new JProperty("KeyOnlineSharingGroup", g.Key),
                        new JProperty("KeyOnlineUser", this.UserKey(user)),
                        new JProperty("OnlineSharingGroup", g.Value.Item1),
                        new JProperty("OnlineSharingGroupPublic", false),
                        new JProperty("GroupSharingType", "Group"),
                        new JProperty("UpdDate", DateTime.UtcNow))));
                    break;
                case "shareditem/createshareditem":
                    ServerHost.ReadBody(context.Request);
                    answer = new JObject(new JProperty("CreateSuccess", true), new JProperty("AlreadyExist", false));
                    break;
                case "shareditemaccess/createshareditemaccess":
                    answer = this.Share(user, JObject.Parse(ServerHost.ReadBody(context.Request)));
                    break;
                case "shareditem/getmanageshareditemwithme":
                    answer = new JArray(this.SharedWith(user));
                    break;
                default:
                    ServerHost.Reply(context, HttpStatusCode.NotFound, "text/plain", "No sharing operation " + operation);
                    return;
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "application/json", answer.ToString(Formatting.None));
        }

        private JObject Share(string owner, JObject request)
        {
            var access = request["sharedItemAccess"] as JArray;
            if (string.IsNullOrEmpty((string)request["oid"]) || access == null || access.Count == 0)
            {
                return new JObject(new JProperty("ErrorMsg", "An item and whom it is shared with are needed"));
            }

            lock (this.accesses)
            {
                foreach (JObject to in access)
                {
                    this.accesses.Add(new JObject(
                        new JProperty("KeyOnlineSharedItem", "item_" + this.accesses.Count),
                        new JProperty("KeyOnlineSharingCategory", request["keyOnlineSharingCategory"]),
                        new JProperty("Oid", request["oid"]),
                        new JProperty("KeyOnlineSharingGroup", to["keyOnlineSharingGroup"]),
                        new JProperty("KeyOnlineAccount", (string)to["keyOnlineAccount"] ?? "0"),
                        new JProperty("KeyOnlineUser", this.UserKey(owner).ToString()),
                        new JProperty("OwnerName", owner),
                        new JProperty("ProductCaption", request["onlineSharedItem"]),
                        new JProperty("OnlineSharedItemDate", DateTime.UtcNow.ToString("o")),
                        new JProperty("OnlineSharedItemDateModified", DateTime.UtcNow.ToString("o")),
                        new JProperty("ShareType", to["keyOnlineSharingGroup"] != null && to["keyOnlineSharingGroup"].Type != JTokenType.Null ? "Group" : "Account")));
                }
            }

            return new JObject(new JProperty("ErrorMsg", null));
        }

        private IEnumerable<JObject> SharedWith(string user)
        {
            lock (this.accesses)
            {
                return this.accesses.Where(a =>
                {
                    Guid groupKey;
                    Tuple<string, string[]> group;
                    return Guid.TryParse((string)a["KeyOnlineSharingGroup"], out groupKey)
                           && this.groups.TryGetValue(groupKey, out group)
                           && group.Item2.Contains(user, StringComparer.OrdinalIgnoreCase);
                }).Select(a => (JObject)a.DeepClone()).ToList();
            }
        }
    }
}
