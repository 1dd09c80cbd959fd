/*
 * Keeps default logging settings in a string-keyed dictionary. Its shared Default instance is
 * injected into the settings metadata provider.
 */
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Host
{
    public class HostSettings : Dictionary<string, object>
    {
        public HostSettings()
        {
            this["MaxLogFileSize"]  = 1024;
            this["MaxLogFileCount"] = 5;
            this["LogLevel"] = "Information";
        }

        public static HostSettings Default = new HostSettings();
    }
}
