/*
 * Reads legacy settings from three sources in a fixed priority: registry, an XML file in isolated
 * storage, then an XML file under the local application data folder. Each getter asks the sources
 * in that order and treats an exception from any source as a missing value. It returns the first
 * usable value: a non-empty string, a nullable with a value, or for magnitude the first source
 * that reports the setting at all. Select is lazy, so sources after the one that answers are not
 * queried.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.XPath;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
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
            this.isolatedStorageSettingsProvider =
                new StreamSettingsProvider(new IsolatedStorageStreamProvider(new IsolatedStorageProvider()));
            // Last resort: SNLXLClientSettings.xml under LocalApplicationData, WELRINIX, SNLxl,
            // read through the same XML provider type as isolated storage.
            this.fallbackStorageProvider =
                new StreamSettingsProvider(
                    new FileStreamProvider(
                        System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                            "WELRINIX", "SNLxl", "SNLXLClientSettings.xml")));

            // The array order is the precedence order; reordering it changes which source wins.
            this.orderedStorageProviders = new[]
            {
                this.registrySettingsProvider,
                this.isolatedStorageSettingsProvider,
                this.fallbackStorageProvider
            };
        }

        /// <summary>
        /// An empty string counts as missing, so an empty registry value with an isolated storage
        /// value of USD yields USD; the result is null when no source has a non-empty value.
        /// </summary>
        private string GetString(Func<ISettingsProvider, string> selector)
        {
            return this.orderedStorageProviders
                .Select(p =>
                {
                    // A throwing source yields null and the search goes on to the next source.
                    try
                    {
                        return selector(p);
                    }
                    catch
                    {
                        return null;
                    }
                })
                .FirstOrDefault(s => !string.IsNullOrEmpty(s));
        }

        /// <summary>
        /// Unlike strings, a stored false or 0 is a real value and stops the search; only null
        /// moves on.
        /// </summary>
        private T? GetNullable<T>(Func<ISettingsProvider, T?> selector) where T : struct
        {
            return this.orderedStorageProviders
                .Select(p =>
                {
                    try
                    {
                        return selector(p);
                    }
                    catch
                    {
                        return null;
                    }
                })
                .FirstOrDefault(s => s.HasValue);
        }

        public bool Exists
        {
            get
            {
                // True at the first source that reports settings; when none does, FirstOrDefault
                // returns false.
                return this.orderedStorageProviders
                    .Select(p =>
                    {
                        try
                        {
                            return p.Exists;
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    })
                    .FirstOrDefault(b => b);
            }
        }

        public string SavedQueryDirectoryPath
        {
            get
            {
                return this.GetString(p => p.SavedQueryDirectoryPath);
            }
        }

        public string Currency
        {
            get
            {
                return this.GetString(p => p.Currency);
            }
        }

        /// <summary>
        /// Stops at the first source that says the setting exists, even if its value is null. For
        /// the stream provider an empty Magnitude element gives exactly that, and later sources are
        /// not asked.
        /// </summary>
        public int? GetMagnitude(out bool settingExists)
        {
            settingExists = false;
            foreach (var provider in this.orderedStorageProviders)
            {
                try
                {
                    var magnitude = provider.GetMagnitude(out settingExists);
                    if (settingExists)
                    {
                        return magnitude;
                    }
                }
                catch
                {
                    // NOTE: Just keep going, don't worry about it
                }
            }

            return null;
        }

        public int? ConversionMethod
        {
            get
            {
                return this.GetNullable<int>(p => p.ConversionMethod);
            }
        }

        public string NullValue
        {
            get
            {
                return this.GetString(p => p.NullValue);
            }
        }

        public string DataLanguage
        {
            get
            {
                return this.GetString(p => p.DataLanguage);
            }
        }

        public int? MeasurementType
        {
            get
            {
                return this.GetNullable<int>(p => p.MeasurementType);
            }
        }

        public bool? ExportOptionsParameter
        {
            get
            {
                return this.GetNullable<bool>(p => p.ExportOptionsParameter);
            }

        }

        public bool? ExportLabelFunction
        {
            get
            {
                return this.GetNullable<bool>(p => p.ExportLabelFunction);
            }
        }


        public string ProxyAddress
        {
            get
            {
                return this.GetString(p => p.ProxyAddress);
            }
        }
        /// <summary>
        /// ProxyAddress and ProxyPort are resolved independently, so each may come from a different
        /// source.
        /// </summary>
        public int? ProxyPort
        {
            get
            {
                return this.GetNullable<int>(p => p.ProxyPort);
            }
        }

        public string ApplicationLanguage
        {
            get
            {
                return this.GetString(p => p.ApplicationLanguage);
            }
        }

        public string UserAgentString
        {
            get
            {
                return this.GetString(p => p.UserAgentString);
            }
        }
    }
}
