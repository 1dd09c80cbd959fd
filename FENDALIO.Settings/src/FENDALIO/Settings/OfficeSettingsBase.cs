using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Base class that represents a settings category, It references back to the category member variables such as the value and item name list
    /// </summary>
    public abstract class OfficeSettingsBase
    {
        /// <summary>
        /// Key information for the category
        /// </summary>
        public abstract string Key { get; }
        /// <summary>
        /// Value for the menu
        /// </summary>
                public virtual Dictionary<string, string> Value { get; set; }
         /// <summary>
         /// Exce setting names
         /// </summary>
                public virtual List<string> ExcelItemNames { get; set; }
        /// <summary>
        /// PowerPoint setting names
        /// </summary>
        public virtual List<string> PowerPointItemNames { get; set; }
        /// <summary>
        /// Word setting names
        /// </summary>
                public virtual List<string> WordItemNames { get; set; }

        /// <summary>
        /// List of office applications
        /// </summary>
                public virtual List<string> OfficeApplications { get; set; }

        /// <summary>
        /// Itemnames
        /// </summary>
        public virtual List<string> ItemNames
        {
            get
            {
                List<string> allItems = new List<string>();
                // Categories in CommonItems ignore OfficeApplications and take all three lists.
                // The rest take only the apps listed, in list order. Unknown app names are
                // skipped, and a duplicate app adds its items twice.
                if (!OfficeSettingsHelper.CommonItems.Contains(Key))
                {
                    for (int i = 0; i < OfficeApplications.Count; i++)
                    {
                        switch (OfficeApplications[i])
                        {
                            case "Excel":
                                allItems.AddRange(ExcelItemNames);
                                break;
                            case "PowerPoint":
                                allItems.AddRange(PowerPointItemNames);
                                break;
                            case "Word":
                                allItems.AddRange(WordItemNames);
                                break;
                        }
                    }
                }
                else
                {
                    // This branch needs all three per-app lists to be non-null; the base classes
                    // here leave them null, and they only reach this branch through overrides of
                    // ItemNames.
                    allItems.AddRange(ExcelItemNames);
                    allItems.AddRange(PowerPointItemNames);
                    allItems.AddRange(WordItemNames);
                }
                return allItems;
            }
        }
        /// <summary>
        /// Set values for export
        /// </summary>
        public void SetExportValue()
        {
            // Items missing from storage are left out of Value, not stored as null.
            Value = OfficeSettingsHelper.GetSettingsValues(ItemNames);
        }

        /// <summary>
        /// Set values for import
        /// </summary>
        /// <param name="importedSettings"></param>
        public void SetImportValue(Dictionary<string, string> importedSettings)
        {
            Value = importedSettings;
        }

        /// <summary>
        /// Exporting object
        /// </summary>
        public virtual SettingsJsonObject ExportObject => new SettingsJsonObject(Key, Value);

        /// <summary>
        /// Sets the values to the storage
        /// </summary>
        internal void SetImportedValuesToStorage()
        {
            // Writes each non-null value and clears the caches tied to it.
            OfficeSettingsHelper.SetSettingsValue(Value);
        }

    }
}
