namespace WELRINIX.Clients.Office.Common.Net
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using WELRINIX.Clients.Office.Common.Async;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Services.Common.Client.Json;

    /// <summary>
    /// A descriptor object for replacing uri.
    /// </summary>
    public class UriReplacementDescriptor
    {
        /// <summary>
        /// Gets or sets the test.
        /// </summary>
        /// <value>The test.</value>
        public string Test { get; set; }

        /// <summary>
        /// Gets or sets the replacement.
        /// </summary>
        /// <value>The replacement.</value>
        public string Replacement { get; set; }

        /// <summary>
        /// Gets or sets the test regex.
        /// </summary>
        /// <value>The test regex.</value>
        public Regex TestRegex { get; set; }
    }

    /// <summary>
    /// Provides extended utility methods.
    /// </summary>
    public static class NetUtilities
    {
        /// <summary>
        /// Gets the uri replacement descriptors.
        /// </summary>
        /// <param name="metadataManager">The metadata manager.</param>
        public static UriReplacementDescriptor[] GetUriReplacementDescriptors(this MetadataManager metadataManager)
        {
            // A missing or empty setting and a malformed JSON value both yield an empty array,
            // which turns replacement off.
            var json = metadataManager.GetObject<string>(MetadataType.General, "UriReplacementsJson");
            if (string.IsNullOrEmpty(json))
            {
                return new UriReplacementDescriptor[0];
            }

            try
            {
                return JsonUtilities.ParseJson<UriReplacementDescriptor[]>(json);
            }
            catch (Exception EX)
            {
                // Parse errors are reported and swallowed, so URI handling keeps working without
                // replacements.
                EX.HandleException(false, false);
                return new UriReplacementDescriptor[0];
            }
        }

        /// <summary>
        /// Replaces the URI.
        /// </summary>
        /// <param name="metadataManager">The metadata manager.</param>
        /// <param name="uri">The URI.</param>
        public static string ReplaceUri(this MetadataManager metadataManager, string uri)
        {
            // The descriptors are fetched and parsed again on every call.
            var descriptors = GetUriReplacementDescriptors(metadataManager);
            return ReplaceUri(uri, descriptors);
        }

        /// <summary>
        /// Replaces the URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="descriptors">The descriptors.</param>
        public static string ReplaceUri(string uri, UriReplacementDescriptor[] descriptors)
        {
            // Order matters here. The first descriptor whose regex changes the URI wins, and later
            // ones are not applied.
            foreach (var ds in descriptors)
            {
                try
                {
                    if (ds.TestRegex == null)
                    {
                        // The compiled regex is stored back on the descriptor, so a caller that
                        // keeps the array compiles each pattern only once.
                        ds.TestRegex = new Regex(ds.Test);
                    }

                    var result = ds.TestRegex.Replace(uri, ds.Replacement);
                    // A match whose replacement produces identical text counts as no match, and
                    // the next descriptor is tried.
                    if (!result.Equals(uri))
                    {
                        return result;
                    }
                }
                catch (Exception EX)
                {
                    // A bad pattern, or a null Test, Replacement or uri, is reported and that
                    // descriptor is skipped. A null uri therefore comes back as null.
                    EX.HandleException(false, false);
                }
            }

            return uri;
        }

        /// <summary>
        /// Gets the response string.
        /// </summary>
        /// <param name="response">The response.</param>
        public static string GetResponseString(this WebResponse response)
        {
            // The response is closed even when reading fails, so callers must not use it
            // afterwards.
            try
            {
                using (var sr = new StreamReader(response.GetResponseStream()))
                {
                    return sr.ReadToEnd();
                }
            }
            finally
            {
                response.Close();
            }
        }

        /// <summary>
        /// Gets the request stream asynchronously.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="timeout">The timeout.</param>
        public static Task<Stream> GetRequestStreamAsync(this WebRequest request, CancellationToken cancellationToken, int timeout = Timeout.Infinite)
        {
            return AsyncUtilities.FromAsync<Stream>(cancellationToken, request.BeginGetRequestStream(null, null), request.EndGetRequestStream, timeout);
        }

        /// <summary>
        /// Gets the response asynchronously.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="timeout">The timeout.</param>
        public static Task<WebResponse> GetResponseAsync(this WebRequest request, CancellationToken cancellationToken, int timeout = Timeout.Infinite)
        {
            // The cancellation token is also passed to the continuation. A token cancelled before
            // the continuation runs leaves the returned task canceled without this block running.
            return AsyncUtilities.FromAsync<WebResponse>(cancellationToken, request.BeginGetResponse(null, null), request.EndGetResponse, timeout).ContinueWith(t =>
                {
                    // A WebException that carries a response, such as an HTTP error status,
                    // becomes a normal result. Callers must check the status themselves.
                    if (t.Exception != null)
                    {
                        WebResponse webResponse = null;
                        try
                        {
                            Exception ex = t.Exception;
                            // Only the first inner exception is followed at each level of nesting.
                            while (ex is AggregateException)
                            {
                                ex = ex.InnerException;
                            }

                            var webException = ex as WebException;
                            if (webException != null)
                            {
                                webResponse = webException.Response;
                                if (webResponse == null)
                                {
                                    throw webException;
                                }
                            }
                            else
                            {
                                // Failures that are not WebExceptions are rethrown as the whole
                                // AggregateException, not the unwrapped exception.
                                throw t.Exception;
                            }

                            return webResponse;
                        }
                        catch
                        {
                            // Every failure path aborts the request before rethrowing.
                            request.Abort();
                            throw;
                        }
                    }

                    // A canceled t has no Exception and lands here. t.Result then throws and
                    // faults the returned task.
                    return t.Result;
                }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Security protocol Tls 1.1.
        /// </summary>
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;

        /// <summary>
        /// Security protocol Tls 1.2.
        /// </summary>
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        /// <summary>
        /// The default security protocol.
        /// </summary>
        public const SecurityProtocolType DefaultSecurityProtocol = (SecurityProtocolType.Tls | Tls11 | Tls12);
    }
}
