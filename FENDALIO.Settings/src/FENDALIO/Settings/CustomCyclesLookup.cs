/*
 * Keeps the user's custom format cycles in one shared dictionary keyed by cycle Id. The dictionary
 * is loaded lazily from the "ExcelCustomFormatCycles" storage item and written back as a JSON list
 * after each change. Each mutation goes through SaveToIsoStorage, which persists the list, drops
 * the style-usage cache and calls SignalUpdate. SignalUpdate raises CommandRouterOutdated when
 * routing is affected, then CyclesChanged, unless an EventSuspensionKey is active; in that case
 * the signal is recorded and replayed once when the key is disposed. Invalidate discards both
 * caches so the next read reloads from storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;

namespace FENDALIO.Settings
{
    public class CustomCyclesLookup: IDictionary<string, CustomFormatCycle>
    {
        public event VoidEventHandler CyclesChanged;
        public event VoidEventHandler CommandRouterOutdated;

        /// <summary>
        /// Null until first access; Invalidate sets it back to null so the next access re-reads
        /// storage.
        /// </summary>
        Dictionary<string, CustomFormatCycle> _guidToCycleMap;
        static CustomCyclesLookup _instance;

        bool SuspendUpdateEvent { get;  set; }

        EventSuspensionKey EventSuspender { get; set; }

        Dictionary<string, CustomFormatCycle> GuidToCycleMap
        {
            get
            {
                if (_guidToCycleMap == null)
                {
                    // If the parse result is null, the map stays empty. If two stored cycles share
                    // an Id, the later one in the list wins.
                    var cycleList = JsonUtilities.ParseJson<List<CustomFormatCycle>>(StorageFolderWrapper.GetStorageItemOrDefault<string>("ExcelCustomFormatCycles"));

                    _guidToCycleMap = new Dictionary<string, CustomFormatCycle>();

                    if (cycleList != null)
                    {
                        foreach (var cycle in cycleList)
                        {
                            // Runs before the cycle enters the map, so every cached cycle has had
                            // this step applied.
                            cycle.SyncStylesAfterLoad();

                            _guidToCycleMap[cycle.Id] = cycle;
                        }
                    }
                }

                return _guidToCycleMap;
            }
        }

        private CustomCyclesLookup()
        {
            SuspendUpdateEvent = false;
        }

        public void Invalidate()
        {
            _guidToCycleMap = null;
            _styleUsageMap = null;
            // Passes true because a reload may change which cycles exist, so command routing is
            // reported outdated as well.
            SignalUpdate(true);
        }

        /// <summary>
        /// Lazily created single shared instance; the constructor is private, so this is the only
        /// way to obtain one.
        /// </summary>
        public static CustomCyclesLookup Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CustomCyclesLookup();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Stores under cycle.Id, replacing any entry with that Id, then persists and signals with
        /// the router marked dirty.
        /// </summary>
        public void SetCycle(CustomFormatCycle cycle)
        {
            GuidToCycleMap[cycle.Id] = cycle;
            SaveToIsoStorage(true);
        }

        /// <summary>
        /// The key argument is not used; the entry is always stored under cycle.Id.
        /// </summary>
        public void Add(string key, CustomFormatCycle cycle)
        {
            SetCycle(cycle);
        }

        public void Add(KeyValuePair<string, CustomFormatCycle> item)
        {
            Add(item.Key, item.Value);
        }

        public bool Remove(string id)
        {
            if (ContainsKey(id))
            {
                GuidToCycleMap.Remove(id);
                SaveToIsoStorage(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts the numeric command id to its string key through the helper, then removes by
        /// that key.
        /// </summary>
        public bool Remove(int commandId)
        {
            string dynamicCommandGuidFromCommandId = DynamicCommanIdHelper.GetDynamicGuidFromCommandId(commandId);
            return Remove(dynamicCommandGuidFromCommandId);
        }

        public bool Remove(KeyValuePair<string, CustomFormatCycle> item)
        {
            return Remove(item.Key);
        }

        public CustomFormatCycle this[string key]
        {
            get
            {
                // A missing key throws, as with Dictionary. The getter returns the result of the
                // cycle's Clone, whereas TryGetValue and enumeration hand out the stored instances
                // themselves.
                var uncloned = GuidToCycleMap[key];
                return uncloned?.Clone();
            }
            set
            {
                SetCycle(value);
            }
        }

        public ICollection<CustomFormatCycle> Values => GuidToCycleMap.Values.Clone();

        public Dictionary<string, CustomFormatCycle> Clone()
        {
            return GuidToCycleMap.Clone();
        }

        void SaveToIsoStorage(bool commandRouterDirty)
        {
            // Writing and then nulling the style map is required, because StyleUsageMap would
            // otherwise keep describing the previous cycle set.
            var jsonStr = JsonUtilities.ToJson(GuidToCycleMap.Values.ToList(), true, false);
            StorageFolderWrapper.SetStorageItem("ExcelCustomFormatCycles", jsonStr);

            _styleUsageMap = null;
            SignalUpdate(commandRouterDirty);
        }

        private void SignalUpdate(bool commandRouterDirty)
        {
            // Both checks are needed: the flag alone, without a registered key, falls through to
            // raising the events at once.
            if (SuspendUpdateEvent && EventSuspender != null)
            {
                EventSuspender.SaveUpdateSignal(commandRouterDirty);
                return;
            }

            if (commandRouterDirty)
            {
                CommandRouterOutdated?.Invoke();
            }

            CyclesChanged?.Invoke();
        }

        public void UpdateKeyBindings(IDictionary<int, QuickKeyBinding> bindingMap)
        {
            bool isDirty = false;
            // Enumeration yields the stored cycles, so setting KeyMask here changes the cached
            // data directly before it is saved.
            foreach (var cycle in this)
            {
                if (bindingMap.TryGetValue(cycle.Value.ExcelCommandId, out var binding))
                {
                    if (cycle.Value.KeyMask != binding.KeyMask)
                    {
                        cycle.Value.KeyMask = binding.KeyMask;
                        isDirty = true;
                    }
                }
            }

            if (isDirty)
            {
                // Passes false because only key masks changed, so only CyclesChanged fires.
                SaveToIsoStorage(false);
            }
        }

        public ICollection<string> Keys => GuidToCycleMap.Keys;

        public int Count => GuidToCycleMap.Count;

        public bool IsReadOnly => false;

        public bool ContainsKey(string key)
        {
            return GuidToCycleMap.ContainsKey(key);
        }

        public bool TryGetValue(string key, out CustomFormatCycle value)
        {
            return GuidToCycleMap.TryGetValue(key, out value);
        }

        public bool TryGetExcelCommandId(string key, out int value)
        {
            if (GuidToCycleMap.TryGetValue(key, out var cycle))
            {
                value = cycle.ExcelCommandId;
                return true;
            }

            // -1 marks a missing key; the return value is the real signal.
            value = -1;

            return false;
        }

        public void Clear()
        {
            GuidToCycleMap.Clear();
            // The empty list is persisted too, so the cleared state survives a reload.
            SaveToIsoStorage(true);
        }

        public bool Contains(KeyValuePair<string, CustomFormatCycle> item)
        {
            return GuidToCycleMap.Contains(item);
        }

        public void CopyTo(KeyValuePair<string, CustomFormatCycle>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, CustomFormatCycle>>)GuidToCycleMap).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<string, CustomFormatCycle>> GetEnumerator()
        {
            return GuidToCycleMap.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GuidToCycleMap.GetEnumerator();
        }

        Dictionary<string, HashSet<string>> _styleUsageMap;
        /// <summary>
        /// Maps each style id to the Ids of cycles using it. For example, cycle A with styles s1
        /// and s2 plus cycle B with s2 gives s1 → {A} and s2 → {A, B}. The map is rebuilt on demand
        /// after any save or Invalidate.
        /// </summary>
        public Dictionary<string, HashSet<string>> StyleUsageMap
        {
            get
            {
                if (_styleUsageMap == null)
                {
                    _styleUsageMap = new Dictionary<string, HashSet<string>>();

                    foreach (var cycle in GuidToCycleMap.Values)
                    {
                        foreach (var styleId in cycle.StyleIds)
                        {
                            if (!_styleUsageMap.ContainsKey(styleId))
                            {
                                _styleUsageMap[styleId] = new HashSet<string>();
                            }

                            _styleUsageMap[styleId].Add(cycle.Id);
                        }
                    }
                }

                return _styleUsageMap;
            }
        }

        /// <summary>
        /// Batches change signals: while a key exists, SignalUpdate only records flags, and Dispose
        /// restores normal signalling and fires at most one combined update.
        /// </summary>
        public class EventSuspensionKey:IDisposable
        {
            bool _cyclesChanged;
            bool _commandRouterOutdated;
            CustomCyclesLookup _parent;

            public static EventSuspensionKey GetNew()
            {
                var parent = Instance;
                // Returns null when a suspension is already active, so only the outermost key
                // replays signals; a using block accepts null.
                if (parent.SuspendUpdateEvent)
                    return null;

                return new EventSuspensionKey(parent);
            }


            private EventSuspensionKey(CustomCyclesLookup parent)
            {
                _cyclesChanged = false;
                _commandRouterOutdated = false;
                _parent = parent;
                _parent.SuspendUpdateEvent = true;
                _parent.EventSuspender = this;
            }

            public void SaveUpdateSignal(bool isCommandRounterDirty)
            {
                // Flags only ever turn on. For example, SetCycle (dirty) followed by
                // UpdateKeyBindings (not dirty) still replays one CommandRouterOutdated plus one
                // CyclesChanged.
                _cyclesChanged = true;
                if(isCommandRounterDirty)
                {
                    _commandRouterOutdated = true;
                }
            }

            public void Dispose()
            {
                // The suspension is cleared before replaying; otherwise SignalUpdate would route
                // the signal back into this key.
                _parent.SuspendUpdateEvent = false;
                _parent.EventSuspender = null;
                if (_cyclesChanged)
                {
                    _parent.SignalUpdate(_commandRouterOutdated);
                }
            }
        }
    }
}
