using System;
using System.Collections.Generic;
using System.Net;

namespace WELRINIX.Services.Common.Client.Net {
   /// <summary>
   /// Takes over the http and https prefixes, so every request made through WebRequest.Create
   /// passes each registered action before the caller sees it.
   /// </summary>
   public class InterceptedWebRequestCreate : IWebRequestCreate {
      private static readonly List<Action<HttpWebRequest>> interceptors = new List<Action<HttpWebRequest>>();

      private static bool registered;

      public static void Register(Action<HttpWebRequest> interceptor) {
         lock (interceptors) {
            interceptors.Add(interceptor);

            if (!registered) {
               var creator = new InterceptedWebRequestCreate();
               WebRequest.RegisterPrefix("http:", creator);
               WebRequest.RegisterPrefix("https:", creator);
               registered = true;
            }
         }
      }

      public WebRequest Create(Uri uri) {
         // CreateHttp builds the request without looking at the registered prefixes.
         var request = WebRequest.CreateHttp(uri);

         Action<HttpWebRequest>[] actions;
         lock (interceptors)
            actions = interceptors.ToArray();

         foreach (var action in actions)
            action(request);

         return request;
      }
   }
}
