/*
 * Supplies the Excel variant of QuickKeyManager as a lazily created single instance. It names
 * Excel's storage and resource identifiers and fixed command-id sets. It merges static bindings
 * kept by the base class with dynamic bindings built from CustomCycleLookup entries into the cache
 * behind KeyBindingsByCommandId. Assigning that property splits the entries again by
 * DynamicCommanIdHelper.IsStaticId, and both private setters clear the merged cache so the next
 * read rebuilds it. Building the dynamic set also strips the key mask from any static binding that
 * clashes with a custom cycle.
 */
namespace MITEZA.Settings.QuickKeySettings
{
    using System;
    using System.Collections.Generic;
    using FENDALIO.Interfaces;
    using FENDALIO.Settings;
    public class ExcelQuickKeyManager : QuickKeyManager
    {
        /// <summary>
        /// Set on the first read of Instance. Because the field is public, it can also be reset to
        /// null from outside, and the next read then creates a fresh manager.
        /// </summary>
        public static ExcelQuickKeyManager _instance = null;

        /// <summary>
        /// Holds the merged static-plus-dynamic view, and a null or empty value means the next read
        /// rebuilds it.
        /// </summary>
        private IDictionary<int, QuickKeyBinding> _cachedKeyBindings = new Dictionary<int, QuickKeyBinding>();
        private IDictionary<int, QuickKeyBinding> _cachedDynamicKeyBindings = new Dictionary<int, QuickKeyBinding>();


        private ExcelQuickKeyManager()
        {
        }

        public static ExcelQuickKeyManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExcelQuickKeyManager();
                }

