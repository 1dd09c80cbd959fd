/*
 * Works out which Office 16 release is installed from the local machine registry and returns a
 * short display name for it. GetVersion asks GetVersionEnum, which reads the ClickToRun product
 * release IDs first through the 32-bit registry view and then, if nothing was recognised, through
 * the 64-bit view. GetVersionFromRegistry only reads the raw value, and ConvertReleaseIdToVersion
 * maps it to an internal enum by substring match. When neither view yields anything the install is
 * taken as MSI, so GetVersion reports "2016" by default.
 */
using Microsoft.Win32;
using System.Collections.Generic;

namespace MITEZA.SystemConfiguration
{
    /// <summary>
    /// Office 16 releases some variants. In our plugin there are
    /// only 2 variants allowed: MSI Office 2016 (OfflineSetup)
    /// and Click-to-Run.
    /// </summary>
    public class Office16ReleaseDetector
    {
        private enum OfficeVersionEnum
        {
            V2016MSI,
            V2016ClickToRun,
            V2019,
            V365,
            UNKNOWN
        }

        private const string PRODUCT_RELEASE_IDS_VALUE_NAME = "ProductReleaseIDs";
        private const string CONFIGURATION_SUBKEY_PATH = @"\Configuration";
        private const string REGISTRY_PATH_16_CLICKTORUN = @"SOFTWARE\Microsoft\Office\ClickToRun";
        private const string RELEASE_ID_O365 = "O365";
        private const string RELEASE_ID_2019 = "2019";

        /// <summary>
        /// Keys are upper-case substrings searched for in the upper-cased release ID; a value
        /// containing none of them counts as Click-to-Run 2016.
        /// </summary>
        private Dictionary<string, Office16ReleaseDetector.OfficeVersionEnum> ProductReleaseIdVersionEnumMap = new Dictionary<string, Office16ReleaseDetector.OfficeVersionEnum>()
        {
            { RELEASE_ID_O365, OfficeVersionEnum.V365},
            { RELEASE_ID_2019, OfficeVersionEnum.V2019}
        };

        private const string VERSION_NAME_2016 = "2016";
        private const string VERSION_NAME_O365 = "365";
        private const string VERSION_NAME_2019 = "2019";
        private const string VERSION_NAME_UNKNOWN = "2016";

        /// <summary>
        /// Both 2016 variants share the same display name.
        /// </summary>
        private Dictionary<OfficeVersionEnum, string> VersionEnumNameMap = new Dictionary<OfficeVersionEnum, string>()
        {
            { OfficeVersionEnum.V2016MSI, VERSION_NAME_2016 },
            { OfficeVersionEnum.V2016ClickToRun, VERSION_NAME_2016 },
            { OfficeVersionEnum.V365, VERSION_NAME_O365 },
            { OfficeVersionEnum.V2019, VERSION_NAME_2019 }
        };

        /// <summary>
        /// Returns the Office 16 version. Supported options are
        /// Office 2016, 2019 and 365 (2016 if the registry
        /// has no information about the version).
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            OfficeVersionEnum officeVersion = this.GetVersionEnum();
            // An enum with no entry in the name map, such as UNKNOWN, falls through to the "2016"
            // default below.
            if (this.VersionEnumNameMap.ContainsKey(officeVersion))
            {
                return this.VersionEnumNameMap[officeVersion];
            }
            return Office16ReleaseDetector.VERSION_NAME_2016;
            }

        /// <summary>
        /// This method will detect Office version using regitry only
        /// </summary>
        private Office16ReleaseDetector.OfficeVersionEnum GetVersionEnum()
        {
            // try to get version from 32-bit registry
            Office16ReleaseDetector.OfficeVersionEnum version = this.GetVersionFromRegistry(RegistryView.Registry32);
            // UNKNOWN here means the ClickToRun key or its release ID value was missing or empty
            // in the 32-bit view, so the 64-bit view gets a second look.
            if (version == Office16ReleaseDetector.OfficeVersionEnum.UNKNOWN)
            {
                // otherwise, detect the version from 64-bit registry
                version = this.GetVersionFromRegistry(RegistryView.Registry64);
            }

            if (version == Office16ReleaseDetector.OfficeVersionEnum.UNKNOWN)
            {
                // if Office version could not be derived from registry
                // then it has MSI installation mode (ProPlus2016volume)
                version = Office16ReleaseDetector.OfficeVersionEnum.V2016MSI;
            }

            // Never UNKNOWN at this point.
            return version;
        }

        /// <summary>
        /// This method will detect Office version using registry only
        /// </summary>
        private Office16ReleaseDetector.OfficeVersionEnum GetVersionFromRegistry(RegistryView registryView)
        {
            string productReleaseId = string.Empty;
            string registryPath = Office16ReleaseDetector.REGISTRY_PATH_16_CLICKTORUN;
            using (RegistryKey baseRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                using (RegistryKey registryKey = baseRegistryKey.OpenSubKey(registryPath))
                {
                    // Without the ClickToRun key the ID stays empty, which
                    // ConvertReleaseIdToVersion turns into UNKNOWN.
                    if (registryKey != null)
                    {
                        // The Configuration subkey is opened from the base key with the full path,
                        // not from registryKey; each key is disposed by its using block.
                        using (RegistryKey registryKeyConfigure = baseRegistryKey.OpenSubKey(registryPath + CONFIGURATION_SUBKEY_PATH))
                        {
                            if (registryKeyConfigure != null)
                            {
                                object valueObject = registryKeyConfigure.GetValue(PRODUCT_RELEASE_IDS_VALUE_NAME);
                                if (valueObject != null)
                                {
                                    // The value is matched as text, whatever its registry type.
                                    productReleaseId = valueObject.ToString();
                                }
                            }
                        }
                    }
                }
            }

            return this.ConvertReleaseIdToVersion(productReleaseId);
        }

        private OfficeVersionEnum ConvertReleaseIdToVersion(string releaseId)
        {
            if (string.IsNullOrEmpty(releaseId))
            {
                return OfficeVersionEnum.UNKNOWN;
            }

            // Upper-casing lets a lower-case "o365" in the value still match the "O365" key.
            releaseId = releaseId.ToUpper();

            // The first key found in the text wins: "XPRORETAIL,O365PROPLUSRETAIL" contains "O365"
            // and gives V365, while "PROPLUS2019VOLUME" gives V2019. If a value held both keys,
            // the result depends on the dictionary's enumeration order.
            foreach (string versionId in this.ProductReleaseIdVersionEnumMap.Keys)
            {
                if (releaseId.Contains(versionId))
                {
                    return ProductReleaseIdVersionEnumMap[versionId];
                }
            }

            // A non-empty ID that contains neither key, such as "VISIOPRORETAIL", still marks a
            // Click-to-Run install.
            return OfficeVersionEnum.V2016ClickToRun;
        }
    }
}
