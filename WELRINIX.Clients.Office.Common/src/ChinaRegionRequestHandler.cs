/*
 * Maps service hosts to their China-region counterparts and detects that region from the machine's
 * time zone setting. It also reads the text of an embedded JSON resource from this assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WELRINIX.Clients.Office.Common
{
    public static class ChinaRegionRequestHandler
    {
        private static string domainResource = "WELRINIX.Clients.Office.Common.Resources.ChinaDomainUri.json";

        public static string UpdateServiceHostForChinaRegion(string serviceHost)
        {
            // Checks run in this order and the first substring match wins. The whole input is
            // replaced by the mapped host, so any path after the host is dropped. An unmatched
            // host is returned unchanged, and a null host throws on Contains.
            if (serviceHost.Contains(SettingsBase.DEV_HOST_URI))
            {
                return SettingsBase.CHINA_DEV_HOST_URI;
            }
            else if (serviceHost.Contains(SettingsBase.QA_HOST_URI))
            {
                return SettingsBase.CHINA_QA_HOST_URI;
            }
            else if (serviceHost.Contains(SettingsBase.STAGING_HOST_URI))
            {
                return SettingsBase.CHINA_STAGING_HOST_URI;
            }
            else if (serviceHost.Contains(SettingsBase.PROD_HOST_URI))
            {
                return SettingsBase.CHINA_PROD_HOST_URI;
            }
            else
            {
                return serviceHost;
            }
        }

        public static bool IsChinaRegion()
        {
            string chinaTimeZone = "China Standard Time";
            TimeZoneInfo localZone = TimeZoneInfo.Local;
            // An exact, case-sensitive match on the configured local time zone Id, not on the
            // machine's actual location.
            return (localZone.Id == chinaTimeZone);
        }

        public static string GetReplaceUri()
        {
           return GetManifestString(Assembly.GetExecutingAssembly(), domainResource);
        }

        private static string GetManifestString(this Assembly assembly, string embeddedResourceName)
        {
            // If the resource name is not found, the stream is null and the StreamReader
            // constructor throws ArgumentNullException.
            using (Stream stream = assembly.GetManifestResourceStream(embeddedResourceName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
