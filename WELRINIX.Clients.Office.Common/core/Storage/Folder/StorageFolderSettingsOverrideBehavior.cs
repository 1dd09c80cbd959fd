/*
 * Builds a fixed map from every property of an application settings object to its value at
 * construction time. It answers override lookups by case-sensitive item name, so later changes to
 * the settings are not seen.
 */
using System.Configuration;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    public class StorageFolderSettingsOverrideBehavior : StorageFolderOverrideBehavior
    {
        private readonly Dictionary<string, object> overrides;

        public StorageFolderSettingsOverrideBehavior(ApplicationSettingsBase settings)
        {
            this.overrides = new Dictionary<string, object>();
            foreach (SettingsProperty property in settings.Properties)
                this.overrides.Add(property.Name, settings[property.Name]);
        }

        protected override bool TryGetOverrideValue(string item, out object value)
        {
            return this.overrides.TryGetValue(item, out value);
        }
    }
}
