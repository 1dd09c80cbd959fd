namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Supports reading override settings from the assembly's .dll.settings file.
    /// </summary>
    public class MetadataSettingsBehavior : MetadataDictionaryBehavior
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataSettingsBehavior" /> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public MetadataSettingsBehavior(Assembly assembly)
            : base(CreateValues(assembly))
        {
        }

        /// <summary>
        /// Creates the values.
        /// </summary>
        /// <param name="assembly">The calling assembly.</param>
        /// <returns>The config values.</returns>
        private static Dictionary<string, object> CreateValues(Assembly assembly)
        {
            // Reads the file once, at construction. Later edits to the settings file are not seen
            // by this instance.
            return LocalOverrideSettingsProvider.GetConfig(assembly);
        }
    }
}
