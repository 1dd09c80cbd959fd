/*
 * Exposes a folder-based item store and a resource downloader to script running in a browser view
 * through COM. Each operation comes as a pair: a synchronous method that returns its result
 * directly, and an Async method that hands the same work to AsyncUtilities.InvokeAsync along with
 * the callback id and the names of the done and error methods. String results that may be large go
 * through ViewUtilities.TransferContent with the caller's chunk size. DownloadResource fetches a
 * URL using headers supplied by the page, adds the bearer token only for the environment host, and
 * saves a 200 body into a persistent folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM callers
    /// reach members through the implemented interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IStorageFolderProviderWebviewAdapter))]
    public class StorageFolderProviderWebviewAdapter : IStorageFolderProviderWebviewAdapter
    {
        /// <summary>
        /// Built once per process and only read afterwards, so the instances share it. It maps each
        /// writable public HttpWebRequest property by name, not only header properties. Headers
        /// such as Accept are restricted in WebHeaderCollection and must be set through their
        /// property.
        /// </summary>
        private static readonly Dictionary<String, PropertyInfo> httpWebRequestHeaderProperties;

        private readonly IStorageFolderProvider storageFolderProvider;
        private readonly IBrowser browser;
        private readonly SecurityProvider securityProvider;
        private readonly MetadataManager metadataManager;

        static StorageFolderProviderWebviewAdapter()
        {
            // The comparer ignores case, so a page key "accept" still finds the Accept property.
            httpWebRequestHeaderProperties = new Dictionary<String, PropertyInfo>(StringComparer.InvariantCultureIgnoreCase);

            foreach (var httpWebRequestProperty in typeof(HttpWebRequest).GetProperties())
            {
                if (httpWebRequestProperty.CanWrite)
                {
                    httpWebRequestHeaderProperties.Add(httpWebRequestProperty.Name, httpWebRequestProperty);
                }
            }
        }

        /// <summary>
        /// Stores the collaborators as given, without checks; every method below depends on them.
        /// </summary>
        public StorageFolderProviderWebviewAdapter(IStorageFolderProvider storageFolderProvider, IBrowser browser, SecurityProvider securityProvider, MetadataManager metadataManager)
        {
            this.storageFolderProvider = storageFolderProvider;
            this.browser = browser;
            this.securityProvider = securityProvider;
            this.metadataManager = metadataManager;
        }

        /// <summary>
        /// An explicit cast of a non-string provider result throws InvalidCastException, and the
        /// error method receives it. A null result passes through as null. The done method receives
        /// whatever TransferContent returns rather than the raw item.
        /// </summary>
        public void GetItemAsync(String folder, String item, Boolean persistent, Int32 chunkSize, String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                var result = this.storageFolderProvider.GetItem(folder, item, persistent);

                return ViewUtilities.TransferContent(this.browser, chunkSize, callbackId, (String)result);
            });
        }

        public String GetItem(String folder, String item, Boolean persistent)
        {
            return (String)this.storageFolderProvider.GetItem(folder, item, persistent);
        }

        /// <summary>
        /// Boolean results are small, so the result goes back without chunking, as in HasItemAsync
        /// and RemoveItemAsync.
        /// </summary>
        public void SetItemAsync(String folder, String item, Boolean persistent, Object value, String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                var result = this.storageFolderProvider.SetItem(folder, item, persistent, value);

                return result;
            });
        }

        public Boolean SetItem(String folder, String item, Boolean persistent, Object value)
        {
            return this.storageFolderProvider.SetItem(folder, item, persistent, value);
        }

        public void HasItemAsync(String folder, String item, Boolean persistent, String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                return this.storageFolderProvider.HasItem(folder, item, persistent);
            });
        }

        public Boolean HasItem(String folder, String item, Boolean persistent)
        {
            return this.storageFolderProvider.HasItem(folder, item, persistent);
        }

        public void RemoveItemAsync(String folder, String item, Boolean persistent, String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                return this.storageFolderProvider.RemoveItem(folder, item, persistent);
            });
        }

        public Boolean RemoveItem(String folder, String item, Boolean persistent)
        {
            return this.storageFolderProvider.RemoveItem(folder, item, persistent);
        }

        /// <summary>
        /// The name list is serialized with the ToJson extension before chunking, so script
        /// receives JSON text.
        /// </summary>
        public void GetItemNamesAsync(String folder, Boolean persistent, Int32 chunkSize, String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                var itemsJSON = this.storageFolderProvider.GetItemNames(folder, persistent).ToJson();

                return ViewUtilities.TransferContent(this.browser, chunkSize, callbackId, itemsJSON);
            });
        }

        public String GetItemNames(String folder, Boolean persistent)
        {
            return this.storageFolderProvider.GetItemNames(folder, persistent).ToJson();
        }

        public void GetItemsAsync(String folder, Boolean persistent, Int32 chunkSize, String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                // Each stored item is treated as JSON text and joined as it stands, not
                // re-encoded. Items {"a":1} and {"b":2} give [{"a":1},{"b":2}], and an empty
                // folder gives "[]".
                var itemsJSON = String.Format(CultureInfo.InvariantCulture, "[{0}]", String.Join(",", this.storageFolderProvider.GetItems(folder, persistent)));

                return ViewUtilities.TransferContent(this.browser, chunkSize, callbackId, itemsJSON);
            });
        }

        public String GetItems(String folder, Boolean persistent)
        {
            return String.Format(CultureInfo.InvariantCulture, "[{0}]", String.Join(",", this.storageFolderProvider.GetItems(folder, persistent)));
        }

        public void DownloadResourceAsync(String url, String resourceKey, String headersJson, String resourceFolderName, String callbackId, String doneMethod, String errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
            {
                return this.DownloadResource(url, resourceKey, headersJson, resourceFolderName);
            });
        }

        /// <summary>
        /// Returns a JSON object with the status code and response headers; the body itself is only
        /// stored, never returned. Network failures with no HTTP response propagate to the caller.
        /// </summary>
        public String DownloadResource(String url, String resourceKey, String headersJson, String resourceFolderName)
        {
            Logger.Writer.WriteInfoMessage("Invoking StorageFolderProviderAdapter::DownloadResourceAsync('{0}', '{1}', '{2}')", url, resourceKey, resourceFolderName);

            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(url);
                // Malformed header JSON throws here, before any request is sent. Values are read
                // from this first parse, looked up by name.
                var headerObjects = JObject.Parse(headersJson);

                foreach (var header in JObject.Parse(headersJson).Children<JProperty>())
                {
                    // ToString on a string token yields the bare text; an object or array value
                    // yields its JSON text.
                    var headerValue = headerObjects[header.Name].ToString();

                    PropertyInfo property;

                    if (httpWebRequestHeaderProperties.TryGetValue(header.Name, out property))
                    {
                        // The value is always a string, so a key matching a non-string property,
                        // such as Timeout, makes SetValue throw ArgumentException.
                        property.SetValue(webRequest, headerValue);
                    }
                    else
                    {
                        webRequest.Headers[header.Name] = headerValue;
                    }
                }

                var accessToken = this.securityProvider.AccessToken;
                // The token is the services' own, so it goes only to their host, not to any other host the page names.
                var environmentUri = new Uri(this.metadataManager.ReplaceUri(this.metadataManager.GetObject<String>(MetadataType.Settings, CommonConstants.EnvironmentUri)));

                // SchemeAndServer covers scheme, host and port. A plain-http request to the same
                // host as an https environment therefore gets no token.
                if (!String.IsNullOrEmpty(accessToken) && Uri.Compare(webRequest.RequestUri, environmentUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // This is set after the page headers, so it replaces any Authorization value
                    // the page supplied for this host.
                    webRequest.Headers["Authorization"] = String.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken);
                }

                HttpWebResponse webResponse;

                try
                {
                    // HttpWebRequest throws WebException for error statuses and for 304, so the
                    // catch below is the normal path for those responses.
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (WebException webException)
                {
                    webResponse = webException.Response as HttpWebResponse;
                    
                    // A 304 is expected when a cached copy is still current, so it is not logged
                    // as an error.
                    if (webResponse != null && webResponse.StatusCode != HttpStatusCode.NotModified)
                    {
                        Logger.Writer.WriteErrorMessage("StorageFolderProviderAdapter::DownloadResourceAsync - Error: '{0}', '{1}', Message: '{2}', Status: {3}", url, resourceKey, webException.Message, webException.Status);
                    }
                    
                    // With no HTTP response (DNS failure, timeout, refused connection) there is
                    // nothing to read, so the original exception is rethrown.
                    if (webResponse == null)
                    {
                        throw;
                    }
                }

                Logger.Writer.WriteInfoMessage("StorageFolderProviderAdapter::DownloadResourceAsync('{0}', '{1}', '{2}') [StatusCode: {3}]", url, resourceKey, resourceFolderName, webResponse.StatusCode);

                try
                {
                    using (var stream = new StreamReader(webResponse.GetResponseStream()))
                    {
                        var content = stream.ReadToEnd();

                        // Only a 200 overwrites the stored copy, in the persistent store, wrapped
                        // as a JSON string, e.g. key "logo" gives {"key":"logo","value":"<body>"}.
                        if (webResponse.StatusCode == HttpStatusCode.OK)
                        {
                            this.storageFolderProvider.SetItem(resourceFolderName, resourceKey, true, new JObject() { { "key", resourceKey }, { "value", content } }.ToString());

                            Logger.Writer.WriteInfoMessage("StorageFolderProviderAdapter::DownloadResourceAsync('{0}', '{1}', '{2}') Updated resource", url, resourceKey, resourceFolderName);
                        }
                        else
                        {
                            Logger.Writer.WriteInfoMessage("StorageFolderProviderAdapter::DownloadResourceAsync('{0}', '{1}', '{2}') Failed to updated resource with status: {3}", url, resourceKey, resourceFolderName, webResponse.StatusCode);

                            // Any other status, including 304, leaves the stored copy untouched
                            // and returns an empty JSON object with no status or headers.
                            return "{}";
                        }
                    }

                    // The header block is the raw CRLF-separated text with carriage returns
                    // removed, so script can split it on newlines.
                    return new StorageFolderDownloadResourceResponse()
                    {
                        StatusCode = (Int32)webResponse.StatusCode,
                        Headers = webResponse.Headers.ToString().Replace("\r", String.Empty)
                    }.ToJson();
                }
                finally
                {
                    // Runs on both return paths and after read failures, releasing the connection.
                    webResponse.Close();
                }
            }
            finally
            {
                // The completion message is written even when an exception escapes, so each start
                // log has a matching end log.
                Logger.Writer.WriteInfoMessage("Invoked StorageFolderProviderAdapter::DownloadResourceAsync('{0}', '{1}', '{2}')", url, resourceKey, resourceFolderName);
            }
        }
    }

    /// <summary>
    /// Result shape that DownloadResource serializes with ToJson; Headers holds newline-separated
    /// raw header lines.
    /// </summary>
    public class StorageFolderDownloadResourceResponse
    {
        public Int32 StatusCode { get; set; }
        public String Headers { get; set; }
    }
}
