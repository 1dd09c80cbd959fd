/*
 * Copies a fixed set of user settings from a JSON object of string pairs into storage through
 * StorageFolderWrapper, one key at a time under the same name. Execute deserializes the JSON into
 * the dictionary and then runs MigrateMelmefenToOtSettings, logging the message of any exception
 * from that step instead of passing it on. Execute does its work directly and does not call the
 * base Execute.
 */
using FENDALIO.Collections;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using Newtonsoft.Json;

namespace MITEZA.LegacyMelmefenMigrationApi
{
    public class  MigrateMelmefenSettingsAutomationAction : OfficeAutomationAction
    {
        #region Protected Members 

        protected Application _app = null;
        /// <summary>
        /// Raw JSON from the constructor; it must deserialize to string pairs that contain every
        /// key copied in MigrateMelmefenToOtSettings.
        /// </summary>
        protected string _userSettings = null;
        /// <summary>
        /// Null until Execute runs, so MigrateMelmefenToOtSettings, although public, needs Execute
        /// or a filled dictionary first.
        /// </summary>
        protected SerializableDictionary<string, string> _userSettingsDictionary = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MigrateMelmefenSettingsAutomationAction(
           string userSettings,
            Application application)
            : base(
                "LegacyQuickKeyMigration",
                "SETTINGS",
                true,
                true,
                false,
                true,
                true,
                OfficeAutomationActionType.SingleApplicationInstance)
        {
            _app = application;            
            _userSettings = userSettings;            
        }
        #endregion

        #region Public Methods

        public override void Execute()
        {        
            // Deserialization runs before the try, so a malformed-JSON exception leaves this
            // method instead of reaching the log below. JSON text of null yields a null
            // dictionary, and the first lookup then fails inside the try and is logged.
            _userSettingsDictionary = JsonConvert.DeserializeObject<SerializableDictionary<string, string>>(_userSettings);

            try
            {
              // Only the exception message is logged and nothing is rethrown. When the failure is
              // inside the copy, a caller such as MigrateLegacySettings goes on to its quick-key
              // step.
              this.MigrateMelmefenToOtSettings();
            }
            catch (System.Exception ex)
            {                        
                Logger.Default.Error("Error Migrating MELMEFEN to OT Settings : " + ex.Message);
            }
        }


