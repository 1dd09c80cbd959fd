using FENDALIO.Settings;
using MITEZA.Settings.QuickKeySettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.Settings
{
    public class QuickKeyBindings
    {
        public string Version { get; set; }

        public DateTime LastModified { get; set; }

        // serialize 
        public List<QuickKeyBinding> BindingsList { get; set; }
     

        /// <summary>
        /// Updates binding's Enable property with default settings if key's enable property does not match.
        /// </summary>
        /// <param name="defaultBindings"></param>
        /// <returns>Returns true if at lease one binding was update; otherwise false. </returns>
        public bool UpdateBindings(Dictionary<int, QuickKeyBinding> defaultBindings)
        {
            var updateBindings = false;
            foreach (var key in BindingsList)
            {
                // Throws KeyNotFoundException when a binding's command id is absent from the
                // defaults, so every stored binding needs a default entry.
                var defaultBinding = defaultBindings[key.CommandId];
                if (defaultBinding.Enabled != key.Enabled)
                {
                    key.Enabled = defaultBinding.Enabled;
                    // A binding whose Enabled flag changes also loses its key, so a key that was
                    // assigned while it was disabled cannot stay active.
                    key.KeyMask = "-"; //UI uses empty keymask instead of null 
                    updateBindings = true;
                }
            }
            return updateBindings;
        }

        public Dictionary<int, QuickKeyBinding> ToCommandIdMap()
        {
            var map = new Dictionary<int, QuickKeyBinding>();
            foreach (var binding in BindingsList)
            {
                // Add throws on a duplicate command id, so a list holding the same command twice
                // cannot be mapped.
                map.Add(binding.CommandId, binding);
            }
            return map;
        }

        public bool TryGetCommandIdMap(out Dictionary<int, QuickKeyBinding> bindingsMap)
        {
            bindingsMap = new Dictionary<int, QuickKeyBinding>();
            try
            {
                // Only version "1.00" is mapped; any other version, or a list that fails to map,
                // returns false with an empty map.
                if (Version == "1.00")
                {
                    bindingsMap = ToCommandIdMap();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool AddMissingKeyBindings(QuickKeyBindings defaultBindings)
        {
            var defaultOfficeToolCommandIdMap = defaultBindings.ToCommandIdMap();
            var currentBindingsMap = ToCommandIdMap();
            // Enters only when at least one default command id is missing from the current bindings.
            if (!defaultOfficeToolCommandIdMap.Keys.All(currentBindingsMap.ContainsKey))
            {
                foreach (var commandId in defaultOfficeToolCommandIdMap.Keys)
                {
                    // iterate through current bindings
                    // check for new keys that need to be added from default keys
                    if (!currentBindingsMap.ContainsKey(commandId))
                    {
                        // add new binding to key bindings
                        var newBindings = defaultOfficeToolCommandIdMap[commandId];
                        // check for conflicts: only when new binding has an assigned key
                        if (newBindings.KeyMask != "-")
                        {
                            // A new default whose key combination is already taken by a current
                            // binding is added with an empty key mask, so the existing assignment
                            // wins.
                            if (CoreSettings.Instance.GetQuickKeyCommandID(currentBindingsMap, newBindings.KeyMask) > 0)
                            {
                                newBindings.KeyMask = KeyCombination.EmptyKeyMask;
                            }
                        }
                        // The default binding object itself is added and may have had its KeyMask
                        // changed above, so the defaults passed in are altered too.
                        BindingsList.Add(newBindings);
                    }
                }
                // True means at least one missing default binding was added.
                return true;
            }
            return false;
        }
    }
}
