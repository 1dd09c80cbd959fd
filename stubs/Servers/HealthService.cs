// Stand-in for the vendor's error and usage collectors: POST …/health.svc/errors accepts an add-in's error report (a
// JSON object; reports may come before a sign-in), POST …/LogUsage/LogUsage accepts a signed-in user's batch of usage
// activity records (a JSON array; 401 without an issued token). Nothing reads them back, so they are not kept.
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public class HealthService
    {
        public const string ErrorsPath = "/welrinix.services.application.common.service/v1/health.svc/errors";
        public const string UsagePath = "/apisv3/logging-service/v1/LogUsage/LogUsage";

        private readonly SignInService signIn;

        public HealthService(SignInService signIn)
        {
            this.signIn = signIn;
        }

        public void HandleErrors(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST" || !(Parse(context) is JObject))
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "POST an error report");
                return;
            }

            ServerHost.Reply(context, HttpStatusCode.NoContent, "text/plain", string.Empty);
        }

        public void HandleUsage(HttpListenerContext context)
        {
            if (this.signIn.Authorize(context.Request) == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "text/plain", "Sign in first");
                return;
            }

            var records = Parse(context) as JArray;
            if (context.Request.HttpMethod != "POST" || records == null)
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "POST an array of activity records");
                return;
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "application/json", new JObject(new JProperty("accepted", records.Count)).ToString(Formatting.None));
        }

        private static JToken Parse(HttpListenerContext context)
        {
            try
            {
                return JToken.Parse(ServerHost.ReadBody(context.Request));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
