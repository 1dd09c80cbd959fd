using System;
using System.Text;

namespace WELRINIX.Services.Common.Client.Uris {
   /// <summary>
   /// Reads values stored as data URIs (data:[mediatype][;base64],payload); a text payload comes
   /// back as a string, any other as its bytes. A value that is no data URI is returned as it is.
   /// </summary>
   public class DataUriSerializer {
      private const string Scheme = "data:";

      public object GetObject(string value) {
         if (value == null || !value.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase))
            return value;

         int comma = value.IndexOf(',');
         if (comma < 0)
            return value;

         string header = value.Substring(Scheme.Length, comma - Scheme.Length);
         string payload = value.Substring(comma + 1);

         string[] parts = header.Split(';');
         string mediaType = string.IsNullOrEmpty(parts[0]) ? "text/plain" : parts[0];
         bool base64 = Array.Exists(parts, p => string.Equals(p, "base64", StringComparison.OrdinalIgnoreCase));

         Encoding encoding = Encoding.UTF8;
         foreach (string part in parts) {
            if (part.StartsWith("charset=", StringComparison.OrdinalIgnoreCase))
               encoding = Encoding.GetEncoding(part.Substring("charset=".Length));
         }

         byte[] bytes = base64 ? Convert.FromBase64String(payload) : encoding.GetBytes(Uri.UnescapeDataString(payload));

         bool isText = mediaType.StartsWith("text/", StringComparison.OrdinalIgnoreCase)
            || mediaType.EndsWith("json", StringComparison.OrdinalIgnoreCase)
            || mediaType.EndsWith("xml", StringComparison.OrdinalIgnoreCase);

         return isText ? (object)encoding.GetString(bytes) : bytes;
      }
   }
}
