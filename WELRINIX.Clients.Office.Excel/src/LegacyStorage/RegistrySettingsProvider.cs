/*
 * Reads the saved-query folder from a fixed key under the current user's registry hive. It returns
 * null when the key or value is missing, and expands environment variables in any value found.
 */
using System;
using System.Text;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public class RegistrySettingsProvider : ISettingsProvider
    {
        private const string SettingsRegistryPath = @"Software\WELRINIX Securities\XLClientAddin\Settings";
        private readonly IRegistryProvider registryProvider;
        
        /// <summary>
        /// The default constructor reads the real Win32 registry through Win32RegistryProvider.
        /// </summary>
        public RegistrySettingsProvider()
            : this(new Win32RegistryProvider())
        {
        }

        public RegistrySettingsProvider(IRegistryProvider registryProvider)
        {
            Guard.ArgumentNotNull(registryProvider, "registryProvider");
            this.registryProvider = registryProvider;
        }
        
        public string SavedQueryDirectoryPath
        {
            get
            {
                var result = this.GetString("SaveQueriesLocation");

                // Null or empty is returned as is. An empty string is still non-null, so
                // SettingsProvider accepts it and stops looking at later stores.
                if (String.IsNullOrEmpty(result))
                {
                    return result;
                }

                // For example, "%TEMP%\Queries" becomes the full temp folder path plus \Queries.
                // Unknown variables stay unchanged.
                result = Environment.ExpandEnvironmentVariables(result);

                return result;
            }
        }

        private string GetString(string registryValueName)
        {
            // Both the hive wrapper and the subkey wrapper are disposed when the lookup ends. A
            // missing settings path gives a null subkey.
            using (var currentUser = this.registryProvider.CurrentUser)
            using (var settingsSubkey = currentUser.OpenSubKey(SettingsRegistryPath))
            {
                if (settingsSubkey == null)
                {
                    return null;
                }

                var value = settingsSubkey.GetValue(registryValueName);

                // Convert.ToString turns non-string registry values, such as numbers, into text. A
                // missing value gives null.
                return value != null ? Convert.ToString(value) : null;
            }
        }
    }
}
