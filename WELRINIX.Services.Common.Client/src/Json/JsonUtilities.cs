/*
 * Extension methods convert objects to and from JSON with Json.NET. ToJson writes camel-cased
 * property names through the nested resolver, which can leave out properties that cannot be set.
 * ParseJson reads with a plain serializer that skips null values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WELRINIX.Services.Common.Client.Json {
   public static class JsonUtilities {
      public static string ToJson(this object value, bool indented = false, bool includeReadOnlyProperties = true) {
         var settings = new JsonSerializerSettings {
            ContractResolver = new ClientContractResolver(includeReadOnlyProperties)
         };

         return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None, settings);
      }

      public static T ParseJson<T>(this string json) {
         // A null string gives default(T), such as null for a class or 0 for int, without calling
         // the serializer.
         if (json == null)
            return default(T);

         using (var reader = new StringReader(json)) {
            // Ignoring nulls keeps a member at its constructed value when the JSON gives null for
            // it.
            var serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };
            return (T)serializer.Deserialize(reader, typeof(T));
         }
      }

      private class ClientContractResolver : CamelCasePropertyNamesContractResolver {
         private readonly bool includeReadOnlyProperties;

         public ClientContractResolver(bool includeReadOnlyProperties) {
            this.includeReadOnlyProperties = includeReadOnlyProperties;
         }

         protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization) {
            var properties = base.CreateProperties(type, memberSerialization);
            if (includeReadOnlyProperties)
               return properties;

            // Writable is false for a property without a usable setter, so with the flag off,
            // read-only values are left out of the output.
            return properties.Where(p => p.Writable).ToList();
         }
      }
   }
}
