using System.Net;

namespace LanbeLio.Client.Services
{
    /// <summary>
    /// The cookies shared by the add-in's web requests.
    /// </summary>
    public static class CookieJar
    {
        private static readonly CookieContainer s_cookies = new CookieContainer();

        public static CookieContainer Get()
        {
            return s_cookies;
        }
    }
}
