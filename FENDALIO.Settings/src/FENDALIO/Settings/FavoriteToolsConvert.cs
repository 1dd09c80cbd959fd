/*
 * Filters an imported favourites setting for Excel, PowerPoint or Word down to the command ids
 * that the matching application currently has key bindings for, and returns the result as JSON.
 */
using FENDALIO.Exceptions;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Settings;
using MITEZA.Settings.QuickKeySettings;
using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    public class FavoriteToolsConvert
    {
        string itemName;
        string importValue;

        public FavoriteToolsConvert(string itemName, string importValue)
        {
            this.itemName = itemName;
            this.importValue = importValue;
        }

        public string Convert()
        {
            // The item name chooses which application's bindings act as the filter. Any other name
            // throws ItemNotRecognizedException, which the settings version converter logs before
            // keeping the stored value.
            switch (itemName)
            {
                case "excelKeyFavorites":
                    return ConverKeyFavorites(ExcelQuickKeyManager.Instance.KeyBindingsByCommandId);
                case "powerPointKeyFavorites":
                    return ConverKeyFavorites(PowerPointQuickKeyManager.Instance.KeyBindingsByCommandId);
                case "wordKeyFavorites":
                    return ConverKeyFavorites(WordQuickKeyManager.Instance.KeyBindingsByCommandId);
                default:
                    throw new ItemNotRecognizedException(itemName);
            }

        }

        private string ConverKeyFavorites(IDictionary<int, QuickKeyBinding> excelBindings)
        {
            // Example: an import of {"5":true,"9":false} when only command 5 is bound yields
            // {"5":true}, with the flag carried over unchanged.
            var deserilizedFavorites = JsonConvert.DeserializeObject<Dictionary<int, Boolean>>(importValue);
            var newFavorites = new Dictionary<int, Boolean>();
            foreach (var item in deserilizedFavorites)
            {
                if (excelBindings.ContainsKey(item.Key))
                {
                    newFavorites.Add(item.Key, item.Value);
                }
            }
            return JsonConvert.SerializeObject(newFavorites);
        }

    }
}
