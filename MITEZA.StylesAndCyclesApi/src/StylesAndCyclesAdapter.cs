/*
 * Serves style and cycle data to the style and cycle editors and passes their edits on to shared
 * singletons: StylesManager for styles, CustomCycleLookup for custom cycles, CoreSettings for font
 * defaults, and the Office tools manager adapter for quick keys. Most members simply delegate. The
 * adapter's own logic covers cycle name checks, building duplicate names, filling style change
 * lists with defaults and building the default style property table. The two default tables are
 * static and built lazily on first use, so every adapter instance shares them. Events are wired
 * straight onto the singletons' events rather than stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using Newtonsoft.Json.Linq;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using FENDALIO.Logging;
using MITEZA.ExcelAutomation;
using FENDALIO.Automation;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Localization;
using MITEZA.Notification;
using MITEZA.OfficeToolsManagerApi;
using FENDALIO.ExcelUndo;
using FENDALIO.Exceptions;

namespace MITEZA.StylesAndCyclesApi
{
    [ComVisible(true)]
    public class StylesAndCyclesAdapter : IStylesAndCyclesAdapter, IDisposable
    {
        /// <summary>
        /// Excel application wrapper used for worksheet functions and the capture action; set once
        /// by the constructor.
        /// </summary>
        private Application _application;
        /// <summary>
        /// Source of the quick key JSON read by IsCycleNameInUse, and the object returned by
        /// GetCachedOTMAdapter.
        /// </summary>
        IOfficeToolsManagerAdapter _otmAdapter;
        /// <summary>
        /// Shared by all instances; filled by DefaultStyleSettings and rebuilt whenever it is null
        /// or empty.
        /// </summary>
        private static Dictionary<string, string> _defaultStyleSettings;
        /// <summary>
        /// Same table as _defaultStyleSettings but with the preview alignment overrides; filled by
        /// DefaultStylePreviewSettings.
        /// </summary>
        private static Dictionary<string, string> _defaultStylePreviewSettings;

        public StylesAndCyclesAdapter(Application application, IOfficeToolsManagerAdapter otmAdapter)
        {
            _application = application;
            _otmAdapter = otmAdapter;
            var cycleSettings = ExcelMiCycleManager.Instance.CycleSettings;
        }

        /// <summary>
        /// Holds nothing to release; event subscriptions live on the singletons, so handlers stay
        /// attached until their owners remove them.
        /// </summary>
        public void Dispose()
        {
            
        }
        
        /// <summary>
        /// Theres no actual way to interact with native fonts via C# so we need to get this list from the XML
        /// </summary>
        /// <returns>List of native supported fonts for current Excel version</returns>
        public List<string> GetNativeFontNames()
        {
            return CoreSettings.Instance.GetNativeFontNamesList();
        }

        /// <summary>
        /// Hardcoded in M2, in M1, excel supported different fonts for each font.
        /// </summary>
        /// <returns>List of supported font sizes.</returns>
        public List<string> GetFontSizeList()
        {
            // A new list is built on each call, so callers may change it without affecting later
            // calls; sizes are strings in ascending order.
            return new List<string>() { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28" ,  "36", "48", "72"};
        }

        public string GetDefaultFont()
        {
            string defaultFont = string.Empty;

            // An empty value from CoreSettings is passed through as is; GetDefaultStyleSettings
            // then falls back to the first native font name.
            defaultFont = CoreSettings.Instance.ExcelApplicationDefaultFont;
            
            return defaultFont;
        }

        public double GetDefaultFontSize()
        {
            double defaultFontSize = CoreSettings.Instance.ExcelApplicationDefaultFontSize;

            return defaultFontSize;
        }

        public string GetTextDirectionList()
        {
            // Keys are the Excel reading-order constants and values are their localized labels;
            // the map is serialized so the editor gets every pair in one JSON string.
            Dictionary<ExcelConstants, string> directions = new Dictionary<ExcelConstants, string> {
                { ExcelConstants.xlContext, ResourceStrings.CustomStyles_StyleEditor_Alignment_TextDirection_DropdownList_Context},
                { ExcelConstants.xlLTR, ResourceStrings.CustomStyles_StyleEditor_Alignment_TextDirection_DropdownList_LTR },
                { ExcelConstants.xlRTL, ResourceStrings.CustomStyles_StyleEditor_Alignment_TextDirection_DropdownList_RTL }
            };

            return FENDALIO.Utilities.JsonUtilities.ToJson(directions, true, false);
        }

        public string ValidateNumberFormat(string format)
        {
            try
            {
                // Formats the fixed sample 1238.56 with the given format through Excel's TEXT
                // worksheet function, so the result previews how the format renders a number; the
                // wrapper is disposed right after.
                using (WorksheetFunction workSheet = _application.WorksheetFunction)
                {
                    return workSheet.Text("1238.56", format);
                }
            }
            catch (Exception)
            {
                // Any failure, such as Excel rejecting the format, comes back as an empty string
                // rather than an exception.
                return String.Empty;
            }
        }

        public Dictionary<string, string> GetNumberCyclesData()
        {
            var cycleSettings = ExcelMiCycleManager.Instance.CycleSettings;
            var formatCycle = cycleSettings.FormatCycles["NumberCycle"];
            var listOfNumberFormats = QuickKeyCycleDefaultOptions.NumberFormatStyles;

            // Style number formats are added into the dictionary returned by
            // QuickKeyCycleDefaultOptions.NumberFormatStyles, keyed by style name.
            AddCustomNumberFormats(listOfNumberFormats);

            return listOfNumberFormats;
        }

        /// <summary>
        /// Walks the custom styles first, then the MITEZA styles. For each style it takes only the
        /// first enabled NumberFormat change (the break stops there) and maps the style name to
        /// that format string. Styles without such a change are skipped. Dictionary.Add throws
        /// ArgumentException when a style name is already a key.
        /// </summary>
        private void AddCustomNumberFormats(Dictionary<string, string> listOfNumberFormats) 
        {
            List<FormatCycleStep> listOfFormatCycles = CustomStyles.Concat(MITEZAStyles).ToList();

            foreach (var formatCycle in listOfFormatCycles)
            {
                for (int i = 0; i < formatCycle.FormatChanges.FormatChanges.Count; i++)
                {
                    FormatChange numberFormatChange = formatCycle.FormatChanges.FormatChanges[i];

                    if (numberFormatChange.Property == "NumberFormat" && numberFormatChange.Enabled)
                    {
                        listOfNumberFormats.Add(formatCycle.Name, numberFormatChange.Value);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each property reads StylesManager on every access, so the lists reflect the manager's
        /// state at that moment.
        /// </summary>
        public List<FormatCycleStep> MITEZAStyles => StylesManager.Instance.MITEZAExcelCellStyles;
        public List<FormatCycleStep> CustomStyles => StylesManager.Instance.CustomExcelCellStyles;
        public List<FormatCycleStep> ExcelCellStyles => StylesManager.Instance.ExcelCellStyles;

        public string CaptureCellPropertyAutomationAction()
        {
            // Runs the capture action synchronously against the current Excel state, then
            // serializes what it captured as JSON.
            var action = new CaptureCellPropertiesAutomationAction(new ExcelAutomationContext(_application));

            action.Execute();

            return JsonUtilities.ToJson(action.CapturedCellProperties, false, false);
        }

        public Dictionary<string, CustomFormatCycle> CustomCycles
        {
            get
            {
                return CustomCycleLookup.Instance.Clone();
            }
        }

        public void SetCycle(CustomFormatCycle cycle)
        {
            // The cycle is stored before the green saved toast is shown, so the toast appears only
            // when storing did not throw.
            CustomCycleLookup.Instance.SetCycle(cycle);

            ToastNotificationManager.Instance.Show(ResourceStrings.CustomCycleEditor_CycleSaved, ToastNotificationType.Green);
        }

        public event VoidEventHandler CustomCyclesUpdated
        {
            add
            {
                // Subscriptions go straight onto CustomCycleLookup.CyclesChanged, and the adapter
                // keeps no handler list of its own.
                CustomCycleLookup.Instance.CyclesChanged += value;
            }
            remove
            {
                CustomCycleLookup.Instance.CyclesChanged -= value;
            }
        }

        public event VoidEventHandler CyclesUpdated
        {
            add
            {
                // Forwards to ExcelCycleManager.OnCycleChanged, which is a different source from
                // CustomCyclesUpdated.
                ExcelCycleManager.Instance.OnCycleChanged += value;
            }
            remove
            {
                ExcelCycleManager.Instance.OnCycleChanged -= value;
            }
        }

        /// <summary>
        /// The two overloads remove a custom cycle either by its string id or by an integer command
        /// id.
        /// </summary>
        public void DeleteCustomCycle(string id)
        {
            CustomCycleLookup.Instance.Remove(id);
        }

        public void DeleteCustomCycle(int commandId)
        {
            CustomCycleLookup.Instance.Remove(commandId);
        }
        public bool IsStyleNameInUse(string name, string id)
        {
            return StylesManager.Instance.IsStyleNameInUse(name, id);
        }
        

        public bool IsCycleNameInUse(string name, string id)
        {
            // Compares case-insensitively by upper-casing both sides; a null name throws on
            // ToUpper.
            string capitalizedName = name.ToUpper();

            // different caption EXCEPT if they are static commds aka the numbers 1-5 which can be the same on multiple quick keys
            var quickKeys = JsonUtilities.ParseJson<List<QuickKey>>(_otmAdapter.QuickKeys).Where(qk => DynamicCommanIdHelper.IsStaticId(qk.CommandId));

            // A name is taken if it equals the caption of any quick key with a static command id;
            // the quick key list is parsed from JSON on every call.
            foreach(var qk in quickKeys)
            {
                if(qk.Caption.ToUpper() == capitalizedName && DynamicCommanIdHelper.IsStaticId(qk.CommandId)) return true;

            }

            // Custom cycles are checked second; skipping the entry whose Id equals id lets a cycle
            // keep its own name while it is being saved. With string.Empty as id, every cycle with
            // that name counts as a clash.
            foreach (var item in CustomCycleLookup.Instance.Values)
            {
                if (item.Name.ToUpper() == capitalizedName && item.Id != id)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Returns the original name + 1 if needed, for duplicating a cycle.
        /// Takes care of the fact that the Caption is max length 40 
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public string GetNameForDuplicateCycle(string original)
        {

            // Always appends a suffix, starting at 1, and counts up until IsCycleNameInUse reports
            // the candidate free. The original is cut so the result stays within 40 characters. A
            // 40-character name gets its first 39 characters plus 1, and at suffix 10 its first 38
            // plus 10. A short name like Budget gives Budget1, then Budget2 if that is taken.
            var suffix = 1;
            while (true)
            {
                var sDupCount = suffix.ToString();
                string candidateName = original.Substring(0, Math.Min(40 - sDupCount.Length, original.Length)) + sDupCount;

                if (!IsCycleNameInUse(candidateName, string.Empty))
                    return candidateName;

                suffix++;
            }
        }

        public IOfficeToolsManagerAdapter GetCachedOTMAdapter()
        {
            return _otmAdapter;
        }
        #region Styles
        public void SetStyle(FormatCycleStep style)
        {
            StylesManager.Instance.SetCustomStyle(style);

        }

        public void DeleteCustomStyle(string id)
        {
            StylesManager.Instance.RemoveCustomStyle(id);
        }

        public FormatCycleStep CloneForEdit(FormatCycleStep original)
        {
            // Works on the JsonClone result and replaces its change list at the end.
            FormatCycleStep style = original.JsonClone();

            // Ensure hidden properties get the default values
            var changeMap = DefaultStyleSettings.ToDictionary(pair => pair.Key, pair => new FormatChange(pair.Key, pair.Value, false));

            // The style's own changes overwrite the default entries with the same Property. The
            // result holds every default property plus any extra property the style has, and if
            // the style lists a property twice, the later one wins. A style with only an enabled
            // Bold change ends up with that Bold change and every other default filled in with
            // false as third argument.
            foreach(FormatChange change in style.FormatChanges.FormatChanges)
            {
                changeMap[change.Property] = change;
            }

            style.FormatChanges.FormatChanges = changeMap.Values.ToList();

            return style;
        }

        /// <summary>
        /// For backwards compatibility, read the FormatCycleStep from the manager before sending it to JS
        /// this will ensure any missing settings from the custom style are filled in with defaults
        /// before user edits it and it gets saved again.
        /// </summary>
        /// <param name="incomplete"></param>
        public void FillInDefaultSettings(List<FormatChange> incomplete)
        {
            // Unlike CloneForEdit, this mutates the given list in place and only appends. Existing
            // changes, duplicates included, are kept, and each missing default property is added
            // once. An empty list receives every default setting.
            var formatChangeProps = new HashSet<string>(incomplete.Select(item => item.Property));

            foreach (var pair in DefaultStyleSettings)
            {
                if (!formatChangeProps.Contains(pair.Key))
                {
                    incomplete.Add(new FormatChange(pair.Key, pair.Value, false));
                }
            }
        }

        public List<IFormatCycle> GetRelatedCycle(string id)
        {
            HashSet<IFormatCycle> usedCycles;
            // StyleUsageMap is keyed by style id. Null, not an empty list, is returned when no
            // cycle uses the style.
            bool hasAnyCycleUsing = CustomCycleLookup.Instance.StyleUsageMap.TryGetValue(id, out usedCycles);

            if (hasAnyCycleUsing)
                return usedCycles.ToList();
            else
                return null;
        }

        public string GetNameForDuplicateStyle(string original)
        {
            return StylesManager.Instance.GetUniqueStyleName(original);
        }

        private Dictionary<string, string> DefaultStyleSettings
        {
            get
            {
                // Lazy static cache: the first read while the table is null or empty builds it.
                // Font name and size come from CoreSettings at build time, so a later change to
                // those settings is not picked up while the table has entries.
                if (_defaultStyleSettings == null || _defaultStyleSettings.Count == 0)
                {
                    _defaultStyleSettings = GetDefaultStyleSettings();
                }
                return _defaultStyleSettings;
            }
        }
        private Dictionary<string, string> DefaultStylePreviewSettings
        {
            get
            {
                // Same caching as DefaultStyleSettings, kept apart because the preview defaults
                // differ in alignment.
                if(_defaultStylePreviewSettings == null || _defaultStylePreviewSettings.Count == 0)
                {
                    _defaultStylePreviewSettings = GetDefaultPreviewSettings();
                }
                return _defaultStylePreviewSettings;
            }
        }

        public bool TryGetDefaultStyleSetting(string key, out string value)
        {
            // Looks up one default by property key, for example FontColor gives #000000; returns
            // false for any key not in the table.
            return DefaultStyleSettings.TryGetValue(key, out value);
        }

        public bool TryGetDefaultStylePreviewSetting(string key, out string value)
        {
            return DefaultStylePreviewSettings.TryGetValue(key, out value);
        }

        private Dictionary<string, string> GetDefaultPreviewSettings()
        {
            // Builds a fresh table instead of reading the cached one, so the overrides below never
            // leak into the style defaults; right and bottom alignment replace AlignLeft and Top.
            var props = GetDefaultStyleSettings();

            props["HorizontalAlignment"] = "AlignRight";
            props["VerticalAlignment"] = "Bottom";

            return props;
        }

        private Dictionary<string, string> GetDefaultStyleSettings()
        {
            // Keys are FormatChange property names, and every value is a string, booleans
            // included.
            var props = new Dictionary<string, string>();

            var falseString = "false";
            var defaultFontColorHex = "#000000";
            var defaultFontFillHex = "#00FFFFFF";

            // Falls back to the first native font name when CoreSettings has no default font; if
            // that list is empty too, FirstOrDefault gives null.
            props["FontName"] = GetDefaultFont() != string.Empty ? GetDefaultFont() : GetNativeFontNames().FirstOrDefault();
            props["Regular"] = "true";
            props["Bold"] = "false";
            props["Italic"] = "false";
            props["BoldItalic"] = "false";
            props["FontSize"] = GetDefaultFontSize().ToString() != string.Empty ? GetDefaultFontSize().ToString() : GetFontSizeList().FirstOrDefault();
            props["Underline"] = "None";
            props["FontColor"] = defaultFontColorHex;
            props["FillColor"] = defaultFontFillHex;
            props["Strikethrough"] = falseString;
            props["Superscript"] = falseString;
            props["Subscript"] = falseString;
            props["HorizontalAlignment"] = "AlignLeft";
            props["VerticalAlignment"] = "Top";
            props["WrapText"] = falseString;
            props["ShrinkToFit"] = falseString;
            props["MergeCells"] = falseString;
            props["Orientation"] = "0";
            props["Indent"] = "0";
            props["IndentLevel"] = "0";
            // Stored as the enum member's name text from ToString, not as its numeric value.
            props["ReadingOrder"] = ExcelConstants.xlContext.ToString();
            props["RowHeight"] = "0";
            props["ColumnWidth"] = "0";

            // The first entry of the default number format styles, or null if that dictionary is
            // empty.
            props["NumberFormat"] = QuickKeyCycleDefaultOptions.NumberFormatStyles.Values.FirstOrDefault();

            props["BorderTopWeight"] = "Thin";
            props["BorderBottomWeight"] = "Thin";
            props["BorderLeftWeight"] = "Thin";
            props["BorderRightWeight"] = "Thin";

            // Line style None on every side means a default style draws no border, even though
            // weight and color are set.
            props["BorderTopLineStyle"] = "None";
            props["BorderBottomLineStyle"] = "None";
            props["BorderRightLineStyle"] = "None";
            props["BorderLeftLineStyle"] = "None";

            props["BorderTopColor"] = defaultFontColorHex;
            props["BorderLeftColor"] = defaultFontColorHex;
            props["BorderRightColor"] = defaultFontColorHex;
            props["BorderBottomColor"] = defaultFontColorHex;

            return props;
        }
        #endregion
    }
}
