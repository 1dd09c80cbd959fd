using FENDALIO.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using FENDALIO.Logging;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Class that manages setting import
    /// </summary>
    public class Import
    {
        private string _settingsFile;
        private List<string> _importingOptions;
        private List<string> _officeApplications;

        private SettingsInformation _settings;

        /// <summary>
        /// Constructor for Import
        /// </summary>
        /// <param name="information">ImportingJsonInformation contains the file path of the file that needs import</param>
        /// <param name="settings">Optional depending on Import type. You can set null here when it's file import, information will be read from the file directly.
        /// You would set settings here when you already have the object, such as import from shared options</param>
        public Import(ImportingJsonInformation information, SettingsInformation settings)
        {
            this._settingsFile = information.ImportFilePath;
            this._importingOptions = information.ImportConfigurations;
            this._officeApplications = information.OfficeApplications;
            _settings = settings;
        }

        /// <summary>
        /// Method that imports the information
        /// </summary>
        public void ImportFile()
        {
            // File input goes through VersionConverter so older file layouts map to the current
            // SettingsInformation.
            if(_settings == null && _settingsFile != null)
            {
                VersionConverter v = new VersionConverter(ReadFile());
                _settings = v.Convert();
                
            }

            if (_settings != null)
            {
                BuildSettingsMap(_settings);
            }
 
        }

        /// <summary>
        /// Serialize the JSON string and save to the settings file based on the settings importing options
        /// </summary>
        /// <param name="settingsInfo">settings imformation</param>
        private void BuildSettingsMap(SettingsInformation settingsInfo)
        {
            var settingsCategories = BuildSettingsCategory(settingsInfo);
            ImportedSettings(settingsCategories);

        }

        private void ImportedSettings(List<OfficeSettingsBase> settings)
        {
            foreach (var setting in settings)
            {
                setting?.SetImportedValuesToStorage();
            }
        }

        /// <summary>
        /// Method to build settings category by importing components
        /// </summary>
        /// <param name="settingsInformation">Imported settings information</param>
        /// <returns>List of settings categories</returns>
        private List<OfficeSettingsBase> BuildSettingsCategory(SettingsInformation settingsInformation)
        {
            List<OfficeSettingsBase> setttingsCategories = new List<OfficeSettingsBase>();
            List<SettingsJsonObject> importValues = settingsInformation.Values;
            // Categories are built in the order of ImportConfigurations. A null list throws.
            foreach (string option in _importingOptions)
            {
                switch (option)
                {
                    case "QuickKeyBindingSettings":
                        // Find returns null when the source has no entry for this category, and
                        // SetImportedValue then returns null so the category is skipped.
                        setttingsCategories.Add(SetImportedValue(new QuickKeyBindingSettings(_officeApplications), importValues.Find(x => x.Key == option)));
                        break;

                    case "ToolConfigurationSettings":
                        setttingsCategories.Add(SetImportedValue(new ToolConfigurationSettings(_officeApplications), importValues.Find(x => x.Key == option)));
                        break;

                    case "LinkingSettings":
                        setttingsCategories.Add(SetImportedValue(new LinkingSettings(), importValues.Find(x => x.Key == option)));
                        break;

                    case "ColorPaletteSettings":
                        setttingsCategories.Add(SetImportedValue(new ColorPaletteSettings(), importValues.Find(x => x.Key == option)));
                        break;

                    case "FavoriteToolsSettings":
                        setttingsCategories.Add(SetImportedValue(new FavoriteToolsSettings(_officeApplications), importValues.Find(x => x.Key == option)));
                        break;

                    default:
                        Logger.Default.Error($"{option} is unrecognized");
                        break;
                }
            }

            return setttingsCategories;
        }

        /// <summary>
        /// Sets the values to the storage
        /// </summary>
        /// <param name="settingsCategory">Category to which the value needs to be set to</param>
        /// <param name="importValue">Information containing the key and values</param>
        /// <returns>SettingsCategory of type Office to which import value is added to</returns>
        private OfficeSettingsBase SetImportedValue(OfficeSettingsBase settingsCategory, SettingsJsonObject importValue)
        {
            // Only names known to the category and its apps are kept, so extra keys in the file
            // are dropped.
            List<string> itemNames = settingsCategory.ItemNames;
            if (importValue == null)
            {
                return null;
            }
            Dictionary<string, string> importedValues = importValue.Value;
            Dictionary<string, string> setImportedValues = new Dictionary<string, string>();
            for (int i = 0; i < itemNames.Count; i++)
            {
                string itemName = itemNames[i];
                // Missing keys and keys with null values are both skipped. A null Value dictionary
                // throws here.
                importedValues.TryGetValue(itemName, out var itemValue);
                if(itemValue!=null)
                {
                    setImportedValues.Add(itemName, itemValue);
                }
                else if(itemName == "ExcelCustomFormatCycles" || itemName == "ExcelCustomFormatStyles")
                {
                    // Older exports used a lower-case "excel" prefix for these two items, so
                    // "ExcelCustomFormatCycles" is also looked up as "excelCustomFormatCycles".
                    var itemNamekeyFromPreviousVersion = itemName.Replace("Excel", "excel");
                    importedValues.TryGetValue(itemNamekeyFromPreviousVersion, out itemValue);
                    if (itemValue != null)
                    {
                        setImportedValues.Add(itemName, itemValue);
                    }
                }
            }
            settingsCategory.SetImportValue(setImportedValues);
            return settingsCategory;
        }

        /// <summary>
        /// Reads the imported JSON file
        /// </summary>
        /// <returns>String containing the Json of the information from file</returns>
        private string ReadFile()
        {
            if (!File.Exists(_settingsFile))
            {
                throw new ImportFileNotFoundException(_settingsFile);
            }

            string result = File.ReadAllText(_settingsFile);

            // Only a completely empty file is rejected here. Whitespace or broken JSON is left for
            // VersionConverter to handle.
            if(result=="")
            {
                throw new ImportFileInvalidException();
            }

            //Forgot to update actual.json. There was a breaking change as it finalize
            if (result.Contains("RangeFormatCycleSteps"))
            {
                // Renames the old key text wherever it appears in the file before conversion.
                result = result.Replace("RangeFormatCycleSteps", "FormatCycleSteps");
            }

            return result;
        }

    }
}
