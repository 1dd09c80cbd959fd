// Stand-in for the vendor's functions data service (the Genix product query endpoint): a POST of a
// FunctionsRequest ({"requests":[{"id","dispid","parameters":[identifier, field, ...]}]}) from a signed-in
// user answers a FunctionsResponse ({"responses":[{"id","result","error"}]}) whose results are the values
// of the requested fields for the requested identifiers in the stand-in's data set (an empty result and an
// error where it has none: [request id, severity, message, throttle action], as the add-in reads it).
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public class FunctionsService
    {
        public const string GenixPath = "/apisv3/ht/office-micro-data-service/v1/ProductQuery";

        private const int CriticalSeverity = 1;

        private readonly SignInService signIn;
        private readonly DataSet data;

        public FunctionsService(SignInService signIn, DataSet data)
        {
            this.signIn = signIn;
            this.data = data;
        }

        /// <summary>The number of function requests answered so far.</summary>
        public int RequestsAnswered { get; private set; }

        public void HandleGenix(HttpListenerContext context)
        {
            if (this.signIn.Authorize(context.Request) == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "application/json", "{\"responses\":[]}");
                return;
            }

            JObject request = JObject.Parse(ServerHost.ReadBody(context.Request));
            var responses = new JArray();
            foreach (JObject functionRequest in (JArray)request["requests"])
            {
                responses.Add(this.Answer(functionRequest));
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "application/json", new JObject(new JProperty("responses", responses)).ToString(Formatting.None));
        }

        private JObject Answer(JObject functionRequest)
        {
            var parameters = functionRequest["parameters"] as JArray ?? new JArray();
            string identifier = parameters.Count > 0 ? (string)parameters[0] : null;
            string field = parameters.Count > 1 ? (string)parameters[1] : null;
            object value = this.data.Get(identifier, field);
            JArray error = value != null ? null : new JArray(
                functionRequest["id"],
                CriticalSeverity,
                !this.data.HasIdentifier(identifier) ? "Invalid identifier: " + identifier : "No data for " + field,
                0);
            lock (this)
            {
                this.RequestsAnswered++;
            }

            return new JObject(
                new JProperty("id", functionRequest["id"]),
                new JProperty("result", value == null ? string.Empty : JToken.FromObject(value)),
                new JProperty("error", error));
        }
    }
}
