/*
 * Holds one shared set of Excel formatting actions built from quick-key settings: a zoom cycle,
 * three auto-color actions for selection, worksheet and workbook, twenty named range-format cycles
 * and a separate map of custom cycles. Initialize must run first, since it stores the settings and
 * automation context that every later rebuild reads. The public getters check stored settings
 * items before handing out an action. They rebuild all built-in actions when a check returns true,
 * or when the shared cache-outdated flag is set. The Update methods swap in new action objects
 * after new JSON arrives, so a reference taken earlier can point to a replaced action.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using Newtonsoft.Json;
using MITEZA.ExcelAutomation;

namespace MITEZA.StylesAndCyclesApi
{
    /// <summary>
    /// A rebuild assigns a new object to the field or dictionary entry and leaves the old object
    /// untouched, so code holding the old one keeps its old steps.
    /// </summary>
    public class QuickKeyAutomationActionMap
    {
        /// <summary>
        /// Lazy with a factory creates the instance on the first read of Instance, and by default
        /// only once even across threads; the private constructor leaves every field for Initialize
        /// to set.
        /// </summary>
        private static Lazy<QuickKeyAutomationActionMap> _instance = new Lazy<QuickKeyAutomationActionMap>(() => new QuickKeyAutomationActionMap());

        public static QuickKeyAutomationActionMap Instance => _instance.Value;

        private ExcelAutomationContext _automationContext = null;
        QuickKeySettings _quickKeySettings = null;
        AutoColorSelectionAutomationAction _autoColorSelection = null;
        AutoColorWorksheetAutomationAction _autoColorWorksheet = null;
        AutoColorWorkbookAutomationAction _autoColorWorkbook = null;

        ZoomCycleAutomationAction _zoomCycle = null;
        /// <summary>
        /// Built-in cycles keyed by cycle name; BuildRangeFormatCycles fills it whole and
        /// UpdateQuickKeyCycleSettings replaces single entries.
        /// </summary>
        Dictionary<string, RangeFormatCycleAutomationAction> _cycleInstances = new Dictionary<string, RangeFormatCycleAutomationAction>();
        /// <summary>
        /// Custom cycles keyed by their Id; only BuildCustomRangeFormatCycles fills it, and neither
        /// Initialize nor RestoreDefaultQuickKeySettings touches it.
        /// </summary>
        Dictionary<string, RangeFormatCycleAutomationAction> _customCycleInstances = new Dictionary<string, RangeFormatCycleAutomationAction>();

        private QuickKeyAutomationActionMap()
        {
        }

        /// <summary>
        /// The settings and context are stored first because RestoreDefaultQuickKeySettings and the
        /// Update methods rebuild from these fields; a getter whose check triggers a rebuild before
        /// this has run would dereference a null _quickKeySettings.
        /// </summary>
        public void Initialize(QuickKeySettings quickKeySettings, ExcelAutomationContext automationContext)
        {
            _quickKeySettings = quickKeySettings;
            _automationContext = automationContext;
            // The zoom cycle comes from the same FormatCycles collection under the key ZoomCycle
            // but is kept outside _cycleInstances.
            _zoomCycle = new ZoomCycleAutomationAction(automationContext, _quickKeySettings.FormatCycles["ZoomCycle"]);
            // All three auto-color actions are built from the AutoColorSettings object held by
            // ExcelMiCycleManager, not from quickKeySettings.
            _autoColorSelection = new AutoColorSelectionAutomationAction(automationContext, "AutoColorSelection", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            _autoColorWorksheet=new AutoColorWorksheetAutomationAction(automationContext, "AutoColorWorkSheet", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            _autoColorWorkbook = new AutoColorWorkbookAutomationAction(automationContext, "AutoColorWorkBook", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            BuildRangeFormatCycles(quickKeySettings, automationContext);
        }

        public ZoomCycleAutomationAction ZoomCycle
        {
            get {
                // When the check on the excelQuickKeyCycleSettings item returns true, every
                // built-in action is rebuilt before the zoom action is returned, so the result may
                // be a different object from the one handed out before.
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("excelQuickKeyCycleSettings"))
                {
                    RestoreDefaultQuickKeySettings();
                }
                return _zoomCycle; }
        }

        public AutoColorSelectionAutomationAction AutoColorSelection
        {
            get {
            
                // The three auto-color getters check the autoColorSettings item instead, but the
                // rebuild they trigger still replaces every built-in action, the zoom and range
                // cycles included.
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings"))
                {
                    RestoreDefaultQuickKeySettings();
                }
                return _autoColorSelection; }
        }

        public AutoColorWorksheetAutomationAction AutoColorWorksheet
        {
            get {

                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings"))
                {
                    RestoreDefaultQuickKeySettings();
                }
                return _autoColorWorksheet; }
        }

        public AutoColorWorkbookAutomationAction AutoColorWorkbook
        {
            get {
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings"))
                {
                    RestoreDefaultQuickKeySettings();
                }
                return _autoColorWorkbook; }
        }

        public Dictionary<string, RangeFormatCycleAutomationAction> CycleInstances
        {
            get {
                // Either item returning true triggers a single rebuild here.
                var isExcelQuickKeyCycleSettingsSFIsNull = StorageFolderWrapper.CheckIfStorageItemIsNull<string>("excelQuickKeyCycleSettings");
                var isAutoColorSettingsSFIsNull = StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings");

                if (isExcelQuickKeyCycleSettingsSFIsNull || isAutoColorSettingsSFIsNull)
                {
                    RestoreDefaultQuickKeySettings();
                }
                // This second check can cause a second rebuild in the same call; the flag is
                // cleared only after the rebuild returns, so it stays set if the rebuild throws.
                if (CoreSettings.Instance.IsQuickKeySettingsCacheOutdated)
                {
                    RestoreDefaultQuickKeySettings();
                    CoreSettings.Instance.IsQuickKeySettingsCacheOutdated = false;
                }
                // The live dictionary is returned, so entries assigned through it by callers, as
                // UpdateQuickKeyCycleSettings does, are what later reads see.
                return _cycleInstances; }
        }



        /// <summary>
        /// Each of the twenty names below is looked up in quickKeySettings.FormatCycles, so the
        /// settings must contain all of them for the build to complete.
        /// </summary>
        public void BuildRangeFormatCycles(QuickKeySettings quickKeySettings, ExcelAutomationContext automationContext)
        {
            // Clearing first lets this run again on every rebuild, since Dictionary.Add throws on
            // a key that is already present.
            _cycleInstances.Clear();
            _cycleInstances.Add("FontNameCycle", new RangeFormatCycleAutomationAction(automationContext, "FontNameCycle", "FORMATTING", quickKeySettings.FormatCycles["FontNameCycle"], useOptimizedRange: false));
            _cycleInstances.Add("YearCycle", new RangeFormatCycleAutomationAction(automationContext, "YearCycle", "FORMATTING", quickKeySettings.FormatCycles["YearCycle"], useOptimizedRange: false));
            _cycleInstances.Add("BorderCycle", new RangeFormatCycleAutomationAction(automationContext, "BorderCycle", "FORMATTING", quickKeySettings.FormatCycles["BorderCycle"], useOptimizedRange: false));
            _cycleInstances.Add("NumberCycle", new RangeFormatCycleAutomationAction(automationContext, "NumberCycle", "FORMATTING", quickKeySettings.FormatCycles["NumberCycle"], useOptimizedRange: false));
            _cycleInstances.Add("FillColorCycle", new RangeFormatCycleAutomationAction(automationContext, "FillColorCycle", "FORMATTING", quickKeySettings.FormatCycles["FillColorCycle"], useOptimizedRange: false));
            _cycleInstances.Add("FontColorCycle", new RangeFormatCycleAutomationAction(automationContext, "FontColorCycle", "FORMATTING", quickKeySettings.FormatCycles["FontColorCycle"], useOptimizedRange: false));
            _cycleInstances.Add("BlueBlackCycle", new RangeFormatCycleAutomationAction(automationContext, "BlueBlackCycle", "FORMATTING", quickKeySettings.FormatCycles["BlueBlackCycle"], useOptimizedRange: false));
            _cycleInstances.Add("AutoColorCycle", new RangeFormatCycleAutomationAction(automationContext, "AutoColorCycle", "FORMATTING", quickKeySettings.FormatCycles["AutoColorCycle"], useOptimizedRange: false));
            _cycleInstances.Add("CurrencyCycle", new RangeFormatCycleAutomationAction(automationContext, "CurrencyCycle", "FORMATTING", quickKeySettings.FormatCycles["CurrencyCycle"], useOptimizedRange: false));
            _cycleInstances.Add("MultipleCycle", new RangeFormatCycleAutomationAction(automationContext, "MultipleCycle", "FORMATTING", quickKeySettings.FormatCycles["MultipleCycle"], useOptimizedRange: false));
            _cycleInstances.Add("PercentCycle", new RangeFormatCycleAutomationAction(automationContext, "PercentCycle", "FORMATTING", quickKeySettings.FormatCycles["PercentCycle"], useOptimizedRange: false));
            _cycleInstances.Add("DateCycle", new RangeFormatCycleAutomationAction(automationContext, "DateCycle", "FORMATTING", quickKeySettings.FormatCycles["DateCycle"], useOptimizedRange: false));
            _cycleInstances.Add("UnderlineCycle", new RangeFormatCycleAutomationAction(automationContext, "UnderlineCycle", "FORMATTING", quickKeySettings.FormatCycles["UnderlineCycle"], useOptimizedRange: false));
            // Column width and row height use subclasses, and the row-height one asks for
            // confirmation above 500 rows; the base constructor sets the range type to Columns or
            // Rows when the cycle's Name matches these names.
            _cycleInstances.Add("ColumnWidthCycle", new ColumnWidthRangeFormatCycleAutomationAction(automationContext, "ColumnWidthCycle", "FORMATTING", quickKeySettings.FormatCycles["ColumnWidthCycle"], useOptimizedRange: false));
            _cycleInstances.Add("RowHeightCycle", new RowHeightRangeFormatCycleAutomationAction(automationContext, "RowHeightCycle", "FORMATTING", quickKeySettings.FormatCycles["RowHeightCycle"], useOptimizedRange: false));
            _cycleInstances.Add("HorizontalAlignmentCycle", new RangeFormatCycleAutomationAction(automationContext, "HorizontalAlignmentCycle", "FORMATTING", quickKeySettings.FormatCycles["HorizontalAlignmentCycle"], useOptimizedRange: false));
            _cycleInstances.Add("VerticalAlignmentCycle", new RangeFormatCycleAutomationAction(automationContext, "VerticalAlignmentCycle", "FORMATTING", quickKeySettings.FormatCycles["VerticalAlignmentCycle"], useOptimizedRange: false));
            _cycleInstances.Add("BinaryNumberCycle", new RangeFormatCycleAutomationAction(automationContext, "BinaryNumberCycle", "FORMATTING", quickKeySettings.FormatCycles["BinaryNumberCycle"], useOptimizedRange: false));
            _cycleInstances.Add("SumBorderCycle", new RangeFormatCycleAutomationAction(automationContext, "SumBorderCycle", "FORMATTING", quickKeySettings.FormatCycles["SumBorderCycle"], useOptimizedRange: false));
            // Only this cycle passes useOptimizedRange true, so each area is trimmed to the used
            // range before the step is applied; the other cycles work on a clone of each full
            // area.
            _cycleInstances.Add("CharacterCaseCycle", new RangeFormatCycleAutomationAction(automationContext, "CharacterCaseCycle", "FORMATTING", quickKeySettings.FormatCycles["CharacterCaseCycle"], useOptimizedRange: true));
        }

        public Dictionary<string, RangeFormatCycleAutomationAction> CustomCycleInstances => _customCycleInstances;

        /// <summary>
        /// Rebuilds the custom map from every value in CustomCycleLookup, using each cycle's Id as
        /// both the key and the activity type; two cycles sharing an Id would make Add throw.
        /// </summary>
        public void BuildCustomRangeFormatCycles(ExcelAutomationContext automationContext)
        {
            _customCycleInstances.Clear();
            foreach (var customCycle in CustomCycleLookup.Instance.Values)
            {
                _customCycleInstances.Add(customCycle.Id, new RangeFormatCycleAutomationAction(automationContext, customCycle.Id, "FORMATTING", customCycle, useOptimizedRange: false));
            }
        }

        /// <summary>
        /// Rebuilds every built-in action from the settings currently held in _quickKeySettings and
        /// the current shared AutoColorSettings, and leaves the custom map unchanged.
        /// </summary>
        public string[] RestoreDefaultQuickKeySettings()
        {
            // Both slots are filled before the rebuild: slot 0 holds the manager's current cycle
            // settings JSON and slot 1 the default auto-color JSON from CoreSettings.
            string[] oldSettings = new string[2];// Old xlCycleSettings + autoColorCycleSettings

            oldSettings[0] = ExcelMiCycleManager.Instance.CycleSettingsJson;
            oldSettings[1] = CoreSettings.Instance.GetDefaultAutoColorCycleSettingsJsonForUI();

            // The stored context is reused here, so it must have been set by Initialize.
            BuildRangeFormatCycles(_quickKeySettings, _automationContext);
            _zoomCycle = new ZoomCycleAutomationAction(_automationContext, _quickKeySettings.FormatCycles["ZoomCycle"]);
            _autoColorSelection = new AutoColorSelectionAutomationAction(_automationContext, "AutoColorSelection", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            _autoColorWorksheet = new AutoColorWorksheetAutomationAction(_automationContext, "AutoColorWorkSheet", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            _autoColorWorkbook = new AutoColorWorkbookAutomationAction(_automationContext, "AutoColorWorkBook", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);

            return oldSettings;
        }

        /// <summary>
        /// A name or JSON that is null, empty or whitespace leaves every action unchanged.
        /// </summary>
        public void UpdateQuickKeyCycleSettings(string quickkeyCycleName, string quickKeySettingsJson)
        {
            if (!string.IsNullOrWhiteSpace(quickKeySettingsJson) && !string.IsNullOrWhiteSpace(quickkeyCycleName))
            {
                // The whole held settings object is replaced before any lookup, so a rebuild
                // triggered by the CycleInstances getter below also uses the new JSON for every
                // cycle.
                _quickKeySettings = CoreSettings.Instance.DeserializeQuickKeySetting(quickKeySettingsJson);

                // ZoomCycle is rebuilt alone and returns before the range-cycle lookup.
                if (quickkeyCycleName == "ZoomCycle")
                {
                    _zoomCycle = new ZoomCycleAutomationAction(_automationContext, _quickKeySettings.FormatCycles["ZoomCycle"]);
                    return;
                }

                // Going through the getter can rebuild everything first; names that are not
                // built-in keys are skipped without error.
                if (Instance.CycleInstances.TryGetValue(quickkeyCycleName, out RangeFormatCycleAutomationAction currentAction))
                {
                    // The replacement keeps the action type and useOptimizedRange value that the
                    // entry was built with.
                    if (currentAction is ColumnWidthRangeFormatCycleAutomationAction)
                    {
                        Instance.CycleInstances[quickkeyCycleName] = new ColumnWidthRangeFormatCycleAutomationAction(_automationContext, currentAction.ActivityTypeId, currentAction.ActivityCategory, _quickKeySettings.FormatCycles[quickkeyCycleName], useOptimizedRange: false);
                    }
                    else if (currentAction is RowHeightRangeFormatCycleAutomationAction)
                    {
                        Instance.CycleInstances[quickkeyCycleName] = new RowHeightRangeFormatCycleAutomationAction(_automationContext, currentAction.ActivityTypeId, currentAction.ActivityCategory, _quickKeySettings.FormatCycles[quickkeyCycleName], useOptimizedRange: false);
                    }
                    else
                    {
                        Instance.CycleInstances[quickkeyCycleName] = new RangeFormatCycleAutomationAction(_automationContext, currentAction.ActivityTypeId, currentAction.ActivityCategory, _quickKeySettings.FormatCycles[quickkeyCycleName], useOptimizedRange: quickkeyCycleName == "CharacterCaseCycle");
                    }
                    // Removing the saved index makes the next run start at step 0 even on the same
                    // address. Without it, a last index of 3 and a new two-step list would give
                    // next index 4, past the end of the step list.
                    RangeFormatCycleAutomationAction.ResetLastUsedCycleInfo(quickkeyCycleName);
                }
            }
        }

        /// <summary>
        /// Blank JSON is ignored. Otherwise the shared AutoColorSettings on ExcelMiCycleManager is
        /// replaced, so every reader of that manager sees the change, and the three auto-color
        /// actions are rebuilt from it.
        /// </summary>
        public void UpdateAutoColorSettings(string quickKeySettingJson)
        {
            if (!string.IsNullOrWhiteSpace(quickKeySettingJson))
            {
                ExcelMiCycleManager.Instance.AutoColorSettings = JsonConvert.DeserializeObject<FormatCycle>(quickKeySettingJson);

                _autoColorSelection = new AutoColorSelectionAutomationAction(_automationContext, "AutoColorSelection", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
                _autoColorWorksheet = new AutoColorWorksheetAutomationAction(_automationContext, "AutoColorWorkSheet", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
                _autoColorWorkbook = new AutoColorWorkbookAutomationAction(_automationContext, "AutoColorWorkBook", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            }
        }

        /// <summary>
        /// Only writes the flag to CoreSettings; no action in this map is rebuilt.
        /// </summary>
        public void UpdateEnableFENDALIOQuickKeysSetting(bool updatedValue)
        {
            CoreSettings.Instance.EnableFENDALIOQuickKeys = updatedValue;
        }
    }
}
