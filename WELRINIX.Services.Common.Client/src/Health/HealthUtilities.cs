/*
 * Posts an error report as JSON to the given address, adding a bearer Authorization header when a
 * token is given, without waiting for the response.
 */
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace WELRINIX.Services.Common.Client.Health {
   public static class HealthUtilities {
      public static void Submit(this ErrorReport errorReport, string errorsUri, string accessToken) {
         try {
            var request = (HttpWebRequest)WebRequest.Create(errorsUri);
            request.Method = "POST";

            request.ContentType = "application/json";
            if (!string.IsNullOrEmpty(accessToken)) {
               request.Headers["Authorization"] = string.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken);
            }

            using (var requestWriter = new StreamWriter(request.GetRequestStream()))
               requestWriter.Write(JsonUtilities.ToJson(errorReport, true, false));

            // The response is awaited asynchronously and only closed, so Submit returns before it
            // arrives.
            Task.Factory
                .FromAsync(request.BeginGetResponse, request.EndGetResponse, null)
                .ContinueWith(t => {
                   try { t.Result.Close(); } catch (Exception ex) { HandleErrorReportException(ex); }
                });
         } catch (Exception ex) {
            // Any failure, here or in the continuation, goes to HandleErrorReportException, whose
            // body is empty, so it does not reach the caller.
            HandleErrorReportException(ex);
         }
      }

      private static void HandleErrorReportException(Exception ex) {
      }
   }
}
