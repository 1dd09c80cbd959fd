using System;
using System.Runtime.InteropServices;
using System.Text;

namespace WELRINIX.Clients.Office.Common
{
    /// <summary>
    /// Reads the cookies that the system's browser session (WinINet) holds for a uri, HttpOnly ones included.
    /// </summary>
    public static class ClientUtilities
    {
        private const int INTERNET_COOKIE_HTTPONLY = 0x00002000;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// Guards cookie reads and the containers that are filled from them.
        /// </summary>
        public static readonly object SyncRoot = new object();

        /// <summary>
        /// The cookie string ("a=1; b=2") for the uri, or null when the session holds none.
        /// </summary>
        public static string GetCookie(Uri uri)
        {
            int size = 0;
            if (!InternetGetCookieEx(uri.ToString(), null, null, ref size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero)
                && Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER && size == 0)
            {
                return null;
            }

            var cookieData = new StringBuilder(size + 1);
            if (!InternetGetCookieEx(uri.ToString(), null, cookieData, ref size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
            {
                return null;
            }

            return cookieData.ToString();
        }

        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string url, string cookieName, StringBuilder cookieData, ref int size, int flags, IntPtr reserved);
    }
}
