/*
 * Writes a feature-flag request as a JSON string array in a POST body, optionally gzip-compressed,
 * and reads the reply back as a JObject. WritePost and WritePostAsync set the method and content
 * type and write the bytes from ToBytes. GetResponse and GetResponseAsync obtain the
 * HttpWebResponse and pass it to ProcessResponse, which chooses how to decode it from the response
 * content type. EnableCompression drives both the body encoding and the advertised content type,
 * so the two stay in step.
 */
namespace WELRINIX.Clients.Office.Common.FeatureFlags
{
    using Newtonsoft.Json.Linq;
    using WELRINIX.Clients.Office.Common.Legacy;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Net;
    using Newtonsoft.Json;
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    public class FFlagServiceRequestHttpConfigurer
    {
        #region Public Properties

        /// <summary>
        /// Encoding.UTF8.WebName is "utf-8", so this reads "application/x-gzip; charset=utf-8".
        /// ProcessResponse matches response content types against these values by prefix.
        /// </summary>
        public static readonly string GzipContentType =
                   string.Concat("application/x-gzip; charset=", Encoding.UTF8.WebName);
        public static readonly string JsonContentType = "application/json";
        public static readonly string HtmlContentType =
            string.Concat("text/html; charset=", Encoding.UTF8.WebName);

        public bool EnableCompression { get; set; }
        public int RequestType { get; set; }
        public string[] Request { get; set; }

        #endregion

        #region Methods

        protected void WriteRequestAsString(StreamWriter stream)
        {
            stream.Write(this.ToString());
        }

        /// <summary>
        /// The continuation takes cancellationToken. If cancellation comes before the request
        /// stream is ready, the body is never written and the returned task is canceled. A failure
        /// to get the stream surfaces from t.Result as an AggregateException.
        /// </summary>
        public Task WritePostAsync(CancellationToken cancellationToken, HttpWebRequest httpRequest)
        {
            httpRequest.Method = "POST";
            httpRequest.ContentType = this.ContentType;
            return httpRequest.GetRequestStreamAsync(cancellationToken, httpRequest.Timeout).ContinueWith(t =>
            {
                using (Stream requestStream = t.Result)
                {
                    byte[] bytes = this.ToBytes();
                    requestStream.Write(bytes, 0, bytes.Length);
                }
            }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default);
        }

        public void WritePost(HttpWebRequest httpRequest)
        {
            httpRequest.Method = "POST";
            httpRequest.ContentType = this.ContentType;

            using (Stream requestStream = httpRequest.GetRequestStream())
            {
                byte[] bytes = this.ToBytes();
                requestStream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Example: a Request of {"a","b"} serializes to ["a","b"], and a null Request gives null.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this.Request);
        }
        /// <summary>
        /// The compressed bytes are read after the GZipStream is closed, because gzip writes its
        /// last block and footer on close. MemoryStream.ToArray still works on the closed stream.
        /// </summary>
        public byte[] ToBytes(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);

            if (this.EnableCompression)
            {
                using (MemoryStream compressedMemoryStream = new MemoryStream())
                {
                    using (GZipStream zipStream = new GZipStream(compressedMemoryStream, CompressionMode.Compress))
                    {
                        zipStream.Write(bytes, 0, bytes.Length);
                        zipStream.Close();

                        return compressedMemoryStream.ToArray();
                    }
                }
            }
            else
            {
                return bytes;
            }
        }

        public byte[] ToBytes()
        {
            return this.ToBytes(this.ToString());
        }

        public string ContentType
        {
            get
            {
                if (this.EnableCompression)
                {
                    return GzipContentType;
                }
                else
                {
                    return JsonContentType;
                }
            }
        }

        public Task<JObject> GetResponseAsync(WebRequest request, CancellationToken cancellationToken)
        {
            return request.GetResponseAsync(cancellationToken, request.Timeout).ContinueWith(t =>
            {
                var response = (HttpWebResponse)t.Result;

                return ProcessResponse(response);
            }, cancellationToken, TaskContinuationOptions.AttachedToParent, TaskScheduler.Default);
        }

        public JObject GetResponse(HttpWebRequest httpRequest)
        {
            HttpWebResponse response;

            try
            {
                response = (HttpWebResponse)httpRequest.GetResponse();
            }
            catch (WebException e)
            {
                // An HTTP error status still carries a response, which goes on to ProcessResponse.
                // Failures that have no response, such as a name lookup failure or a timeout, are
                // rethrown.
                response = e.Response as HttpWebResponse;
                if (response == null)
                {
                    // Things have failed fatally - just rethrow the exception
                    throw;
                }
            }

            return ProcessResponse(response);
        }

        /// <summary>
        /// A non-OK status is only logged, and decoding still follows the content type. Gzip is
        /// decompressed and then read as JSON. HTML counts as an error: if the status is OK and the
        /// parsed message is non-empty, that message is thrown as an ApplicationException;
        /// otherwise a generic one is thrown. Any other type that does not start with
        /// application/json, compared without regard to case, also throws.
        /// </summary>
        public JObject ProcessResponse(HttpWebResponse response)
        {
            Stream responseStream = null;

            try
            {
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteErrorMessage("Error contacting MELMEFEN Pro Feature Flag service: status code is " + response.StatusCode.ToString());
                }

                responseStream = response.GetResponseStream();

                // Because of the else-if chain, a gzip response skips the JSON content-type check
                // and is parsed as JSON after decompression.
                if (response.ContentType.StartsWith(GzipContentType))
                {
                    responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
                }

                else if (response.ContentType.StartsWith(HtmlContentType))
                {
                    // There has been an error - parse out the error response
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new StreamReader(responseStream))
                        {
                            string text = streamReader.ReadToEnd();
                            // The HTML body must be well-formed XML. Otherwise the exception from
                            // XDocument.Parse propagates instead of the ApplicationException.
                            XDocument xdoc = XDocument.Parse(text);
                            int outErrorCode;
                            string responseMessage = PostRequest.GetErrorMessage(xdoc, out outErrorCode);

                            // Create the exception based on the error
                            if (!string.IsNullOrEmpty(responseMessage))
                            {
                                throw new ApplicationException(responseMessage);
                            }
                        }
                    }
                    // A non-accepted reponse
                    throw new ApplicationException("An error occurred contacting the LanbeLio Pro Feature Flag services.");
                }
                else if (!response.ContentType.StartsWith(JsonContentType, StringComparison.OrdinalIgnoreCase))
                {
                    // Unknown error occurred
                    throw new ApplicationException("An error occurred contacting the LanbeLio Pro Feature Flag services.");
                }

                // We have a valid response
                using (var streamReader = new StreamReader(responseStream))
                {
                    var text = streamReader.ReadToEnd();
                    // The cast needs a JSON object at the top level; an array body makes it throw
                    // InvalidCastException.
                    JObject obj = (JObject)JsonConvert.DeserializeObject(text);

                    return obj;
                }
            }
            finally
            {
                // This runs on every path, including the throws above, so the response is closed
                // even when parsing fails.
                if (responseStream != null)
                {
                    // Closing the response stream also disposes all resources
                    responseStream.Dispose();
                }
                response.Close();
            }
        }
        #endregion
    }
}
