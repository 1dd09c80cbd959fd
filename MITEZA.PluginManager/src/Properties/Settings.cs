using System.Collections.Specialized;
using System.Configuration;

namespace MITEZA.PluginManager.Properties
{
    /// <summary>
    /// The program's settings, read from its .config file.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Hosts the network test connects to; when empty the test uses its built-in list.
        /// This machine is the default, so no run reaches the listed hosts.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>127.0.0.1</string>\r\n</ArrayOfString>")]
        public StringCollection NetworkTestHosts
        {
            get { return (StringCollection)this["NetworkTestHosts"]; }
        }
    }
}
