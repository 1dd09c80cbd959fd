using System;
using Newtonsoft.Json;

namespace MITEZA.PowerPointLayoutUi.JsonConverters
{
    /// <summary>
    /// Reads a JSON string or boolean into bool?: "true"/"false" (any case) give the value,
    /// anything else (null, empty, a mixed state) gives null. Writes the value back as a string.
    /// </summary>
    public class StringToNullableBoolConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool?) || objectType == typeof(bool);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
                return null;
            bool result;
            if (bool.TryParse(reader.Value.ToString(), out result))
                return result;
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                writer.WriteValue(value.ToString().ToLowerInvariant());
        }
    }
}
