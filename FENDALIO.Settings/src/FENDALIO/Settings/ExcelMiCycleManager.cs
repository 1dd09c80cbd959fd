/*
 * Excel version of MiCycleManager: it names the storage item and the embedded default resource
 * that the base class loads and completes. It also keeps an auto-color FormatCycle as JSON under
 * its own storage item. It is a lazily created singleton reached through Instance, with a
 * protected constructor.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using Newtonsoft.Json;

namespace FENDALIO.Settings
{
    public class ExcelMiCycleManager : MiCycleManager
    {
        private const string CYCLE_DEFAULT_RESOURCE_NAME = "Resources.DefaultExcelQuickKeyCycleSettings.json";

        public VoidEventHandler AutoColorSettingsChanged;

        private FormatCycle _autoColorSettings;

        protected ExcelMiCycleManager()
        {
        }

        private static ExcelMiCycleManager _instance;

        public static ExcelMiCycleManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExcelMiCycleManager();
                }
                return _instance;
            }
        }

        protected override string CycleSettingsStorageIdentifier { get { return "excelQuickKeyCycleSettings"; } }

        protected override string DefaultCycleSettingsResourceName { get { return CYCLE_DEFAULT_RESOURCE_NAME; } }

        /// <summary>
        /// Also drops the auto-color cache, so it is reread from storage along with the cycles.
        /// </summary>
        internal override void InvalidateCache()
        {
            base.InvalidateCache();
            _autoColorSettings = null;
        }

        public FormatCycle AutoColorSettings
        {
            get
            {
                // A cached value whose Name is blank counts as unloaded and is reread from storage
                // on every access.
                if (_autoColorSettings == null || string.IsNullOrWhiteSpace(_autoColorSettings.Name))
                {
                    var autoColorSettingsJson = StorageFolderWrapper.GetStorageItemOrDefault<string>("autoColorSettings");
                    _autoColorSettings = JsonConvert.DeserializeObject<FormatCycle>(autoColorSettingsJson);
                }
                return _autoColorSettings;
            }
            // The value is cached and persisted before AutoColorSettingsChanged is raised, so
            // handlers that read it see the stored value.
            set
            {
                _autoColorSettings = value;
                string autoColorSettingsJson = JsonConvert.SerializeObject(value);
                StorageFolderWrapper.SetStorageItem("autoColorSettings", autoColorSettingsJson);
                AutoColorSettingsChanged?.Invoke();
            }
        }
    }
}
