// Stand-in for the LaunchDarkly client SDK (LaunchDarkly.Sdk): the evaluation context and its builder.
// A context is a key, an anonymous mark and attributes (strings, numbers, booleans); it is sent as JSON to the flag service.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace LaunchDarkly.Sdk
{
    public sealed class Context
    {
        internal Context(string key, bool anonymous, IDictionary<string, JToken> attributes)
        {
            Key = key;
            Anonymous = anonymous;
            Attributes = new Dictionary<string, JToken>(attributes);
        }

        public string Key { get; }

        public bool Anonymous { get; }

        public IReadOnlyDictionary<string, JToken> Attributes { get; }

        public static ContextBuilder Builder(string key)
        {
            return new ContextBuilder(key);
        }

        /// <summary>
        /// This writes no "kind" field. The SDK's context JSON always carries one, "user" for a
        /// context built from a key alone.
        /// </summary>
        internal string ToJson()
        {
            var json = new JObject { ["key"] = Key, ["anonymous"] = Anonymous };
            foreach (var attribute in Attributes)
            {
                json[attribute.Key] = attribute.Value;
            }
            return json.ToString(Newtonsoft.Json.Formatting.None);
        }
    }

    public sealed class ContextBuilder
    {
        private readonly string key;
        private readonly Dictionary<string, JToken> attributes = new Dictionary<string, JToken>();
        private bool anonymous;

        internal ContextBuilder(string key)
        {
            this.key = key;
        }

        public ContextBuilder Anonymous(bool anonymous)
        {
            this.anonymous = anonymous;
            return this;
        }

        public ContextBuilder Set(string attributeName, string value)
        {
            attributes[attributeName] = value;
            return this;
        }

        public ContextBuilder Set(string attributeName, int value)
        {
            attributes[attributeName] = value;
            return this;
        }

        public ContextBuilder Set(string attributeName, bool value)
        {
            attributes[attributeName] = value;
            return this;
        }

        public ContextBuilder Set(string attributeName, double value)
        {
            attributes[attributeName] = value;
            return this;
        }

        public Context Build()
        {
            return new Context(key, anonymous, attributes);
        }
    }
}