                return _instance;
            }
        }

        protected override string DefaultBindingStorageIdentifier
        {
            get
            {
                return "Resources.DefaultExcelKeyBindings.json";
            }
        }

        protected override string KeyBindingStorageIdentifier
        {
            get
            {
                return "excelKeyBindings";
            }
        }

        protected override string FavoriteKeysStorageIdentifier
        {
            get
            {
                return "excelKeyFavorites";
            }
        }

        /// <inheritdoc />
        protected override HashSet<int> UnprotectedNativeCommandIds
        {
            get { return UnprotectedNativeExcelQuickKeys.CommandIds; }
        }

        /// <inheritdoc />
        protected override HashSet<int> ChartingSpecificQuickKeys
        {
            get
            {
                // A new set is built on every read, so changing the returned set does not affect
                // later reads. The same holds for the other set properties below.
                return new HashSet<int>()
                {201,206,205,250};
            }
        }

        /// <inheritdoc />
        protected override HashSet<int> MELMEFENSpecificQuickKeys
        {
            get
            {
                return new HashSet<int>()
                {
                    252
                };
            }
        }

        /// <inheritdoc />
        protected override HashSet<int> DeletedQuickKeys
        {
            get
            {
                return new HashSet<int>()
                {
                    176, 36,201,
                    235, 236, 237,
                    168
                };
            }
        }

        /// <inheritdoc />
        protected override HashSet<int> VersionSpecificKeys
        {
            get
            {
                HashSet<int> versionSpecificKeys = new HashSet<int>();

                // Command 257 is included only when the client version reported by CoreSettings is
                // below version_2205; otherwise the set is empty.
                if (CoreSettings.Instance.ObleViaClientVersion < CoreSettings.version_2205)
                {
                    versionSpecificKeys.Add(257);
                }

                return versionSpecificKeys;
            }
        }

        public override IDictionary<int, QuickKeyBinding> KeyBindingsByCommandId
        {
            get
            {
                // An empty cache counts as unbuilt, so with no bindings at all this rebuild runs
                // on every read. Static entries are added first and dynamic ones second, and
                // Dictionary.Add throws ArgumentException if a command id occurs in both.
                if (this._cachedKeyBindings == null || this._cachedKeyBindings.Count == 0)
                {
                    this._cachedKeyBindings = new Dictionary<int, QuickKeyBinding>();

                    foreach (var keyValuePair in this.StaticKeyBindings)
                    {
                        this._cachedKeyBindings.Add(keyValuePair.Key, keyValuePair.Value);
                    }

                    foreach (var dynamic in this.DynamicKeyBindings)
                    {
                        this._cachedKeyBindings.Add(dynamic.Key, dynamic.Value);
                    }
                }


                return this._cachedKeyBindings;
            }

            set
            {
                if (value == null) throw new ArgumentNullException();

                // The assigned dictionary does not stay cached, because both setters below reset
                // _cachedKeyBindings to null. The next read therefore rebuilds a new merged
                // dictionary from the two halves.
                this._cachedKeyBindings = value;
                Dictionary<int, QuickKeyBinding> staticBindings = new Dictionary<int, QuickKeyBinding>();
                Dictionary<int, QuickKeyBinding> dynamicBindings = new Dictionary<int, QuickKeyBinding>();
                foreach (KeyValuePair<int, QuickKeyBinding> keyValuePair in this._cachedKeyBindings)
                {
                    bool isStatic = DynamicCommanIdHelper.IsStaticId(keyValuePair.Key);
                    if (isStatic)
                        staticBindings.Add(keyValuePair.Key, keyValuePair.Value);
                    else
                        dynamicBindings.Add(keyValuePair.Key, keyValuePair.Value);
                }

                this.StaticKeyBindings = staticBindings;
                this.DynamicKeyBindings = dynamicBindings;
            }
        }

        public IDictionary<int, QuickKeyBinding> StaticKeyBindings
        {
            get
            {
                return base.KeyBindingsByCommandId;
            }

            private set
            {
                // Clearing the merged cache first stops KeyBindingsByCommandId from returning
                // bindings that predate this assignment.
                this._cachedKeyBindings = null;
                base.KeyBindingsByCommandId = value;
            }
        }

        public IDictionary<int, QuickKeyBinding> DynamicKeyBindings
        {
            get
            {
                // Rebuilt from CustomCycleLookup when null or empty. Each cycle becomes an enabled
                // binding keyed by its ExcelCommandId, and a later cycle with the same id
                // overwrites an earlier one.
                if (this._cachedDynamicKeyBindings == null || this._cachedDynamicKeyBindings.Count == 0)
                {
                    this._cachedDynamicKeyBindings = new Dictionary<int, QuickKeyBinding>();
                    var customCycleLookup = CustomCycleLookup.Instance;
                    var duplicateKeyAssigned = false;
                    foreach (var entry in customCycleLookup)
                    {
                        var cycle = entry.Value;
                        // The |= operator keeps checking every cycle after the first clash. For
                        // example, if only the second of three cycles clashes, the flag is still
                        // true after the third.
                        duplicateKeyAssigned |= CheckForDuplicateCustomCycleBinding(cycle);

                        var cycleBinding = new QuickKeyBinding()
                        {
                            CommandId = cycle.ExcelCommandId,
                            CommandName = cycle.Name,
                            KeyMask = cycle.KeyMask,
                            Enabled = true
                        };

                        this._cachedDynamicKeyBindings[cycle.ExcelCommandId] = cycleBinding;
                    }

                    if (duplicateKeyAssigned)
                    {
                        this.SaveKeyBindingListToIsolatedStorage();
                    }
                }


                return this._cachedDynamicKeyBindings;
            }

            private set
            {
                this._cachedKeyBindings = null;
                this._cachedDynamicKeyBindings = value;
                // Also hands the new dynamic bindings to CustomCycleLookup, so the cycle data and
                // this cache stay in step.
                CustomCycleLookup.Instance.UpdateKeyBindings(this._cachedDynamicKeyBindings);
            }
        }

        /// <summary>
        /// Returns true when a static binding already used the cycle's key mask. That binding's
        /// mask is reset to KeyCombination.EmptyKeyMask, so the custom cycle keeps the key. A mask
        /// of "-" is never checked, and only a command id above zero counts as a match.
        /// </summary>
        private bool CheckForDuplicateCustomCycleBinding(CustomFormatCycle cycle)
        {
            bool duplicateBinding = false;
            if (cycle.KeyMask != "-")
            {
                var commandId = CoreSettings.Instance.GetQuickKeyCommandID(this.StaticKeyBindings, cycle.KeyMask);
                if (commandId > 0)
                {
                    this.StaticKeyBindings[commandId].KeyMask = KeyCombination.EmptyKeyMask;
                    duplicateBinding = true;
                }
            }

            return duplicateBinding;
        }

        public void InvalidateDynamicQuickkeys()
        {
            // Unlike InvalidateBindings, this clears only the two local caches and leaves the
            // restricted keys and base-class state alone.
            this._cachedDynamicKeyBindings = null;
            this._cachedKeyBindings = null;
        }

        public override void InvalidateBindings()
        {
            this._cachedDynamicKeyBindings = null;
            this._cachedKeyBindings = null;
            this._restrictedQuickKeys = null;
            base.InvalidateBindings();
        }
    }
}
