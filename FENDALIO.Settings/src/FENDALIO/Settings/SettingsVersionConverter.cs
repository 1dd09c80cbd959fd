/*
 * Reduces an imported settings list to what the current version understands. VersionBase.Convert
 * first drops categories not in Categories.Items. For each remaining category, it then keeps only
 * item names the current version lists. Each kept item's stored value is replaced with a value
 * derived from the import, either by a generic key-wise JSON merge or, in the derived class, by an
 * item-specific converter. Any failure on a single item leaves that item's stored value in place,
 * so one bad entry never aborts the whole import.
 */
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.IPC;
using FENDALIO.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using MITEZA.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Sends the item keys listed in items to a converter chosen by category; every other key falls
    /// back to the generic merge in VersionBase.
    /// </summary>
    public class ConvertUnkownToCurrentVersion : VersionBase
    {
        //Add new item here
        public List<string> items = new List<string>() { "excelKeyFavorites", "powerPointKeyFavorites", "wordKeyFavorites", "excelKeyBindings", "powerPointKeyBindings", "wordKeyBindings", "excelQuickKeyCycleSettings", "autoColorSettings"};

        public ConvertUnkownToCurrentVersion(List<SettingsJsonObject> importValues) : base(importValues)
        {
        }

        //Add new item converter here
        public override string FilterUnknownItemValues(string defaultItemValue, string importItemValues, string itemKey , string category)
        {
            try
            {
                if (items.Contains(itemKey))
                {
                    // The key and the category must agree. For example, "excelKeyBindings" under
                    // "FavoriteToolsSettings" reaches FavoriteToolsConvert, whose switch lacks
                    // that name, so it throws ItemNotRecognizedException. An unlisted category
                    // throws with the category name.
                    switch (category)
                    {
                        case "FavoriteToolsSettings":
                            return new FavoriteToolsConvert(itemKey, importItemValues).Convert();
                        case "QuickKeyBindingSettings":
                            return new QuickKeyBindingsConvert(itemKey, importItemValues).Convert();
                        case "ToolConfigurationSettings":
                            return new ToolConfigurationsConvert(itemKey, importItemValues).Convert();
                        default:
                            throw new ItemNotRecognizedException(category);
                    }
                }
                else
                {
                    // The base call passes no item key, so a failure inside it carries a null key.
                    // The catch below then rethrows it as ItemDeserializeException with this
                    // itemKey.
                    return base.FilterUnknownItemValues(defaultItemValue, importItemValues);
                }
            }
            catch(Exception ex)
            {
                // Keeps not-recognized errors distinct and turns every other failure, including
                // JSON errors, into ItemDeserializeException. FilterUnknownItems logs both types
                // and keeps the stored value.
                if (ex is ItemNotRecognizedException)
                {
                    throw new ItemNotRecognizedException(ex.Message);
                }

                throw new ItemDeserializeException(itemKey);
            }
        }
    }

    public class VersionBase
    {
        List<SettingsJsonObject> importValues;

        public VersionBase(List<SettingsJsonObject> importValues)
        {
            this.importValues = importValues;
        }

        /// <summary>
        /// Reassigns container.Value on the SettingsJsonObject instances taken from importValues,
        /// so the imported objects themselves are changed and returned.
        /// </summary>
        public virtual List<SettingsJsonObject> Convert()
        {
            // filter unknown Settingcategories
            var validContainer = FilterUnknownCategory(Categories.Items);

            foreach (var container in validContainer)
            {
                // get categories valid items
                var allValidContainerItem = OfficeSettingsHelper.GetItemList(container.Key);

                // filter unknown items
                container.Value = FilterUnknownItems(allValidContainerItem, container);
            }
            return validContainer;
        }

        // remove unknown categories from json array
        public virtual List<SettingsJsonObject> FilterUnknownCategory(List<string> categories)
        {
            // Keeps import order, and keeps every entry whose key is a known category, including
            // repeats of the same key.
            List<SettingsJsonObject> list = new List<SettingsJsonObject>();
            foreach (var item in importValues)
            {
                if (categories.Contains(item.Key))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        //Override to convert unkown values items here
        public virtual string FilterUnknownItemValues(string defaultItemValue, string importItemValues, string itemKey = null, string category = null)
        {
            try
            {
                // Text that OfficeSettingsHelper.IsJsonnValid rejects is returned unchanged
                // instead of being merged.
                if (OfficeSettingsHelper.IsJsonnValid(importItemValues))
                {
                    // Only keys already in the stored value survive. Example: stored {"a":1,"b":2}
                    // with import {"b":5,"c":9} gives {"a":1,"b":5}.
                    var importDeserializedItems = JsonConvert.DeserializeObject<Dictionary<string, Object>>(importItemValues);
                    var storageDeserializedItems = JsonConvert.DeserializeObject<Dictionary<string, Object>>(defaultItemValue);
                    foreach (var item in importDeserializedItems)
                    {
                        if (storageDeserializedItems.ContainsKey(item.Key))
                        {
                            storageDeserializedItems[item.Key] = item.Value;
                        }
                    }
                    return JsonConvert.SerializeObject(storageDeserializedItems);
                }
                else
                {
                    return importItemValues;
                }
            }
            catch (Exception)
            {
                throw new ItemDeserializeException(itemKey);
            }
        }

        public virtual Dictionary<string, string> FilterUnknownItems(List<string> currentVersionItems, SettingsJsonObject category)
        {
            var settingsItems = new Dictionary<string, string>();

            // Iterates the current version's item names, so an item missing from the import is
            // left out of the result entirely rather than defaulted.
            foreach (var itemName in currentVersionItems)
            {
                try
                {
                    if (category.Value.TryGetValue(itemName, out string importItemValue))
                    {
                        // use defaul value if anny exception is thrown
                        var itemValue = OfficeSettingsHelper.GetItemValueFromStorage(itemName);
                        // Starts from the stored value, so an empty import or any failure in the
                        // conversion below still yields the stored value.
                        var newValue = itemValue;
                        try
                        {
                            if (!OfficeSettingsHelper.IsJsonEmpty(importItemValue))
                            {
                                newValue = FilterUnknownItemValues(itemValue, importItemValue, itemName, category.Key);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Every exception is swallowed here; only these two types are logged,
                            // and newValue stays the stored value.
                            if (ex is ItemDeserializeException || ex is ItemNotRecognizedException)
                            {
                                Logger.Default.Debug(ex.Message);
                            }
                        }
                        settingsItems.Add(itemName, newValue);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in this block, such as one from reading storage or adding a
                    // repeated item name, skips the item. Only KeyNotFoundException is logged.
                    if (ex is System.Collections.Generic.KeyNotFoundException)
                    {
                        Logger.Default.Debug(itemName + " not found in " + category);
                    }
                    //Nothing found
                }
            }

            return settingsItems;
        }

    }
}
