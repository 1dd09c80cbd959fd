using System.IO;
using System.Net;
using System.Text;
using FENDALIO.Settings;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// Sends a request to the server with the user's token and returns the answer's text. A
    /// connection failure asks the user to retry, unless prompts are suppressed.
    /// </summary>
    public class HttpRequestCOM
    {
        public string SendRequest(IRequest request, bool useCompression, bool suppressProxyPrompt)
        {
            // Loops until a send succeeds, resending the whole request each time the user chooses
            // to retry.
            while (true)
            {
                try
                {
                    return Send(request, useCompression);
                }
                catch (WebException we)
                {
                    bool isProxyIssue, userCanceled;
                    // With prompts suppressed, or when the handler does not take the exception,
                    // the original WebException is rethrown with its stack.
                    if (suppressProxyPrompt || !HttpWebRequestUtilities.HandleException(we, out isProxyIssue, out userCanceled, request.Address.Scheme))
                        throw;
                    if (userCanceled)
                        throw new UserCanceledException();
                }
            }
        }

        private static string Send(IRequest request, bool useCompression)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(request.Address);
            webRequest.Method = "POST";
            webRequest.Timeout = HttpWebRequestUtilities.DEFAULT_HTTP_TIMEOUT;
            webRequest.Proxy = HttpWebRequestUtilities.GetCurrentWebProxy(request.Address);
            string token = CoreSettings.Instance.MelmefenAccessToken;
            // No Authorization header is sent when there is no token.
            if (!string.IsNullOrEmpty(token))
                webRequest.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;

            byte[] body = CompressionMgr.ServerRequestEncoding.GetBytes(request.GetBody());
            if (useCompression)
            {
                body = CompressionMgr.Compress(body);
                webRequest.ContentType = CompressionMgr.CompressionFormatToContentType(CompressionMgr.GetFormat());
            }
            else
            {
                webRequest.ContentType = "text/xml; charset=" + CompressionMgr.ServerRequestEncoding.WebName;
            }
            // Set to the final length, after any compression, before the request stream is opened.
            webRequest.ContentLength = body.Length;
            using (var stream = webRequest.GetRequestStream())
                stream.Write(body, 0, body.Length);

            using (var response = (HttpWebResponse)webRequest.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                // Stays false when the response has no content type, so the body is then read
                // uncompressed.
                bool compressed = false;
                if (!string.IsNullOrEmpty(response.ContentType))
                    CompressionMgr.ContentTypeToCompressionFormat(response.ContentType, ref compressed);
                using (var reader = new StreamReader(compressed ? CompressionMgr.Decompress(stream) : stream,
                                                     HttpWebRequestUtilities.GetEncoding(response.ContentType)))
                    return reader.ReadToEnd();
            }
        }
    }
}
