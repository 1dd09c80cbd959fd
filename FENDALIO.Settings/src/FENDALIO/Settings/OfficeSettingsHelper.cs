using FENDALIO.Exceptions;
using FENDALIO.Logging;
using Newtonsoft.Json.Linq;
using MITEZA.Settings.QuickKeySettings;
using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Helper class to set/get the storage item values and determine the item lists for settings categories
    /// </summary>
    public static class OfficeSettingsHelper
    {
        /// <summary>
        /// Common items in both excel and word excluded Corporate stylist
        /// </summary>
        public static readonly HashSet<string> CommonItems = new HashSet<string> { "ColorPaletteSettings", "LinkingSettings" };

        /// <summary>
        /// Returns the values of the items from storage
        /// </summary>
        /// <param name="itemNames">name of the items</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetSettingsValues(List<string> itemNames)
        {
            Dictionary<string, string> itemValues = new Dictionary<string, string>();

            foreach (string item in itemNames)
            {
                try
                {
                    // Any storage failure becomes ItemNotFoundInStorageException, so this catch
                    // covers every failed read and the export continues with the remaining items.
                    string value = GetItemValueFromStorage(item);
                    // A duplicate item name throws ArgumentException, which this catch does not
                    // handle.
                    itemValues.Add(item, value);
                }
                catch (ItemNotFoundInStorageException ie)
                {
                    Logger.Default.Error(ie.Message);
                }
            }

            return itemValues;
        }

        /// <summary>
        /// Gets the item value from storage
        /// </summary>
        /// <param name="item">item for which the value is needed from the storage</param>
        /// <returns>Corresponding value to the item</returns>
        public static string GetItemValueFromStorage(string item)
        {
            try
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>(item);
            }
            catch (Exception)
            {
                throw (new ItemNotFoundInStorageException(item));
            }
        }

        /// <summary>
        /// Sets the ItemName in storage
        /// </summary>
        /// <param name="item">ItemName to which the value needs to be set to</param>
        /// <param name="value">value to be set to</param>
        public static void SetItemValueInStorage(string item, string value)
        {
            StorageFolderWrapper.SetStorageItem(item, value);
        }

        /// <summary>
        /// Sets the settings, used in import/export
        /// </summary>
        /// <param name="settingsValue"></param>
        public static void SetSettingsValue(Dictionary<string, string> settingsValue)
        {
            foreach (var itemValuePair in settingsValue)
            {
                try
                {
                    // Null values are skipped, so importing never clears a stored item.
                    if (itemValuePair.Value != null)
                    {
                        StorageFolderWrapper.SetStorageItem(itemValuePair.Key, itemValuePair.Value);
                        // Cached bindings and cycles are invalidated only after the new value is
                        // written, so the next read picks up the imported data.
                        UpdateCacheDate(itemValuePair.Key);
                    }
                }
                catch (Exception e)
                {
                    // One failed item is logged and does not stop the rest.
                    Logger.Default.Error(e, $"{itemValuePair.Key} could not be added");
                }
            }
        }

        /// <summary>
        /// Updates the cache for the imported/exported items
        /// </summary>
        /// <param name="settingsProperty"></param>
        private static void UpdateCacheDate(string settingsProperty)
        {
            // Only these keys have an in-memory cache; other items are read fresh from storage.
            switch (settingsProperty)
            {
                case "excelKeyBindings":
                    ExcelQuickKeyManager.Instance.InvalidateBindings();
                    break;

                case "powerPointKeyBindings":
                    PowerPointQuickKeyManager.Instance.InvalidateBindings();
                    break;

                case "wordKeyBindings":
                    WordQuickKeyManager.Instance.InvalidateBindings();
                    break;

                case "excelQuickKeyCycleSettings":
                case "autoColorSettings":
                    ExcelCycleManager.Instance.Invalidate();
                    break;
                case "pptQuickKeyCycleSettings":
                    PowerpointCycleManager.Instance.InvalidateCache();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Merges the itemlist of the office applications
        /// </summary>
        /// <param name="ExcelItems">Excel item list</param>
        /// <param name="PowerPointItems">PowerPoint item list</param>
        /// <param name="WordItems">Word item list</param>
        /// <returns></returns>
        public static List<string> MergeItemList(List<string> ExcelItems, List<string> PowerPointItems, List<string> WordItems)
        {
            // The result is a new list in Excel, PowerPoint, Word order; any null argument throws.
            List<string> itemList = new List<string>();
            itemList.AddRange(ExcelItems);
            itemList.AddRange(PowerPointItems);
            itemList.AddRange(WordItems);

            return itemList;
        }

        /// <summary>
        /// Gets ItemList based on setting name
        /// </summary>
        /// <param name="itemName">Name of the setting</param>
        /// <returns>Items list of the selected setting</returns>
        public static List<string> GetItemList(string itemName)
        {
            switch (itemName)
            {
                case "ColorPaletteSettings":
                    return ColorPaletteItems.Items;
                case "FavoriteToolsSettings":
                    return FavoriteToolsItems.Items;
                case "LinkingSettings":
                    return LinkingItems.Items;
                case "ToolConfigurationSettings":
                    return ToolConfigurationItems.Items;
                case "QuickKeyBindingSettings":
                    return QuickKeyBindingItems.Items;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Check is JSON is empty or invalid
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsJsonEmpty(string value)
        {
            // Throws on null input.
            value = value.Trim();
            return String.IsNullOrEmpty(value) || value == "{}" || value == "[]";
        }

        /// <summary>
        /// Check if JSON is valid
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>

        public static bool IsJsonnValid(string value)
        {
            value = value.Trim();
            // The bracket check comes first so that plain values such as numbers or strings count
            // as invalid even though they parse.
            if ((value.StartsWith("{") && value.EndsWith("}")) || (value.StartsWith("[") && value.EndsWith("]")))
            { 
                try
                {
                    var jsonText = JToken.Parse(value);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Imports the settings, exporting the current ones first when an export file path is given
        /// </summary>
        /// <param name="importInformation"></param>
        /// <param name="settings"></param>
        public static void ImportSettings(ImportingJsonInformation importInformation, SettingsInformation settings)
        {
            if (importInformation.ExportFilePath != null && importInformation.ExportFilePath != "")
            {
                // Saves the current settings to the given path before they are overwritten.
                Export export = new Export(importInformation.ExportFilePath, false);
                export.ExportFile();
            }
            // Runs after the backup export, so an export failure stops the import.
            Import import = new Import(importInformation, settings);
            import.ImportFile();

            //Reset ActiveConfiguration, because importing new bindings won't change active configuration automatically
            CoreSettings.Instance.LastActiveConfiguration = importInformation.Name;
        }
    }
}