        /// <summary>
        /// Copies 30 settings in a fixed order. If a lookup or a store throws part way, the keys
        /// before it stay written and the rest are skipped; for example, a failure on
        /// linkingCopyType leaves the first 17 stored.
        /// </summary>
        public void MigrateMelmefenToOtSettings()
        {
            
            // Values are passed on as the raw strings from the JSON; no parsing or type check
            // happens here.
            StorageFolderWrapper.SetStorageItem("dataRefreshScope", _userSettingsDictionary["dataRefreshScope"]);
            StorageFolderWrapper.SetStorageItem("nullValue", _userSettingsDictionary["nullValue"]);
            StorageFolderWrapper.SetStorageItem("melmefenPromptForOverwrite", _userSettingsDictionary["melmefenPromptForOverwrite"]);
            StorageFolderWrapper.SetStorageItem("linkingExcelGridlinesEnabled", _userSettingsDictionary["linkingExcelGridlinesEnabled"]);
            StorageFolderWrapper.SetStorageItem("linkingExcelGridlinesOn", _userSettingsDictionary["linkingExcelGridlinesOn"]);
            StorageFolderWrapper.SetStorageItem("linkingForceUsersToAcceptQuickLinkSettings", _userSettingsDictionary["linkingForceUsersToAcceptQuickLinkSettings"]);
            StorageFolderWrapper.SetStorageItem("linkingPowerPointRangePasteButtonScope", _userSettingsDictionary["linkingPowerPointRangePasteButtonScope"]);
            StorageFolderWrapper.SetStorageItem("linkingPowerPointSingleCellPasteButtonScope", _userSettingsDictionary["linkingPowerPointSingleCellPasteButtonScope"]);
            StorageFolderWrapper.SetStorageItem("linkingWordRangePasteButtonScope", _userSettingsDictionary["linkingWordRangePasteButtonScope"]);
            StorageFolderWrapper.SetStorageItem("linkingWordPathDetectionExcludedPaths", _userSettingsDictionary["linkingWordPathDetectionExcludedPaths"]);
            StorageFolderWrapper.SetStorageItem("linkingPowerPointUpdateButtonScope", _userSettingsDictionary["linkingPowerPointUpdateButtonScope"]);
            StorageFolderWrapper.SetStorageItem("linkingPowerPointMaintainAspectRatio2", _userSettingsDictionary["linkingPowerPointMaintainAspectRatio2"]);
            StorageFolderWrapper.SetStorageItem("linkingWordMaintainAspectRatio2", _userSettingsDictionary["linkingWordMaintainAspectRatio2"]);
            StorageFolderWrapper.SetStorageItem("linkingWordSingleCellPasteButtonScope", _userSettingsDictionary["linkingWordSingleCellPasteButtonScope"]);
            StorageFolderWrapper.SetStorageItem("linkingWordUpdateButtonScope", _userSettingsDictionary["linkingWordUpdateButtonScope"]);
            StorageFolderWrapper.SetStorageItem("linkingIsTableTextFormattingEnabled", _userSettingsDictionary["linkingIsTableTextFormattingEnabled"]);
            StorageFolderWrapper.SetStorageItem("linkingIsTableTextExceptionColorEnabled", _userSettingsDictionary["linkingIsTableTextExceptionColorEnabled"]);
            StorageFolderWrapper.SetStorageItem("linkingCopyType", _userSettingsDictionary["linkingCopyType"]);
            StorageFolderWrapper.SetStorageItem("linkingUndoWarningAdjustRowColumnDisabled", _userSettingsDictionary["linkingUndoWarningAdjustRowColumnDisabled"]);
            StorageFolderWrapper.SetStorageItem("linkingPowerPointPathDetectionExcludedPaths", _userSettingsDictionary["linkingPowerPointPathDetectionExcludedPaths"]);
            StorageFolderWrapper.SetStorageItem("linkingPromptWhenLoadingScenarios", _userSettingsDictionary["linkingPromptWhenLoadingScenarios"]);
            StorageFolderWrapper.SetStorageItem("linkingUndoWarningDisabled", _userSettingsDictionary["linkingUndoWarningDisabled"]);
            StorageFolderWrapper.SetStorageItem("linkingNamedRangeExpirationDays", _userSettingsDictionary["linkingNamedRangeExpirationDays"]);
            StorageFolderWrapper.SetStorageItem("linkingHighNamedRangesNumberWarning", _userSettingsDictionary["linkingHighNamedRangesNumberWarning"]);
            StorageFolderWrapper.SetStorageItem("linkingWordDefaultTemplateEnabled", _userSettingsDictionary["linkingWordDefaultTemplateEnabled"]);
            StorageFolderWrapper.SetStorageItem("linkSingleCellAs", _userSettingsDictionary["linkSingleCellAs"]);
            StorageFolderWrapper.SetStorageItem("linkRangeAs", _userSettingsDictionary["linkRangeAs"]);
            StorageFolderWrapper.SetStorageItem("linkingChartSizeMode", _userSettingsDictionary["linkingChartSizeMode"]);
            StorageFolderWrapper.SetStorageItem("linkingTableSizeMode", _userSettingsDictionary["linkingTableSizeMode"]);
            // Last key copied. A further setting to migrate needs its own line here and a matching
            // key in the JSON.
            StorageFolderWrapper.SetStorageItem("linkingReColorFontColorsData", _userSettingsDictionary["linkingReColorFontColorsData"]);
        }
        #endregion
    }
}
