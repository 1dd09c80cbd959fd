using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace FENDALIO.Utilities
{
    public static class JsonUtilities
    {
        public static string ToJson(this object value, bool camelCase = true, bool ignoreDefaultValues = false)
        {
            return DynamicToJson(value, camelCase, ignoreDefaultValues);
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

        public static T ParseJson<T>(string json)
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
                var rtn = (T)serializer.Deserialize(reader, typeof(T));
                return rtn;
            }
        }
    }
}
