using System.Xml.Linq;

namespace WELRINIX.Services.Common.Client.Xml {
   public static class XmlExtensions {
      public static string ReadOuterXml(this XElement element) {
         using (var reader = element.CreateReader()) {
            // A new reader starts before the element. Without this move, ReadOuterXml would return
            // an empty string.
            reader.MoveToContent();
            return reader.ReadOuterXml();
         }
      }
   }
}
