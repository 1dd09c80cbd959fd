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

      // The framework's own http creator: WebRequest.CreateHttp would come back here through the registered prefixes.
      private static readonly IWebRequestCreate httpCreator =
         (IWebRequestCreate)Activator.CreateInstance(typeof(HttpWebRequest).Assembly.GetType("System.Net.HttpRequestCreator"), true);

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
         var request = (HttpWebRequest)httpCreator.Create(uri);

         Action<HttpWebRequest>[] actions;
         lock (interceptors)
            actions = interceptors.ToArray();

         foreach (var action in actions)
            action(request);

         return request;
      }
   }
}
