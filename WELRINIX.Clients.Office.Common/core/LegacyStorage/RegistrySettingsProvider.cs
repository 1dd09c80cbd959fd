/*
 * Reads settings kept in the registry through an IRegistryProvider, which lets tests substitute
 * the registry. Values under the Securities path are read only from the current user hive. Values
 * under the Offices path are read from the current user hive first and then fall back to the local
 * machine hive. Proxy address and port both come from one "ProxyServer" string, parsed again on
 * each property read. Several members always return null because this store has no source for
 * them.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    /// <summary>
    /// Loads settings stored in the registry.
    /// </summary>
    public class RegistrySettingsProvider : ISettingsProvider
    {
        #region Constructors

        /// <summary>
        /// Create new instance of RegistrySettings using Win32 API
        /// </summary>
        public RegistrySettingsProvider() : this(new Win32RegistryProvider()) { }
 
        /// <summary>
        /// Create new instance of RegistrySettings using an provided implementation of an IRegistryProvider
        /// </summary>
        /// <param name="registryProvider">The Registry proivder implementation to use to retreive the registry keys</param>
        public RegistrySettingsProvider(IRegistryProvider registryProvider)
        {
            // Guard throws ArgumentNullException for a null provider, so every later lookup can
            // use the field without a check.
            Guard.ArgumentNotNull(registryProvider, "registryProvider");
            this.registryProvider = registryProvider;
        }

        #endregion

        /// <summary>
        /// Whether any settings were found to load.
        /// </summary>
        public bool Exists
        {
            get
            {
                // An empty SaveQueriesLocation still counts, because SavedQueryDirectoryPath
                // returns "" rather than null for it. An empty ProxyServer does not count.
                return this.SavedQueryDirectoryPath != null ||
                       this.ApplicationLanguage != null ||
                       !string.IsNullOrEmpty(this.GetOfficeString("ProxyServer"));
            }
        }

        #region WELRINIX Securities registry values

        /// <summary>
        /// Directory where user's saved queries are located (expanded)
        /// </summary>
        public string SavedQueryDirectoryPath
        {
            get
            {
                var directoryPath = this.GetSecuritiesString("SaveQueriesLocation");
                // Null and empty values are returned as they are, without expansion.
                if (string.IsNullOrEmpty(directoryPath))
                {
                    return directoryPath;
                }

                // Directory path may contain %appdata% or other special env values
                directoryPath = Environment.ExpandEnvironmentVariables(directoryPath);

                return directoryPath;
            }
        }

        public string Currency { get { return null; } }
        /// <summary>
        /// Always reports that no magnitude setting exists.
        /// </summary>
        public int? GetMagnitude(out bool settingExists)
        {
            settingExists = false;
            return null;
        }

        public int? ConversionMethod
        {
            get
            {
                return null;
            }
        }
        public string NullValue { get { return null; } }

        public string DataLanguage { get { return null; } }

        public int? MeasurementType { get { return null; } }

        public bool? ExportOptionsParameter { get { return null; } }

        public bool? ExportLabelFunction { get { return null; } }

        #endregion // WELRINIX Securities registry values

        #region WELRINIX Offices registry values

        private void ParseProxyServer(string proxyServer, out string proxyAddress, out int? proxyPort)
        {
            proxyAddress = null;
            proxyPort = null;

            var match = proxyProtocolEx.Match(proxyServer);
            if (match.Success)
            {
                proxyServer = proxyServer.Substring(match.Length);
            }

            var colonIndex = proxyServer.IndexOf(":", StringComparison.InvariantCulture);
            if (colonIndex == -1)
            {
                proxyAddress = proxyServer;
                return;
            }

            proxyAddress = proxyServer.Substring(0, colonIndex);
            // A leading colon, as in ":8080", leaves an empty address and no port.
            if (colonIndex <= 0)
            {
                // the proxy server doesn't contain just the address
                return;
            }

            var portString = proxyServer.Substring(colonIndex + 1, proxyServer.Length - colonIndex - 1);
            int port;
            // A port that does not parse as an int, or an empty port after the colon, leaves
            // proxyPort null without an error.
            if (!string.IsNullOrEmpty(portString) && int.TryParse(portString, out port))
            {
                proxyPort = port;
            }
        }

        /// <summary>
        /// Outputs stay null when ProxyServer is missing or empty, so ParseProxyServer never sees
        /// an empty string.
        /// </summary>
        private void GetProxyServer(out string proxyAddress, out int? proxyPort)
        {
            proxyAddress = null;
            proxyPort = null;
            var proxyServer = this.GetOfficeString("ProxyServer");
            if (!string.IsNullOrEmpty(proxyServer))
            {
                this.ParseProxyServer(proxyServer, out proxyAddress, out proxyPort);
            }
        }

        /// <summary>
        /// Each read queries the registry and parses again. Reading ProxyAddress and ProxyPort
        /// together does this twice.
        /// </summary>
        public string ProxyAddress
        {
            get
            {
                string proxyAddress;
                int? proxyPort;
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

        /// <summary>
        /// Null when the Securities key or the Language value is missing.
        /// </summary>
        public string ApplicationLanguage
        {
            get
            {
                return this.GetSecuritiesString("Language");
            }
        }
        
        public string UserAgentString
        {
            get
            {
                return this.GetOfficeString("UserAgentString");
            }
        }

        #endregion // WELRINIX Offices registry values


        // Helper functions

        #region Implementation

		private string GetSecuritiesString(string registryValueName)
        {
            // Returns null when the settings key does not exist rather than throwing.
            using (var rootKey = this.registryProvider.CurrentUser)
            {
                using (var settingsKey = rootKey.OpenSubKey(WelrinixSecuritiesSettingsRegistryPath))
                {
                    if (settingsKey == null)
                    {
                        return null;
                    }

                    var registryValue = settingsKey.GetValue(registryValueName);
                    // Convert.ToString turns non-string values, such as DWORDs, into text using
                    // the current culture.
                    return registryValue != null ? Convert.ToString(registryValue) : null;
                }
            }
        }

        /// <summary>
        /// A value in the user key wins, even when the machine key also holds one. A missing user
        /// key or value falls through to the machine key.
        /// </summary>
        private string GetOfficeString(string registryValueName)
        {
            using (var rootMachine = this.registryProvider.LocalMachine)
            {
                using (var rootUser = this.registryProvider.CurrentUser)
                {
                    using (var settingsKeyMachine = rootMachine.OpenSubKey(WelrinixOfficesSettingsRegistryPath))
                    {
                        using (var settingsKeyUser = rootUser.OpenSubKey(WelrinixOfficesSettingsRegistryPath))
                        {
                            // try user key
                            object registryValue;
                            if (settingsKeyUser != null)
                            {
                                registryValue = settingsKeyUser.GetValue(registryValueName);
                                if (registryValue != null)
                                {
                                    return Convert.ToString(registryValue);
                                }
                            }

                            // try machine key
                            if (settingsKeyMachine == null)
                            {
                                return null;
                            }

                            registryValue = settingsKeyMachine.GetValue(registryValueName);
                            return registryValue != null ? Convert.ToString(registryValue) : null;
                        }
                    }
                }
            }
        }

        #endregion

        #region Private members

        private readonly IRegistryProvider registryProvider;

        // Settings
        private const string WelrinixSecuritiesSettingsRegistryPath = @"Software\WELRINIX Securities\XLClientAddin\Settings";
        /// <summary>
        /// Path of the Offices settings, used both under the current user hive and under the local
        /// machine hive.
        /// </summary>
        private const string WelrinixOfficesSettingsRegistryPath = @"Software\WELRINIX Financial\WELRINIX Office";

        /// <summary>
        /// Not anchored. ParseProxyServer removes match.Length characters from the start, which is
        /// exactly the prefix when the value begins with it.
        /// </summary>
        private static readonly Regex proxyProtocolEx = new Regex(@"https?://", RegexOptions.Compiled);

        #endregion // Private members

    }
}
