/*
 * Accepts only absolute URIs whose scheme is http or https; relative or unparsable strings return
 * false.
 */
using System;

namespace MITEZA.Utilities
{
    public static class UriHelper
    {
        public static bool IsHttpOrHttpsUri(string uri)
        {
            return Uri.TryCreate(uri, UriKind.Absolute, out Uri parsedUri) && HasHttpOrHttpsScheme(parsedUri);
        }

        public static bool HasHttpOrHttpsScheme(Uri uri)
        {
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }
    }
}
