// Stand-in for the LaunchDarkly client SDK (LaunchDarkly.Sdk.Client): a small flag service client.
// It posts the context as JSON to the flag service and evaluates flags from the JSON object of values
// that the service answers. The service address is the app setting "LaunchDarkly.ServiceUri" or the
// environment variable LAUNCHDARKLY_SERVICE_URI (default http://127.0.0.1:8765/); a client whose
// service cannot be reached is not initialized and answers every flag with the caller's default, as
// the real client does before it has flags.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace LaunchDarkly.Sdk.Client
{
    public sealed class LdClient : IDisposable
    {
        private const string DefaultServiceUri = "http://127.0.0.1:8765/";

        private readonly string mobileKey;
        private readonly Uri serviceUri;
        private JObject flags;

        private LdClient(string mobileKey, Uri serviceUri)
        {
            this.mobileKey = mobileKey;
            this.serviceUri = serviceUri;
        }

        public bool Initialized => flags != null;

        public Context Context { get; private set; }

        public static Task<LdClient> InitAsync(string mobileKey, Context context)
        {
            var uri = ConfigurationManager.AppSettings["LaunchDarkly.ServiceUri"] ?? Environment.GetEnvironmentVariable("LAUNCHDARKLY_SERVICE_URI");
            var client = new LdClient(mobileKey, new Uri(string.IsNullOrEmpty(uri) ? DefaultServiceUri : uri));
            return client.IdentifyAsync(context).ContinueWith(t => client);
        }

        public Task<bool> IdentifyAsync(Context context)
        {
            Context = context;
            return Task.Run(() =>
            {
                try
                {
                    flags = Fetch(context);
                    return true;
                }
                catch (WebException)
                {
                    return false;
                }
                catch (Newtonsoft.Json.JsonException)
                {
                    return false;
                }
            });
        }

        private JObject Fetch(Context context)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(serviceUri, "flags"));
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Timeout = 5000;
            request.Headers[HttpRequestHeader.Authorization] = mobileKey ?? string.Empty;
            var body = Encoding.UTF8.GetBytes(context.ToJson());
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return JObject.Parse(reader.ReadToEnd());
            }
        }

        private T Variation<T>(string key, T defaultValue)
        {
            var current = flags;
            JToken value;
            if (current == null || !current.TryGetValue(key, out value) || value.Type == JTokenType.Null)
            {
                return defaultValue;
            }
            try
            {
                return value.ToObject<T>();
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is Newtonsoft.Json.JsonException)
            {
                return defaultValue;
            }
        }

        public bool BoolVariation(string key, bool defaultValue = false) => Variation(key, defaultValue);

        public int IntVariation(string key, int defaultValue = 0) => Variation(key, defaultValue);

        public float FloatVariation(string key, float defaultValue = 0) => Variation(key, defaultValue);

        public string StringVariation(string key, string defaultValue) => Variation(key, defaultValue);

        public void Dispose()
        {
            flags = null;
        }
    }
}
