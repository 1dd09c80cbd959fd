/*
 * Reads legacy add-in settings from the Windows registry through an IRegistryProvider. One reader
 * uses the Securities settings key under the current user only. The other uses the Office settings
 * key and prefers a current-user value over a local-machine one. Only the saved query path,
 * application language, proxy address and port, and user agent come from the registry; every other
 * setting returns null. Each property reads the registry again on every call, so nothing is
 * cached.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity.Utility;
using System.Text.RegularExpressions;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    public class RegistrySettingsProvider : ISettingsProvider
    {
        private static readonly Regex proxyProtocolEx = new Regex("https?://",
            RegexOptions.Compiled);

        private const string WelrinixSecuritiesSettingsRegistryPath =
            @"Software\WELRINIX Securities\XLClientAddin\Settings";

        private const string WelrinixOfficesSettingsRegistryPath =
            @"Software\WELRINIX Financial\WELRINIX Office";

        /// <summary>
        /// Init proper registry provider.
        /// </summary>
        private readonly IRegistryProvider registryProvider;

        /// <summary>
        /// Uses the real Windows registry.
        /// </summary>
        public RegistrySettingsProvider()
            : this(new Win32RegistryProvider())
        {
        }

        /// <summary>
        /// Constructor - allows substitution of registry provider for unit testing.
        /// </summary>
        public RegistrySettingsProvider(IRegistryProvider registryProvider)
        {
            // Rejects a null provider here, because every registry-backed property dereferences
            // it.
            Guard.ArgumentNotNull(registryProvider, "registryProvider");
            this.registryProvider = registryProvider;
        }

        public bool Exists
        {
            get
            {
                // True when any of three values is present. An empty SaveQueriesLocation still
                // counts, because only null is tested for it, while an empty ProxyServer does not.
                return SavedQueryDirectoryPath != null
                    || ApplicationLanguage != null
                    || !string.IsNullOrEmpty(GetOfficeString("ProxyServer"));
            }
        }

        public string SavedQueryDirectoryPath
        {
            get
            {
                var path = GetSecuritiesString("SaveQueriesLocation");
                // Null or empty values are returned unchanged; environment variable references
                // such as %APPDATA% are expanded only in a non-empty stored path.
                if (string.IsNullOrEmpty(path))
                {
                    return path;
                }
                path = Environment.ExpandEnvironmentVariables(path);
                return path;
            }
        }

        public string Currency
        {
            // This provider has no registry source for this or the following settings, so callers
            // always get null.
            get { return null; }
        }

        public int? GetMagnitude(out bool settingExists)
        {
            // settingExists is always false, so callers can tell that no magnitude setting is
            // stored here.
            settingExists = false;
            return null;
        }

        public int? ConversionMethod
        {
            get { return null; }
        }

        public string NullValue
        {
            get { return null; }
        }

        public string DataLanguage
        {
            get { return null; }
        }

        public int? MeasurementType
        {
            get { return null; }
        }

        public bool? ExportOptionsParameter
        {
            get { return null; }
        }

        public bool? ExportLabelFunction
        {
            get { return null; }
        }

        private void ParseProxyServer(string proxyServer, out string proxyAddress, out int? proxyPort)
        {
            proxyAddress = null;
            proxyPort = null;

            // When the match succeeds, as many characters as the match spans are cut from the
            // start, which reduces a value with a scheme prefix to host and port.
            var matches = proxyProtocolEx.Match(proxyServer);
            if (matches.Success)
            {
                proxyServer = proxyServer.Substring(matches.Length);
            }

            // The first colon separates host from port; without one, the whole remainder is the
            // address and the port stays null.
            var pos = proxyServer.IndexOf(":", StringComparison.InvariantCulture);
            if (pos == -1)
            {
                proxyAddress = proxyServer;
                return;
            }

            proxyAddress = proxyServer.Substring(0, pos);
            // A colon in the first position leaves an empty address and no port.
            if (pos <= 0) return;

            // Everything after the first colon is the port text: proxyhost:8080 gives address
            // proxyhost and port 8080, while proxyhost: or proxyhost:abc leaves the port null
            // because the text is empty or not an integer.
            var proxyPortString = proxyServer.Substring(pos + 1, (proxyServer.Length - pos) - 1);
            int proxyPortValue;
            if (!string.IsNullOrEmpty(proxyPortString) && int.TryParse(proxyPortString, out proxyPortValue))
            {
                proxyPort = proxyPortValue;
            }
        }

        private void GetProxyServer(out string proxyAddress, out int? proxyPort)
        {
            proxyAddress = null;
            proxyPort = null;

            // A missing or empty ProxyServer value leaves both outputs null and skips parsing.
            var proxyServer = GetOfficeString("ProxyServer");
            if (!string.IsNullOrEmpty(proxyServer))
            {
                ParseProxyServer(proxyServer, out proxyAddress, out proxyPort);
            }
        }

        public string ProxyAddress
        {
            get
            {
                string proxyAddress;
                int? proxyPort;
                // ProxyAddress and ProxyPort each reread and reparse ProxyServer on their own.
                this.GetProxyServer(out proxyAddress, out proxyPort);
                return proxyAddress;
            }
        }

        public int? ProxyPort
        {
            get
            {
                string proxyAddress;
                int? proxyPort;
                this.GetProxyServer(out proxyAddress, out proxyPort);
                return proxyPort;
            }
        }

        public string ApplicationLanguage
        {
            get { return GetSecuritiesString("Language"); }
        }

        public string UserAgentString
        {
            get { return GetOfficeString("UserAgentString"); }
        }

        private string GetSecuritiesString(string registryValueName)
        {
            // Looks only under the current user's Securities key; a missing key or value yields
            // null, and non-string data such as a DWORD is turned into text with Convert.ToString.
            using (var currentUser = registryProvider.CurrentUser)
            using (var key = currentUser.OpenSubKey(WelrinixSecuritiesSettingsRegistryPath))
            {
                if (key == null)
                {
                    return null;
                }
                var value = key.GetValue(registryValueName);
                return value != null ? Convert.ToString(value) : null;
            }
        }

        private string GetOfficeString(string registryValueName)
        {
            // Both keys are opened up front; a missing key comes back as null, which the using
            // statements accept.
            using (var localMachine = registryProvider.LocalMachine)
            using (var currentUser = registryProvider.CurrentUser)
            using (var keyLocalMachine = localMachine.OpenSubKey(WelrinixOfficesSettingsRegistryPath))
            using (var keyCurrentUser = currentUser.OpenSubKey(WelrinixOfficesSettingsRegistryPath))
            {
                // A current-user value wins. The machine key is checked for each value, so a
                // current-user key that lacks this value still falls back to the local-machine
                // one.
                if (keyCurrentUser != null)
                {
                    var currentUserValue = keyCurrentUser.GetValue(registryValueName);
                    if (currentUserValue != null)
                    {
                        return Convert.ToString(currentUserValue);
                    }
                }
                if (keyLocalMachine == null)
                {
                    return null;
                }
                var value = keyLocalMachine.GetValue(registryValueName);
                return value != null ? Convert.ToString(value) : null;
            }
        }
    }
}
