/*
 * Builds the WebView2 browser environments the client hosts, and chooses the Edge runtime folder
 * and the browser options they use. The static constructor runs once. It picks the runtime folder
 * from the bundled fixed-version copy or a registry override, reads the single sign-on flag from
 * the registry, and loads extra browser arguments from metadata through CommonModule.Instance.
 * Create hands out one cached environment task for callers that give no host id and a separate
 * environment for each call that does. Each environment stores its user data in roaming AppData,
 * in a folder per application name and, optionally, per host id.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Web.WebView2.Core;

namespace WELRINIX.Clients.Office.Common.WebView2
{
    using Microsoft.Win32;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using System.Windows;

    public static class MIWebView2EnvironmentFactory
    {
        public static readonly string EdgePath;

        /// <summary>
        /// Runs before the first use of any member. Its result depends on CommonModule already
        /// being set up, because TryGetAdditionalBrowserArguments falls back to its default when
        /// the container can't be reached.
        /// </summary>
        static MIWebView2EnvironmentFactory()
        {
            var directoryInfo = Path.GetDirectoryName(Assembly.GetAssembly(typeof(MIWebView2EnvironmentFactory)).Location);
            // The bundled runtime must match the process bitness, so a 64-bit process loads the
            // x64 folder.
            var relativeBrowserPath = Environment.Is64BitProcess
                ? @"MSEdge\Microsoft.WebView2.FixedVersionRuntime.110.0.1587.63.x64"
                : @"MSEdge\Microsoft.WebView2.FixedVersionRuntime.110.0.1587.63.x86";
            var targetedRuntimePath = Path.Combine(directoryInfo, relativeBrowserPath);
            var runtimeFromRegistry = GetRuntimeVersionFromRegistry();
            // The sentinel means either no override was set or the registry could not be read; in
            // both cases the bundled path stays.
            if (runtimeFromRegistry != UseInstalledWebView2Runtime)
            {
                var field = string.IsNullOrEmpty(runtimeFromRegistry) ? "Evergreen" : runtimeFromRegistry;
                Logger.Writer.WriteInfoMessage("Overiding Webview2 runtime: " + field);

                if (string.IsNullOrEmpty(runtimeFromRegistry))
                {
                    // An empty path is what the log above reports as "Evergreen", so no bundled
                    // folder is given.
                    targetedRuntimePath = string.Empty;
                }
                else
                {
                    try
                    {
                        var runtimeDirInfo = new DirectoryInfo(runtimeFromRegistry);
                        if (runtimeDirInfo.Exists)
                        {
                            // The override is used only if the directory exists. A missing
                            // directory, or a path that makes DirectoryInfo throw, leaves the
                            // bundled path.
                            targetedRuntimePath = runtimeFromRegistry;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            EdgePath = targetedRuntimePath;

            AllowSingleSignOn = GetAllowSingleSignOnFromRegistry();

            Logger.Writer.WriteInfoMessage("Microsoft WebView2 AllowSingleSignOnUsingOSPrimaryAccount: {0}", AllowSingleSignOn);

            AdditionalBrowserArguments = TryGetAdditionalBrowserArguments();

            Logger.Writer.WriteInfoMessage("Microsoft WebView2 edgePath: {0}", targetedRuntimePath);
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this sentinel is
        /// already set when the constructor compares against it.
        /// </summary>
        static readonly string UseInstalledWebView2Runtime = "UseMELMEFENProInstalledRuntime";

        public static string AdditionalBrowserArguments { get; private set; }

        public static bool AllowSingleSignOn { get; private set; }

        private static Task<CoreWebView2Environment> DefaultEnvTask;

        public static Task<CoreWebView2Environment> Create(string hostId = null, string appName = "excel")
        {
            if (string.IsNullOrEmpty(hostId))
            {
                // The first call without a host id creates and caches the task, and its appName
                // decides the user data folder. Later calls get the same task even with another
                // appName, and a null or faulted result stays cached.
                if (DefaultEnvTask == null)
                {
                    DefaultEnvTask = CreateWebView2Environment(appName: appName);
                }
                return DefaultEnvTask;
            }

            // Each call with a host id builds a new environment with its own user data subfolder.
            return CreateWebView2Environment(hostId, appName);
        }

        public static string TryGetAdditionalBrowserArguments()
        {
            var additionalBrowserArguments = "--disable-features=msSmartScreenProtection";
            var connectIqServiceProcessName = "WELRINIX.Clients.Office.Host";

            try
            {
                var currentProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                // In the host process the default argument is kept. In any other process the
                // metadata value replaces it, and that value may be null or empty.
                if (!currentProcessName.Equals(connectIqServiceProcessName, StringComparison.InvariantCultureIgnoreCase))
                {
                    var metadataManager = CommonModule.Instance.Container.Resolve<MetadataManager>();
                    if (metadataManager is not null)
                    {
                        additionalBrowserArguments = metadataManager.GetObject<string>(MetadataType.Common, "AdditionalBrowserArguments");
                    }
                }
            }
            catch
            {
            }

            return additionalBrowserArguments;
        }

        private static async Task<CoreWebView2Environment> CreateWebView2Environment(string hostId = null, string appName = "excel")
        {
            var localAppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // For example, appName "excel" gives %APPDATA%\WELRINIX\Office\excel\EdgeUserData, and
            // hostId "h1" adds a \h1 subfolder.
            var userDataFolder = Path.Combine(localAppPath, $@"WELRINIX\Office\{appName}\EdgeUserData");

            var options = new CoreWebView2EnvironmentOptions();
            // The configured arguments are appended to whatever the new options object already
            // holds.
            options.AdditionalBrowserArguments = options.AdditionalBrowserArguments + AdditionalBrowserArguments;
            options.AllowSingleSignOnUsingOSPrimaryAccount = AllowSingleSignOn;

            Logger.Writer.WriteInfoMessage("Microsoft WebView2 AdditionalBrowserArguments: {0}", options.AdditionalBrowserArguments);

            var userDataPath = userDataFolder;
            if (hostId != null)
            {
                userDataPath = Path.Combine(userDataFolder, hostId);
            }

            CoreWebView2Environment env = null;
            try
            {
                env = await CoreWebView2Environment.CreateAsync(EdgePath, userDataPath, options);

                Logger.Writer.WriteInfoMessage("Creating Webview2 environment with Edge at path {0} / user data folder {1}", EdgePath, userDataPath);
            }
            catch (WebView2RuntimeNotFoundException e)
            {
                // Only a missing runtime is caught here: the user is shown a message, the error is
                // logged and handled, and the task completes with null. Other exceptions fault the
                // returned task.
                MessageBox.Show(string.Format("Microsoft Edge not found at path {0}: {1}", EdgePath, e.Message));

                Logger.Writer.WriteInfoMessage("Microsoft Edge not found at path {0}: {1}", EdgePath, e.Message);

                e.HandleException();
            }
            return env;
        }

        private static string GetRuntimeVersionFromRegistry()
        {
            var webView2RuntimeVersion = UseInstalledWebView2Runtime;
            try
            {
                string keyStoreName = CommonUtilities.GetOfficeRegistryKeyName("Machine");
                // The key is read under HKEY_CURRENT_USER. If the key is missing, OpenSubKey
                // returns null and the resulting exception is swallowed, so the sentinel is
                // returned.
                using (var registryKeyToGetVal = Registry.CurrentUser.OpenSubKey(keyStoreName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    // A missing value also yields the sentinel, which means the bundled runtime is
                    // used.
                    object ruValue = registryKeyToGetVal.GetValue("WebView2RuntimeVersion", UseInstalledWebView2Runtime);
                    webView2RuntimeVersion = ruValue.ToString();
                }
            }
            catch
            {
            }

            return webView2RuntimeVersion;
        }

        private static bool GetAllowSingleSignOnFromRegistry()
        {
            var allowSingleSignOn = false;
            try
            {
                string keyStoreName = CommonUtilities.GetOfficeRegistryKeyName("Machine");
                using (var registryKeyToGetVal = Registry.CurrentUser.OpenSubKey(keyStoreName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    object ruValue = registryKeyToGetVal.GetValue("WebView2AllowSingleSignOn", bool.FalseString);
                    // Only a value that parses as the integer 1 turns sign-on on. The default
                    // "False" and strings such as "True" fail the integer parse and leave it off.
                    if (int.TryParse(ruValue.ToString(), out var result))
                    {
                        if (result == 1)
                        {
                            allowSingleSignOn = true;
                        }
                    }
                }
            }
            catch
            {
            }

            return allowSingleSignOn;
        }
    }
}
