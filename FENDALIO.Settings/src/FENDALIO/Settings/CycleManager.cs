using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using JetBrains.Annotations;
using MITEZA.PubSub;
using Newtonsoft.Json;

namespace FENDALIO.Settings
{
    /// <summary>
    /// CycleManager is an abstract class that Office software handlers inherit from.
    /// </summary>
    public abstract class CycleManager
    {
        /// <summary>
        /// CycleManager constructor
        /// </summary>
        protected CycleManager()
        {
            // Imported settings replace stored JSON, so the cached settings are dropped.
            PubSubManager.SubscribeToBroadcast("General:SettingsImported", InvalidateCache);
        }

        private void InvalidateCache(object sender, Message e)
        {
            _cycleSettings = null;
        }

        /// <summary>
        /// Migrates some JSON settings in the ISO storage for backwards compatibility
        /// </summary>
        public void MigrateQuickKeyCycleSettings()
        {
            MigrateSettings(CycleSettingsStorageIdentifier);
            MigrateSettings("autoColorSettings");
        }

        static void MigrateSettings(string storageIdentifier)
        {
            var settings = StorageFolderWrapper.GetStorageItemOrDefault<string>(storageIdentifier);
            // Blank or missing settings are left untouched; only existing JSON has the old step
            // property name rewritten.
            if (!string.IsNullOrWhiteSpace(settings))
            {
                //Replace names
                settings = settings.Replace("RangeFormatCycleSteps", "FormatCycleSteps");

                StorageFolderWrapper.SetStorageItem(storageIdentifier, settings);
            }
        }

        private QuickKeySettings _defaultCycleSettings;

        /// <summary>
        /// Parsed once from the embedded resource and cached for the lifetime of this manager.
        /// </summary>
        private QuickKeySettings DefaultCycleSettings
        {
            [NotNull]
            get
            {
                if (_defaultCycleSettings == null)
                {
                    var str = CoreSettings.GetResourceAsString(DefaultCycleSettingsResourceName);
                    _defaultCycleSettings = JsonConvert.DeserializeObject<QuickKeySettings>(str);
                }

                return _defaultCycleSettings;
            }
        }

        /// <summary>
        /// JSON representation of the cycle settings, as saved in ISO storage
        /// </summary>
        public string CycleSettingsJson => JsonConvert.SerializeObject(CycleSettings);

        private QuickKeySettings _cycleSettings;

        /// <summary>
        /// Cycle Settings for the application.
        /// Returns a QuickKeySetting object that represents all format cycles for the OfficeType.
        /// </summary>
        public QuickKeySettings CycleSettings
        {
            // Reads storage on every access, so _cycleSettings holds the last result rather than
            // acting as a read cache.
            get
            {
                // Fetch the cycleSettings
                var quickKeySettings = JsonConvert.DeserializeObject<QuickKeySettings>(StorageFolderWrapper.GetStorageItemOrDefault<string>(CycleSettingsStorageIdentifier));

                // Runs before the default count check, so every stored cycle must already have a
                // default of the same name or the indexer throws.
                var settingsChangedDueToStyles = EnsureCorrectStyleNameIds (quickKeySettings);

                // Only a count mismatch triggers filling in missing defaults; equal counts with
                // different names are not repaired.
                if (DefaultCycleSettings.FormatCycles.Count != quickKeySettings.FormatCycles.Count)
                {
                    _cycleSettings = CheckAndAddMissingCycles(quickKeySettings, DefaultCycleSettings);
                    settingsChangedDueToStyles = true;
                }
                else
                {
                    _cycleSettings = quickKeySettings;
                }

                // Persisted only when something was corrected, so later reads find the fixed data.
                if (settingsChangedDueToStyles)
                {
                    var saveJson = JsonConvert.SerializeObject(_cycleSettings);

                    StorageFolderWrapper.SetStorageItem(CycleSettingsStorageIdentifier, saveJson);
                }

                return _cycleSettings;
            }
        }

