// Stand-in for the vendor's error and usage collectors: POST …/health.svc/errors keeps an add-in's error report (a
// JSON object; the reporting user when it presents a token the sign-in stand-in issued, as reports may come before a
// sign-in), POST …/LogUsage/LogUsage keeps a signed-in user's batch of usage activity records (a JSON array; 401 without
// an issued token). What they keep is readable in-process (Errors, Usage).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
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
        private readonly ConcurrentQueue<KeyValuePair<string, JObject>> errors = new ConcurrentQueue<KeyValuePair<string, JObject>>();
        private readonly ConcurrentQueue<KeyValuePair<string, JObject>> usage = new ConcurrentQueue<KeyValuePair<string, JObject>>();

        public HealthService(SignInService signIn)
        {
            this.signIn = signIn;
        }

        /// <summary>The error reports kept, each with the user who reported it (null before a sign-in).</summary>
        public IEnumerable<KeyValuePair<string, JObject>> Errors
        {
            get { return this.errors.ToArray(); }
        }

        /// <summary>The usage activity records kept, each with the user who uploaded it.</summary>
        public IEnumerable<KeyValuePair<string, JObject>> Usage
        {
            get { return this.usage.ToArray(); }
        }

        public void HandleErrors(HttpListenerContext context)
        {
            JObject report;
            if (context.Request.HttpMethod != "POST" || (report = Parse(context) as JObject) == null)
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "POST an error report");
                return;
            }

            this.errors.Enqueue(new KeyValuePair<string, JObject>(this.signIn.Authorize(context.Request), report));
            ServerHost.Reply(context, HttpStatusCode.NoContent, "text/plain", string.Empty);
        }

        public void HandleUsage(HttpListenerContext context)
        {
            string user = this.signIn.Authorize(context.Request);
            if (user == null)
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

            foreach (JObject record in records.OfType<JObject>())
            {
                this.usage.Enqueue(new KeyValuePair<string, JObject>(user, record));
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
