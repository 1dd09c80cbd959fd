using System;
using System.Globalization;
using System.Net;

using FENDALIO.IPC.SharedMemory;
using Microsoft.Practices.Unity;

using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Storage.Folder;

namespace WELRINIX.Clients.Office.Common.Security
{
    /// <summary>
    /// Holds the tokens that the sign-in service handed out and the proxy credentials, all kept in
    /// the security storage folders. The sign-in page writes the tokens there; TokenAcquired tells
    /// listeners when one arrives. Once initialized, the access token with its expiry is shared
    /// under one name with the other add-ins' providers (the UI add-in's and the tools' in one
    /// Office). Every provider, initialized or not, answers the shared token while its own session
    /// holds none; only an initialized one tells its listeners when it arrives.
    /// </summary>
    public class SecurityProvider : IAuthenticate, IDisposable
    {
        private bool initialized;
        private PubSubSharedMemoryClipboard sharedAccessToken;

        [Dependency(CommonConstants.SecuritySessionFolder)]
        public StorageFolder SecuritySessionFolder { get; set; }

        [Dependency(CommonConstants.SecurityLocalFolder)]
        public StorageFolder SecurityLocalFolder { get; set; }

        [Dependency(CommonConstants.OfficeSettingsFolder)]
        public StorageFolder OfficeSettingsFolder { get; set; }

        public event EventHandler TokenAcquired;

        public string AccessToken
        {
            get { return this.GetToken(CommonConstants.SecurityAccessTokenName, CommonConstants.SecurityAccessTokenExpires); }
        }

        public string MelmefenAccessToken
        {
            get { return this.GetToken(CommonConstants.SecurityMelmefenAccessTokenName, CommonConstants.SecurityMelmefenAccessTokenExpires); }
        }

        public bool LegacyLanbeLioFormulasExpired
        {
            get { return this.SecuritySessionFolder.GetStoreItemValue<bool>(CommonConstants.LegacyLanbeLioFormulasExpired); }
        }

        public bool LegacyLanbeLioPropFormulasExpired
        {
            get { return this.SecuritySessionFolder.GetStoreItemValue<bool>(CommonConstants.LegacyLanbeLioPropFormulasExpired); }
        }

        public Uri ProxyUri
        {
            get { return this.GetProxyUri(CommonConstants.ProxyAddress, CommonConstants.ProxyPort); }
        }

        public string ProxyUsername
        {
            get { return this.SecurityLocalFolder.GetStoreItemValue<string>(CommonConstants.ProxyUsernameName); }
        }

        public string ProxyPassword
        {
            get { return this.SecurityLocalFolder.GetStoreItemValue<string>(CommonConstants.ProxyPasswordName); }
        }

        public Uri MelmefenProxyUri
        {
            get { return this.GetProxyUri(CommonConstants.MelmefenProxyAddress, CommonConstants.MelmefenProxyPort); }
        }

        public string MelmefenProxyUsername
        {
            get { return this.SecurityLocalFolder.GetStoreItemValue<string>(CommonConstants.MelmefenProxyUserName); }
        }

        public string MelmefenProxyPassword
        {
            get { return this.SecurityLocalFolder.GetStoreItemValue<string>(CommonConstants.MelmefenProxyPassword); }
        }

        /// <summary>
        /// The proxy for web requests: the configured proxy address when there is one, else the
        /// system proxy, with the stored proxy credentials.
        /// </summary>
        public IWebProxy DefaultProxy
        {
            get
            {
                var proxyUri = this.ProxyUri;
                IWebProxy proxy = proxyUri != null ? new WebProxy(proxyUri) : WebRequest.DefaultWebProxy;
                if (proxy != null && !string.IsNullOrEmpty(this.ProxyUsername))
                {
                    proxy.Credentials = new NetworkCredential(this.ProxyUsername, this.ProxyPassword);
                }

                return proxy;
            }
        }

