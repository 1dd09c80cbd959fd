/*
 * Exposes one Office application's quick-key setup to a UI layer, mostly as JSON strings. Bindings
 * from the abstract QuickKeyManager are merged with favorites, captions, categories and
 * descriptions from the derived class into QuickKey objects, then serialized. Edits come back as
 * JSON or ids, are applied to a copy of the binding dictionary, and are committed by assigning
 * that copy to QuickKeyBindings, which forwards to the manager. Events from the manager,
 * CoreSettings and CustomCycleLookup are re-raised as this adapter's own events; the constructor
 * subscribes and Dispose unsubscribes. Settings import/export, auto-backup and sharing calls
 * forward to singletons, and app-specific options are virtual members that throw
 * NotSupportedException unless overridden.
 */
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.PlatformInvoke;
using FENDALIO.QuickKeys.ManageConfiguration;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.SharedSettings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Keys = System.Windows.Forms.Keys;

namespace MITEZA.OfficeToolsManagerApi
{
    /// <summary>
    /// Derived classes supply the manager, the per-command maps and the default bindings;
    /// MergeAllQuickKeyInfo and most public members read those abstract members, so they must be
    /// usable before any public member is called.
    /// </summary>
    public abstract class OfficeToolsManagerAdapter :
        IOfficeToolsManagerAdapter, IDisposable
    {
        #region Variables
        /// <summary>
        /// Built once from the manager's modifier and invalid key sets; every search and
        /// recommendation below goes through this helper.
        /// </summary>
        private QuickKeySearch _quickKeySearchHelper;

        /// <summary>
        /// Command id that gets a fallback caption and description in MergeAllQuickKeyInfo when the
        /// client version is below version_2205.
        /// </summary>
        private const int ConditionalWrappingWithIfErrorCommandId = 19;
        /// <summary>
        /// Used both in the dialog filter and in the default export file name.
        /// </summary>
        private const string SettingsFileExtension = ".mi";
        /// <summary>
        /// First part of the default export name, for example OfficeSettings-&lt;profile
        /// folder&gt;-&lt;date&gt;.mi.
        /// </summary>
        private const string DefaultExportFilePrefix = "OfficeSettings";
        #endregion

        #region Constructor
        public OfficeToolsManagerAdapter()
        {
            _quickKeySearchHelper = new QuickKeySearch(
                MITEZA.Settings.QuickKeySettings.QuickKeyManager.ModifierKeys,
                MITEZA.Settings.QuickKeySettings.QuickKeyManager.InvalidKeys);

            // Each subscription here has a matching removal in Dispose; until Dispose runs, the
            // shared CoreSettings and CustomCycleLookup instances keep this adapter reachable
            // through these handlers.
            QuickKeyManager.KeyBindingsUpdated += PublishKeyBindingsUpdated;
            CoreSettings.Instance.SettingsImported += PublishSettingsImported;

            // Custom cycle key changes are raised through the same KeyBindingsUpdated event as
            // ordinary binding changes, so listeners cannot tell the two sources apart.
            CustomCycleLookup.Instance.KeyBindingsChanged += PublishKeyBindingsUpdated;
            CustomCycleLookup.Instance.CyclesChanged += RaiseCustomCyclesUpdated;
        }

        /// <summary>
        /// Created by the field initializer, which runs before the constructor body; Dispose clears
        /// it before disposing it.
        /// </summary>
        private PubSubSharedMemoryClipboard _settingsHaveImportedFlag = new PubSubSharedMemoryClipboard("VALVOTRA.OfficeTools.SettingsImported", 100L, 100L, 1000, SharedClipboardFormat.String);

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises event for when key bindings is updated
        /// </summary>
        public event VoidEventHandler KeyBindingsUpdated;
        /// <summary>
        /// Raised by SetFavorite with the caller's QuickKey JSON wrapped in JsonEventArgs.
        /// </summary>
        public event EventHandler QuickKeyFavoriteStatusChanged;
        public event VoidEventHandler SettingsImported;
        /// <summary>
        /// Raised with this adapter as sender and EventArgs.Empty whenever CustomCycleLookup
        /// reports that its cycles changed.
        /// </summary>
        public event EventHandler CustomCyclesUpdated;

        /// <summary>
        /// Does nothing when no handler is attached; the same null check guards the other two
        /// publish methods.
        /// </summary>
        private void RaiseCustomCyclesUpdated()
        {
            if (CustomCyclesUpdated != null)
            {
                CustomCyclesUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called to raise the KeyBindingsUpdated event
        /// </summary>
        private void PublishKeyBindingsUpdated()
        {
            if (KeyBindingsUpdated != null)
            {
                KeyBindingsUpdated();
            }
        }

        private void PublishSettingsImported()
        {
            if (SettingsImported != null)
            {
                SettingsImported();
            }
        }
        #endregion

        #region Disposing
        /// <summary>
        /// Removes exactly the four handlers added in the constructor, then releases the
        /// shared-memory object.
        /// </summary>
        public void Dispose()
        {
            QuickKeyManager.KeyBindingsUpdated -= PublishKeyBindingsUpdated;
            CoreSettings.Instance.SettingsImported -= PublishSettingsImported;
            CustomCycleLookup.Instance.KeyBindingsChanged -= PublishKeyBindingsUpdated;
            CustomCycleLookup.Instance.CyclesChanged -= RaiseCustomCyclesUpdated;

            if (_settingsHaveImportedFlag != null)
            {
                _settingsHaveImportedFlag.Clear();
                _settingsHaveImportedFlag.Dispose();
            }
        }
        #endregion

        #region Quick Keys Properties

        /// <summary>
        /// Returns the list of enabled QuickKeys
        /// </summary>
        public string QuickKeys
        {
            get
            {
                // The list is rebuilt and serialized on every read, so each read reflects the
                // manager's current bindings.
                return JsonUtilities.ToJson(GetQuickKeys());
            }
        }

        /// <summary>
        /// Builds a new QuickKey for each enabled binding, in the enumeration order of
        /// QuickKeyBindings.Values. Disabled bindings are left out, so every caller that starts
        /// from this list (search, export, recommendations, UnAssignQuickKeys, UnAssignQuickKey)
        /// sees only enabled keys.
        /// </summary>
        public List<QuickKey> GetQuickKeys()
        {
            List<QuickKey> allQuickKeys = new List<QuickKey>();

            //Generating Quick Key Details from Full Key binding set and  FavoriteQuickKeys

            var allQuickKeyBindings = this.QuickKeyBindings.Values;
            // Favorites and the category map are read once here and reused for every merge in the
            // loop.
            var favoriteQuickKeys = this.QuickKeyManager.FavoriteQuickKeys;
            var commandIdToCategoryMap = this.CommandIdToCategoryMap;

            foreach (var binding in allQuickKeyBindings)
            {
                //Filtering out the disabled quickKeys
                if (binding.Enabled)
                {
                    QuickKey quickKey = MergeAllQuickKeyInfo(binding, favoriteQuickKeys, commandIdToCategoryMap);
                    allQuickKeys.Add(quickKey);
                }
            }

            return allQuickKeys;
        }

        /// <summary>
        /// Looks the binding up by command name; a disabled binding counts as a miss. On a miss the
        /// out value is the empty string, not null.
        /// </summary>
        public bool TryGetStaticQuickKeyByName(string name, out string quickKeyJson)
        {
            // get match for command name
            QuickKeyBinding binding;
            if (this.QuickKeyManager.KeyBindingsByCommandName.TryGetValue(name, out binding) && binding.Enabled)
            {
                // generate json string
                Dictionary<int, bool> favoriteQuickKeys = this.QuickKeyManager.FavoriteQuickKeys;
                Dictionary<int, QuickKeyCategoryIds> commandIdToCategoryMap = this.CommandIdToCategoryMap;
                QuickKey quickKey = this.MergeAllQuickKeyInfo(binding, favoriteQuickKeys, commandIdToCategoryMap);
                quickKeyJson = JsonUtilities.ToJson(quickKey);
                return true;
            }

            quickKeyJson = string.Empty;
            return false;
        }

        public HashSet<Keys> InvalidKeys
        {
            get
            {
                return MITEZA.Settings.QuickKeySettings.QuickKeyManager.InvalidKeys;
            }
        }

        /// <summary>
        /// Govern the filter categories and their display order
        /// </summary>
        public string FilterCategories
        {
            get
            {
                List<QuickKeyCategoryIds> filterCategories = GetFilterCategories();
                // Remove Chart category if the current profile is not a valid charting profile
                var profile = CoreSettings.Instance.CurrentUserProfile;
                // A missing profile is treated like a non-charting one. List.Remove takes out only
                // the first ChartQuickKeys entry and does nothing if the derived list has none.
                if (profile == null || !profile.IsValidChartingProfile())
                {
                    filterCategories.Remove(QuickKeyCategoryIds.ChartQuickKeys);
                }
                return JsonUtilities.ToJson(filterCategories);
            }
        }

        /// <summary>
        /// Only the CommandId and IsFavorite of the parsed JSON are used; the other fields are
        /// ignored.
        /// </summary>
        public virtual void SetFavorite(string quickKeyJson)
        {
            QuickKey quickKey = JsonUtilities.ParseJson<QuickKey>(quickKeyJson);
            IDictionary<int, QuickKeyBinding> bindingsByCommandId = this.QuickKeyBindings;
            int commandId = quickKey.CommandId;

            // An id with no binding is ignored silently, and no event is raised.
            if (!bindingsByCommandId.ContainsKey(commandId))
            {
                return;
            }

            if (quickKey.IsFavorite)
            {
                // AddToFavorites uses Dictionary.Add, which throws ArgumentException if the id is
                // already a favorite; RemoveFromFavorites does nothing for an id that is not one.
                AddToFavorites(commandId);
            }
            else
            {
                RemoveFromFavorites(commandId);
            }

            // The event carries the caller's JSON as received, not a re-serialized QuickKey.
            OnQuickKeyFavoriteStatusChanged(quickKeyJson);
            return;
        }

        /// <summary>
        /// Searches the list the caller passes in rather than the current bindings; keyCode is cast
        /// straight to Keys and the excluded keys arrive as JSON.
        /// </summary>
        public string SearchQuickKeys(string listOfQuickKeysToSearchJson, string searchTerm, int keyCode, string excludedKeysJson)
        {
            List<QuickKey> listOfQuickKeysToSearch = JsonUtilities.ParseJson<List<QuickKey>>(listOfQuickKeysToSearchJson);
            Keys nextKey = (Keys)keyCode;
            HashSet<Keys> excludedKeys = JsonUtilities.ParseJson<HashSet<Keys>>(excludedKeysJson);

            return JsonUtilities.ToJson(_quickKeySearchHelper.Search(listOfQuickKeysToSearch, searchTerm, nextKey, excludedKeys));
        }

        /// <summary>
        /// Translates a virtual key code into text using an all-zero 256-byte key state, so no
        /// modifier key counts as held. The call's return value is ignored and whatever was written
        /// into the builder is returned.
        /// </summary>
        public string ToUnicode(int keyCode)
        {
            const uint NoActiveMenu = 0;
            StringBuilder unicodeStringBuilder = new StringBuilder(256);
            byte[] keyboardState = new byte[256];
            User32.ToUnicode((uint)keyCode, NoActiveMenu, keyboardState, unicodeStringBuilder, unicodeStringBuilder.Capacity, 0);
            return unicodeStringBuilder.ToString();
        }

        public string GetRecommendedKeyCombinations(string commandName, int maxResultsToReturn)
        {
            List<QuickKey> listOfQuickKeysToSearch = GetQuickKeys();
            // Candidate characters are the upper-cased characters of the name in order, for
            // example "Paste" gives P, A, S, T, E; a null name throws NullReferenceException.
            char[] remainingCharcters = commandName.ToUpper().ToCharArray();

            return JsonUtilities.ToJson(_quickKeySearchHelper.GetRecommendedKeysCombinations(listOfQuickKeysToSearch, remainingCharcters, maxResultsToReturn));
        }

        public string SearchKeyCombination(int keyCode)
        {
            List<QuickKey> listOfQuickKeysToSearch = GetQuickKeys();
            Keys nextKey = (Keys)keyCode;
            // The pressed key is the only member of the excluded set passed to the helper.
            HashSet<Keys> excludedKeys = new HashSet<Keys>()
            {
                nextKey
            };

            return JsonUtilities.ToJson(_quickKeySearchHelper.SearchAvailableCombinations(listOfQuickKeysToSearch, excludedKeys, true));
        }

        public string AssignQuickKey(int quickKeyId, string keyMask)
        {
            // Wraps one assignment in MultiAssignQuickKey and round-trips its JSON to return only
            // the first displaced quick key; with no conflict FirstOrDefault yields null and that
            // null is what gets serialized.
            return JsonUtilities.ToJson(JsonUtilities.ParseJson<List<QuickKey>>(MultiAssignQuickKey(new Dictionary<int, string>() { { quickKeyId, keyMask } })).FirstOrDefault());
        }

        /// <summary>
        /// Applies several id-to-mask assignments together and returns, as JSON, the enabled quick
        /// keys that lost their mask to one of the new masks. The working dictionary holds the same
        /// QuickKeyBinding objects the getter returned, so the KeyMask writes below change those
        /// objects, and assigning the dictionary back commits the set. Each id in newAssignments
        /// needs an existing binding, or the indexer throws KeyNotFoundException.
        /// </summary>
        public string MultiAssignQuickKey(Dictionary<int, string> newAssignments)
        {
            // Before we make the assignment we need to check if this key combo is already assigned
            // and if so we need to unassign it (we dont have no code to handle double assignments).
            Dictionary<int, QuickKeyBinding> _allBindings = new Dictionary<int, QuickKeyBinding>(this.QuickKeyBindings);

            //unassign quickKeys being changed. We are reassigning those below
            foreach (int commandId in newAssignments.Keys)
            {
                // Clearing the commands being reassigned first keeps them out of the conflict
                // scan, so a command is never reported as displaced by its own new mask. Example:
                // giving mask M to command 5 while 9 holds M clears 9 and reports it; if 5 already
                // held M, nothing is reported.
                _allBindings[commandId].KeyMask = MITEZA.Settings.QuickKeySettings.KeyCombination.EmptyKeyMask;
            }

            //Find quickKeyBindings which needs to be unassigned because of the conflict with the new assignments
            HashSet<string> toUnassign = new HashSet<string>(newAssignments.Values.Where(mask => mask != MITEZA.Settings.QuickKeySettings.KeyCombination.EmptyKeyMask));
            List<QuickKey> unassignedQuickKeyList = new List<QuickKey>();
            foreach (QuickKeyBinding binding in _allBindings.Values)
            {
                Dictionary<int, bool> favorites = this.QuickKeyManager.FavoriteQuickKeys;
                Dictionary<int, QuickKeyCategoryIds> categoryMap = this.CommandIdToCategoryMap;

                // Only bindings whose current mask equals one of the new masks are changed; the
                // favorites and category map are needed just to build QuickKey objects for those.
                if (!toUnassign.Contains(binding.KeyMask))
                {
                    continue;
                }

                binding.KeyMask = MITEZA.Settings.QuickKeySettings.KeyCombination.EmptyKeyMask;
                // Disabled bindings lose their mask too but are not reported, in line with
                // GetQuickKeys hiding them.
                if (binding.Enabled)
                {
                    QuickKey quickKey = MergeAllQuickKeyInfo(binding, favorites, categoryMap);
                    unassignedQuickKeyList.Add(quickKey);
                }
            }

            // New masks are written last so the clearing pass cannot wipe them; two ids given the
            // same mask in one call both keep it.
            foreach (KeyValuePair<int, string> assignment in newAssignments)
            {
                _allBindings[assignment.Key].KeyMask = assignment.Value;
            }

            // MUST Set this after all the items above or the setter wont have the items correctly
            this.QuickKeyBindings = _allBindings;

            return JsonUtilities.ToJson(unassignedQuickKeyList);
        }

        /// <summary>
        /// Replaces whole binding objects by id on a copy and then commits the copy; ids without an
        /// existing binding are skipped rather than added.
        /// </summary>
        private void UpdateQuickKeyBinding(Dictionary<int, QuickKeyBinding> newBindings)
        {
            Dictionary<int, QuickKeyBinding> _allBindings = new Dictionary<int, QuickKeyBinding>(this.QuickKeyBindings);

            foreach (KeyValuePair<int, QuickKeyBinding> update in newBindings)
            {
                if (_allBindings.ContainsKey(update.Key)) _allBindings[update.Key] = update.Value;
            }

            this.QuickKeyBindings = _allBindings;
        }

        public string GetDefaultKeyBinding(int quickKeyId)
        {
            QuickKeyBinding binding;

            // Without a default binding the mask "-" is used; the helper then looks that mask up
            // among the current enabled quick keys, and its answer is returned as JSON.
            if (DefaultKeyBindings.TryGetValue(quickKeyId, out QuickKeyBinding value))
            {
                binding = value;
            }
            else
            {
                binding = new QuickKeyBinding()
                {
                    CommandId = quickKeyId,
                    KeyMask = "-"
                };
            }
            return JsonUtilities.ToJson(_quickKeySearchHelper.GetCurrentAssignment(GetQuickKeys(), binding.KeyMask));
        }

        private List<int> GetAllIds(List<QuickKey> searchResults)
        {
            List<int> ids = new List<int>();

            foreach (QuickKey quickKey in searchResults)
            {
                ids.Add(quickKey.CommandId);
            }

            return ids;
        }

        /// <summary>
        /// Changes the dictionary in place, then assigns it back so the manager's FavoriteQuickKeys
        /// setter runs with the updated set; RemoveFromFavorites follows the same read-modify-write
        /// order.
        /// </summary>
        private void AddToFavorites(int quickKeyId)
        {
            Dictionary<int, bool> favorites = this.QuickKeyManager.FavoriteQuickKeys;
            favorites.Add(quickKeyId, true);
            this.QuickKeyManager.FavoriteQuickKeys = favorites;
        }

        private void RemoveFromFavorites(int quickKeyId)
        {
            Dictionary<int, bool> favorites = this.QuickKeyManager.FavoriteQuickKeys;
            favorites.Remove(quickKeyId);
            this.QuickKeyManager.FavoriteQuickKeys = favorites;
        }

        /// <summary>
        /// Starts from a QuickKey built from the binding and fills in display fields. Static ids
        /// take caption, category, descriptions and the settings flag from the derived class's
        /// maps, each with a fallback when the id is missing; any other id is treated as custom,
        /// captioned with its command name, and always marked as having settings. Favorite status
        /// comes from key presence in favorites, not from the stored bool.
        /// </summary>
        private QuickKey MergeAllQuickKeyInfo(QuickKeyBinding binding, Dictionary<int, bool> favorites, Dictionary<int, QuickKeyCategoryIds> categoryMap)
        {
            QuickKey quickKey = new QuickKey(binding);
            int commandId = binding.CommandId;

            if (DynamicCommanIdHelper.IsStaticId(commandId))
            {
                bool _CommandIdToCategoryMapContainsKey = categoryMap.ContainsKey(commandId);
                quickKey.Caption = this.CommandIdToCaption.ContainsKey(commandId) ? this.CommandIdToCaption[commandId] : "";
                // A static command with no category mapping is shown as ObleVia with the
                // Productivity caption.
                quickKey.Category = _CommandIdToCategoryMapContainsKey ? categoryMap[commandId] : QuickKeyCategoryIds.ObleVia;
                quickKey.CategoryCaption = _CommandIdToCategoryMapContainsKey ? this.CategoryFlagToCaption(categoryMap[commandId]) : ResourceStrings.OfficeToolsManager_Category_Productivity;
                quickKey.Description = this.CommandIdToDescriptionMap.ContainsKey(commandId) ? this.CommandIdToDescriptionMap[commandId] : "";
                quickKey.ShortDescription = this.CommandIdToShortDescriptionMap.ContainsKey(commandId) ? this.CommandIdToShortDescriptionMap[commandId] : string.Empty;
                quickKey.IsFavorite = favorites.ContainsKey(commandId);
                quickKey.HasSettings = this.QuickKeysWithSettings.Contains(commandId);

                // Runs after the map lookups, so for this command on an older client the resource
                // strings win over whatever the maps supplied.
                if (commandId == ConditionalWrappingWithIfErrorCommandId && CoreSettings.Instance.ObleViaClientVersion < CoreSettings.version_2205)
                {
                    quickKey.Caption = ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingwithIfError;
                    quickKey.Description = ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingwithIfErrorDesc;
                }
            }
            else // it's custom
            {
                quickKey.Caption = binding.CommandName;
                quickKey.Category = QuickKeyCategoryIds.Custom;
                quickKey.CategoryCaption = ResourceStrings.OfficeToolsManager_Category_Custom;
                quickKey.Description = ResourceStrings.Excel_OfficeToolsManager_CustomCycleDesc;
                quickKey.ShortDescription = "";
                quickKey.IsFavorite = favorites.ContainsKey(commandId);
                quickKey.HasSettings = true;
            }

            return quickKey;
        }

        /// <summary>
        /// Checks flags in a fixed order and returns the caption of the first one set, so a value
        /// combining flags gets a single caption: Cells together with Data gives the Cells caption.
        /// HasFlag is true when all bits of its argument are set in category, and a value matching
        /// none of these flags gives the empty string.
        /// </summary>
        protected string CategoryFlagToCaption(QuickKeyCategoryIds category)
        {
            string categoryFlagCaption = string.Empty;

            if (category.HasFlag(QuickKeyCategoryIds.Auditing))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Auditing;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Cells))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Cells;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.CopyPaste))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_CopyPaste;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Data))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Data;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Edit))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Edit;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Formatting))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Formatting;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Formulas))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Formulas;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Layout))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Layout;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Linking))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Linking;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Navigation))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Navigation;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Presentation))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Presentation;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Workbook))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Workbook;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Productivity))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Productivity;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.ChartQuickKeys))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Charting;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Favorites))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Filtering_Favorites;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.ContentLibrary))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_ContentLibrary;
            }
            else if (category.HasFlag(QuickKeyCategoryIds.Document))
            {
                categoryFlagCaption = ResourceStrings.OfficeToolsManager_Category_Document;
            }
            return categoryFlagCaption;
        }

        /// <summary>
        /// Finds the key through the serialized QuickKeys list, so a disabled or unknown id does
        /// nothing. The match is a deserialized copy; after its KeyCombination is set from the
        /// empty mask, that QuickKey object replaces the stored binding for the id. Unlike
        /// MultiAssignQuickKey, no other binding is cleared and nothing is reported.
        /// </summary>
        public void UnAssignQuickKey(int commandId)
        {
            var matchedQuickKeys = JsonUtilities.ParseJson<List<QuickKey>>(this.QuickKeys).
                                    FirstOrDefault(i => i.CommandId == commandId);

            if (matchedQuickKeys != null)
            {
                matchedQuickKeys.KeyCombination = new MITEZA.Settings.QuickKeySettings.KeyCombination(MITEZA.Settings.QuickKeySettings.KeyCombination.EmptyKeyMask);

                UpdateQuickKeyBinding(new Dictionary<int, QuickKeyBinding>() {
                        {
                            commandId,matchedQuickKeys
                        }
                });
            }

        }

        /// <summary>
        /// Builds one row per enabled quick key with id, caption, category caption, description,
        /// application column and formatted shortcut, then hands the rows and the application type
        /// name to the exporter singleton.
        /// </summary>
        public virtual void ExportToExcel()
        {
            List<QuickKeyDetails> quickkéyDetailsList = new List<QuickKeyDetails>();
            // Casting to OfficeApplicationType and calling ToString gives the member name, or the
            // number itself for a value with no named member.
            string appType = ((OfficeApplicationType)this.OfficeApplicationType).ToString();

            foreach (QuickKey quickKey in this.GetQuickKeys())
            {
                // Bit 2 of the category marks a native command in the spreadsheet's application
                // column; every other category is listed as ObleVia.
                string application = ((int)quickKey.Category & 2) == 2 ? "Native" : "ObleVia";
                string shortcutKey = this.QuickKeyManager.GetFormattedString(quickKey.CommandId, true, " ", false);
                quickkéyDetailsList.Add(new QuickKeyDetails(quickKey.CommandId.ToString(), quickKey.Caption, quickKey.CategoryCaption, quickKey.Description, application, shortcutKey));
            }

            ExportQuickKeysToExcel.Instance.ExporttoExcel(quickkéyDetailsList, appType);
        }

        /// <summary>
        /// Resets every enabled, unprotected quick key in one MultiAssignQuickKey call: native keys
        /// go back to their default mask, the rest to the empty mask. Any exception, including
        /// KeyNotFoundException for a native key missing from DefaultKeyBindings, is caught and
        /// reported as false; true means the whole call completed.
        /// </summary>
        public bool UnAssignQuickKeys()
        {
            bool status = false;
            try
            {
                List<QuickKey> allQuickKeys = GetQuickKeys();
                Dictionary<int, string> quickKeyDictToUnassign = new Dictionary<int, string>();

                for (int i = 0; i < allQuickKeys.Count; i++)
                {
                    QuickKey quickKey = allQuickKeys[i];
                    if (quickKey.IsProtected) { continue; }
                    string unAssignedMask = MITEZA.Settings.QuickKeySettings.KeyCombination.EmptyKeyMask;
                    if (quickKey.IsNative)
                    {
                        unAssignedMask = DefaultKeyBindings[quickKey.CommandId].KeyMask;
                    }
                    quickKeyDictToUnassign.Add(quickKey.CommandId, unAssignedMask);
                }
                // Because native keys receive their default masks, any other binding currently
                // holding one of those masks, protected ones included, is cleared by the conflict
                // pass inside MultiAssignQuickKey.
                MultiAssignQuickKey(quickKeyDictToUnassign);
                status = true;
            }

            catch (Exception)
            {
                status = false;
            }

            return status;
        }

        public string GetAutoBackupFiles()
        {

            return AutoBackupSettingsInformation.Instance.GetBackUpFileInfoList();
        }

        /// <summary>
        /// The online shared setting is fetched only when the JSON carries no file path but does
        /// carry a shared-setting identifier; otherwise the action receives null. The raw JSON is
        /// stored in ImportAndExportInformation before the action executes, so it is already in
        /// place when the action runs.
        /// </summary>
        public void ImportSettingsFile(string IEInfoJson)
        {

            ImportingJsonInformation jsonInformation = JsonUtilities.ParseJson<ImportingJsonInformation>(IEInfoJson);
            SettingsInformation sharedSettingOnline = null;
            if (jsonInformation.ImportFilePath == null && jsonInformation.SharedSettingIdentifier != null)
            {
                sharedSettingOnline = SharedSettingsManager.Instance.GetSharedSettingByOid(jsonInformation.SharedSettingIdentifier);
            }

            ImportAndExportInformation.Instance.SetImportInformation(IEInfoJson);
            new ImportSettingsAutomationAction(sharedSettingOnline).Execute();
        }

        #region /* Public properties and methods */
        /// <summary>
        /// Gets/Sets the KeyBindings for this instance keyed by
        /// their command id.
        /// </summary>
        protected IDictionary<int, QuickKeyBinding> QuickKeyBindings
        {
            // Every write replaces the manager's whole dictionary; callers in this class copy,
            // modify and then assign, and MultiAssignQuickKey assigns only after all mask changes
            // are made.
            get
            {
                return this.QuickKeyManager.KeyBindingsByCommandId;
            }
            set
            {
                this.QuickKeyManager.KeyBindingsByCommandId = value;
            }
        }

        #region Font Size Tools
        /// <summary>
        /// Gets/Sets the number of points to increase the font size.
        /// </summary>
        public virtual int IncreaseFontSizeBy { get; set; }

        /// <summary>
        /// Gets/Sets the number of points to decrease the font size.
        /// </summary>
        public virtual int DecreaseFontSizeBy { get; set; }
        #endregion Font Size Tools

        #region Dynamic Zoom Tools
        /// <summary>
        /// Gets/Sets the number of percent to increase the zoom level.
        /// </summary>
        public virtual int IncreaseZoomBy { get; set; }

        /// <summary>
        /// Gets/Sets the number of percent to decrease the zoom level.
        /// </summary>
        public virtual int DecreaseZoomBy { get; set; }
        #endregion Dynamic Zoom Tools

        #endregion /* Public properties and methods */

        #region Properties

        public virtual string QuickKeySettings { get; set;}
        #endregion

        public virtual float IncreaseShapeSizeBy { get; set; }
        public virtual float DecreaseShapeSizeBy { get; set; }
        public List<int> RecentlyUsedQuickKeys
        {
            get
            {
                // ToList produces a new list on each read, so callers changing it do not alter the
                // manager's recent ids.
                return this.QuickKeyManager.RecentCommandIds.ToList<int>();
            }
        }

        /// <summary>
        /// Returns the list of recommended tools
        /// </summary>
        public string RecommendedTools
        {
            get
            {
                // Recommended ids that are disabled or have no binding are absent from the result,
                // and the order follows GetQuickKeys rather than the id set.
                HashSet<int> recommendedToolIds = GetRecommendedToolIds();
                List<QuickKey> allQuickKeys = GetQuickKeys();
                return JsonUtilities.ToJson(ExtractRecommendedTools(recommendedToolIds, allQuickKeys));
            }
        }

        private List<QuickKey> ExtractRecommendedTools(HashSet<int> recommendedToolIds, List<QuickKey> allQuickKeys)
        {
            List<QuickKey> resultQuickKeys = new List<QuickKey>();
            foreach (QuickKey quickKey in allQuickKeys)
            {
                int currentQuickKeyId = quickKey.CommandId;
                if (recommendedToolIds.Contains(currentQuickKeyId))
                {
                    resultQuickKeys.Add(quickKey);
                }
                // Stops once as many keys as ids have been collected; when some ids have no
                // enabled key the loop runs to the end, and an empty id set stops after the first
                // key with an empty result.
                if (resultQuickKeys.Count == recommendedToolIds.Count)
                {
                    break;
                }
            }

            return resultQuickKeys;
        }
        #endregion

        /// <summary>
        /// Throws NotSupportedException unless a derived adapter overrides it; the same pattern
        /// holds for the other throwing virtual members in this class.
        /// </summary>
        public virtual bool ValidateCustomNumberFormat(string customNumberFormat)
        {
            throw new NotSupportedException();
        }

        private void OnQuickKeyFavoriteStatusChanged(string quickKeyJson)
        {
            if (QuickKeyFavoriteStatusChanged != null)
            {
                QuickKeyFavoriteStatusChanged(this, new JsonEventArgs(quickKeyJson));
            }
        }

        public bool OpenImporExportDialog(bool isImport, out string fullFilePath)
        {
            // Passes string.Empty, so the dialog gets no initial directory of its own.
            return this.OpenImporExportDialog(isImport, string.Empty, out fullFilePath);
        }

        public bool OpenImporExportDialogFromAutoBackupDir(bool isImport, out string fullFilePath)
        {
            // Starts the dialog in the auto-backup storage location.
            return this.OpenImporExportDialog(isImport, AutoBackupSettingsInformation.Instance.StorageLocation, out fullFilePath);
        }

        #region Excel file operations

        /// <summary>
        /// Shows an open dialog for import or a save dialog for export, filtered to the settings
        /// extension and prefilled with the default export name in both cases. fullFilePath is set
        /// even when the user cancels; the return value, true only for DialogResult.OK, tells the
        /// caller whether to use it.
        /// </summary>
        public bool OpenImporExportDialog(bool isImport, string initialPath, out string fullFilePath)
        {
            FileDialog currentDialog;
            if (isImport)
            {
                currentDialog = new OpenFileDialog();
            }
            else
            {
                currentDialog = new SaveFileDialog();
            }

            // Only a non-empty path sets the initial folder, and RestoreDirectory then asks the
            // dialog to put the process's current directory back on close. A null path is not
            // equal to string.Empty, so it is assigned as well.
            if (initialPath != string.Empty)
            {
                currentDialog.InitialDirectory = initialPath;
                currentDialog.RestoreDirectory = true;
            }

            // With ".mi" this yields the filter Office Tools Settings File (*.mi)|*.mi.
            currentDialog.Filter = String.Format("Office Tools Settings File (*{0})|*{0}", SettingsFileExtension);

            currentDialog.FileName = GetDefaultExportFileName();

            DialogResult dialogResult = currentDialog.ShowDialog();
            fullFilePath = currentDialog.FileName;

            return dialogResult == DialogResult.OK;
        }

        public void InvokeAutoBackUpAction()
        {
            new AutoBackUpSettingsAutomationAction().Execute();
        }

        public virtual void LaunchQuickKeyUISettingsDialog(int commandId, string commandName, string category)
        {
            //no-op
        }

        /// <summary>
        /// Returns an empty string unless a derived adapter overrides it.
        /// </summary>
        public virtual string GetThemeColors()
        {
            return string.Empty;
        }

        public virtual bool DontAutoColorDates
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual bool DontAutoColorText
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Reads and writes CoreSettings directly, so the value is shared by every adapter instead
        /// of held per instance.
        /// </summary>
        public bool EnableF1Key
        {
            get
            {
                return CoreSettings.Instance.EnableF1Key;
            }
            set
            {
                CoreSettings.Instance.EnableF1Key = value;
            }
        }

        public virtual bool AutoColorOnEntryEnabled
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual string GetFormatCycleByCommandName(string commandName)
        {
            // Serializes the cycle stored under the command name in CycleManager's FormatCycles.
            return JsonUtilities.ToJson(this.CycleManager.CycleSettings.FormatCycles[commandName]);
        }

        public virtual void UpdateFormatCycleByCommandName(string commandName, string formatCycleSteps)
        {
            // Parses the steps with Newtonsoft.Json directly and hands the whole list to
            // UpdateSingleCycleSetting for that command name.
            var stepsList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FormatCycleStep>>(formatCycleSteps);
            this.CycleManager.UpdateSingleCycleSetting(commandName, stepsList);
        }

        public virtual string GetLaunchWebsiteSettingByCommandId(int commandId)
        {
            throw new NotSupportedException();
        }

        public virtual void SetLaunchWebsiteSettingByCommandId(int commandId, string url)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Exports only when the save dialog returns OK; a cancel returns false with no toast,
        /// while an attempted export shows a success or error toast matching its result.
        /// </summary>
        public bool ExportSettingsFile()
        {
            bool exportSucceded = false;
            string fullFilePath;

            if (OpenImporExportDialog(false, out fullFilePath))
            {
                exportSucceded = new Export(fullFilePath, false).ExportFile();
                if (exportSucceded)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_ExportSuccess, ToastNotificationType.Success);
                }
                else
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.OfficeAutomation_ExportFailed, ToastNotificationType.Error);
                }
            }
            return exportSucceded;
        }

        /// <summary>
        /// Joins the prefix, the last folder name of the user profile path and today's date
        /// formatted ddMMMyy and upper-cased, giving OfficeSettings-&lt;profile
        /// folder&gt;-&lt;DDMMMYY&gt;.mi; the month abbreviation follows the current culture.
        /// </summary>
        private static string GetDefaultExportFileName()
        {
            var currentUser = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).Name;
            var todayDate = DateTime.Now.Date.ToString("ddMMMyy").ToUpper();
            return String.Join("-", DefaultExportFilePrefix, currentUser, todayDate) + SettingsFileExtension;
        }
        #endregion

        public string GetMySharingGroups()
        {
            // The manager's cached groups are reset before the groups are requested and
            // serialized.
            SharedSettingsManager.Instance.ResetCachedGroups();
            return JsonConvert.SerializeObject(SharedSettingsManager.Instance.GetMyGroupWithNotification());
        }

        /// <summary>
        /// This and the sharing members after it forward straight to SharedSettingsManager.Instance
        /// and return its result unchanged.
        /// </summary>
        public bool PublishGroupSettings(Guid keyOnlineSharingGroup, string sharedSettingsJson)
        {
            return SharedSettingsManager.Instance.PublishGroupSettings(keyOnlineSharingGroup, sharedSettingsJson);
        }

        public bool PublishCompanySettings(string sharedSettingsJson)
        {
            return SharedSettingsManager.Instance.PublishCompanySettings(sharedSettingsJson);
        }

        public bool CanPublishToGroup()
        {
            return SharedSettingsManager.Instance.CanPublishToGroup();
        }

        public bool CanPublishToCompany()
        {
            return SharedSettingsManager.Instance.CanPublishToCompany();
        }

        public string GetMySharedItems()
        {
            return SharedSettingsManager.Instance.GetSharedItemWithMe();
        }

        public string GetServerSettingsConfigDetails(string oid)
        {
            return SharedSettingsManager.Instance.GetServerSettingsConfigDetails(oid, true);
        }

        public virtual void UpdateAutoColorSettings(string cyclesJson)
        {
            throw new NotSupportedException();
        }

        #region Excel Symbols Cycle Manager Overrides

        public virtual string WrapIfIsZero
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public virtual string WrapIfIsError
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual string WrapIfError
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        #region Pure Virtual Functions/Commands

        /// <summary>
        /// Gets a list of applicable quick key category id to supply the filter
        /// categories in the user interface. 
        /// </summary>
        protected abstract List<QuickKeyCategoryIds> GetFilterCategories();

        /// <summary>
        /// Source of bindings, favorites, formatted shortcuts and recent ids for every quick-key
        /// member of this class.
        /// </summary>
        public abstract MITEZA.Settings.QuickKeySettings.QuickKeyManager QuickKeyManager { get; }

        /// <summary>
        /// Gets the Office application type
        /// </summary>
        public abstract int OfficeApplicationType { get; }

        public abstract bool EnableQuickKeys { get; set; }


        /// <summary>
        /// CommandID to Caption mapping with respect to office application
        /// </summary>
        protected abstract Dictionary<int, string> CommandIdToCaption { get; }

        /// <summary>
        /// CommandId to Category mapping
        /// </summary>
        protected abstract Dictionary<int, QuickKeyCategoryIds> CommandIdToCategoryMap { get; }

        /// <summary>
        ///  CommandId to Description mapping
        /// </summary>
        protected abstract Dictionary<int, string> CommandIdToDescriptionMap { get; }

        /// <summary>
        ///  CommandId to ShortDescription mapping
        /// </summary>
        protected abstract Dictionary<int, string> CommandIdToShortDescriptionMap { get; }

        /// <summary>
        /// This represents the command ids for quikkeys which has settings for it
        /// </summary>
        protected abstract HashSet<int> QuickKeysWithSettings { get; }
        /// <summary>
        /// Gets the default key bindings, prepopulated in OfficeToolsManager
        /// </summary>
        public abstract Dictionary<int, QuickKeyBinding> DefaultKeyBindings { get; }

        /// <summary>
        /// Gets the recommended tool ids
        /// </summary>
        protected abstract HashSet<int> GetRecommendedToolIds();

        #region ExcelSymbolsCycleManager

        /// <summary>
        /// Gets the Excel cycle manager object
        /// </summary>
        public abstract MiCycleManager CycleManager { get; }
        #endregion
        #endregion
    }
}
