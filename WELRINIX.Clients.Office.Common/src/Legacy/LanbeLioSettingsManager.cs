/*
 * Copies a user's legacy office preferences into local storage one time and then hands the rest to
 * the office model for migration. DownloadPreferredSettings checks a stored flag, merges settings
 * through LanbeLioSettingsUpdater using the endpoint read from metadata, and saves the result. The
 * save step writes download, upload and proxy keys to the office settings folder. It then builds a
 * string map of linking preferences, serializes it to JSON and passes it to the office model.
 * Unity injects the storage folders and model provider, so they must be set before
 * DownloadPreferredSettings runs.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Legacy.Models;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using System;
using System.Drawing;
using System.Runtime.Serialization.Json;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    public class LanbeLioSettingsManager
    {
        /// <summary>
        /// Set once in the constructor and passed to the updater as the endpoint for the merge.
        /// </summary>
        private readonly Uri settingsUri;

        /// <summary>
        /// Unity fills these properties with the named registrations after construction, so the
        /// constructor cannot use them.
        /// </summary>
        [ Dependency("settings\\office")]
        public StorageFolder OfficeSettingsFolder { get; set; }

        [ Dependency("security\\session")]
        public StorageFolder SecuritySessionFolder { get; set; }

        public static readonly Version ProductVersion = new Version(10, 0, 0, 0);

        [Dependency]
        public ReferenceCountingProvider<OfficeModel> OfficeModelProvider { get; set; }

        /// <summary>
        /// Calls Peek on every access, so the two reads in PromptOtToMigrateSettings can each get
        /// whatever the provider holds at that moment.
        /// </summary>
        private OfficeModel OfficeModel
        {
            get
            {
                return OfficeModelProvider.Peek();
            }
        }

        /// <summary>
        /// new Uri throws when the metadata value is null or is not a valid absolute URI, so a
        /// missing service entry stops construction.
        /// </summary>
        public LanbeLioSettingsManager(MetadataManager metadataManager)
        {
            this.settingsUri = new Uri(metadataManager.GetObject<string>(MetadataType.ClientObject, "LanbeLioSettingsServiceUri"));
        }

        /// <summary>
        /// Runs its body at most once per settings folder. The flag is written only after the save
        /// step returns, so an exception from merging or saving leaves it false and the next call
        /// tries again.
        /// </summary>
        public void DownloadPreferredSettings()
        {
            // The default of false means a folder with no flag stored is treated as not yet
            // downloaded.
            if (!StorageFolderUtilities.GetStoreItemValue<bool>(this.OfficeSettingsFolder, "isLegacySettingDownloaded", false))
            {
                SettingsWebService settingsWebService = new SettingsWebService(this.settingsUri.ToString());                
                
                LanbeLioSettingsUpdater settingsUpdater = new LanbeLioSettingsUpdater();

                // The release id comes from the security session folder and falls back to 0 when
                // no "melmefenExcelReleaseId" entry has been stored.
                UserOfficeSettings userSettings = settingsUpdater.MergeSettings(ReleaseId, this.settingsUri);

                // Saving comes before the flag is set, so the flag is true only once the keys have
                // been written.
                this.SaveUserPreferredLegacyMELMEFENSettingsToStorageFolder(userSettings);

                // Exceptions from the migration prompt are caught inside the save step, so a
                // failed prompt does not stop this flag from being set.
                StorageFolderUtilities.SetStoreItemValue(this.OfficeSettingsFolder, "isLegacySettingDownloaded", true);
            }
        }

        /// <summary>
        /// Stores the download and upload preferences and the registry proxy settings under
        /// "melmefen"-prefixed keys in the office settings folder, then passes the remaining preferences
        /// on for migration.
        /// </summary>
        private void SaveUserPreferredLegacyMELMEFENSettingsToStorageFolder(UserOfficeSettings userSettings)
        {
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenConversionMode", userSettings.MELMEFENConversionMode);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenCurrency", userSettings.MELMEFENCurrencyType);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenFilingType", userSettings.MELMEFENDateToggle);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenRestatedFlag", userSettings.MELMEFENRestatedFlag);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenEstimatesDataVendorId", userSettings.EstimatesDataVendorId);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenUploadCurrency", userSettings.UploadCurrency);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenUploadUnit", userSettings.UploadUnit);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenAttachCreate", userSettings.AttachCreate);
            StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenPropDefaultDataSource", userSettings.UploadDataSource);            

            LanbeLioRegistrySettings registrySettings = new LanbeLioRegistrySettings();
            // When SSL proxying is off, only the "disableProxy" preference is written and any
            // earlier proxy address or credential keys stay as they were.
            if (registrySettings.DoNotUseProxySsl)
            {
                StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenProxyPreference", "disableProxy");
            }
            else
            {
                // Otherwise the four proxy values are written and the preference key is not
                // touched, so any value it already held remains.
                StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenProxyAddress", registrySettings.ProxyHostSsl);
                StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenProxyPort", registrySettings.ProxyPortSsl);
                StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenProxyUsername", registrySettings.ProxyUsernameSsl);
                StorageFolderUtilities.TrySetStoreItemValue(OfficeSettingsFolder, "melmefenProxyPassword", registrySettings.ProxyPasswordSsl);
            }                       
            
            // Migration runs last, after all local keys are stored.
            this.PromptOtToMigrateSettings(userSettings);
        }

        /// <summary>
        /// Most values are the ToString of enums and bools, so a bool becomes "True" or "False".
        /// Each key is added on exactly one path, so no key is added twice.
        /// </summary>
        private SerializableDictionary<string, string> CreateDictionaryToSendToOT(UserOfficeSettings userSettings)
        {  
            SerializableDictionary<string, string> dictionary = new SerializableDictionary<string, string>();

            dictionary.Add("dataRefreshScope", userSettings.DataRefreshScope);
            dictionary.Add("nullValue", userSettings.MELMEFENDefault);
            dictionary.Add("melmefenPromptForOverwrite", userSettings.PromptForOverwrite.ToString());
            dictionary.Add("linkingExcelGridlinesEnabled", userSettings.IsTableGridlinesFormattingEnabled.ToString());

            // The gridline flag is stored as "Visible" or "Hidden" rather than as a bool string.
            if (userSettings.TableGridlinesOn)
            {
                dictionary.Add("linkingExcelGridlinesOn", "Visible");
            }
            else
            {
                dictionary.Add("linkingExcelGridlinesOn", "Hidden");
            }
            
            dictionary.Add("linkingForceUsersToAcceptQuickLinkSettings", userSettings.ForceUsersToAcceptQuickLinkSettings.ToString());
            dictionary.Add("linkingPowerPointRangePasteButtonScope", userSettings.PowerPointRangePasteButtonScope.ToString());
            dictionary.Add("linkingPowerPointSingleCellPasteButtonScope", userSettings.PowerPointSingleCellPasteButtonScope.ToString());
            dictionary.Add("linkingWordRangePasteButtonScope", userSettings.WordRangePasteButtonScope.ToString());
            dictionary.Add("linkingWordPathDetectionExcludedPaths", userSettings.WordPathDetectionExcludedPaths.ToString());
            dictionary.Add("linkingPowerPointUpdateButtonScope", userSettings.PowerPointUpdateButtonScope.ToString());
            dictionary.Add("linkingPowerPointMaintainAspectRatio2", userSettings.PowerPointMaintainAspectRatio2.ToString());
            dictionary.Add("linkingWordMaintainAspectRatio2", userSettings.WordMaintainAspectRatio2.ToString());
            dictionary.Add("linkingWordSingleCellPasteButtonScope", userSettings.WordSingleCellPasteButtonScope.ToString());
            dictionary.Add("linkingWordUpdateButtonScope", userSettings.WordUpdateButtonScope.ToString());
            dictionary.Add("linkingIsTableTextFormattingEnabled", userSettings.IsTableTextFormattingEnabled.ToString());
            dictionary.Add("linkingIsTableTextExceptionColorEnabled", userSettings.IsTableTextExceptionColorEnabled.ToString());
            dictionary.Add("linkingCopyType", userSettings.CopyType.ToString());
            dictionary.Add("linkingUndoWarningAdjustRowColumnDisabled", userSettings.UndoWarningAdjustRowColumnDisabled.ToString());
            dictionary.Add("linkingPowerPointPathDetectionExcludedPaths", userSettings.PowerPointPathDetectionExcludedPaths.ToString());            
            dictionary.Add("linkingPromptWhenLoadingScenarios", userSettings.PromptWhenLoadingScenarios.ToString());
            dictionary.Add("linkingUndoWarningDisabled", userSettings.UndoWarningDisabled.ToString());
            dictionary.Add("linkingNamedRangeExpirationDays", userSettings.NamedRangeExpirationDays.ToString());
            dictionary.Add("linkingHighNamedRangesNumberWarning", userSettings.HighNamedRangesNumberWarning.ToString());
            dictionary.Add("linkingWordDefaultTemplateEnabled", userSettings.WordDefaultTemplateEnabled.ToString());            

            // Only AsText maps to the TextBox destination name. Every other paste option maps to
            // Unknown.
            if (userSettings.PowerPointSingleCellPasteButtonScope == PowerPointPasteOptions.AsText)
            {                
                dictionary.Add("linkSingleCellAs", FENDALIO.Interfaces.DestinationType.TextBox.ToString());
            }
            else
            {
                dictionary.Add("linkSingleCellAs", FENDALIO.Interfaces.DestinationType.Unknown.ToString());
            }

            // AsPowerPointTable maps to the literal "Table", not to an enum name. Any other value
            // maps to Unknown.
            if (userSettings.PowerPointRangePasteButtonScope == PowerPointPasteOptions.AsPowerPointTable)
            {
                dictionary.Add("linkRangeAs", "Table");
            }
            else
            {
                dictionary.Add("linkRangeAs", FENDALIO.Interfaces.DestinationType.Unknown.ToString());
            }            

            // Both size-mode keys always get the same mode. MaintainAspectRatio keeps its name,
            // FromSource becomes ExcelSize, and any other option becomes FromExistingImage.
            if (userSettings.PowerPointMaintainAspectRatio2 == ImageSizingUpdateOption.MaintainAspectRatio)
            {
                dictionary.Add("linkingChartSizeMode", FENDALIO.Interfaces.LinkingChartSizeModes.MaintainAspectRatio.ToString());
                dictionary.Add("linkingTableSizeMode", FENDALIO.Interfaces.LinkingTableSizeModes.MaintainAspectRatio.ToString());
            }
            else if (userSettings.PowerPointMaintainAspectRatio2 == ImageSizingUpdateOption.FromSource)
            {
                dictionary.Add("linkingChartSizeMode", FENDALIO.Interfaces.LinkingChartSizeModes.ExcelSize.ToString());
                dictionary.Add("linkingTableSizeMode", FENDALIO.Interfaces.LinkingTableSizeModes.ExcelSize.ToString());
            }
            else
            {
                dictionary.Add("linkingChartSizeMode", FENDALIO.Interfaces.LinkingChartSizeModes.FromExistingImage.ToString());
                dictionary.Add("linkingTableSizeMode", FENDALIO.Interfaces.LinkingTableSizeModes.FromExistingImage.ToString());
            }            

            // A failure while building the JSON drops only the recolor entry. Because Add is the
            // last step, a partial entry is never stored, and the rest of the map is still
            // returned.
            try
            {
                // The recolor entry exists only when table text formatting is enabled.
                if (userSettings.IsTableTextFormattingEnabled)
                {                    
                    dynamic preferObject = new JObject();

                    if (userSettings.IsTableTextExceptionColorEnabled)
                    {
                        // FromArgb gives an unnamed color, so ToHtml returns hex with the alpha
                        // dropped. For example, ARGB 0xFFFF0000 becomes "#FF0000".
                        preferObject.preserveFontColors = new JArray(ColorTranslator.ToHtml(Color.FromArgb(userSettings.TableTextColorException.ToArgb())));
                    }
                    else
                    {
                        // An empty array keeps preserveFontColors present even when no exception
                        // color applies.
                        preferObject.preserveFontColors = new JArray();
                    }

                    preferObject.fontColor = ColorTranslator.ToHtml(Color.FromArgb(userSettings.TableTextColor.ToArgb()));
                    preferObject.preserveFontColorOption = userSettings.IsTableTextExceptionColorEnabled ? true : false;                    
                    preferObject.fontColorOption = true;
                    // JObject.ToString produces indented JSON with the properties in the order
                    // they were assigned, for example preserveFontColors ["#FF0000"], fontColor
                    // "#000000", preserveFontColorOption true and fontColorOption true.
                    string dictEntry = preferObject.ToString();

                    dictionary.Add("linkingReColorFontColorsData", dictEntry);                    
                }
            }
            catch (Exception)
            {
                // no action, just ignore
            }

            return dictionary;
        }

        /// <summary>
        /// Does nothing when the command router is unavailable. Any exception, including one from a
        /// null model, is logged at info level and swallowed.
        /// </summary>
        private void PromptOtToMigrateSettings(UserOfficeSettings userSettings)
        {
            try
            {
                var odsProvider = this.OfficeModel.OfficeModelingApiProvider;
                if (odsProvider.IsCommandRouterAvailable())
                {
                    SerializableDictionary<string, string> dict = CreateDictionaryToSendToOT(userSettings);

                    // The map becomes a single JSON object string, while the quick key settings
                    // are passed to the model as separate arguments.
                    string serializedSettings = JsonConvert.SerializeObject(dict);

                    OfficeModel.InvokePromptMelmefenToMigrateSettings(serializedSettings, userSettings.QuickKeysSettings, userSettings.PowerPointQuickKeysSettings);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteInfoMessage("Caught Exception in PromptOtToMigrateSettings: {0}, ignoring...", ex.Message);
            }
        }

        /// <summary>
        /// Read from the security session folder on each access, so a value stored later is picked
        /// up.
        /// </summary>
        private int ReleaseId
        {
            get
            {
                return StorageFolderUtilities.GetStoreItemValue<int>(this.SecuritySessionFolder, "melmefenExcelReleaseId", 0);
            }
        }        
    }
}
