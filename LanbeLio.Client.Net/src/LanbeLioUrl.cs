/*
 * Builds URLs for the MELMEFENDotNet application from path segments and optional query variables.
 * A URL is either absolute, over HTTPS on the configured XML root host, or root-relative with no
 * host or query. Segments and query values are kept as given and assembled only when a URL
 * property is read.
 */
using LanbeLio.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FENDALIO.Utilities.Helper;
namespace LanbeLio.Client.Net
{
    public class LanbeLioUrl
    {

        /// <summary>
        /// Exposed directly through UrlSegments, so segments that callers add after construction
        /// appear in later URLs.
        /// </summary>
        private List<string> _urlSegments = new List<string>();

        public ICollection<string> UrlSegments
        {
            get { return _urlSegments; }
        }

        public enum Application
        {
            MELMEFENDotNet
        }

        public Dictionary<String, String> QueryString { get; private set; }

        public LanbeLioUrl(Application a, params string[] segments)
            : this(a, null, segments)
        {
        }

        /// <summary>
        /// The app name is the fixed string, whatever Application value is passed. A null query map
        /// becomes an empty one. A non-null map is kept by reference, so the caller's later changes
        /// show up in AbsoluteUrl.
        /// </summary>
        public LanbeLioUrl(Application a, Dictionary<string, string> queryStringVariables, params string[] segments)
        {
            var appName = "MELMEFENDotNet";
            // Added before the caller's segments so it always comes first, giving
            // "MELMEFENDotNet/seg1/seg2".
            _urlSegments.Add(appName);
            _urlSegments.AddRange(segments);
            QueryString = queryStringVariables == null ? new Dictionary<string, string>() : queryStringVariables;
        }

        public string AbsoluteUrl
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append("https://")
                    .Append(RegistryOfficeSettings.Default.XMLRoot)
                    .Append("/")
                    .Append(UrlSegments.Join("/"));
                // Keys and values are appended exactly as stored, in dictionary order. Segment "x"
                // with {a: 1, b: 2} gives /MELMEFENDotNet/x?a=1&b=2 after the host.
                if(QueryString.Count>0)
                {
                    var firstPair = QueryString.First();
                    sb.Append("?")
                        .Append(firstPair.Key)
                        .Append("=")
                        .Append(firstPair.Value);

                    foreach(var pair in QueryString.Skip(1))
                    {
                        sb.Append("&")
                            .Append(pair.Key)
                            .Append("=")
                            .Append(pair.Value);
                    }
                }
                return sb.ToString();
            }
        }


        public string RootRelativeUrl
        {
            get
            {
                // The host is left out, so the result is "/MELMEFENDotNet/seg1" with no query
                // string.
                return "/" + UrlSegments.Join("/");
            }
        }
    }
}