        /// <summary>
        /// Answers the browser's request for credentials with the stored proxy credentials.
        /// </summary>
        public int Authenticate(out IntPtr phwnd, out string pszUsername, out string pszPassword)
        {
            phwnd = IntPtr.Zero;
            pszUsername = this.ProxyUsername;
            pszPassword = this.ProxyPassword;
            return 0;
        }

        public void Initialize()
        {
            if (this.initialized)
            {
                return;
            }

            this.initialized = true;
            this.SecuritySessionFolder.ItemChanged += this.SecuritySessionFolderItemChanged;
            this.sharedAccessToken = new PubSubSharedMemoryClipboard(CommonConstants.SharedClipboardSecurityAccessTokenName, 1024, 524288, 5000, SharedClipboardFormat.String);
            this.sharedAccessToken.Subscribe(this.SharedAccessTokenChanged);
        }

        public void Dispose()
        {
            if (this.initialized)
            {
                this.SecuritySessionFolder.ItemChanged -= this.SecuritySessionFolderItemChanged;
                this.sharedAccessToken.Unsubscribe(this.SharedAccessTokenChanged);
                this.sharedAccessToken.Dispose();
                this.initialized = false;
            }
        }

        private void SecuritySessionFolderItemChanged(object sender, StorageFolderItemChangedEventArgs e)
        {
            if (e.Operation != StorageFolderItemOperation.Remove
                && (e.Item == CommonConstants.SecurityAccessTokenName || e.Item == CommonConstants.SecurityMelmefenAccessTokenName))
            {
                this.TokenAcquired?.Invoke(this, EventArgs.Empty);
            }

            // A sign-in, sign-out or new expiry here is shared with the other providers.
            if (e.Item == CommonConstants.SecurityAccessTokenName || e.Item == CommonConstants.SecurityAccessTokenExpires)
            {
                this.sharedAccessToken.SetClipboardData(Tuple.Create(this.SecuritySessionFolder.GetStoreItemValue<string>(CommonConstants.SecurityAccessTokenName), this.SecuritySessionFolder.GetStoreItemValue<DateTime?>(CommonConstants.SecurityAccessTokenExpires)));
            }
        }

        private void SharedAccessTokenChanged()
        {
            if (this.AccessToken != null)
            {
                this.TokenAcquired?.Invoke(this, EventArgs.Empty);
            }
        }

        private string GetToken(string tokenName, string expiresName)
        {
            var token = Tuple.Create(this.SecuritySessionFolder.GetStoreItemValue<string>(tokenName), this.SecuritySessionFolder.GetStoreItemValue<DateTime?>(expiresName));

            // Signed in through another add-in's provider: the access token it shared. A provider never
            // initialized (the service locator hands out new ones) opens the shared token for the read.
            if (string.IsNullOrEmpty(token.Item1) && tokenName == CommonConstants.SecurityAccessTokenName)
            {
                using (var reader = this.initialized ? null : new SharedMemoryClipboard(CommonConstants.SharedClipboardSecurityAccessTokenName, 1024, 524288, 5000, SharedClipboardFormat.String))
                {
                    var shared = reader ?? this.sharedAccessToken;
                    if (shared.DataAvailable)
                    {
                        token = shared.GetClipboardData<Tuple<string, DateTime?>>();
                    }
                }
            }

            if (string.IsNullOrEmpty(token.Item1))
            {
                return null;
            }

            // A token whose expiry has passed is no token.
            if (token.Item2.HasValue && token.Item2.Value.ToUniversalTime() <= DateTime.UtcNow)
            {
                return null;
            }

            return token.Item1;
        }

        private Uri GetProxyUri(string addressName, string portName)
        {
            var address = this.OfficeSettingsFolder.GetStoreItemValue<string>(addressName);
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            var port = this.OfficeSettingsFolder.GetStoreItemValue<int?>(portName);
            var uriText = port.HasValue
                ? string.Format(CultureInfo.InvariantCulture, "{0}:{1}", address, port.Value)
                : address;

            Uri uri;
            return Uri.TryCreate(uriText.Contains("://") ? uriText : "http://" + uriText, UriKind.Absolute, out uri) ? uri : null;
        }
    }
}
