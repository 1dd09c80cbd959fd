using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Services.Common.Client.DataContract;
using Newtonsoft.Json;
using System.Xml.Linq;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Legacy;


namespace WELRINIX.Clients.Office.Common.Genix
{
  /// <summary>
  /// Class to contains all the HTTP specific artifacts for making a transaction.
  /// </summary>
  /// <remarks>
  /// This exists in this location (instead of in GenixRequestManager) to allow for easier testing of the transaction.
  /// </remarks>
  public class FuntionsRequestHttpConfigurer
  {
    #region Constants...

    /// <summary>
    /// Represents the GZip content type for the request.
    /// </summary>
    public static readonly string GzipContentType = "application/x-gzip; charset=" + Encoding.UTF8.WebName;

    /// <summary>
    /// Represents the XML content type for the request.
    /// </summary>
    public static readonly string XmlContentType = "text/xml; charset=" + Encoding.UTF8.WebName;

    /// <summary>
    /// Represents the HTML content type for the request.
    /// </summary>
    public static readonly string HtmlContentType = "text/html; charset=" + Encoding.UTF8.WebName;

    /// <summary>
    /// MIME type the MELMEFEN Pro platform understands as being ProtoBuff encoded
    /// </summary>
    private const string ProtoBuffContentType = "text/protobuff";

    /// <summary>
    /// Represents the JSON content type for the request.
    /// </summary>
    public static readonly string JsonContentType = "application/json";

    #endregion

    #region Properties...

    /// <summary>
    /// Should the request be compressed (GZIP).
    /// </summary>
    public bool EnableCompression { get; set; }

    /// <summary>
    /// Should the request set the Accept header for ProtoBuff (response).
    /// </summary>
    public bool EnableProtobuff { get; set; } = false;
    // Only supported by MELMEFEN Pro services

    /// <summary>
    /// The web service request type to process the request as (put, post, get, etc).
    /// </summary>
    public int RequestType { get; set; }

    /// <summary>
    /// The Requests that are being made.
    /// </summary>
    public FunctionsRequest Request { get; set; }

    #endregion


    #region Protected Methods...

    /// <summary>
    /// Writes the request to the HTTP request stream.
    /// </summary>
    /// <param name="stream">The stream to write the request data into.</param>
    protected void WriteRequestAsString(StreamWriter stream)
    {
      stream.Write(ToString());
    }
    #endregion

    /// <summary>
    /// Sets the method and content type before the request stream is opened; they cannot be changed
    /// once the stream has been obtained.
    /// </summary>
    public Task WritePostAsync(CancellationToken cancellationToken, HttpWebRequest httpRequest)
    {
      if (this.EnableProtobuff) {
        httpRequest.Accept = ProtoBuffContentType;
      }

      httpRequest.Method = "POST";
      httpRequest.ContentType = this.ContentType;

      return httpRequest.GetRequestStreamAsync(cancellationToken, httpRequest.Timeout).ContinueWith(
        (t) =>
        {
          // Disposing the request stream ends the body.
          using (var requestStream = t.Result)
          {
            var bytes = this.ToBytes();
            requestStream.Write(bytes, 0, bytes.Length);
          }
        }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default);
    }

    public void WritePost(HttpWebRequest httpRequest)
    {
      if (this.EnableProtobuff) {
        httpRequest.Accept = ProtoBuffContentType;
      }

      httpRequest.Method = "POST";
      httpRequest.ContentType = this.ContentType;

      // The JSON text is written, gzipped when EnableCompression makes ContentType claim gzip.
      using (var stream = httpRequest.GetRequestStream())
      {
        var bytes = this.ToBytes();
        stream.Write(bytes, 0, bytes.Length);
      }
    }

    #region Public Methods...

    /// <summary>
    /// Gets the http request body.
    /// </summary>
    /// <returns>The json post request as a string.</returns>
    public override string ToString()
    {
      return JsonConvert.SerializeObject(this.Request);
    }

    /// <summary>
    /// Converts the text into bytes and gzips it if required.
    /// </summary>
    /// <param name="text">The    post request as a string.</param>
    /// <returns>The post request as a byte[].</returns>
    public byte[] ToBytes(string text)
    {
      var buffer = Encoding.UTF8.GetBytes(text);

      if (this.EnableCompression)
      {
        using (var output = new MemoryStream())
        {
          using (var gZipStream = new GZipStream(output, CompressionMode.Compress))
          {
            gZipStream.Write(buffer, 0, buffer.Length);
            // The gzip stream must be closed before ToArray so its final block and footer are
            // flushed; closing it leaves the MemoryStream readable.
            gZipStream.Close();
            return output.ToArray();
          }
        }
      }
      return buffer;
    }

