// Stand-in for the vendor's user-profile service, v2 (GET /apisv3/userprofile-service/v2/UP?$select=...): to a signed-in
// user it answers a JSON object of the fields the $select names, from its Data/users.csv (e-mail, first and last name,
// sharing flags), the key the sharing stand-in gives that user (keyOnlineUser) and the address the request came from
// (clientIPAddress); a user not in the file gets the name they signed in with as e-mail and no sharing flags. {} with
// 401 without a token the sign-in stand-in issued.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public class UserProfileService
    {
        public const string ProfilePath = "/apisv3/userprofile-service/v2/UP";

        private readonly SignInService signIn;
        private readonly SharingService sharing;
        private readonly Dictionary<string, string[]> users = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public UserProfileService(SignInService signIn, SharingService sharing)
        {
            this.signIn = signIn;
            this.sharing = sharing;
            foreach (string[] cells in DataSet.Rows("users.csv", 5))
            {
                this.users[cells[0]] = cells;
            }
        }

        public void Handle(HttpListenerContext context)
        {
            string user = this.signIn.Authorize(context.Request);
            if (user == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "application/json", "{}");
                return;
            }

            string[] cells;
            if (!this.users.TryGetValue(user, out cells))
            {
                cells = new[] { user, user, null, null, string.Empty };
            }

            var fields = new Dictionary<string, JToken>(StringComparer.OrdinalIgnoreCase)
            {
                { "keyOnlineUser", this.sharing.UserKey(user) },
                { "email", cells[1] },
                { "firstName", cells[2] },
                { "lastName", cells[3] },
                { "clientIPAddress", context.Request.RemoteEndPoint.Address.ToString() },
                { "sharingFlags", new JArray(cells[4].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)) },
            };
            var answer = new JObject((context.Request.QueryString["$select"] ?? string.Empty).Split(',')
                .Where(fields.ContainsKey).Distinct().Select(f => new JProperty(f, fields[f])));
            ServerHost.Reply(context, HttpStatusCode.OK, "application/json", answer.ToString(Formatting.None));
        }
    }
}
