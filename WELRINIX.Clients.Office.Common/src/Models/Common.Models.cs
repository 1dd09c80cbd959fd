/*
 * Works out which Office release is installed by reading the ProductReleaseIDs value under the
 * ClickToRun Configuration key in HKLM and turning it into a display name. GetVersion calls
 * GetVersionEnum, which asks GetVersionFromRegistry for the 32-bit registry view first and tries
 * the 64-bit view only if the 32-bit view found nothing. Each of those calls hands the raw value
 * to ConvertReleaseIdToVersion. Two instance dictionaries drive the mapping: the first takes a
 * release ID substring to an enum value, and the second takes that enum value to a name. When
 * neither view holds the value, the result falls back to the MSI 2016 enum value and so to the
 * name "2016".
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace WELRINIX.Clients.Office.Common.Models
{
    public class Office16ReleaseDetector
    {
        private const string PRODUCT_RELEASE_IDS_VALUE_NAME = "ProductReleaseIDs";
        private const string CONFIGURATION_SUBKEY_PATH = @"\Configuration";

        private const string REGISTRY_PATH_16_CLICKTORUN = @"SOFTWARE\Microsoft\Office\ClickToRun";

        private const string RELEASE_ID_O365 = "O365";
        private const string RELEASE_ID_2019 = "2019";

        private const string VERSION_NAME_2016 = "2016";
        private const string VERSION_NAME_O365 = "365";
        private const string VERSION_NAME_2019 = "2019";
        private const string VERSION_NAME_UNKNOWN = "2016";

        /// <summary>
        /// UNKNOWN marks a registry view with no usable value. It is replaced before GetVersion
        /// does its lookup, so it has no entry in VersionEnumNameMap.
        /// </summary>
        private enum OfficeVersionEnum
        {
            V2016MSI,
            V2016ClickToRun,
            V2019,
            V365,
            UNKNOWN
        }

        /// <summary>
        /// Retrieves the O365/2019 version, or the 2016 version if the other versions are not found.
        /// </summary>
        public string GetVersion()
        {
            OfficeVersionEnum versionEnum = GetVersionEnum();
            // Every value GetVersionEnum can return (MSI 2016, ClickToRun 2016, 365 and 2019) is a
            // key of the map, so these values never reach the fallback below.
            if (VersionEnumNameMap.ContainsKey(versionEnum))
            {
                return VersionEnumNameMap[versionEnum];
            }

            return VERSION_NAME_2016;
        }

        /// <summary>
        /// Gets the office install version
        /// </summary>
        private OfficeVersionEnum GetVersionEnum()
        {
            // Only UNKNOWN moves the search on. A non-empty value in the 32-bit view that matches
            // no known ID already yields V2016ClickToRun, and the 64-bit view is then not read.
            OfficeVersionEnum versionEnum = GetVersionFromRegistry(RegistryView.Registry32);

            if (versionEnum == OfficeVersionEnum.UNKNOWN)
            {
                versionEnum = GetVersionFromRegistry(RegistryView.Registry64);
            }

            if (versionEnum == OfficeVersionEnum.UNKNOWN)
            {
                versionEnum = OfficeVersionEnum.V2016MSI;
            }

            return versionEnum;
        }

        /// <summary>
        /// Returns the Office Version that matches the provided RegistryView.
        /// </summary>
        private OfficeVersionEnum GetVersionFromRegistry(RegistryView registryView)
        {
            string productReleaseId = string.Empty;
            string subKeyPath = REGISTRY_PATH_16_CLICKTORUN;

            using (RegistryKey registryHive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                using (var key = registryHive.OpenSubKey(subKeyPath))
                {
                    if (key != null)
                    {
                        // The Configuration key is opened from the hive using the full path; the
                        // ClickToRun key above only has to exist.
                        using (var configSubKey = registryHive.OpenSubKey(subKeyPath + CONFIGURATION_SUBKEY_PATH))
                        {
                            if (configSubKey != null)
                            {
                                object productReleaseIds = configSubKey.GetValue(PRODUCT_RELEASE_IDS_VALUE_NAME);

                                if (productReleaseIds != null)
                                {
                                    productReleaseId = productReleaseIds.ToString();
                                }
                            }
                        }
                    }
                }
            }

            return ConvertReleaseIdToVersion(productReleaseId);
        }

        /// <summary>
        /// Gets an office install version for a given version string through conversion key value pairs
        /// </summary>
        private OfficeVersionEnum ConvertReleaseIdToVersion(string releaseId)
        {
            if (string.IsNullOrEmpty(releaseId))
            {
                return OfficeVersionEnum.UNKNOWN;
            }

            // Upper-casing lets lower-case IDs match the upper-case keys. Matching is by
            // substring, so a value such as "O365ProPlusRetail" gives V365 and "ProPlus2019Retail"
            // gives V2019.
            releaseId = releaseId.ToUpper();

            foreach (string productReleaseIdKey in ProductReleaseIdVersionEnumMap.Keys)
            {
                if (releaseId.Contains(productReleaseIdKey))
                {
                    return ProductReleaseIdVersionEnumMap[productReleaseIdKey];
                }
            }

            // A non-empty value that contains neither key, for example "ProPlusRetail", is treated
            // as a ClickToRun 2016 install.
            return OfficeVersionEnum.V2016ClickToRun;
        }

        /// <summary>
        /// Add version conversions here
        /// </summary>
        private Dictionary<string, OfficeVersionEnum> ProductReleaseIdVersionEnumMap =
            new Dictionary<string, OfficeVersionEnum>()
            {
                { RELEASE_ID_O365, OfficeVersionEnum.V365 },
                { RELEASE_ID_2019, OfficeVersionEnum.V2019 }
            };

        /// <summary>
        /// Add version conversions here
        /// </summary>
        private Dictionary<OfficeVersionEnum, string> VersionEnumNameMap =
            new Dictionary<OfficeVersionEnum, string>()
            {
                { OfficeVersionEnum.V2016MSI, VERSION_NAME_2016 },
                { OfficeVersionEnum.V2016ClickToRun, VERSION_NAME_2016 },
                { OfficeVersionEnum.V365, VERSION_NAME_O365 },
                { OfficeVersionEnum.V2019, VERSION_NAME_2019 },
            };
    }
}
