/*
 * Keeps user-defined format cycles keyed by Id in one shared instance that lazily loads them from
 * a JSON storage item. SetCycle, Remove, Clear and UpdateKeyBindings write the whole list back
 * through SaveToIsoStorage. That save also drops the cached style usage map and calls
 * SignalUpdate, which raises the content, key-binding and general change events. An
 * EventSuspensionKey can hold those signals while it is active, merge them and raise them once
 * when it is disposed. The indexer, Values and Clone hand out the results of Clone, while
 * TryGetValue and enumeration expose the stored instances.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.Settings.QuickKeySettings;

namespace FENDALIO.Settings
{
    public class CustomCycleLookup : IDictionary<string, CustomFormatCycle>
    {
        /// <summary>
        /// While events are not suspended, CyclesChanged fires on every SignalUpdate, after the two
        /// more specific events.
        /// </summary>
        public event VoidEventHandler CyclesChanged;
        public event VoidEventHandler CycleContentChanged;
        public event VoidEventHandler KeyBindingsChanged;

        /// <summary>
        /// A null value means not loaded yet or invalidated; the GuidToCycleMap getter reloads it
        /// from storage.
        /// </summary>
        Dictionary<string, CustomFormatCycle> _guidToCycleMap;
        /// <summary>
        /// This flag and EventSuspender are set together by an EventSuspensionKey and cleared in
        /// its Dispose. SignalUpdate defers only when both are set.
        /// </summary>
        private bool SuspendUpdateEvent { get; set; }
        private EventSuspensionKey EventSuspender { get; set; }

        private Dictionary<string, CustomFormatCycle> GuidToCycleMap
        {
            get
            {
                // If the stored JSON parses to null, the map starts empty. A later cycle with a
                // repeated Id replaces the earlier one.
                if (_guidToCycleMap == null)
                {
                    var cyclesJson = StorageFolderWrapper.GetStorageItemOrDefault<string>(
                        "ExcelCustomFormatCycles");
                    var cycles = JsonUtilities.ParseJson<List<CustomFormatCycle>>(cyclesJson);
                    _guidToCycleMap = new Dictionary<string, CustomFormatCycle>();
                    if (cycles != null)
                    {
                        foreach (CustomFormatCycle cycle in cycles)
                        {
                            StylesAndCyclesExtender.SyncStylesAfterLoad(cycle);
                            _guidToCycleMap[cycle.Id] = cycle;
                        }
                    }
                }
                return _guidToCycleMap;
            }
        }

        private CustomCycleLookup()
        {
            SuspendUpdateEvent = false;
        }

        /// <summary>
        /// Dropping both caches makes the next access reread storage and rebuild the usage map.
        /// Both signal flags are raised because anything may differ.
        /// </summary>
        public void Invalidate()
        {
            _guidToCycleMap = null;
            _styleUsageMap = null;
            SignalUpdate(true, true);
        }

        /// <summary>
        /// Lazily created on first access; the constructor is private, so this is the only way to
        /// get the lookup.
        /// </summary>
        public static CustomCycleLookup Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CustomCycleLookup();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A key-binding change is assumed for a new Id; for an existing Id it is flagged only if
        /// Name or KeyMask differ. For example, replacing a cycle with the same Name and KeyMask
        /// but new steps calls SaveToIsoStorage(true, false), which skips quick-key invalidation
        /// and KeyBindingsChanged.
        /// </summary>
        public void SetCycle(CustomFormatCycle cycle)
        {
            var keyBindChanged = true;
            CustomFormatCycle oldValue;
            if (GuidToCycleMap.TryGetValue(cycle.Id, out oldValue))
            {
                keyBindChanged = cycle.Name != oldValue.Name || cycle.KeyMask != oldValue.KeyMask;
            }
            GuidToCycleMap[cycle.Id] = cycle;
            SaveToIsoStorage(true, keyBindChanged);
        }

        /// <summary>
        /// The entry is stored under cycle.Id by SetCycle, whatever key is passed.
        /// </summary>
        public void Add(string key, CustomFormatCycle cycle)
        {
            SetCycle(cycle);
        }

        public void Add(KeyValuePair<string, CustomFormatCycle> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// When the id is absent, this returns false without saving or signalling.
        /// </summary>
        public bool Remove(string id)
        {
            if (ContainsKey(id))
            {
                GuidToCycleMap.Remove(id);
                SaveToIsoStorage(true, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns the command id into its dynamic guid, then removes by that guid.
        /// </summary>
        public bool Remove(int commandId)
        {
            var guid = DynamicCommanIdHelper.GetDynamicGuidFromCommandId(commandId);
            return Remove(guid);
        }

        public bool Remove(KeyValuePair<string, CustomFormatCycle> item)
        {
            return Remove(item.Key);
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for an unknown key and returns Clone()'s result
        /// rather than the stored instance. The setter ignores the key and stores under value.Id.
        /// </summary>
        public CustomFormatCycle this[string key]
        {
            get
            {
                var tmp = GuidToCycleMap[key];
                return tmp?.Clone();
            }
            set
            {
                SetCycle(value);
            }
        }

        public ICollection<CustomFormatCycle> Values => CycleCloneHelper.Clone(GuidToCycleMap.Values);
        public Dictionary<string, CustomFormatCycle> Clone()
        {
            return CycleCloneHelper.Clone(GuidToCycleMap);
        }

        /// <summary>
        /// The full list is written, not a delta. The usage map is dropped only on content changes,
        /// because it depends only on the step ids inside the cycles.
        /// </summary>
        void SaveToIsoStorage(bool cycleContentChanged, bool keyBindingChanged = true)
        {
            var cyclesJson = JsonUtilities.ToJson(GuidToCycleMap.Values.ToList(), true, false);
            StorageFolderWrapper.SetStorageItem("ExcelCustomFormatCycles", cyclesJson);
            if (cycleContentChanged)
            {
                _styleUsageMap = null;
            }
            SignalUpdate(cycleContentChanged, keyBindingChanged);
        }

        /// <summary>
        /// Quick keys are invalidated before KeyBindingsChanged handlers run, and CyclesChanged
        /// comes last.
        /// </summary>
        private void SignalUpdate(bool cycleContentChanged, bool keyBindingChanged)
        {
            if (SuspendUpdateEvent && EventSuspender != null)
            {
                EventSuspender.SaveUpdateSignal(cycleContentChanged, keyBindingChanged);
                return;
            }
            if (cycleContentChanged)
            {
                CycleContentChanged?.Invoke();
            }
            if (keyBindingChanged)
            {
                ExcelQuickKeyManager.Instance.InvalidateDynamicQuickkeys();
                KeyBindingsChanged?.Invoke();
            }
            CyclesChanged?.Invoke();
        }

        /// <summary>
        /// Enumeration yields the stored cycles, so the new KeyMask goes straight into the map.
        /// Bindings are matched by ExcelCommandId. The list is saved once, and only if some mask
        /// differed. Content is flagged false, so the usage map survives and CycleContentChanged is
        /// not raised, while keyBindingChanged defaults to true.
        /// </summary>
        public void UpdateKeyBindings(IDictionary<int, QuickKeyBinding> bindingMap)
        {
            var changed = false;
            foreach (var cycle in this)
            {
                QuickKeyBinding qkbinding;
                if (bindingMap.TryGetValue(cycle.Value.ExcelCommandId, out qkbinding)
                    && cycle.Value.KeyMask != qkbinding.KeyMask)
                {
                    cycle.Value.KeyMask = qkbinding.KeyMask;
                    changed = true;
                }
            }
            if (changed)
            {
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

        /// <summary>
        /// For an unknown key this returns false and sets value to -1.
        /// </summary>
        public bool TryGetExcelCommandId(string key, out int value)
        {
            CustomFormatCycle tmpValue;
            if (GuidToCycleMap.TryGetValue(key, out tmpValue))
            {
                value = tmpValue.ExcelCommandId;
                return true;
            }
            value = -1;
            return false;
        }

        /// <summary>
        /// Even when the map is already empty, it is saved and both flags are signalled.
        /// </summary>
        public void Clear()
        {
            GuidToCycleMap.Clear();
            SaveToIsoStorage(true, true);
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

        /// <summary>
        /// Inverts the cycles into a map from step Id to the set of cycles that contain that step.
        /// For example, cycle A with steps s1 and s2 plus cycle B with s2 gives s1:{A} and
        /// s2:{A,B}.
        /// </summary>
        static void GenerateUsageMap<T>(IEnumerable<T> Cycles, out Dictionary<string, HashSet<IFormatCycle>> usageMap) where T: IFormatCycle
        {
            usageMap = new Dictionary<string, HashSet<IFormatCycle>>();
            foreach (T cycle in Cycles)
            {
                IFormatCycle ifc = cycle;
                foreach (var step in ifc.FormatCycleSteps)
                {
                    HashSet<IFormatCycle> set;
                    if (usageMap.TryGetValue(step.Id, out set))
                    {
                        set.Add(ifc);
                    }
                    else
                    {
                        usageMap.Add(step.Id, new HashSet<IFormatCycle> { ifc });
                    }
                }
            }
        }

        Dictionary<string, HashSet<IFormatCycle>> _styleUsageMap;
        static CustomCycleLookup _instance;

        /// <summary>
        /// Built from Values. It is also rebuilt whenever it is empty while cycles exist; if those
        /// cycles have no steps, that rebuild repeats on every access.
        /// </summary>
        public Dictionary<string, HashSet<IFormatCycle>> StyleUsageMap
        {
            get
            {
                if (_styleUsageMap == null || (Count > 0 && _styleUsageMap.Count == 0))
                {
                    GenerateUsageMap(Values, out _styleUsageMap);
                }
                return _styleUsageMap;
            }
        }

        /// <summary>
        /// While a key is alive, SignalUpdate records calls here instead of raising events. Dispose
        /// then raises one merged update.
        /// </summary>
        public class EventSuspensionKey : System.IDisposable
        {
            bool _cyclesChanged;
            bool _cycleContentChanged;
            bool _keyBindingChanged;
            CustomCycleLookup _parent;
            /// <summary>
            /// Returns null when a key is already active, so only the outermost holder suspends and
            /// flushes. A using statement on null is allowed in C#.
            /// </summary>
            public static EventSuspensionKey GetNew()
            {
                var parent = Instance;
                if (parent.SuspendUpdateEvent)
                {
                    return null;
                }
                return new EventSuspensionKey(parent);
            }
            private EventSuspensionKey(CustomCycleLookup parent)
            {
                _cyclesChanged = false;
                _cycleContentChanged = false;
                _keyBindingChanged = false;
                _parent = parent;
                _parent.SuspendUpdateEvent = true;
                _parent.EventSuspender = this;
            }
            /// <summary>
            /// Flags are OR-merged. For example, a content-only save followed by a binding-only
            /// save flushes as one SignalUpdate(true, true).
            /// </summary>
            public void SaveUpdateSignal(bool cycleContentChanged, bool keyBindingChanged)
            {
                _cyclesChanged = true;
                _cycleContentChanged |= cycleContentChanged;
                _keyBindingChanged |= keyBindingChanged;
            }
            /// <summary>
            /// Suspension is cleared before signalling so the flush reaches the handlers instead of
            /// being recorded again. Nothing is raised if nothing was recorded, and the flags are
            /// reset afterwards.
            /// </summary>
            public void Dispose()
            {
                _parent.SuspendUpdateEvent = false;
                _parent.EventSuspender = null;
                if (_cyclesChanged)
                {
                    _parent.SignalUpdate(_cycleContentChanged, _keyBindingChanged);
                }
                _cyclesChanged = false;
                _cycleContentChanged = false;
                _keyBindingChanged = false;
            }
        }
    }
}
