using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace FENDALIO.Utilities
{
    public static class JsonUtilities
    {
        public static string ToJson(this object value, bool camelCasingNames = true, bool removeEmptyElements = false, bool indent = false, bool onlyVisibleProperties = false)
        {
            if (indent || onlyVisibleProperties)
            {
                var settings = new JsonSerializerSettings();
                settings.ContractResolver = onlyVisibleProperties ? new VisiblePropertiesContractResolver(camelCasingNames) : camelCasingNames ? new CamelCasePropertyNamesContractResolver() : null;
                if (removeEmptyElements)
                {
                    settings.DefaultValueHandling = DefaultValueHandling.Ignore;
                    settings.NullValueHandling = NullValueHandling.Ignore;
                }
                return JsonConvert.SerializeObject(value, indent ? Formatting.Indented : Formatting.None, settings);
            }
            return DynamicToJson(value, camelCasingNames, removeEmptyElements);
        }

        /// <summary>
        /// Like ToJson, but dictionary keys are written as they are (ToJson camel-cases them along
        /// with the property names), so a dictionary keyed by names reads back with the same keys.
        /// </summary>
        public static string DictionarySafeToJson(this object value)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = false } }
            };
            return JsonConvert.SerializeObject(value, Formatting.None, settings);
        }

        /// <summary>
        /// A deep copy made by writing the value to JSON and reading it back; members that are not
        /// serialized (JsonIgnore) are not copied.
        /// </summary>
        public static T JsonClone<T>(this T value)
        {
            if (value == null)
                return default(T);

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// The values of a dictionary cloned into a list (a value collection can't be built on its
        /// own).
        /// </summary>
        public static List<TValue> JsonClone<TKey, TValue>(this Dictionary<TKey, TValue>.ValueCollection values)
        {
            return JsonClone(new List<TValue>(values));
        }

        /// <summary>
        /// Both flags default to the same values as ToJson, so the two entry points behave alike
        /// when called with no options.
        /// </summary>
        public static string DynamicToJson(object value, bool camelCase = true, bool ignoreDefaultValues = false)
        {
            // The invariant culture affects only the writer, which SerializeObject does not use;
            // it builds its own.
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                var settings = new JsonSerializerSettings();
                if (camelCase)
                {
                    settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                }

                if (ignoreDefaultValues)
                {
                    settings.DefaultValueHandling = DefaultValueHandling.Ignore;
                    settings.NullValueHandling = NullValueHandling.Ignore;
                }

                // Formatting.None gives single-line output with no indentation.
                return JsonConvert.SerializeObject(value, Formatting.None, settings);
            }
        }

        public static T ParseJson<T>(this string json)
        {
            // A null input yields default(T) rather than an exception; an empty string still goes
            // to the serializer.
            if (json == null)
                return default(T);

            using (TextReader reader = new StringReader(json))
            {
                // Deserialization has no camel-case resolver, yet property matching in Json.NET
                // ignores case, so output from ToJson still reads back.
                var serializer = new JsonSerializer { DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore }; ;
                return (T)serializer.Deserialize(reader, typeof(T));
            }
        }

        /// <summary>
        /// Writes only the properties that are not hidden with [Browsable(false)].
        /// </summary>
        private class VisiblePropertiesContractResolver : DefaultContractResolver
        {
            public VisiblePropertiesContractResolver(bool camelCasingNames)
            {
                if (camelCasingNames)
                {
                    NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = true, OverrideSpecifiedNames = true };
                }
            }

            protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
            {
                return base.CreateProperties(type, memberSerialization)
                    .Where(p => p.AttributeProvider.GetAttributes(typeof(BrowsableAttribute), true).Cast<BrowsableAttribute>().All(b => b.Browsable))
                    .ToList();
            }
        }
    }
}
