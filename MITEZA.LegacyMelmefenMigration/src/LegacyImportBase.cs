using System;
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// This class is the base class for all legacy migration import classes.
    /// It provides all basic variables which are inherited by all children of this base class.
    /// like legacyBinding list, failedData list, all styles map 
    /// Also provides virtual methods which can be overridden by children.
    /// It also sets some initial and basic properties which are required to import t qct migration.
    /// </summary>
    public class LegacyImportBase
    {
        public List<LegacyKeyBindingUiModel> FailedDataUi { get { return _failedDataUi; } }

        protected List<LegacyKeyBindingData> LegacyData = new List<LegacyKeyBindingData>();
        /// <summary>
        /// These dictionaries are the manager instances' own collections as returned, and the
        /// derived imports change their bindings directly before saving.
        /// </summary>
        protected IDictionary<int, QuickKeyBinding> ExcelKeyBindings = ExcelQuickKeyManager.Instance.StaticKeyBindings;
        protected IDictionary<int, QuickKeyBinding> PowerPointKeyBindings = PowerPointQuickKeyManager.Instance.KeyBindingsByCommandId; 
        protected IDictionary<int, QuickKeyBinding> CustomCycleBinding = ExcelQuickKeyManager.Instance.DynamicKeyBindings;
        public Dictionary<string, FormatCycleStep> StylesMap = StylesManager.Instance.ExcelCellStylesMap;

        protected List<LegacyKeyBindingUiModel> _failedDataUi = new List<LegacyKeyBindingUiModel>();

        /// <summary>
        /// It initializes basic variables which are inherited by children of this Base class.
        /// Also, it calls virtual method ImportLegacyData() and UpdateLegacyData() so children can override these methods.
        /// </summary>
        /// <param name="legacyData">sets the legacyData received from children classes as the local variable.</param>
        public LegacyImportBase(List<LegacyKeyBindingData> legacyData)
        {
            try
            {
                // With null input nothing runs, and FailedDataUi stays empty.
                if (legacyData != null)
                {
                    LegacyData = legacyData;
                    ImportLegacyData();
                    UpdateLegacyData();
                }
            }
            catch(Exception ex)
            {
                // Any exception that escapes the import or the update is logged only, so the
                // constructor never throws.
                FENDALIO.Logging.Logger.Default.Error("Failed to Import Legacy QuickKeySetitng"+ex.Message+ex.StackTrace);
            }
        }
        protected virtual void ImportLegacyData()
        {

        }

        protected virtual void UpdateLegacyData()
        {

        }
    }
}
