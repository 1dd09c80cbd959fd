using FENDALIO.Utilities.Enums;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// The proxy a request goes through, as the settings give it.
    /// </summary>
    public class ProxyParameters
    {
        /// <summary>
        /// The five-argument form marks the proxy as enabled.
        /// </summary>
        public ProxyParameters(string proxyHost, string proxyPort, string proxyUsername, string proxyPassword, string proxyDomain)
            : this(proxyHost, proxyPort, proxyUsername, proxyPassword, proxyDomain, ProxyStatusCode.Enabled)
        {
        }

        public ProxyParameters(string proxyHost, string proxyPort, string proxyUsername, string proxyPassword, string proxyDomain, ProxyStatusCode proxyStatus)
        {
            ProxyHost = proxyHost;
            // The port stays a string as the settings give it and is neither parsed nor checked
            // here.
            ProxyPort = proxyPort;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
            ProxyDomain = proxyDomain;
            ProxyStatus = proxyStatus;
        }

        /// <summary>
        /// All values are fixed at construction.
        /// </summary>
        public string ProxyHost { get; private set; }

        public string ProxyPort { get; private set; }

        public string ProxyUsername { get; private set; }

        public string ProxyPassword { get; private set; }

        public string ProxyDomain { get; private set; }

        public ProxyStatusCode ProxyStatus { get; private set; }
    }
}
