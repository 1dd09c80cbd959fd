/*
 * Sends authenticated POST and GET requests and file downloads to a service, building a bearer
 * header from the CoreSettings access token on every call, and reports failure by returning null
 * or false and logging rather than throwing. Post and Get read the token and the environment
 * afresh on each call, and they wrap their request between CheckServerCertificateNeeded and
 * DisposeServerCertificate. Those two methods add and remove the validation handler on the static
 * ServicePointManager for a fixed set of environments. DownloadFile goes through WebClientExtender
 * instead and does not register that handler. Timeouts come from a constant or, on request, from
 * RegistryOfficeSettings.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace MITEZA.Settings
{
    /// <summary>
    /// Static helpers that call the storage service with the bearer token taken from CoreSettings.
    /// </summary>
    public class HTTPWebRequestClient
    {
        /// <summary>
        /// Returns the response body, or null on any failure or when there is no access token.
        /// Errors are logged, never thrown.
        /// </summary>
        public static string Post(Uri uri, string objectJson, int timeout = WebRequestConstants.TIMEOUT_INTERVAL, bool useRegistryTimeout = false)
        {
            // Stays null on every path except a complete read of a success body, so callers cannot
            // tell a missing token from a failed request.
            string responseData = null;
            try
            {
                // The registry value replaces any timeout passed in by the caller.
                if (useRegistryTimeout)
                {
                    timeout = RegistryOfficeSettings.Default.SettingWebRequestTimeout;
                }

                // Registers the certificate callback; the finally block must remove it so handlers
                // do not pile up across calls.
                CheckServerCertificateNeeded();
                // The cast assumes an HTTP or HTTPS Uri; any other request type throws here, and
                // the general catch logs it and returns null.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
                webRequest.Method = WebRequestConstants.POST;
                webRequest.ContentType = WebRequestConstants.JSON_CONTENT_TYPE;
                // Gzip or deflate responses are decompressed before they are read, so ReadToEnd
                // yields plain text.
                webRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                var accessToken = CoreSettings.Instance.AccessToken;

                // HttpWebRequest.Timeout is in milliseconds and covers both GetRequestStream and
                // GetResponse; when it expires the WebException carries no response, so the
                // exception itself is logged below.
                webRequest.Timeout = timeout;
                // Without a token, no request is sent and null is returned.
                if (!string.IsNullOrEmpty(accessToken))
                {
                    // The token fills the placeholder in BEARER_HEADER; the invariant culture
                    // keeps the header the same under any user locale.
                    var bearerToken =
                        string.Format(CultureInfo.InvariantCulture, WebRequestConstants.BEARER_HEADER, accessToken);

                    webRequest.Headers[WebRequestConstants.AUTHORIZATION_HEADER] = bearerToken;

                    // StreamWriter uses its default UTF-8 encoding, and the body must be fully
                    // written and the stream closed before GetResponse is called.
                    using (StreamWriter sw = new StreamWriter(webRequest.GetRequestStream()))
                    {
                        sw.Write(objectJson);
                        sw.Flush();
                        sw.Close();
                    }

                    // GetResponse throws WebException for error status codes such as 404 or 500,
                    // so only success bodies reach responseData.
                    using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        using (var reader = new StreamReader(stream))
                        {
                            responseData = reader.ReadToEnd();
                        }
                    }
                }
                else
                {
                    Logger.Default.Error("Unable to get Access Token");
                }
            }
            catch (WebException ex)
            {
                // The endpoint is logged at Info first so that the error entry that follows can be
                // tied to a URI.
                Logger.Default.Info("POST URI: " + uri.ToString());

                // The error body is read so the response is drained before it is disposed; only
                // the message is logged.
                using (var response = ex.Response)
                {
                    if (response != null)
                    {
                        using (var stream = response.GetResponseStream())
                        using (var reader = new StreamReader(stream))
                        {
                            reader.ReadToEnd();
                            Logger.Default.Error(ex.Message);
                        }
                    }
                    else
                    {
                        // No response means the failure happened before any HTTP reply, for
                        // example a timeout or refused connection, so the whole exception is
                        // logged instead of just its message.
                        Logger.Default.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches everything else, including failures reading the registry timeout or
                // CoreSettings; responseData stays null.
                Logger.Default.Info("POST URI: " + uri.ToString());
                Logger.Default.Error(ex);
            }
            finally
            {
                // Runs after success, a missing token or any exception, so the handler added at
                // the start of the try is removed each time.
                DisposeServerCertificate();
            }

            return responseData;
        }

        /// <summary>
        /// Same contract as Post: the body on success, null on failure or without a token.
        /// </summary>
        public static string Get(Uri uri, bool useRegistryTimeout = false)
        {
            string responseData = null;
            try
            {
                CheckServerCertificateNeeded();
                // No Method or ContentType is set, so the request goes out with HttpWebRequest's
                // default GET method.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);

                var accessToken = CoreSettings.Instance.AccessToken;
                // Default of 3000 ms unless the registry timeout is asked for.
                int timeout = WebRequestConstants.TIMEOUT_INTERVAL;
                if (useRegistryTimeout)
                {
                    timeout = RegistryOfficeSettings.Default.SettingWebRequestTimeout;
                }

                if (!string.IsNullOrEmpty(accessToken))
                {
                    webRequest.Headers[WebRequestConstants.AUTHORIZATION_HEADER] =
                        string.Format(CultureInfo.InvariantCulture, WebRequestConstants.BEARER_HEADER, accessToken);
                    // The timeout is applied only in this branch because no request is made
                    // without a token.
                    webRequest.Timeout = timeout;
                    // An error status throws WebException, which is handled below in the same way
                    // as in Post.
                    using (WebResponse response = webRequest.GetResponse())
                    using (Stream stream = response.GetResponseStream())
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        responseData = sr.ReadToEnd();
                    }
                }
                else
                {
                    Logger.Default.Error("Unable to get Access Token");
                }
            }
            catch (WebException ex)
            {
                // Same logging as Post, with a GET prefix so the two can be told apart in the log.
                Logger.Default.Info("GET URI: " + uri.ToString());

                using (var response = ex.Response)
                {
                    if (response != null)
                    {
                        using (var stream = response.GetResponseStream())
                        using (var reader = new StreamReader(stream))
                        {
                            reader.ReadToEnd();
                            Logger.Default.Error(ex.Message);
                        }
                    }
                    else
                    {
                        Logger.Default.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Info("GET URI: " + uri.ToString());
                Logger.Default.Error(ex);
            }
            finally
            {
                DisposeServerCertificate();
            }

            return responseData;
        }

        /// <summary>
        /// Uses the same environment list as CheckServerCertificateNeeded, so every add is matched
        /// by a remove.
        /// </summary>
        private static void DisposeServerCertificate()
        {
            // The environment is read again here, so if it changes between the add and this call,
            // the handler added earlier stays registered.
            OfficeToolsEnvironment environment = CoreSettings.Instance.OfficeToolsEnvironment;
            if ((environment == OfficeToolsEnvironment.Development ||
                 environment == OfficeToolsEnvironment.United_Kingdom ||
                 environment == OfficeToolsEnvironment.India ||
                 environment == OfficeToolsEnvironment.Production ||
                 environment == OfficeToolsEnvironment.Scotland) &&
                ServicePointManager.ServerCertificateValidationCallback != null)
            {
                // Removing a delegate takes one matching entry out of the invocation list and
                // leaves the list unchanged when there is none; because the property is static,
                // overlapping calls on other threads share the same list.
                ServicePointManager.ServerCertificateValidationCallback -= ServerCertificateValidationCallback;
            }
        }

        /// <summary>
        /// Registers the handler and sets connection limit 200 and Expect100Continue off; these are
        /// process-wide ServicePointManager settings.
        /// </summary>
        private static void CheckServerCertificateNeeded()
        {
            // Any other environment registers nothing and leaves the ServicePointManager settings
            // as they are.
            OfficeToolsEnvironment environment = CoreSettings.Instance.OfficeToolsEnvironment;
            if (environment == OfficeToolsEnvironment.Development ||
                environment == OfficeToolsEnvironment.United_Kingdom ||
                environment == OfficeToolsEnvironment.India ||
                environment == OfficeToolsEnvironment.Production ||
                environment == OfficeToolsEnvironment.Scotland)
            {
                ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;

                ServicePointManager.DefaultConnectionLimit = WebRequestConstants.DEFAULT_CONNECTION_LIMIT;

                // With this off, POST bodies are sent at once instead of after waiting for a 100
                // Continue reply from the server.
                ServicePointManager.Expect100Continue = false;
            }
        }

        /// <summary>
        /// Accepts a certificate only when there are no SSL policy errors at all.
        /// </summary>
        private static bool ServerCertificateValidationCallback(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // A name mismatch, a chain error or a missing certificate each make this false, and
            // the request then fails with a WebException that the callers' catches log.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns true whenever no exception is raised, including when no token was present and
        /// nothing was requested.
        /// </summary>
        public static bool DownloadFile(Uri downloadLink, string downloadLocation)
        {
            bool isFileDownloaded = false;

            try
            {
                // The client is disposed when this block ends, which is after the pause below.
                using (WebClientExtender client = new WebClientExtender())
                {
                    var savedAccessToken = CoreSettings.Instance.AccessToken;
                    if (!string.IsNullOrEmpty(savedAccessToken))
                    {
                        var bearerToken =
                            string.Format(CultureInfo.InvariantCulture, WebRequestConstants.BEARER_HEADER, savedAccessToken);

                        client.Headers[WebRequestConstants.AUTHORIZATION_HEADER] = bearerToken;
                        client.Headers[HttpRequestHeader.ContentType] = WebRequestConstants.DOWNLOAD_CONTENTTYPE;

                        // The target folder is created first so that the file write has a place to
                        // land.
                        var downloadDirectory = Path.GetDirectoryName(downloadLocation);
                        // For a bare file name such as "report.xlsx", GetDirectoryName returns an
                        // empty string, so CreateDirectory throws; the general catch logs this and
                        // the method returns false.
                        if (!Directory.Exists(downloadDirectory))
                        {
                            Directory.CreateDirectory(downloadDirectory);
                        }

                        // Blocks until the whole body is written to downloadLocation; an error
                        // status raises WebException.
                        client.DownloadFile(downloadLink.AbsoluteUri, downloadLocation);
                    }

                    Logger.Default.Debug("delay start time after fileDownloaded: " + DateTime.Now.ToString("hh.mm.ss.ffffff"));
                    // Holds the calling thread for 1200 ms after the download, and the two debug
                    // lines record the time on either side of the pause.
                    Thread.Sleep(1200);
                    Logger.Default.Debug("delay end time after fileDownloaded: " + DateTime.Now.ToString("hh.mm.ss.ffffff"));
                    // Set only after the pause, so an exception anywhere earlier leaves the result
                    // false.
                    isFileDownloaded = true;
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // The filter sends WebExceptions that have no response on to the general catch;
                // here the status and the body of the error reply are logged.
                using (var response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    // StatusCode is an enum and is formatted by name, so a 404 logs "Download File
                    // Error code: NotFound".
                    var errorCode = string.Format("Download File Error code: {0}", httpResponse.StatusCode);
                    Logger.Default.Error(errorCode);
                    using (var responseStream = response.GetResponseStream())
                    {
                        string errorResponse = new StreamReader(responseStream).ReadToEnd();
                        Logger.Default.Error(ex, errorResponse);
                    }
                }
            }
            catch (Exception moe)
            {
                // Handles directory creation errors, WebExceptions without a response and any
                // other failure.
                Logger.Default.Error(moe);
            }

            // True after a completed try block, false after any caught exception.
            return isFileDownloaded;
        }
    }
}
