/*
 * Looks up the saved-query folder in three stores in turn: the registry, a settings XML file in
 * isolated storage, and then a store under the local application data folder. It returns the first
 * non-null answer. A store that throws counts as having no value, so a failing store does not stop
 * the later ones from being asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public class SettingsProvider : ISettingsProvider
    {
        private readonly ISettingsProvider registrySettingsProvider;

        private readonly ISettingsProvider isolatedStorageSettingsProvider;

        private readonly ISettingsProvider fallbackStorageProvider;

        private readonly IEnumerable<ISettingsProvider> orderedStorageProviders;

        public SettingsProvider()
        {
            this.registrySettingsProvider = new RegistrySettingsProvider();
            this.isolatedStorageSettingsProvider = new StreamSettingsProvider(new IsolatedStorageStreamProvider(new IsolatedStorageProvider()));
            // FileStreamProvider is given the folder LocalApplicationData\WELRINIX\SNLxl.
            this.fallbackStorageProvider = new StreamSettingsProvider(new FileStreamProvider(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WELRINIX", "SNLxl")));
            // Array order sets priority. Select is lazy and FirstOrDefault stops at the first
            // match, so later providers are asked only when earlier ones yield null.
            this.orderedStorageProviders = new[] { this.registrySettingsProvider, this.isolatedStorageSettingsProvider, this.fallbackStorageProvider };
        }

        public string SavedQueryDirectoryPath
        {
            get
            {
                return this.orderedStorageProviders.Select(settingsProvider =>
                {
                    try
                    {
                        return settingsProvider.SavedQueryDirectoryPath;
                    }
                    catch
                    {
                        // getting the setting from this one failed, ignore
                    }
                    // Reached only after an exception, so Where drops this provider's result.
                    return null;
                }).Where(queryDirectory => queryDirectory != null).FirstOrDefault();
            }
        }
    }
}
