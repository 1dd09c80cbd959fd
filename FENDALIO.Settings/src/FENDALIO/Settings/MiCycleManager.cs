using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using Newtonsoft.Json;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Base class for built-in cycle settings. The stored JSON is compared with the last copy read,
    /// repaired against the shipped defaults, and saved back whenever a repair was made.
    /// </summary>
    public abstract class MiCycleManager
    {
        public delegate void StringEventHandler(string arg);

        public VoidEventHandler MiCycleUpdated;

        public StringEventHandler SingleMiCycleUpdated;

        private QuickKeySettings _defaultCycleSettings;

        private string _lastKnownJson;

        protected abstract string CycleSettingsStorageIdentifier { get; }
        protected abstract string DefaultCycleSettingsResourceName { get; }

        private QuickKeySettings _cycleSettings;

        internal virtual void InvalidateCache()
        {
            // An empty last copy makes the next check reload, and no MiCycleUpdated is raised for
            // that first load.
            _lastKnownJson = string.Empty;
            _cycleSettings = null;
        }

        private QuickKeySettings DefaultCycleSettings
        {
            get
            {
                if (_defaultCycleSettings == null)
                {
                    string defaultCycleSettingsJson = CoreSettings.GetResourceAsString(DefaultCycleSettingsResourceName);
                    _defaultCycleSettings = JsonConvert.DeserializeObject<QuickKeySettings>(defaultCycleSettingsJson);
                }
                return _defaultCycleSettings;
            }
        }

        public string CycleSettingsJson
        {
            get { return JsonConvert.SerializeObject(CycleSettings); }
        }

        /// <summary>
        /// Returns true when storage differs from the last copy read, and takes the stored copy as
        /// the last one read.
        /// </summary>
        public bool IsCycleCacheDirty()
        {
            var storedJson = StorageFolderWrapper.GetStorageItemOrDefault<string>(CycleSettingsStorageIdentifier);
            if (_lastKnownJson == storedJson)
            {
                return false;
            }
            _lastKnownJson = storedJson;
            return true;
        }

        /// <summary>
        /// MiCycleUpdated is raised only if an earlier copy existed, so an external change is
        /// announced but the first load is not. It is raised once the cache is rebuilt, so a
        /// handler that reads CycleSettings gets the new cycles.
        /// </summary>
        void EnsureCycleSettingsCache()
        {
            var hadEarlierCopy = !string.IsNullOrEmpty(_lastKnownJson);
            if (IsCycleCacheDirty())
            {
                // Step Ids and Names are repaired first. Missing cycles are then added from the
                // defaults.
                QuickKeySettings formatCycleSettings = JsonConvert.DeserializeObject<QuickKeySettings>(_lastKnownJson);
                var dirty = EnsureCorrectStyleNameIds(formatCycleSettings);
                //Check if some cycles are missing
                if (DefaultCycleSettings.FormatCycles.Count != formatCycleSettings.FormatCycles.Count)
                {
                    _cycleSettings = CheckAndAddMissingCycles(formatCycleSettings, DefaultCycleSettings);
                    dirty = true;
                }
                else
                {
                    _cycleSettings = formatCycleSettings;
                }
                if (dirty)
                {
                    // Saving the repaired JSON keeps _lastKnownJson equal to storage, so the next
                    // check does not see it as dirty.
                    _lastKnownJson = JsonConvert.SerializeObject(_cycleSettings);
                    StorageFolderWrapper.SetStorageItem(CycleSettingsStorageIdentifier, _lastKnownJson);
                }
                if (hadEarlierCopy)
                {
                    MiCycleUpdated?.Invoke();
                }
            }
        }

        public QuickKeySettings CycleSettings
        {
            get
            {
                EnsureCycleSettingsCache();
                // Returns a clone, so callers cannot change the cache.
                return _cycleSettings.JsonClone();
            }
        }

        public FormatCycle GetSingleCycleByName(string name)
        {
            EnsureCycleSettingsCache();
            if (!_cycleSettings.FormatCycles.TryGetValue(name, out FormatCycle cycle))
            {
                throw new System.Exception("Cycle Name Not Found");
            }
            return cycle.JsonClone();
        }

        public bool TryGetSingleCycleByName(string name, out FormatCycle cycle)
        {
            EnsureCycleSettingsCache();
            if (_cycleSettings.FormatCycles.TryGetValue(name, out FormatCycle value))
            {
                cycle = value.JsonClone();
                return true;
            }
            cycle = null;
            return false;
        }

        /// <summary>
        /// Acts on the current cache without reloading it first. An unknown key is ignored.
        /// </summary>
        public void UpdateSingleCycleSetting(string key, List<FormatCycleStep> steps)
        {
            if (_cycleSettings.FormatCycles.TryGetValue(key, out FormatCycle cycle))
            {
                cycle.FormatCycleSteps = steps;
                _lastKnownJson = JsonConvert.SerializeObject(_cycleSettings);
                StorageFolderWrapper.SetStorageItem(CycleSettingsStorageIdentifier, _lastKnownJson);
                SingleMiCycleUpdated?.Invoke(cycle.Name);
                MiCycleUpdated?.Invoke();
            }
        }

        /// <summary>
        /// Restores step Ids and Names from the default cycle with the same name. If any Id is
        /// unknown, all steps are reset by position. This throws if the cycle has more steps than
        /// the default.
        /// </summary>
        bool EnsureCorrectStyleNameIds(FormatCycle cycle)
        {
            if (! DefaultCycleSettings.FormatCycles.TryGetValue(cycle.Name, out FormatCycle defaultCycle))
            {
                //early termination since we do not what the cycle should look like.
                return false;
            }
            var validIds = new HashSet<string>(defaultCycle.FormatCycleSteps.Select(style => style.Id));
            var validNames = new HashSet<string>(defaultCycle.FormatCycleSteps.Select(style => style.Name));
            if (cycle.FormatCycleSteps.Exists(style => !(validIds.Contains(style.Id))))
            {
                for (int i = 0; i < cycle.FormatCycleSteps.Count; ++i)
                {
                    cycle.FormatCycleSteps[i].Id = defaultCycle.FormatCycleSteps[i].Id;
                    cycle.FormatCycleSteps[i].Name = defaultCycle.FormatCycleSteps[i].Name;
                }
                return true;
            }
            if (cycle.FormatCycleSteps.Exists(style => ! (validNames.Contains(style.Name))))
            {
                foreach (var style in cycle.FormatCycleSteps)
                {
                    // Fails when an Id is not among the default steps. This is reached only after
                    // every Id has been checked as valid.
                    style.Name = defaultCycle.FormatCycleSteps.First(styleDefault => styleDefault.Id == style.Id).Name;
                }
                return true;
            }
            return false;
        }

        bool EnsureCorrectStyleNameIds(QuickKeySettings qkSettings)
        {
            var dirty = false;
            foreach (var cycle in qkSettings.FormatCycles.Values)
            {
                if (EnsureCorrectStyleNameIds(cycle))
                {
                    dirty = true;
                }
            }
            return dirty;
        }

        /// <summary>
        /// This is to so that in case new quickkeys are added to the dll, 
        /// they can be properly loaded into the user's setting files. These values will 
        /// also be updated if the user resets his settings.
        /// </summary>
        /// <param name="quickKeySettings">The quick key settings obtained from iso storage or file.</param>
        /// <param name="defaultSettings">The default quick key settings from current dll.</param>
        /// <returns></returns>
        static QuickKeySettings CheckAndAddMissingCycles(QuickKeySettings quickKeySettings, QuickKeySettings defaultSettings)
        {
            var defaultCycles = defaultSettings.FormatCycles;
            var currentCycles = quickKeySettings.FormatCycles;

            foreach (var item in defaultCycles.Keys)
            {
                if (!currentCycles.ContainsKey(item))
                {
                    //cycle settings does not have new cycle
                    var defaultCycle = defaultCycles[item].JsonClone();
                    // add new cycle from default to current settings
                    currentCycles.Add(item, defaultCycle);
                }
            }
            quickKeySettings.FormatCycles = currentCycles;
            return quickKeySettings;
        }
    }
}
