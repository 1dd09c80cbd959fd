/*
 * Sets process-wide HTTP behaviour, builds server and deep-link URIs from registry settings, picks
 * a WebProxy for each destination, and turns WebExceptions into retry decisions.
 * ConfigureServicePointMgr and SetupSOAPLogging change global state for the whole process.
 * GetCurrentWebProxy chooses between a system auto-detected proxy, a configured proxy with
 * credentials, or a direct connection, based on a stored preference. HandleException sorts
 * failures into proxy issues, which raise ProxyConnectionFailed, and connection issues, which show
 * a dialog on the UI thread; both paths report whether the caller should retry.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using FENDALIO.Logging;
using FENDALIO.UIHelper;
using FENDALIO.Utilities.Helper;
using System.Management;
using LanbeLio.Client.Services;
using LanbeLio.Client.UI;
namespace LanbeLio.Client.Net
{
   public class HttpWebRequestUtilities
   {
      /// <summary>
      /// Milliseconds; used as the timeout of the no-op service call in AttemptSslConnection.
      /// </summary>
      public static readonly int NOOP_TIMEOUT = 15000;
      
      /// <summary>
      /// Default timeout in milliseconds. http://msdn.microsoft.com/en-us/library/system.net.httpwebrequest.timeout.aspx
      /// </summary>
      public static readonly int DEFAULT_HTTP_TIMEOUT = 100000;

      /// <summary>
      /// Timeouts in milliseconds: 180 seconds here and 20 seconds for login.
      /// </summary>
      public static readonly int DATA_GET_TIMEOUT = 180000;
      public static readonly int LOGIN_TIMEOUT = 20000;

      /// <summary>
      /// OnProxyConnectionFailed raises this with a null sender and treats a positive Retry on the
      /// args afterwards as a request to retry.
      /// </summary>
      public static event EventHandler<ProxyConnectionFailedArgs> ProxyConnectionFailed;

		public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
		public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

		public const string devWebURI = "https://www.dev-portal.example";
		public const string stageWebURI = "https://www.stage-portal.example";
		public const string prodWebURI = "https://www.portal.example";
		public const string devIdmHost = "idm-iag.dev-portal.example";
		public const string stageIdmHost = "idm-iag.stage-portal.example";
		public const string prodIdmHost = "idm-iag.portal.example";
		/// <summary>
		/// The same combination that ConfigureServicePointMgr assigns.
		/// </summary>
		public const SecurityProtocolType DefaultSecurityProtocol = (SecurityProtocolType)(Tls11 | Tls12);

      /// <summary>
      /// Falls back to UTF-16 (Encoding.Unicode) when no charset is given and the type does not
      /// mention xml. Everything after "charset=" is taken as the name, so "text/xml;
      /// charset=utf-8" yields UTF-8. "text/xml" yields UTF-8 through the xml check, and
      /// "application/json" stays UTF-16. An unknown charset name makes Encoding.GetEncoding throw.
      /// </summary>
      public static Encoding GetEncoding(string contentType)
      {
         Encoding encoding = Encoding.Unicode;

         if (!string.IsNullOrEmpty(contentType))
         {
            int charsetIndex = -1;

            // handle UTF-8 || UTF-16 content first for performance boost
            if ((charsetIndex = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase)) > -1)
            {
               encoding = Encoding.GetEncoding(contentType.Substring(charsetIndex + 8));
            }
            else if (contentType.IndexOf("xml") > -1)
            {
               encoding = Encoding.UTF8;
            }
         }

         return encoding;
      }

      /// <summary>
      /// Changes process-wide ServicePointManager state; each call adds the certificate callback
      /// again.
      /// </summary>
      public static void ConfigureServicePointMgr()
      {
         ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
         ServicePointManager.DefaultConnectionLimit = RegistryOfficeSettings.Default.DefaultConnectionLimit;
         // Request bodies are sent at once instead of waiting for a 100-Continue reply.
         ServicePointManager.Expect100Continue = false;

         // get the current value of ServicePointManager.SecurityProtocol(.Net Security Protocol)
         SecurityProtocolType SpmSecurityProtocol = ServicePointManager.SecurityProtocol;
         // If the runtime rejects the TLS 1.1/1.2 combination, the previous protocol setting is
         // restored.
         try
         {
            // enable Transport Layer Security (TLS)
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)(HttpWebRequestUtilities.Tls11 | HttpWebRequestUtilities.Tls12);
         }
         catch
         {
            ServicePointManager.SecurityProtocol = SpmSecurityProtocol;
         }
      }

      /// <summary>
      /// Accepts a server certificate only when the availability, name and chain checks all report
      /// no errors.
      /// </summary>
      private static bool ServerCertificateValidationCallback(Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                             System.Security.Cryptography.X509Certificates.X509Chain chain,
                                             System.Net.Security.SslPolicyErrors sslPolicyErrors)
      {
         return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
      }

      /// <summary>
      /// A new Uri is built from settings on each access, so changed roots take effect on the next
      /// call.
      /// </summary>
      public static Uri LanbeLioXmlUri
      {
         get { return new Uri("https://" + RegistryOfficeSettings.Default.XMLRoot); }
      }

      public static Uri LanbeLioUrlUri
      {
         get { return new Uri("https://" + RegistryOfficeSettings.Default.URLRoot); }
      }


      /// <summary>
      /// Plain-HTTP form of the URL root, probed by AttemptHttpConnection.
      /// </summary>
      public static Uri HttpUri
      {
         get { return new Uri("http://" + RegistryOfficeSettings.Default.URLRoot);  }
      }

      public static Uri HttpsUri
      {
         get { return LanbeLioUrlUri; }
      }

      /// <summary>
      /// OutlookLinkId and ExcelLinkId values both go to the same /Excel/ handler; only the numeric
      /// id differs.
      /// </summary>
      public static Uri XmlLink(OutlookLinkId linkId)
      {
         return XmlLink("/Excel/", (int)linkId);
      }

      public static Uri UrlLink(OutlookLinkId linkId)
      {
         return UrlLink("/Excel/", (int)linkId);
      }

      public static Uri XmlLink(ExcelLinkId linkId)
      {
         return XmlLink("/Excel/", (int)linkId);
      }

      public static Uri UrlLink(ExcelLinkId linkId)
      {
         return UrlLink("/Excel/", (int)linkId);
      }

      /// <summary>
      /// Id 12 gives the path /Excel/12/{Version}.axd on the XML root host. Because the path starts
      /// with a slash, it resolves from the host root and replaces any path inside XMLRoot.
      /// </summary>
      private static Uri XmlLink(string handler, int linkId)
      {
         return new Uri(LanbeLioXmlUri, handler + linkId + "/" + RegistryOfficeSettings.Default.Version.ToString() + ".axd");
      }

      /// <summary>
      /// Link 252 is served from the web host under /MELMEFENDotNet rather than from the URL root.
      /// This happens only when the URL root matches a known IDM host; otherwise it falls through
      /// to the default.
      /// </summary>
      private static Uri UrlLink(string handler, int linkId)
      {
			// Updates get the offline IDM URL from a path below vs in root path like other excel deep links
			if (linkId == 252)
			{
				// The host constants are checked as substrings in devIdmHost, stageIdmHost,
				// prodIdmHost order, and the first match picks the web host.
				if (RegistryOfficeSettings.Default.URLRoot.Contains(devIdmHost))
				{
					return new Uri(new Uri(devWebURI), "/MELMEFENDotNet" + handler + linkId + "/" + RegistryOfficeSettings.Default.Version.ToString() + ".axd");
				}
				else if (RegistryOfficeSettings.Default.URLRoot.Contains(stageIdmHost))
				{
					return new Uri(new Uri(stageWebURI), "/MELMEFENDotNet" + handler + linkId + "/" + RegistryOfficeSettings.Default.Version.ToString() + ".axd");
				}
				else if (RegistryOfficeSettings.Default.URLRoot.Contains(prodIdmHost))
				{
					return new Uri(new Uri(prodWebURI), "/MELMEFENDotNet" + handler + linkId + "/" + RegistryOfficeSettings.Default.Version.ToString() + ".axd");
				}
			}
			// Id 5 gives /Excel/5/{Version}.axd, resolved against the URL root.
			return new Uri(LanbeLioUrlUri, handler + linkId + "/" + RegistryOfficeSettings.Default.Version.ToString() + ".axd");
      }


      /// <summary>
      /// Builds the ProxyParameters to be used for this request
      /// </summary>
      /// <param name="targetUri"></param>
      /// <returns></returns>
      private static ProxyParameters GetProxyParameters(Uri targetUri)
      {
         // HTTP targets always use the HTTP proxy settings. HTTPS targets use them only when the
         // SSL status is UseHttpCredentials, and use the SSL settings otherwise.
         if (targetUri.Scheme ==  "http" ||
            (targetUri.Scheme == "https" && RegistryOfficeSettings.Default.ProxyStatusSsl == FENDALIO.Utilities.Enums.ProxyStatusCode.UseHttpCredentials))
         {
            return new ProxyParameters(RegistryOfficeSettings.Default.ProxyHostHttp,
                                       RegistryOfficeSettings.Default.ProxyPortHttp,
                                       RegistryOfficeSettings.Default.ProxyUsernameHttp,
                                       RegistryOfficeSettings.Default.ProxyPasswordHttp,
                                       RegistryOfficeSettings.Default.ProxyDomainHttp,
                                       RegistryOfficeSettings.Default.ProxyStatusHttp);
         }
         else
         {
            return new ProxyParameters(RegistryOfficeSettings.Default.ProxyHostSsl,
                                       RegistryOfficeSettings.Default.ProxyPortSsl,
                                       RegistryOfficeSettings.Default.ProxyUsernameSsl,
                                       RegistryOfficeSettings.Default.ProxyPasswordSsl,
                                       RegistryOfficeSettings.Default.ProxyDomainSsl,
                                       RegistryOfficeSettings.Default.ProxyStatusSsl);
         }
      }

      /// <summary>
      /// Creates a WebProxy object based on the settings from Office Setting Folder and the supplied
      /// destination.
      /// </summary>
      /// <param name="destination"></param>
      /// <returns></returns>
      public static WebProxy GetCurrentWebProxy(Uri destination)
      {
         WebProxy wp = null;
         // Preference read from the settings store folder; its value selects the switch branch
         // below.
         string optProxyStatusCode = WELRINIX.Clients.Office.Common.Storage.Folder.StorageFolderUtilities.GetStoreItemValue<string>(FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.OfficeSettingsFolder, "melmefenProxyPreference", null);
         optProxyStatusCode = String.IsNullOrEmpty(optProxyStatusCode) ? "doNotUseMIProxy" : optProxyStatusCode;

         string proxyHostname = "";
         // Checked first so the trace message is only built when verbose tracing is on.
         if (FENDALIO.Logging.TraceLogger.Instance.ShouldTrace(System.Diagnostics.TraceEventType.Verbose))
            FENDALIO.Logging.TraceLogger.Instance.Get(FENDALIO.Logging.TraceCategory.MiscServices).TraceEvent(System.Diagnostics.TraceEventType.Verbose, 123, "LanbeLio.Client.Net.HttpWebRequestUtilities.GetCurrentWebProxy(" + destination + ") - Enter.  ProxyStatusCode = " + optProxyStatusCode);
         switch (optProxyStatusCode)
         {
            case "doNotUseMIProxy":
               Uri melmefenProxyUri = FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.MelmefenProxyUri;
               // With no configured proxy address, the system proxy settings decide, through
               // GetAutoDetectWebProxy.
               if (melmefenProxyUri == null || melmefenProxyUri.Host == null)
               {
                  wp = GetAutoDetectWebProxy(destination);
               }
               else
               {
                  string melmefenProxyUsername = FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.MelmefenProxyUsername;
                  string melmefenProxyDomain = !String.IsNullOrEmpty(FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUsername) && melmefenProxyUsername.Contains('\\') ? melmefenProxyUsername.Split('\\')[0].Trim() : "";
                  wp = GetEnabledWebProxy(new ProxyParameters(melmefenProxyUri.Host,
                                                              melmefenProxyUri.Port.ToString(),
                                                              melmefenProxyUsername,
                                                              FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.MelmefenProxyPassword,
                                                              melmefenProxyDomain));
               }
               break;

            case "useMIProxy":
               // Here the domain separator is a forward slash: "DOMAIN/user" gives "DOMAIN". Again
               // the full name is passed as the user name.
               string ProxyDomain = FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUsername.Contains('/') ? FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUsername.Split('/')[0] : "";
               // A null ProxyUri leaves host and port empty, which makes GetEnabledWebProxy return
               // a direct-connection proxy.
               string miProxyHostname = FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUri == null ? string.Empty : FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUri.Host;
               wp = GetEnabledWebProxy(new ProxyParameters(miProxyHostname,
                                                           FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUri == null ? string.Empty : FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUri.Port.ToString(),
                                                           FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyUsername,
                                                           FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.ProxyPassword,
                                                           ProxyDomain));
               break;

            case "disableProxy":
                  // A WebProxy with no address sends requests directly.
                  wp = new WebProxy();
               break;

            // An unknown preference is logged and treated like disableProxy.
            default:
                  StringBuilder errMsg = new StringBuilder();
                  errMsg.Append("Proxy Error - Invalid ProxyStatusCode: ");
                  errMsg.AppendLine(!String.IsNullOrEmpty(optProxyStatusCode) ? optProxyStatusCode.ToString() : "");
                  errMsg.Append("Destination: ").AppendLine(destination.ToString());
                  errMsg.Append("ProxyHost: ").AppendLine(proxyHostname);
                  Logger.Default.Error(errMsg.ToString());
                  wp = new WebProxy();
                  break;
         }

         if (FENDALIO.Logging.TraceLogger.Instance.ShouldTrace(System.Diagnostics.TraceEventType.Verbose))
            FENDALIO.Logging.TraceLogger.Instance.Get(FENDALIO.Logging.TraceCategory.MiscServices).TraceEvent(System.Diagnostics.TraceEventType.Verbose, 124, "LanbeLio.Client.Net.HttpWebRequestUtilities.GetCurrentWebProxy(" + destination + ") - Exit");
         return wp;
      }

      /// <summary>
      /// Gets an auto-detect WebProxy object with default credentials if the destination Uri does not match the proxyUri
      /// </summary>
      /// <param name="destination">The Uri of the destination</param>
      /// <returns>The WebProxy object with either the default credentials or an auto-detect WebProxy based on proxyUri</returns>
      private static WebProxy GetAutoDetectWebProxy(Uri destination)
      {
		   // IWebProxy.GetProxy returns the destination itself when the system settings bypass the
		   // proxy for it, so equal strings mean no proxy.
		   var proxy = WebRequest.GetSystemWebProxy();
		   var proxyUri = proxy.GetProxy(destination);
		   WebProxy autoDetectWebProxy;

         if (destination.ToString().Equals(proxyUri.ToString()))
         {
				autoDetectWebProxy = new WebProxy();
         }
         else
         {
				autoDetectWebProxy = new WebProxy(proxyUri);
            // The proxy authenticates with the logged-on user's credentials.
            autoDetectWebProxy.Credentials = CredentialCache.DefaultCredentials;
         }

         return autoDetectWebProxy;
      
      }

      /// <summary>
      /// An empty host means a direct connection. The port is optional: host "proxyhost" with port
      /// "8080" gives an http proxy URI on port 8080, and with no port the http default applies.
      /// Without a user name the logged-on user's credentials are used. Otherwise a
      /// NetworkCredential is built, carrying the domain only when one is given.
      /// </summary>
      private static WebProxy GetEnabledWebProxy(ProxyParameters proxyParm)
      {
         if (string.IsNullOrEmpty(proxyParm.ProxyHost))
            return new WebProxy();

         Uri uri;

         if (string.IsNullOrEmpty(proxyParm.ProxyPort))
         {
            uri = new Uri("http://" + proxyParm.ProxyHost);
         }
         else
         {
            uri = new Uri("http://" + proxyParm.ProxyHost + ":" + proxyParm.ProxyPort);
         }

         WebProxy webProxy = new WebProxy(uri);
         if (String.IsNullOrEmpty(proxyParm.ProxyUsername))
         {
            webProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
         }
         else
         {
            if (String.IsNullOrEmpty(proxyParm.ProxyDomain))
            {
               webProxy.Credentials = new NetworkCredential(proxyParm.ProxyUsername, proxyParm.ProxyPassword);
            }
            else
            {
               webProxy.Credentials = new NetworkCredential(proxyParm.ProxyUsername, proxyParm.ProxyPassword, proxyParm.ProxyDomain);
            }
         }
         return webProxy;
      }
     
      /// <summary>
      /// Indicates if the WebException is due to a Proxy authentication issue
      /// </summary>
      /// <param name="e"></param>
      /// <returns></returns>
      public static bool WebExceptionIsProxyAuthIssue(WebException e)
      {
         // True only for an HTTP 407 response; an error with no response gives false.
         return (e.Response != null && ((HttpWebResponse)e.Response).StatusCode == System.Net.HttpStatusCode.ProxyAuthenticationRequired);
      }

      /// <summary>
      /// Indicates if the WebExection is due to a Proxy connection problem
      /// </summary>
      /// <param name="e"></param>
      /// <returns></returns>
      public static bool WebExceptionIsProxyIssue(WebException e)
      {
         // Covers statuses where the proxy refused the request or its name could not be resolved.
         return (e.Status == WebExceptionStatus.RequestProhibitedByProxy ||
                 e.Status == WebExceptionStatus.ProxyNameResolutionFailure);
      }

      /// <summary>
      /// Returns true when the caller should retry. A 407 and the proxy statuses raise
      /// ProxyConnectionFailed, with the first args argument true only for 407. Cancel, timeout,
      /// connect and name-resolution failures show the connect error dialog. Any other status is
      /// rethrown, after both out values are set.
      /// </summary>
      public static bool HandleException(WebException we, out bool isProxyIssue, out bool userCanceled, string scheme)
      {

         bool result = false;
         isProxyIssue = false;
         userCanceled = false;
         var response = we.Response;
         if (WebExceptionIsProxyAuthIssue(we))
         {
            isProxyIssue = true;
            result = OnProxyConnectionFailed(new ProxyConnectionFailedArgs(true, scheme));
         }
         else if (WebExceptionIsProxyIssue(we))
         {
            isProxyIssue = true;
            result = OnProxyConnectionFailed(new ProxyConnectionFailedArgs(false, scheme));
         }
         else if (we.Status == WebExceptionStatus.RequestCanceled || we.Status == WebExceptionStatus.Timeout || we.Status==WebExceptionStatus.ConnectFailure || we.Status== WebExceptionStatus.NameResolutionFailure)
         {
            ProxyConnectionFailedArgs args = new ProxyConnectionFailedArgs(false,scheme);
            result = ShowConnectErrorFormDialog(args);
				// Copied out so the caller learns whether the dialog was canceled.
				userCanceled = args.UserCanceled;
            
         }
         
         else
         {
            throw we;
         }

         return result;
      }

      private static bool ShowConnectErrorFormDialog(ProxyConnectionFailedArgs e)
      {

         // Runs on the main UI thread and blocks until the dialog closes. The dialog's
         // UserCanceled is copied onto the args, and a positive Retry means retry.
         return MainUiThreadInvoker.Default.Invoke<bool>(new MainUiThreadInvoker.GenericInvoker<bool>(() =>
            {
               using (ConnectErrorPrompt msg = new ConnectErrorPrompt(e))
               {
                  msg.ShowDialog();
                  e.UserCanceled = msg.UserCanceled;
                  return (e.Retry>0);
               }
            }));
      }


      /// <summary>
      /// Adds the SoapTrace extension to enable logging from a web service 
      /// </summary>

      public static void SetupSOAPLogging()
      {
         if (RegistryOfficeSettings.Default.DebugSoap)
         {
            try
            {
               System.Web.Services.Configuration.WebServicesSection current = System.Web.Services.Configuration.WebServicesSection.Current;
               // The loaded collection is read-only, so its private bReadOnly flag is cleared
               // through reflection before the trace extension is added at priority 1 in the High
               // group.
               typeof(System.Configuration.ConfigurationElementCollection).GetField("bReadOnly", System.Reflection.BindingFlags.Instance | BindingFlags.NonPublic).SetValue(current.SoapExtensionTypes, false);
               current.SoapExtensionTypes.Add(new System.Web.Services.Configuration.SoapExtensionTypeElement(typeof(PlugTraceExtension), 1, System.Web.Services.Configuration.PriorityGroup.High));
               // Resetting the modified state and locking the collection again restore the state
               // that configuration loading left.
               typeof(System.Configuration.ConfigurationElement).GetMethod("ResetModified", System.Reflection.BindingFlags.Instance | BindingFlags.NonPublic).Invoke(current.SoapExtensionTypes, null);
               typeof(System.Configuration.ConfigurationElement).GetMethod("SetReadOnly", System.Reflection.BindingFlags.Instance | BindingFlags.NonPublic).Invoke(current.SoapExtensionTypes, null);
            }
            catch (Exception ex1)
            {
               // A failure is only logged, not rethrown.
               FENDALIO.Logging.Logger.Default.Error(ex1);
            }
         }
      }

      public static bool AttemptHttpConnection()
      {
         bool httpSuccess = false;
         // Only a malformed URL root is caught below. A WebException from GetResponse, raised for
         // error statuses and connection failures, reaches the caller.
         try
         {
            if (Logger.Default.IsDebugEnabled)
            {
               Logger.Default.Debug("Attempting HttpConnection");
            }

            var url = LanbeLioUrlUri; // testCrawlerConnectivity

            // Requests the plain-HTTP root through the configured proxy.
            var httpRequest = (HttpWebRequest)WebRequest.Create(HttpUri);
            httpRequest.Proxy = GetCurrentWebProxy(HttpUri);
            // Redirects are not followed, so a 301 or 302 counts as reachable, as does 200.
            httpRequest.AllowAutoRedirect = false;
            using (var httpResponse = (HttpWebResponse)httpRequest.GetResponse())
            {
               if (Logger.Default.IsDebugEnabled)
               {
                  Logger.Default.Debug("Got HttpConnection response. Response StatusCode: " + httpResponse.StatusCode);
               }

               if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Found || httpResponse.StatusCode == HttpStatusCode.MovedPermanently)
                  httpSuccess = true;
               else
                  httpSuccess = false;
            }

         }
         catch (UriFormatException ex)
         {
            Logger.Default.Error(ex);
         }

         return httpSuccess;
      }

      public static bool AttemptSslConnection()
      {
         bool sslSuccess = false;
         try
         {
            if (Logger.Default.IsDebugEnabled)
            {
               Logger.Default.Debug("Attempting SslConnection");
            }

            // SSL reachability is tested with the service's no-op call, with proxy prompts
            // suppressed and a 15-second timeout.
            LanbeLio.Client.Services.AuthenticateService authService = new AuthenticateService();
            authService.SuppressProxyPrompt = true;
            authService.Timeout = NOOP_TIMEOUT;
            sslSuccess = authService.NoOp();

            if (Logger.Default.IsDebugEnabled)
            {
               Logger.Default.Debug("Got SslConnection response");
            }
         }
         catch (Exception ex)
         {
            Logger.Default.Error(ex);
            // WebExceptions are logged and rethrown; any other exception is logged and leaves the
            // result false.
            if (ex is WebException)
               throw;
         }
         return sslSuccess;
      }

      public static bool OnProxyConnectionFailed(ProxyConnectionFailedArgs e)
      {
         // Copied to a local so an unsubscribe between the null check and the call cannot leave a
         // null delegate.
         EventHandler<ProxyConnectionFailedArgs> evt = ProxyConnectionFailed;
         if (evt != null)
            evt(null, e);
         // Handlers ask for a retry by leaving a positive Retry on the args.
         if (e.Retry > 0)
            return true;
         return false;
      }
   }
}
