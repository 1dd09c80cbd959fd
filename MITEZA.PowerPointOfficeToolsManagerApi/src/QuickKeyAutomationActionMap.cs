using System;
using System.Collections.Generic;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointLayoutApi;
using FENDALIO.Interfaces;
using FENDALIO.Settings;

namespace MITEZA.PowerPointOfficeToolsManagerApi
{
    /// <summary>
    /// Process-wide singleton holding the four layout cycles keyed by setting name.
    /// </summary>
    public class QuickKeyAutomationActionMap
    {
        private static Lazy<QuickKeyAutomationActionMap> _instance = new Lazy<QuickKeyAutomationActionMap>(() => new QuickKeyAutomationActionMap());

        private PowerPointAutomationContext _automationContext;
        private QuickKeySettings _quickKeySettings;
        public static QuickKeyAutomationActionMap Instance => _instance.Value;
        private Dictionary<string, ShapeFormatCycleAutomationAction> _cycleInstances = new Dictionary<string, ShapeFormatCycleAutomationAction>();
        private QuickKeyAutomationActionMap()
        {

        }

        /// <summary>
        /// Initialize AutomationActionMap with a context
        /// </summary>
        /// <param name="quickKeySettings"></param>
        /// <param name="automationContext"></param>
        public void Initialize(QuickKeySettings quickKeySettings, PowerPointAutomationContext automationContext)
        {
            _quickKeySettings = quickKeySettings;
            _automationContext = automationContext;
            // The cycles are built here from the given settings; until this runs the dictionary is
            // empty and the context is null.
            BuildShapeRangeFormatCycles(quickKeySettings, automationContext);
        }

        /// <summary>
        /// Gets the automation cycle Instances
        /// </summary>
        public Dictionary<string, ShapeFormatCycleAutomationAction> CycleInstances
        {
            get
            {
                // Each read of this property can rebuild the cycles, so previously edited cycles
                // are replaced by the defaults when the stored item is missing.
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("pptQuickKeyCycleSettings"))
                {
                    RestoreDefaultQuickKeySettings();
                }

                if (CoreSettings.Instance.IsQuickKeySettingsCacheOutdated)
                {
                    // The flag is cleared only after the rebuild, so it is consumed once and later
                    // reads return the cached cycles.
                    RestoreDefaultQuickKeySettings();
                    CoreSettings.Instance.IsQuickKeySettingsCacheOutdated = false;
                }

                return _cycleInstances;
            }
        }

        /// <summary>
        /// Buildt shape range format cycle
        /// </summary>   
        /// <param name="quickKeySettings">user defined objects for Quick Keys dialog</param> 
        /// <param name="automationContext"></param>  
        public void BuildShapeRangeFormatCycles(QuickKeySettings quickKeySettings, PowerPointAutomationContext automationContext)
        {
            //Reset CycleInstances
            _cycleInstances.Clear();

            // Each key is the property name, which is also the lookup key into FormatCycles, so
            // the settings must hold all four names or the indexer throws.
            _cycleInstances.Add(nameof(_quickKeySettings.VerticalDistributionCycle), new ShapeFormatCycleAutomationAction(automationContext, nameof(_quickKeySettings.VerticalDistributionCycle),
                    "LAYOUT", quickKeySettings.FormatCycles[nameof(quickKeySettings.VerticalDistributionCycle)], false));

            _cycleInstances.Add(nameof(_quickKeySettings.HorizontalDistributionCycle), new ShapeFormatCycleAutomationAction(automationContext, nameof(_quickKeySettings.HorizontalDistributionCycle),
                    "LAYOUT", quickKeySettings.FormatCycles[nameof(quickKeySettings.HorizontalDistributionCycle)], false));

            _cycleInstances.Add(nameof(_quickKeySettings.HorizontalResizeAndDistribute), new ShapeFormatCycleAutomationAction(automationContext, nameof(_quickKeySettings.HorizontalResizeAndDistribute),
                    "LAYOUT", quickKeySettings.FormatCycles[nameof(quickKeySettings.HorizontalResizeAndDistribute)], false));

            _cycleInstances.Add(nameof(_quickKeySettings.VerticalResizeAndDistribute), new ShapeFormatCycleAutomationAction(automationContext, nameof(_quickKeySettings.VerticalResizeAndDistribute),
                    "LAYOUT", quickKeySettings.FormatCycles[nameof(quickKeySettings.VerticalResizeAndDistribute)], false));
        }

        /// <summary>
        /// Restores the default settings for quick key cycles.
        /// </summary>
        public void RestoreDefaultQuickKeySettings()
        {
            // Defaults come from the shared cycle manager; the cast requires it to be a
            // MiCycleManager.
            _quickKeySettings = ((MiCycleManager)PowerpointCycleManager.Instance).CycleSettings;
            BuildShapeRangeFormatCycles(_quickKeySettings, this._automationContext);
        }

        /// <summary>
        /// Updatess the quick key cycle settings which user enters via the quick keys dialog.
        /// </summary>
        /// <param name="quickkeyCycleName">Quick key cycle name.</param>
        /// <param name="quickKeySettingsJson">Quick key settings in json format</param>
        public void UpdateQuickKeyCycleSettings(string quickkeyCycleName, string quickKeySettingsJson)
        {
            // Empty or whitespace input leaves the current settings and cycles untouched.
            if (!string.IsNullOrWhiteSpace(quickKeySettingsJson) && !string.IsNullOrWhiteSpace(quickkeyCycleName))
            {
                // Going through Instance.CycleInstances rather than the field can first rebuild
                // every cycle from defaults, when the stored settings are missing or flagged
                // outdated, so it is read once before the new settings are deserialized.
                Dictionary<string, ShapeFormatCycleAutomationAction> cycleInstances = Instance.CycleInstances;
                _quickKeySettings = CoreSettings.Instance.DeserializeQuickKeySetting(quickKeySettingsJson);
                ShapeFormatCycleAutomationAction quickkey;

                if (cycleInstances.TryGetValue(quickkeyCycleName, out quickkey))
                {
                    // The replacement keeps the old cycle's activity type and category and takes
                    // only its format cycle from the newly deserialized settings, which must
                    // contain an entry under this same name or the indexer throws.
                    cycleInstances[quickkeyCycleName] = new ShapeFormatCycleAutomationAction(_automationContext, quickkey.ActivityTypeId,
                        quickkey.ActivityCategory,_quickKeySettings.FormatCycles[quickkeyCycleName], false);
                    // Clears the remembered position for this cycle so the next key press starts
                    // the edited sequence from its beginning.
                    ShapeFormatCycleAutomationAction.ResetLastUsedCycleInfo(quickkeyCycleName);
                }
            }
        }

        /// <summary>
        /// Set the value of EnableFENDALIOQuickKeys setting.
        /// </summary>
        /// <param name="updatedValue">Updated value for the setting</param>
        public void UpdateEnableFENDALIOQuickKeysSetting(bool updatedValue)
        {
            CoreSettings.Instance.EnableFENDALIOQuickKeys = updatedValue;
        }
    }
}
