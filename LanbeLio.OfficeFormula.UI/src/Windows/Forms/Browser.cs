/*
 * Opens site pages either in a COM-driven Internet Explorer window or through the default shell
 * handler for URLs. OpenPage picks the route from the page, the compact flag, the query string and
 * the registered http/https handlers. Both routes build the target through PrepareURL, which wraps
 * the page id, the query string and the stored user name and password into a bridge URL. The COM
 * route keeps one InternetExplorer instance in a field and reuses it across calls. It makes a new
 * one when none exists, when a new window is asked for, or when the old one's COM connection is
 * lost.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using LanbeLio.Client;
using LanbeLio.OfficeFormula.UI.Windows.Shell;
using FENDALIO.Logging;
using Microsoft.Win32;
using System.IO;
using LanbeLio.Client.SAML;
using System.Linq;
using System.Globalization;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    public class Browser
    {
        #region Dll Imports

        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        private static extern bool InternetSetCookie(string url, string name, string data);

        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private static extern bool InternetSetCookieEx(string lpszURL, string lpszCookieName, string lpszCookieData, int dwFlags, int dwReserved);

        #endregion

        #region Public Properties & Fields

        /// <summary>
        /// These are the error codes EnsureBrowser treats as a lost browser connection, which it
        /// answers by making a new instance.
        /// </summary>
        public const int RPC_E_DISCONNECTED = -2147417848;
        public const int RPC_SERVER_UNAVAILABLE = -2147023174;

        #endregion

        #region Private Properties
        /// <summary>
        /// This browser instance is shared by successive OpenPageCOM calls and created lazily by
        /// EnsureBrowser.
        /// </summary>
        private InternetExplorer IE;
        #endregion

        #region COM object based browser launch for built-in URLs

        public void OpenPageCOM(string URL, bool inCompact)
        {
            // This overload reuses the existing browser window while it is still reachable.
            OpenPageCOM(URL, inCompact, false);
        }

        public void OpenPageCOM(string URL, bool inCompact, bool NewWindow)
        {
            this.EnsureBrowser(NewWindow);

            // The extra request headers each end in a newline: a form content type, and a bearer
            // token read from the core settings at call time.
            string straddHeaders = "Content-Type: application/x-www-form-urlencoded" +
                      Environment.NewLine + "Authorization: " + string.Format(CultureInfo.InvariantCulture, "Bearer {0}", FENDALIO.Settings.CoreSettings.Instance.MelmefenAccessToken) +
                                   Environment.NewLine;

            // Compact mode hides the menu, address, tool and status bars; ToolBar takes an int, so
            // the flag becomes 1 or 0.
            this.IE.MenuBar = !inCompact;
            this.IE.AddressBar = !inCompact;
            this.IE.ToolBar = Convert.ToInt32(!inCompact);
            this.IE.StatusBar = !inCompact;

            this.IE.Visible = true;
            // Navigate2 takes its arguments by ref as objects, so the URL and headers are boxed
            // and the flags, target frame and post data are passed as null.
            object URLObj = URL;
            object addHeadersObj = straddHeaders;
            object objNull = null;
            this.IE.Navigate2(ref URLObj, ref objNull, ref objNull, ref objNull, ref addHeadersObj);
            SetToForeground(new IntPtr(this.IE.HWND));
        }
        private static void SetToForeground(IntPtr hwnd)
        {
            // A zero handle is ignored, and a minimized window goes through ShowWindow before
            // SetForegroundWindow is called.
            if (!IntPtr.Zero.Equals(hwnd))
            {
                if (FENDALIO.PlatformInvoke.User32.IsWindowMinimized(hwnd))
                {
                    FENDALIO.PlatformInvoke.User32.ShowWindow(hwnd, 9);
                }
                FENDALIO.PlatformInvoke.User32.SetForegroundWindow(hwnd);
            }
        }

        private void EnsureBrowser(bool NewWindow)
        {
            if (this.IE == null || NewWindow)
            {
                this.IE = new InternetExplorer();
                return;
            }
            // Reading HWND is a cheap probe that throws a COMException when the browser can no
            // longer be reached.
            try
            {
                // test
                var test = this.IE.HWND;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (e.ErrorCode == Browser.RPC_E_DISCONNECTED ||
                    e.ErrorCode == Browser.RPC_SERVER_UNAVAILABLE)
                {
                    this.IE = new InternetExplorer();
                }
                else
                {
                    // Any other COM error reaches the caller of OpenPageCOM.
                    throw;
                }
            }
        }

        #endregion

        #region Public Methods

        #region Open browser methods
        /// <summary>
        /// Call this for launching the out of the box links
        /// </summary>
        /// <param name="inPage">The enum value of the URL to launch</param>
        public void OpenPage(linkItemId inPage)
        {
            this.OpenPage(inPage, string.Empty, false, false);
        }

        /// <summary>
        /// Call this for launching the out of the box links
        /// </summary>
        /// <param name="inPage">The enum value of the URL to launch</param>
        /// <param name="inQuerryString">Querry string to be passed along with the base URL</param>
        public void OpenPage(linkItemId inPage, string inQuerryString)
        {
            this.OpenPage(inPage, inQuerryString, false, false);
        }
        
        /// <summary>
        /// Call this for launching the out of the box links
        /// </summary>
        /// <param name="inPage">The enum value of the URL to launch</param>
        /// <param name="inQuerryString">Querry string to be passed along with the base URL</param>
        /// <param name="inCompact">Determines if the page is launched in compact mode</param>
        public void OpenPage(linkItemId inPage, string inQuerryString, bool inCompact)
        {
            this.OpenPage(inPage, inQuerryString, inCompact, false);
        }

        /// <summary>
        /// Call this for launching the out of the box links
        /// </summary>
        /// <param name="inPage">The enum value of the URL to launch</param>
        /// <param name="inQuerryString">Querry string to be passed along with the base URL</param>
        /// <param name="inCompact">Determines if the page is launched in compact mode</param>
        /// <param name="NewWindow">Determines if the window is launched in specified mode in a new window</param>
        public void OpenPage(linkItemId inPage, string inQuerryString, bool inCompact, bool NewWindow)
        {
            RegistryKey httpOpenCommand = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command");
            RegistryKey httpsOpenCommand = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice");

            // CompanyTearsheet always goes to the default handler and keeps its query string.
            if (inPage == linkItemId.CompanyTearsheet)
            {
                OpenPageDefault(inPage, inQuerryString);
            }
            else
            {
                // The COM route is taken for compact mode or a non-empty query string. It is also
                // taken when the http open command names IEXPLORE.EXE or the https user choice
                // ProgId begins with IE. Otherwise the query string is empty and the default
                // handler opens the page.
                if (inCompact || !string.IsNullOrEmpty(inQuerryString) ||
                    (httpOpenCommand != null && httpOpenCommand.GetValue("").ToString().ToUpper().Contains("IEXPLORE.EXE")) ||
                    (httpsOpenCommand != null && httpsOpenCommand.GetValue("Progid").ToString().ToUpper().StartsWith("IE")))
                {
                    this.OpenPageCOM(this.PrepareURL(inPage, inQuerryString), inCompact);
                }
                else
                {
                    this.OpenPageDefault(inPage);
                }
            }
        }


        //SSOJWT
        private string GetRedirectionURL(string url)
        {
            string ssoJwtURL = string.Empty;
            Stream reponseData = null;
            StreamReader reader = null;
            try
            {
                // The method sends a GET through the shared cookie jar and the configured proxy,
                // and reads the whole body. A non-empty body is appended to the site root with the
                // SSO JWT added as a query parameter. Any error is logged, and the result stays an
                // empty string.
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Proxy = LanbeLio.Client.Net.HttpWebRequestUtilities.GetCurrentWebProxy(Client.Net.HttpWebRequestUtilities.LanbeLioXmlUri);
                request.Method = "GET";
                request.CookieContainer = LanbeLio.Client.Services.CookieJar.Get();
                request.UserAgent = "MELMEFEN Excel Plug-In";
                request.KeepAlive = true;
                
                if (FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.SP_IS_SAML_USER)
                {
                    Cookie SP_SAML_AT_COOKIE = new Cookie("SP_SAML_AT_COOKIE", SAMLTokens.Default.SP_SAML_AT_COOKIE.ToString());
                    // The cookie domain is the last two dot-separated labels of URLRoot with a
                    // leading dot, so app.host.net becomes .host.net.
                    SP_SAML_AT_COOKIE.Domain = "." + string.Join(".", FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.URLRoot.ToString().Split('.').AsEnumerable().Reverse().Take(2).Reverse().ToArray());
                    request.CookieContainer.Add(SP_SAML_AT_COOKIE);
                }

                reponseData = request.GetResponse().GetResponseStream();
                reader = new StreamReader(reponseData);

                ssoJwtURL = reader.ReadToEnd();
                if (!string.IsNullOrEmpty(ssoJwtURL))
                {
                    ssoJwtURL = LanbeLio.Client.Net.HttpWebRequestUtilities.LanbeLioUrlUri + ssoJwtURL + "&SSOJWT=" + SAMLTokens.Default.SP_SAML_JWT_COOKIE;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
            finally
            {
                // Both the stream and the reader are disposed whether or not the request failed.
                if (reponseData != null)
                {
                    reponseData.Dispose();
                    reponseData = null;
                }
                if (reader != null)
                {
                    reader.Dispose();
                    reader = null;
                }
            }
            return ssoJwtURL;
        }

        public void OpenPageDefault(linkItemId inPage)
        {
            // Shell execute hands the URL to whatever program is registered for it. A failure to
            // start is logged and not rethrown.
            var psInfo = new System.Diagnostics.ProcessStartInfo(this.PrepareURL(inPage, string.Empty))
            {
                Verb = "open",
                UseShellExecute = true
            };
            try
            {
                System.Diagnostics.Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
        }

        public void OpenPageDefault(linkItemId inPage, string inQueryString)
        {
            // Same as the one-argument overload, but the caller's query string is kept.
            var psInfo = new System.Diagnostics.ProcessStartInfo(this.PrepareURL(inPage, inQueryString))
            {
                Verb = "open",
                UseShellExecute = true
            };
            try
            {
                System.Diagnostics.Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }

        }

        #endregion

        /// <summary>
        /// Each value, cast to int, becomes the extRedirLinkItemId parameter of the bridge URL.
        /// </summary>
        public enum linkItemId
        {
            AdvancedCharting = 2541,
            HomePage = 2542,
            Help = 2543,
            Comps = 2546,
            CompanyTearsheet = 2547,
            Screening = 2548,
            SEC40Filing = 2549,
            ScreenBuilder = 2550,
            Downloads = 2551,
            TransactionDetails = 2733
        }

        #endregion
        /// <summary>
        /// These are query parameter names; PrepareURL writes the same names as literals.
        /// </summary>
        protected class Parameters
        {
            public const string cUserName = "extRedirUserName";
            public const string cPassword = "extRedirPassword";
            public const string cMacAddress = "extRedirMacAddress";
            public const string cExpenseCode = "extRedirExpenseCode";
            public const string cLinkItemId = "extRedirLinkItemId";
        }

        private string PrepareURL(linkItemId inPage, string inQuerryString)
        {
            string username = FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.Username;
            string password = FENDALIO.Utilities.Helper.RegistryOfficeSettings.Default.EncryptedPassword;
            // The query string is inserted unchanged, so it needs a leading & to stand as its own
            // parameter. Convert.ToInt32(true) gives 1. Example: Help with "&x=1" gives
            // bridge?encrypted=1&extRedirLinkItemId=2543&x=1&extRedirUserName=…&extRedirPassword=….
            inQuerryString = inQuerryString + "&extRedirUserName=" + username + "&extRedirPassword=" + password;
            return LanbeLio.Client.Net.HttpWebRequestUtilities.UrlLink(Client.ExcelLinkId.Bridge) + "?encrypted=" + Convert.ToInt32(true) + "&extRedirLinkItemId=" + ((int)inPage) + inQuerryString; 
        }
    }
}
