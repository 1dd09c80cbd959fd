/*
 * Reads override settings from an XML file beside an assembly and returns a map of element names
 * to their text, taken from the first appSettings element; if the file is missing, the map is
 * empty.
 */
namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    /// <summary>
    /// Reads local setting overrides from a settings file placed beside the calling assembly.
    /// </summary>
    public class LocalOverrideSettingsProvider
    {
        /// <summary>
        /// The app settings node name
        /// </summary>
        private const string appSettingsNodeName = "appSettings";

        /// <summary>
        /// Gets the config.
        /// </summary>
        /// <param name="assembly">The calling assembly.</param>
        /// <returns>The settings.</returns>
        public static Dictionary<string, object> GetConfig(Assembly assembly)
        {
            var settings = new Dictionary<string, object>();

            try
            {
                string callingAssembly = new Uri(assembly.CodeBase).LocalPath;
                // For an assembly at Foo.dll, the file looked for is Foo.dll.settings.
                string customConfigFileName = callingAssembly + ".settings";
                if (!File.Exists(customConfigFileName))
                {
                    return settings;
                }

                var customConfig = new XmlDocument();
                // DTDs are ignored and no resolver is set, so loading fetches no external
                // resources.
                customConfig.Load(new XmlTextReader(customConfigFileName) { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });

                XmlNodeList nodes = customConfig.GetElementsByTagName(appSettingsNodeName);
                foreach (XmlNode node in nodes)
                {
                    if (node.LocalName == appSettingsNodeName)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.NodeType == XmlNodeType.Element)
                            {
                                // Each child element becomes one entry keyed by its tag name, with
                                // its InnerText as the value; a repeated tag makes Add throw,
                                // which ends the read in the catch.
                                settings.Add(childNode.Name, childNode.InnerText);
                            }
                        }
                        // Only the first appSettings element is read.
                        return settings;
                    }
                }
            }
            catch (Exception ex)
            {
                // If HandleException returns, the entries added before the failure are still
                // returned.
                ex.HandleException();
            }

            return settings;
        }
    }
}
