/*
 * Merges an imported quick-key bindings document into the current application's bindings, keeping
 * only command ids the application already has, and returns the merged document as camelCase JSON.
 */
using FENDALIO.Exceptions;
using FENDALIO.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using MITEZA.Settings;
using MITEZA.Settings.QuickKeySettings;
using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    public class QuickKeyBindingsConvert
    {
        string itemName;
        string importValue;
        public QuickKeyBindingsConvert(string itemName, string importValue)
        {
            this.itemName = itemName;
            this.importValue = importValue;
        }

        public string Convert()
        {
            switch (itemName)
            {
                case "excelKeyBindings":
                    return BindingConvertor(ExcelQuickKeyManager.Instance.KeyBindingsByCommandId);
                case "powerPointKeyBindings":
                    return BindingConvertor(PowerPointQuickKeyManager.Instance.KeyBindingsByCommandId);
                case "wordKeyBindings":
                    return BindingConvertor(WordQuickKeyManager.Instance.KeyBindingsByCommandId);
                default:
                    throw new ItemNotRecognizedException(itemName);
            }
        }

        /// <summary>
        /// Writes imported bindings into currentBindings itself rather than into a copy, so
        /// converting also changes the dictionary obtained from the manager.
        /// </summary>
        private string BindingConvertor(IDictionary<int,QuickKeyBinding> currentBindings)
        {
            var importBindings = JsonConvert.DeserializeObject<QuickKeyBindings>(importValue);
            // ToCommandIdMap adds each binding by CommandId, so an import that lists the same
            // command twice throws here. The caller reports that as an item deserialize failure.
            var deserializedBindings = importBindings.ToCommandIdMap();
            foreach (var key in deserializedBindings.Keys)
            {
                if (currentBindings.ContainsKey(key))
                {
                    currentBindings[key] = deserializedBindings[key];
                }
            }
            // The output lists every current command. Ids absent from the import keep their
            // current binding, and ids unknown to the application are dropped. Version and
            // LastModified come from the import.
            importBindings.BindingsList = new List<QuickKeyBinding>(currentBindings.Values);
            return ConvertBindingToJson(importBindings);
        }

        private string ConvertBindingToJson(QuickKeyBindings binding)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
            return JsonConvert.SerializeObject(binding, settings);
        }
    }
}