    /// <summary>
    /// Converts the text into bytes and gzips it if required.
    /// </summary>
    /// <returns>The post request as a byte[].</returns>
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
        return JsonContentType;
      }
    }

    #endregion

    /// <summary>
    /// A faulted or cancelled request makes t.Result throw, so the error comes out of the returned
    /// task.
    /// </summary>
    public Task<FunctionsResponse> GetResponseAsync(WebRequest request, CancellationToken cancellationToken)
    {
      return request.GetResponseAsync(cancellationToken, request.Timeout).ContinueWith(
        (t) =>
        {
          return this.ProcessResponse((HttpWebResponse)t.Result);
        }, cancellationToken, TaskContinuationOptions.AttachedToParent, TaskScheduler.Default);
    }

    public FunctionsResponse GetResponse(HttpWebRequest httpRequest)
    {
      HttpWebResponse httpResponse;

      try
      {
        httpResponse = (HttpWebResponse)httpRequest.GetResponse();
      }
      catch (WebException e)
      {
        // Responses with an error status still carry a body, so they are processed; only failures
        // with no response at all are rethrown.
        httpResponse = e.Response as HttpWebResponse;
        Logger.Writer.WriteInfoMessage("Exception in response from Genix MELMEFEN Pro services: {0}", e.Message);
        if (httpResponse == null)
        {
          throw;
        }
      }

      return this.ProcessResponse(httpResponse);
    }

    /// <summary>
    /// Always closes the response. A non-OK status is only logged; the body still decides the
    /// outcome. Gzip responses are unwrapped, HTML responses always throw, and anything other than
    /// JSON throws.
    /// </summary>
    public FunctionsResponse ProcessResponse(HttpWebResponse response)
    {
      Stream responseStream = null;
      try
      {
        Logger.Writer.WriteInfoMessage("Received response from Genix Pro services: status code is " + response.StatusCode.ToString());
        if (response.StatusCode != HttpStatusCode.OK)
        {
          Logger.Writer.WriteErrorMessage("Error contacting Genix MELMEFEN Pro services: status code is " + response.StatusCode.ToString());
        }
        responseStream = response.GetResponseStream();

        // This is a prefix match with the exact case and charset, so a gzip header written any
        // other way falls through to the JSON check and throws.
        if (response.ContentType.StartsWith(GzipContentType))
        {
          // the response is compressed
          responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
        }
        else if (response.ContentType.StartsWith(HtmlContentType))
        {
          // error has occurred

          if (response.StatusCode == HttpStatusCode.OK)
          {
            using (var sr = new StreamReader(responseStream))
            {
              var contents = sr.ReadToEnd();
              var xdoc = XDocument.Parse(contents);
              int statusCode; // unused, but you can do something with it if you wish
              var error = PostRequest.GetErrorMessage(xdoc, out statusCode);
              if (!string.IsNullOrEmpty(error))
              {
                Logger.Writer.WriteErrorMessage("Error contacting Genix MELMEFEN Pro services: " + error);
                throw new System.ApplicationException(error);
              }
            }
          }

          // Reached for every HTML response that did not yield a specific error message, whatever
          // the status code.
          throw new System.ApplicationException("An error occurred contacting the Genix LanbeLio Pro services.");
        }
        else if (!response.ContentType.StartsWith(JsonContentType, StringComparison.OrdinalIgnoreCase))
        {
          Logger.Writer.WriteErrorMessage("Error contacting Genix MELMEFEN Pro services: unknown response format");
          throw new System.ApplicationException("An error occurred contacting the Genix LanbeLio Pro services.");
        }

        using (StreamReader sr = new StreamReader(responseStream))
        {
          var responseString = sr.ReadToEnd();

          // Gives null if the body is empty or the JSON literal null.
          var responseObject = JsonConvert.DeserializeObject<FunctionsResponse>(responseString);
          return responseObject;
        }
      }
      finally
      {
        if (responseStream != null)
        {
          responseStream.Dispose();
        }
        response.Close();
      }
    }
  }
}
