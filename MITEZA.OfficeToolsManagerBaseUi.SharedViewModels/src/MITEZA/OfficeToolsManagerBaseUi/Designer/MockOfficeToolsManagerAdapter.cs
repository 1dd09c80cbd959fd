using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.OfficeToolsManagerBaseUi.Designer
{
    /// <summary>
    /// Design-time tools manager adapter: a few Excel quick keys and their settings, kept in
    /// memory, so the views show sample rows in the designer.
    /// </summary>
    public class MockOfficeToolsManagerAdapter : IOfficeToolsManagerAdapter
    {
        private readonly List<QuickKeyViewModel> _quickKeys;
        private readonly Dictionary<int, string> _defaultKeyMasks = new Dictionary<int, string>();
        private readonly Dictionary<string, string> _formatCycles = new Dictionary<string, string>();
        private readonly Dictionary<int, string> _websites = new Dictionary<int, string>();

        public MockOfficeToolsManagerAdapter()
        {
            // This order is the order of rows in QuickKeys and of ids in RecommendedTools.
            _quickKeys = new List<QuickKeyViewModel> { GetMockQuickKey(), GetMockLaunchWebsiteQuickKey(), GetMockAutoColorCycleQuickKey(), GetMockWrapIfQuickKey() };
            foreach (QuickKeyViewModel quickKey in _quickKeys)
            {
                // Defaults are captured once, from the masks the sample rows start with. Later
                // assignments and unassignments never change them, so GetDefaultKeyBinding always
                // reports the construction-time mask.
                _defaultKeyMasks[quickKey.CommandId] = quickKey.KeyCombination.KeyMask;
            }
        }

        /// <summary>
        /// Each call builds a new instance, so callers never share a row with this adapter's list.
        /// </summary>
        public static QuickKeyViewModel GetMockQuickKey()
        {
            return CreateQuickKey(ExcelCommandIds.NumberCycle, "NumberCycle", ResourceStrings.Excel_OfficeToolsManager_NumberCycle, QuickKeyCategoryIds.Formatting, "C-1");
        }

        public static QuickKeyViewModel GetMockLaunchWebsiteQuickKey()
        {
            return CreateQuickKey(ExcelCommandIds.LaunchWebsite1, "LaunchWebsite1", ResourceStrings.Excel_OfficeToolsManager_LaunchWebsite1, QuickKeyCategoryIds.FendalioSettings, "CS-W");
        }

        public static QuickKeyViewModel GetMockAutoColorCycleQuickKey()
        {
            return CreateQuickKey(ExcelCommandIds.AutoColorSelection, "AutoColorSelection", ResourceStrings.Excel_OfficeToolsManager_AutoColorSelection, QuickKeyCategoryIds.Formatting, "CA-A");
        }

        public static QuickKeyViewModel GetMockWrapIfQuickKey()
        {
            return CreateQuickKey(ExcelCommandIds.ConditionalWrappingIsZero, "ConditionalWrappingIsZero", ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIsZero, QuickKeyCategoryIds.Formulas, "CS-0");
        }

        private static QuickKeyViewModel CreateQuickKey(int commandId, string commandName, string caption, QuickKeyCategoryIds category, string keyMask)
        {
            return new QuickKeyViewModel
            {
                CommandId = commandId,
                CommandName = commandName,
                Caption = caption,
                Category = category,
                Enabled = true,
                KeyCombination = ToKeyCombinationViewModel(keyMask)
            };
        }

        private static KeyCombinationViewModel ToKeyCombinationViewModel(string keyMask)
        {
            // Converts by writing the KeyCombination to JSON and reading it back as the view
            // model, so only members whose JSON names match carry over.
            return JsonUtilities.ParseJson<KeyCombinationViewModel>(JsonUtilities.ToJson(new KeyCombination(keyMask), true, false));
        }

        public string QuickKeys => JsonUtilities.ToJson(_quickKeys, true, false);

        public bool TryGetStaticQuickKeyByName(string name, out string quickKey)
        {
            QuickKeyViewModel found = _quickKeys.FirstOrDefault(q => q.CommandName == name);
            quickKey = found == null ? null : JsonUtilities.ToJson(found, true, false);
            return found != null;
        }

        public HashSet<Keys> InvalidKeys { get; } = new HashSet<Keys>();

        public void SetFavorite(string quickKeyJson)
        {
            QuickKeyViewModel changed = JsonUtilities.ParseJson<QuickKeyViewModel>(quickKeyJson);
            // Only IsFavorite is copied across. An unknown CommandId changes nothing and raises no
            // event.
            QuickKeyViewModel quickKey = _quickKeys.FirstOrDefault(q => q.CommandId == changed.CommandId);
            if (quickKey != null)
            {
                quickKey.IsFavorite = changed.IsFavorite;
                QuickKeyFavoriteStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int OfficeApplicationType => (int)FENDALIO.Interfaces.OfficeApplicationType.EXCEL;

        public string SearchQuickKeys(string listOfQuickKeysToSearchJson, string searchTerm, int keyCode, string excludedKeysJson)
        {
            // A null parse result becomes an empty list. A null term becomes empty, and IndexOf
            // with an empty string returns 0, so every row matches.
            List<QuickKeyViewModel> quickKeys = JsonUtilities.ParseJson<List<QuickKeyViewModel>>(listOfQuickKeysToSearchJson) ?? new List<QuickKeyViewModel>();
            string term = searchTerm ?? string.Empty;
            return JsonUtilities.ToJson(quickKeys.Where(q => (q.Caption ?? string.Empty).IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0).ToList(), true, false);
        }

        public string GetRecommendedKeyCombinations(string commandName, int maxResultsToReturn)
        {
            return JsonUtilities.ToJson(new List<KeyCombinationViewModel>(), true, false);
        }

        public bool EnableQuickKeys { get; set; } = true;

        public string SearchKeyCombination(int keyCode)
        {
            // Rows without an assignment are dropped before their mask is parsed.
            return JsonUtilities.ToJson(_quickKeys.Where(q => q.KeyCombination.HasAssignment && new KeyCombination(q.KeyCombination.KeyMask).Key == (Keys)keyCode).ToList(), true, false);
        }

        public string AssignQuickKey(int quickKeyId, string keyMask)
        {
            QuickKeyViewModel quickKey = _quickKeys.FirstOrDefault(q => q.CommandId == quickKeyId);
            // An unknown id returns null and raises no event.
            if (quickKey != null)
            {
                quickKey.KeyCombination = ToKeyCombinationViewModel(keyMask);
                // Raised once per assignment, so bulk callers trigger it repeatedly.
                KeyBindingsUpdated?.Invoke();
            }
            return quickKey == null ? null : JsonUtilities.ToJson(quickKey, true, false);
        }

        public string MultiAssignQuickKey(Dictionary<int, string> newAssignments)
        {
            // Each entry raises KeyBindingsUpdated on its own, and unknown ids are skipped. The
            // full list is returned whatever the outcome.
            foreach (KeyValuePair<int, string> assignment in newAssignments)
            {
                AssignQuickKey(assignment.Key, assignment.Value);
            }
            return QuickKeys;
        }

        public string ToUnicode(int keyCode)
        {
            // Returns the Keys enum member name, not a typed character.
            return ((Keys)keyCode).ToString();
        }

        public string GetDefaultKeyBinding(int QuickKeyId)
        {
            // An id that was not in the sample list yields the empty mask.
            return _defaultKeyMasks.TryGetValue(QuickKeyId, out string keyMask) ? keyMask : KeyCombination.EmptyKeyMask;
        }

        public void UnAssignQuickKey(int commandId)
        {
            // Unassigning is assigning the empty mask, so it raises KeyBindingsUpdated and leaves
            // the stored default untouched.
            AssignQuickKey(commandId, KeyCombination.EmptyKeyMask);
        }

        public int IncreaseFontSizeBy { get; set; } = 1;

        public int DecreaseFontSizeBy { get; set; } = 1;

        public int IncreaseZoomBy { get; set; } = 10;

        public int DecreaseZoomBy { get; set; } = 10;

        public void ExportToExcel()
        {
        }

        public float IncreaseShapeSizeBy { get; set; } = 1;

        public float DecreaseShapeSizeBy { get; set; } = 1;

        public bool UnAssignQuickKeys()
        {
            // Raises KeyBindingsUpdated once per sample row, and always reports success.
            foreach (QuickKeyViewModel quickKey in _quickKeys)
            {
                UnAssignQuickKey(quickKey.CommandId);
            }
            return true;
        }

        public event VoidEventHandler KeyBindingsUpdated;

        public event VoidEventHandler SettingsImported;

        public event EventHandler CustomCyclesUpdated;

        public string GetAutoBackupFiles() => JsonUtilities.ToJson(new List<string>(), true, false);

        public string GetMySharingGroups() => JsonUtilities.ToJson(new List<string>(), true, false);

        public bool PublishGroupSettings(Guid keyOnlineSharingGroup, string sharedSettingsJson) => false;

        public bool PublishCompanySettings(string sharedSettingsJson) => false;

        public bool CanPublishToGroup() => false;

        public bool CanPublishToCompany() => false;

        public string GetMySharedItems() => JsonUtilities.ToJson(new List<string>(), true, false);

        public string GetServerSettingsConfigDetails(string oid) => string.Empty;

        /// <summary>
        /// Only cycles that were explicitly stored appear here, not the fallback cycles.
        /// </summary>
        public string QuickKeySettings => JsonUtilities.ToJson(_formatCycles, true, false);

        /// <summary>
        /// A stored cycle, or a two-step number format cycle for a name not yet stored.
        /// </summary>
        public string GetFormatCycleByCommandName(string commandName)
        {
            // A stored string is returned exactly as it was saved by
            // UpdateFormatCycleByCommandName, with no parsing.
            if (_formatCycles.TryGetValue(commandName, out string stored))
            {
                return stored;
            }
            // The fallback cycle is never stored, so each call builds a fresh copy until an update
            // is saved under that name.
            FormatCycle cycle = new FormatCycle(commandName, true);
            cycle.FormatCycleSteps = new List<FormatCycleStep>
            {
                new FormatCycleStep("#,##0", new FormatChangesList { FormatChanges = new List<FormatChange> { new FormatChange("NumberFormat", "#,##0") } }, true, false),
                new FormatCycleStep("0.0%", new FormatChangesList { FormatChanges = new List<FormatChange> { new FormatChange("NumberFormat", "0.0%") } }, true, false)
            };
            return JsonUtilities.ToJson(cycle, true, false);
        }

        public void UpdateFormatCycleByCommandName(string commandName, string formatCycleSteps)
        {
            _formatCycles[commandName] = formatCycleSteps;
        }

        public void ImportSettingsFile(string IEInfoJson)
        {
            SettingsImported?.Invoke();
        }

        public void UpdateAutoColorSettings(string cyclesJson)
        {
            // Auto-color cycles share the dictionary with format cycles under the command name
            // "AutoColorSelection". GetFormatCycleByCommandName for that name then returns this
            // JSON, and QuickKeySettings includes it.
            _formatCycles["AutoColorSelection"] = cyclesJson;
            CustomCyclesUpdated?.Invoke(this, EventArgs.Empty);
        }

        public bool ExportSettingsFile() => false;

        public bool OpenImporExportDialog(bool isImport, out string fullFilePath)
        {
            fullFilePath = null;
            return false;
        }

        public bool OpenImporExportDialogFromAutoBackupDir(bool isImport, out string fullFilePath)
        {
            fullFilePath = null;
            return false;
        }

        /// <summary>
        /// The four sample rows span three categories, Formatting, FendalioSettings and Formulas,
        /// so this yields three entries.
        /// </summary>
        public string FilterCategories => JsonUtilities.ToJson(_quickKeys.Select(q => q.Category).Distinct().ToList(), true, false);

        public List<int> RecentlyUsedQuickKeys { get; } = new List<int>();

        /// <summary>
        /// Any non-blank text is accepted as a valid format.
        /// </summary>
        public bool ValidateCustomNumberFormat(string customNumberFormat) => !string.IsNullOrWhiteSpace(customNumberFormat);

        public event EventHandler QuickKeyFavoriteStatusChanged;

        public string RecommendedTools => JsonUtilities.ToJson(_quickKeys.Select(q => q.CommandId).ToList(), true, false);

        public void InvokeAutoBackUpAction()
        {
        }

        public string GetThemeColors() => JsonUtilities.ToJson(new List<string>(), true, false);

        public bool DontAutoColorDates { get; set; }

        public bool DontAutoColorText { get; set; }

        public bool AutoColorOnEntryEnabled { get; set; }

        public bool EnableF1Key { get; set; }

        public string GetLaunchWebsiteSettingByCommandId(int commandId)
        {
            // An unset id gives an empty string, not null.
            return _websites.TryGetValue(commandId, out string url) ? url : string.Empty;
        }

        public void SetLaunchWebsiteSettingByCommandId(int commandId, string url)
        {
            _websites[commandId] = url;
        }

        public string WrapIfIsZero { get; set; } = "-";

        public string WrapIfIsError { get; set; } = "-";

        public string WrapIfError { get; set; } = "-";

        public void Dispose()
        {
        }
    }
}
