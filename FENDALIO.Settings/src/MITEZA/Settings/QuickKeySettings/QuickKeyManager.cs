/*
 * Base class for per-application quick-key managers. It loads key bindings from settings storage
 * through OfficeSettingsHelper, offers missing entries from a default JSON resource, and marks
 * each binding enabled or disabled from a cached restricted-command set. The bindings are cached
 * by command id and by command name. Full saves go through the KeyBindingsByCommandId setter or
 * the save methods; they serialize the list with a fixed version and the current time, then raise
 * KeyBindingsUpdated. InvalidateBindings drops all three caches so the next read reloads and
 * re-derives them, and subclasses supply the storage keys and command-id sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using MITEZA.Settings;
using Newtonsoft.Json;

namespace MITEZA.Settings.QuickKeySettings
{
	public abstract class QuickKeyManager
	{
		/// <summary>
		/// Static, so one lock is shared by every manager instance, Word and PowerPoint alike. In
		/// this class it guards the by-id cache and InvalidateBindings.
		/// </summary>
		protected static readonly object _syncLock = new object();
		private const string QUICKKEY_DELIMITER = " ";
		private const string BINDINGS_VERSION = "1.00";
		private const int MAX_RECENT_ITEMS = 25;
		public static readonly HashSet<System.Windows.Forms.Keys> InvalidKeys;
		public static readonly HashSet<System.Windows.Forms.Keys> ModifierKeys;

		private IDictionary<int, QuickKeyBinding> _keyBindingsByCommandId = new Dictionary<int, QuickKeyBinding>();
		private Dictionary<string, QuickKeyBinding> _keyBindingsByCommandName;
		private bool _keyBindingsNeedConversion;
		protected HashSet<int> _restrictedQuickKeys;
		private LinkedList<int> _recentCommandIds;

		protected abstract string DefaultBindingStorageIdentifier { get; }

		protected abstract string KeyBindingStorageIdentifier { get; }

		protected abstract string FavoriteKeysStorageIdentifier { get; }

		protected abstract HashSet<int> UnprotectedNativeCommandIds { get; }
		protected abstract HashSet<int> ChartingSpecificQuickKeys { get; }
		protected abstract HashSet<int> MELMEFENSpecificQuickKeys { get; }
		protected abstract HashSet<int> DeletedQuickKeys { get; }
		protected abstract HashSet<int> VersionSpecificKeys { get; }

		static QuickKeyManager()
		{
			InvalidKeys = GetInvalidKeys();
			ModifierKeys = GetModifierKeys();
		}

		private static HashSet<System.Windows.Forms.Keys> GetInvalidKeys()
		{
			return new HashSet<System.Windows.Forms.Keys>()
			{
				System.Windows.Forms.Keys.Tab,
				System.Windows.Forms.Keys.Return, // Found in enum as Create2
				System.Windows.Forms.Keys.Space,
				System.Windows.Forms.Keys.Clear,
				System.Windows.Forms.Keys.Apps,
				System.Windows.Forms.Keys.Escape,
				System.Windows.Forms.Keys.Capital,
				System.Windows.Forms.Keys.Play,
				System.Windows.Forms.Keys.IMEConvert,
				System.Windows.Forms.Keys.IMENonconvert,
				System.Windows.Forms.Keys.LWin,
				System.Windows.Forms.Keys.RWin,
				System.Windows.Forms.Keys.Print,
				System.Windows.Forms.Keys.Snapshot, // Found in enum as PrintScreen
				System.Windows.Forms.Keys.Scroll,
				System.Windows.Forms.Keys.Pause,
				System.Windows.Forms.Keys.Divide,
				System.Windows.Forms.Keys.Multiply,
				System.Windows.Forms.Keys.Subtract,
				System.Windows.Forms.Keys.Add,
				System.Windows.Forms.Keys.Decimal,
				System.Windows.Forms.Keys.NumLock,
				System.Windows.Forms.Keys.NumPad0,
				System.Windows.Forms.Keys.NumPad1,
				System.Windows.Forms.Keys.NumPad2,
				System.Windows.Forms.Keys.NumPad3,
				System.Windows.Forms.Keys.NumPad4,
				System.Windows.Forms.Keys.NumPad5,
				System.Windows.Forms.Keys.NumPad6,
				System.Windows.Forms.Keys.NumPad7,
				System.Windows.Forms.Keys.NumPad8,
				System.Windows.Forms.Keys.NumPad9
			};
		}

		private static HashSet<System.Windows.Forms.Keys> GetModifierKeys()
		{
			return new HashSet<System.Windows.Forms.Keys>()
			{
				System.Windows.Forms.Keys.Control,
				System.Windows.Forms.Keys.ControlKey,
				System.Windows.Forms.Keys.LControlKey,
				System.Windows.Forms.Keys.RControlKey,
				System.Windows.Forms.Keys.Alt,
				System.Windows.Forms.Keys.LMenu,
				System.Windows.Forms.Keys.RMenu,
				System.Windows.Forms.Keys.Menu,
				System.Windows.Forms.Keys.Shift,
				System.Windows.Forms.Keys.ShiftKey,
				System.Windows.Forms.Keys.LShiftKey,
				System.Windows.Forms.Keys.RShiftKey,
			};
		}

		/// <summary>
		/// Parses and reformats a stored mask. For example, "CS-F5" with delimiter " " and
		/// shouldFormat true gives the parts Ctrl, Shift and F5. A null or whitespace mask throws
		/// from the KeyCombination constructor.
		/// </summary>
		public static string GetParsedAndFormattedKeyCombination(string combination, string stringDelimiter, bool shouldFormat, bool IgnoreUNASSIGNED)
		{
			KeyCombination parsedCombination = new KeyCombination(combination);
			var keyCombFormatter = new KeyCombinationFormatter(shouldFormat, stringDelimiter, IgnoreUNASSIGNED);
			return keyCombFormatter.Format(parsedCombination);
		}

		private string UpdateKeyBindingsState(QuickKeyBindings currentBindingsObject, Dictionary<int,QuickKeyBinding> defaultBindings)
		{
			// need to capture an updated LastModified date for bindings if anything changed so that downstream non-addin-origin dependencies can refresh as needed
			if (currentBindingsObject.UpdateBindings(defaultBindings))
			{
				// Update the isolated storage if anything changed
				OfficeSettingsHelper.SetItemValueInStorage(KeyBindingStorageIdentifier, JsonUtilities.ToJson(currentBindingsObject, removeEmptyElements: true));
			}

			return null;
		}

		public virtual IDictionary<int, QuickKeyBinding> KeyBindingsByCommandId
		{
			get
			{
				lock (_syncLock)
				{
					// An empty dictionary counts as not loaded, so if storage holds no bindings,
					// every read goes back to disk.
					if (_keyBindingsByCommandId == null || _keyBindingsByCommandId.Count == 0)
						_keyBindingsByCommandId = GetKeyBindingsFromDisk();

					return _keyBindingsByCommandId;
				}
			}
			set
			{
				// The new dictionary replaces the cache as given and is saved at once.
				// KeyBindingsUpdated handlers run inside the lock, on the setting thread.
				if (value == null)
					throw new ArgumentNullException();

				lock (_syncLock)
				{
					_keyBindingsByCommandId = value;

					// Invalidate cache so that bindings by name are derived from the new bindings off the bat
					_keyBindingsByCommandName = null;

					// I feel like these lines belong in a helper class, but this is the only place we use it
					SaveKeyBindingListToIsolatedStorage(_keyBindingsByCommandId.Values.ToList());
				}
			}
		}

		public Dictionary<string, QuickKeyBinding> KeyBindingsByCommandName
		{
			get
			{
				// Derived from the by-id map without taking the lock. Dictionary.Add throws
				// ArgumentException if two bindings share a command name.
				if (_keyBindingsByCommandName == null || _keyBindingsByCommandName.Count == 0)
				{
					_keyBindingsByCommandName = new Dictionary<string, QuickKeyBinding>();
					foreach (var binding in KeyBindingsByCommandId.Values)
					{
						_keyBindingsByCommandName.Add(binding.CommandName, binding);
					}
				}

				return _keyBindingsByCommandName;
			}
		}

		public bool KeyBindingsNeedConversion()
		{
			// Prime the pump
			_keyBindingsNeedConversion = false;

			// The flag is set only by GetKeyBindingsFromDisk, so this returns true only when the
			// read below triggers a load. With bindings already cached, it returns false.
			var bindings = this.KeyBindingsByCommandId;

			return _keyBindingsNeedConversion;
		}

		public QuickKeyBindings GetDefaultKeyBindings()
		{
			// Reads the resource named by DefaultBindingStorageIdentifier on every call; nothing
			// is cached.
			var defaultBindingsString = CoreSettings.GetResourceAsString(DefaultBindingStorageIdentifier);
			var defaultBindings = JsonConvert.DeserializeObject<QuickKeyBindings>(defaultBindingsString);

			return defaultBindings;
		}

		public QuickKeyBindings GetKeyBindings()
		{
			var bindingsString = OfficeSettingsHelper.GetItemValueFromStorage(KeyBindingStorageIdentifier);
			// Assumes the storage item holds a serialized bindings object. AddMissingKeyBindings
			// is given the defaults, and the result is written back only when it returns true.
			var currentBindings = JsonConvert.DeserializeObject<QuickKeyBindings>(bindingsString);
			var defaultBindings = GetDefaultKeyBindings();

			var isUpdated = currentBindings.AddMissingKeyBindings(defaultBindings);
			if (isUpdated)
			{
				// Update the isolated storage with the updated state if anything changed
				OfficeSettingsHelper.SetItemValueInStorage(KeyBindingStorageIdentifier, JsonUtilities.ToJson(currentBindings, removeEmptyElements: true));
			}

			return currentBindings;
		}

		public Dictionary<int, QuickKeyBinding> GetKeyBindingsFromDisk()
		{
			var keyBindings = GetKeyBindings();

			Dictionary<int, QuickKeyBinding> bindingsByCommandId;
			// A false return from TryGetCommandIdMap is recorded for KeyBindingsNeedConversion.
			// Every binding in the output map then has its Enabled flag recomputed.
			_keyBindingsNeedConversion = !keyBindings.TryGetCommandIdMap(out bindingsByCommandId);
			SetEnabledState(bindingsByCommandId, this.RestrictedQuickKeys);

			return bindingsByCommandId;
		}

		public void SaveKeyBindingListToIsolatedStorage(List<QuickKeyBinding> bindingsList)
		{
			// Saves only and leaves the caches untouched; the KeyBindingsByCommandId setter
			// updates the cache before calling this.
			QuickKeyBindings mappingObject = new QuickKeyBindings();
			{
				mappingObject.LastModified = DateTime.Now;
				mappingObject.BindingsList = bindingsList;
				mappingObject.Version = BINDINGS_VERSION;
			};

			OfficeSettingsHelper.SetItemValueInStorage(KeyBindingStorageIdentifier, JsonUtilities.ToJson(mappingObject, removeEmptyElements: true));

			// This is only called when bindings are changed: On key binding import, on Save from CustomizeKeyboard window & when resetting bindings
			SignalKeyBindingUpdated();
		}

		public void SaveKeyBindingListToIsolatedStorage()
		{
			// Reads the cache field directly rather than the property, so it saves whatever is
			// currently loaded and needs the cache to be filled. After InvalidateBindings the
			// field is null.
			QuickKeyBindings mappingObject = new QuickKeyBindings();
			{
				mappingObject.LastModified = DateTime.Now;
				mappingObject.BindingsList = _keyBindingsByCommandId.Values.ToList();
				mappingObject.Version = BINDINGS_VERSION;
			};

			OfficeSettingsHelper.SetItemValueInStorage(KeyBindingStorageIdentifier, JsonUtilities.ToJson(mappingObject, removeEmptyElements: true));

			// This is only called when bindings are changed: On key binding import, on Save from CustomizeKeyboard window & when resetting bindings
			SignalKeyBindingUpdated();
		}

		public event VoidEventHandler KeyBindingsUpdated;

		private void SignalKeyBindingUpdated()
		{
			// Handlers run synchronously on the saving thread; with no subscribers, nothing
			// happens.
			KeyBindingsUpdated?.Invoke();
		}

		public HashSet<string> GetDefaultNativeKeyMasks()
		{
			// A HashSet, so two native commands with the same default mask produce one entry.
			HashSet<string> keyMasksForNativeCommands = new HashSet<string>();
			var bindingsObject = GetDefaultKeyBindings();
			foreach (var binding in bindingsObject.BindingsList)
			{
				var commandId = binding.CommandId;
				if (UnprotectedNativeCommandIds.Contains(commandId))
				{
					keyMasksForNativeCommands.Add(binding.KeyMask);
				}
			}

			return keyMasksForNativeCommands;
		}

		// For key binding import
		protected string UnMaskedKeys(string KeyMask)
		{
			// Display text for a stored mask, with parts joined by a space and the unassigned
			// caption left out. For example, "C-" gives just "Ctrl", and "-" gives no parts at
			// all.
			return GetParsedAndFormattedKeyCombination(KeyMask, QUICKKEY_DELIMITER, true, true);
		}

		private bool IsChartingUser(UserProfile currentUser)
		{
			var isChartingUser = false;

			// A null profile counts as not a charting user, so the charting commands are
			// restricted for it.
			if (currentUser != null && currentUser.IsValidChartingProfile())
			{
				isChartingUser = true;
			}

			return isChartingUser;
		}

		private bool GetQuickKeyEnabledState(int commandId, HashSet<int> restrictedQuickKeys)
		{
			var enabled = true; // Default to true
			// A command is disabled if it is restricted for this user or is in the subclass's
			// deleted set. Every other command is enabled, even one that was disabled before.
			if (restrictedQuickKeys.Contains(commandId) || this.DeletedQuickKeys.Contains(commandId))
			{
				enabled = false;
			}
			return enabled;
		}

		private void SetEnabledState(IDictionary<int, QuickKeyBinding> bindingsMap, HashSet<int> restrictedQuickKeys)
		{
			foreach (var binding in bindingsMap.Values)
			{
				binding.Enabled = GetQuickKeyEnabledState(binding.CommandId, restrictedQuickKeys);
			}
		}

		public virtual HashSet<int> RestrictedQuickKeys
		{
			get
			{
				if (_restrictedQuickKeys == null)
				{
					// Built once and cached until InvalidateBindings. Charting users start from an
					// empty set and others from the subclass's charting set. MELMEFEN-specific ids
					// are then added for users who are not valid MELMEFEN users, and
					// version-specific ids are added for everyone. The user profile is read only
					// here, so a profile change takes effect only after invalidation.
					_restrictedQuickKeys = IsChartingUser(CoreSettings.Instance.CurrentUserProfile)
						? new HashSet<int>()
						: ChartingSpecificQuickKeys;

					if (!CoreSettings.Instance.IsValidMELMEFENUser)
						_restrictedQuickKeys.UnionWith( MELMEFENSpecificQuickKeys);

					_restrictedQuickKeys.UnionWith(VersionSpecificKeys);
				}
				return _restrictedQuickKeys;
			}
		}

		public virtual void InvalidateBindings()
		{
			lock (_syncLock)
			{
				// The restricted set is cleared too, so user-dependent restrictions are recomputed
				// on the next load.
				_keyBindingsByCommandId = null;
				_keyBindingsByCommandName = null;
				_restrictedQuickKeys = null;
			}
		}

		public virtual Dictionary<string, string> QuickKeys
		{
			get
			{
				Dictionary<string, string> quickKeys = new Dictionary<string, string>();
				// Keys are command ids as strings and values are display text from UnMaskedKeys;
				// reading this may trigger a load from disk.
				foreach (var command in this.KeyBindingsByCommandId)
					quickKeys.Add(command.Value.CommandId.ToString(), UnMaskedKeys(command.Value.KeyMask));

				return quickKeys;
			}
		}

		public Dictionary<int, bool> FavoriteQuickKeys
		{
			get
			{
				// Read and parsed from storage on every access, with no cache; the setter writes
				// the whole dictionary back.
				var favoritesJson = OfficeSettingsHelper.GetItemValueFromStorage(FavoriteKeysStorageIdentifier);
				var favoritesObject = JsonUtilities.ParseJson<Dictionary<int, bool>>(favoritesJson);

				return favoritesObject;
			}
			set
			{
				OfficeSettingsHelper.SetItemValueInStorage(FavoriteKeysStorageIdentifier, JsonUtilities.ToJson(value, removeEmptyElements: true));
			}
		}

		public LinkedList<int> RecentCommandIds
		{
			get
			{
				// Created lazily and kept only in memory, so recent commands are not persisted.
				if (_recentCommandIds == null)
				{
					_recentCommandIds = new LinkedList<int>();
				}

				return _recentCommandIds;
			}

		}

		public void AddRecentlyUsedQuickKey (int commandId)
		{
			// A most-recent-first list of at most 25 ids. Re-adding an id moves it to the front
			// without growing the list, and adding a 26th distinct id drops the oldest from the
			// end.
			RecentCommandIds.Remove(commandId);
			RecentCommandIds.AddFirst(commandId);

			if (RecentCommandIds.Count > MAX_RECENT_ITEMS)
			{
				RecentCommandIds.RemoveLast();
			}
		}

		public string GetFormattedString (int quickKeyId, bool shouldFormat, string stringDelimiter, bool IgnoreUNASSIGNED = false)
		{
			// The indexer throws KeyNotFoundException if quickKeyId has no binding.
			return GetParsedAndFormattedKeyCombination(this.KeyBindingsByCommandId[quickKeyId].KeyMask, stringDelimiter, shouldFormat, IgnoreUNASSIGNED);
		}

	}
}