        /// <summary>
        /// Basically allows us to hack in a change here until future code verions where it should be properly incorporated
        /// if it hasn't already.
        /// </summary>
        private bool EnsureCorrectStyleNameIds(FormatCycle cycle)
        {
            // Throws when the cycle name is absent from the defaults.
            var defaultCycle = DefaultCycleSettings.FormatCycles[cycle.Name];
            var validIds = new HashSet<string>(defaultCycle.FormatCycleSteps.Select((style) => style.Id));
            var validNames = new HashSet<string>(defaultCycle.FormatCycleSteps.Select((style) => style.Name));


            //if some existing steps don't have an id, just make them match.
            if(cycle.FormatCycleSteps.Exists((style) => !validIds.Contains(style.Id)))
            {
                // Steps are matched by position, so a saved cycle with more steps than the default
                // throws out of range.
                for(var i = 0; i < cycle.FormatCycleSteps.Count; i++)
                {
                    cycle.FormatCycleSteps[i].Id = defaultCycle.FormatCycleSteps[i].Id;
                    cycle.FormatCycleSteps[i].Name = defaultCycle.FormatCycleSteps[i].Name;
                }
                return true;
            }

            //if some name does not match, update to latest name.
            if(cycle.FormatCycleSteps.Exists((style) => !validNames.Contains(style.Name)))
            {
                foreach(var style in cycle.FormatCycleSteps)
                {
                    // First throws if a step Id has no default; earlier check guarantees all Ids
                    // are valid here.
                    style.Name = defaultCycle.FormatCycleSteps.First((styleDefault) => styleDefault.Id == style.Id).Name;
                }
                return true;
            }

            return false;

        }

        /// <summary>
        /// Goes through and checks that all the format cycles are valid.
        /// </summary>
        private bool EnsureCorrectStyleNameIds(QuickKeySettings qkSettings)
        {
            bool settingsChangedDueToStyles = false;
            foreach(var cycle in qkSettings.FormatCycles.Values)
            {
                // Every cycle is checked even after one changes, so all are fixed in one pass.
                if(EnsureCorrectStyleNameIds(cycle))
                {
                    settingsChangedDueToStyles = true;
                }
            }

            return settingsChangedDueToStyles;
        }

        /// <summary>
        /// Handles situations where additional styles were added, and the settings object did
        /// not include the new ones. 
        /// </summary>
        static QuickKeySettings CheckAndAddMissingCycles(QuickKeySettings quickKeySettings, QuickKeySettings defaultSettings)
        {
            var defaultFormatCycles = defaultSettings.FormatCycles;
            var savedFormatCycles = quickKeySettings.FormatCycles;
            foreach (var format in defaultFormatCycles.Keys)
            {
                if (!savedFormatCycles.ContainsKey(format))
                {
                    // The default instance itself is added, so it is shared with the cached
                    // defaults rather than copied.
                    var newFormatCycle = defaultFormatCycles[format];
                    savedFormatCycles.Add(format, newFormatCycle);
                }
            }

            quickKeySettings.FormatCycles = savedFormatCycles;

            return quickKeySettings;
        }

        public void UpdateSingleCycleSetting(string key, List<FormatCycleStep> steps)
        {
            // Uses the last value produced by CycleSettings; throws if it was never read or was
            // cleared by an import. Unknown keys are ignored without saving.
            if (_cycleSettings.FormatCycles.TryGetValue(key, out var cycle))
            {
                cycle.FormatCycleSteps = steps;

                var json = JsonConvert.SerializeObject(_cycleSettings);

                StorageFolderWrapper.SetStorageItem(CycleSettingsStorageIdentifier, json);
            }
        }

        protected abstract string CycleSettingsStorageIdentifier { get; }
        protected abstract string DefaultCycleSettingsResourceName { get; }
    }
}
