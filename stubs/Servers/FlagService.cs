// Stand-in for the vendor's feature flag service (POST /apisv3/fflag-service/v1/Flags/GetClientFlags with a JSON array
// of project ids): to a signed-in user it answers a JSON object of each requested project it holds flags of (its
// RefData/featureFlags.json; the add-ins' settings name their project) with those flags; {} with 401 without a token
// the sign-in stand-in issued.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public class FlagService
    {
        public const string FlagsPath = "/apisv3/fflag-service/v1/Flags/GetClientFlags";

        private readonly SignInService signIn;
        private readonly JObject projects;

        public FlagService(SignInService signIn)
        {
            this.signIn = signIn;
            this.projects = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RefData", "featureFlags.json")));
        }

        public void Handle(HttpListenerContext context)
        {
            var requested = JArray.Parse(ServerHost.ReadBody(context.Request));
            if (this.signIn.Authorize(context.Request) == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "application/json", "{}");
                return;
            }

            var answer = new JObject(requested.Select(p => (string)p).Where(p => p != null && this.projects[p] != null).Distinct()
                .Select(p => new JProperty(p, this.projects[p])));
            ServerHost.Reply(context, HttpStatusCode.OK, "application/json", answer.ToString(Formatting.None));
        }
    }
}
