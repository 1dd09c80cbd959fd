/*
 * Moves a user's legacy Office add-in settings to the settings web service and returns what the
 * service sends back. MergeSettings drives the whole flow. It looks for a legacy Settings.xml and
 * reads it through GetSettings with XmlSerializer. It then turns two palette indexes from the
 * file's PresCenter section into HTML colour strings using the static lookup table, gathers legacy
 * registry values through CopySettingsFromRegistryToOfficeSettings, and passes all of it to an
 * upgrade call. The static table is filled just before its two lookups and cleared just after
 * them, and when no legacy file exists the service is simply asked for the user's current
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common.Legacy.Models;
using System.Threading;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Models.Metadata;

namespace WELRINIX.Clients.Office.Common.Legacy
{
	/// <summary>
	/// MergeSettings is the only public method; the class keeps no state between calls apart from
	/// the settings field and the static palette map.
	/// </summary>
	public class LanbeLioSettingsUpdater
	{

		/// <summary>
		/// The map is static and shared across instances. It is filled right before use and cleared
		/// afterwards. Calling Populate twice without a Clear in between throws on the duplicate
		/// keys.
		/// </summary>
		private static Dictionary<int, Color> _integerToColorPaletteMap = new Dictionary<int, Color>();
		
		public LanbeLioSettingsUpdater()
		{
		}

		/// <summary>
		/// Starts as a new Settings and is replaced in MergeSettings by the result of GetSettings.
		/// GetSettings declares a local with the same name, so it never writes this field itself,
		/// and the field is read only inside MergeSettings right after that assignment.
		/// </summary>
		private Settings settings = new Settings();

		/// <summary>
		/// Maps palette indexes 1 to 56 to RGB colours. Some colours appear at more than one index;
		/// for example, 6 and 27 are both (255,255,0).
		/// </summary>
		private void Populate_integerToColorPaletteMap()
		{
			// Every entry is built with FromArgb, so none is a named colour and
			// ColorTranslator.ToHtml turns each into a hex string; index 1, for example, becomes
			// "#000000".
			_integerToColorPaletteMap.Add(1, Color.FromArgb(0, 0, 0));
			_integerToColorPaletteMap.Add(2, Color.FromArgb(255, 255, 255));
			_integerToColorPaletteMap.Add(3, Color.FromArgb(255, 0, 0));
			_integerToColorPaletteMap.Add(4, Color.FromArgb(0, 255, 0));
			_integerToColorPaletteMap.Add(5, Color.FromArgb(0, 0, 255));
			_integerToColorPaletteMap.Add(6, Color.FromArgb(255, 255, 0));
			_integerToColorPaletteMap.Add(7, Color.FromArgb(255, 0, 255));
			_integerToColorPaletteMap.Add(8, Color.FromArgb(0, 255, 255));
			// Besides 6 and 27, other indexes share a colour: 9 and 30 are both (128,0,0), 11 and
			// 25 both (0,0,128), and 18 and 54 both (153,51,102). Lookups here only go from index
			// to colour, so the repeats never clash.
			_integerToColorPaletteMap.Add(9, Color.FromArgb(128, 0, 0));
			_integerToColorPaletteMap.Add(10, Color.FromArgb(0, 128, 0));
			_integerToColorPaletteMap.Add(11, Color.FromArgb(0, 0, 128));
			_integerToColorPaletteMap.Add(12, Color.FromArgb(128, 128, 0));
			_integerToColorPaletteMap.Add(13, Color.FromArgb(128, 0, 128));
			_integerToColorPaletteMap.Add(14, Color.FromArgb(0, 128, 128));
			_integerToColorPaletteMap.Add(15, Color.FromArgb(192, 192, 192));
			_integerToColorPaletteMap.Add(16, Color.FromArgb(128, 128, 128));
			_integerToColorPaletteMap.Add(17, Color.FromArgb(153, 153, 255));
			_integerToColorPaletteMap.Add(18, Color.FromArgb(153, 51, 102));
			_integerToColorPaletteMap.Add(19, Color.FromArgb(255, 255, 204));
			_integerToColorPaletteMap.Add(20, Color.FromArgb(204, 255, 255));
			_integerToColorPaletteMap.Add(21, Color.FromArgb(102, 0, 102));
			_integerToColorPaletteMap.Add(22, Color.FromArgb(255, 128, 128));
			_integerToColorPaletteMap.Add(23, Color.FromArgb(0, 102, 204));
			_integerToColorPaletteMap.Add(24, Color.FromArgb(204, 204, 255));
			_integerToColorPaletteMap.Add(25, Color.FromArgb(0, 0, 128));
			_integerToColorPaletteMap.Add(26, Color.FromArgb(255, 0, 255));
			_integerToColorPaletteMap.Add(27, Color.FromArgb(255, 255, 0));
			_integerToColorPaletteMap.Add(28, Color.FromArgb(0, 255, 255));
			_integerToColorPaletteMap.Add(29, Color.FromArgb(128, 0, 128));
			_integerToColorPaletteMap.Add(30, Color.FromArgb(128, 0, 0));
			_integerToColorPaletteMap.Add(31, Color.FromArgb(0, 128, 128));
			_integerToColorPaletteMap.Add(32, Color.FromArgb(0, 0, 255));
			_integerToColorPaletteMap.Add(33, Color.FromArgb(0, 204, 255));
			_integerToColorPaletteMap.Add(34, Color.FromArgb(204, 255, 255));
			_integerToColorPaletteMap.Add(35, Color.FromArgb(204, 255, 204));
			_integerToColorPaletteMap.Add(36, Color.FromArgb(255, 255, 153));
			_integerToColorPaletteMap.Add(37, Color.FromArgb(153, 204, 255));
			_integerToColorPaletteMap.Add(38, Color.FromArgb(255, 153, 204));
			_integerToColorPaletteMap.Add(39, Color.FromArgb(204, 153, 255));
			_integerToColorPaletteMap.Add(40, Color.FromArgb(255, 204, 153));
			_integerToColorPaletteMap.Add(41, Color.FromArgb(51, 102, 255));
			_integerToColorPaletteMap.Add(42, Color.FromArgb(51, 204, 204));
			_integerToColorPaletteMap.Add(43, Color.FromArgb(153, 204, 0));
			_integerToColorPaletteMap.Add(44, Color.FromArgb(255, 204, 0));
			_integerToColorPaletteMap.Add(45, Color.FromArgb(255, 153, 0));
			_integerToColorPaletteMap.Add(46, Color.FromArgb(255, 102, 0));
			_integerToColorPaletteMap.Add(47, Color.FromArgb(102, 102, 153));
			_integerToColorPaletteMap.Add(48, Color.FromArgb(150, 150, 150));
			_integerToColorPaletteMap.Add(49, Color.FromArgb(0, 51, 102));
			_integerToColorPaletteMap.Add(50, Color.FromArgb(51, 153, 102));
			_integerToColorPaletteMap.Add(51, Color.FromArgb(0, 51, 0));
			_integerToColorPaletteMap.Add(52, Color.FromArgb(51, 51, 0));
			_integerToColorPaletteMap.Add(53, Color.FromArgb(153, 51, 0));
			_integerToColorPaletteMap.Add(54, Color.FromArgb(153, 51, 102));
			_integerToColorPaletteMap.Add(55, Color.FromArgb(51, 51, 153));
			// Index 56 is the highest key, so any index above it, and any index of 0 or below, is
			// absent from the map.
			_integerToColorPaletteMap.Add(56, Color.FromArgb(51, 51, 51));
		}

		/// <summary>
		/// Reads each legacy registry value by its registry name, which sometimes differs from the
		/// SettingId. For example, "CachePersistence" fills CacheTimeOut and "ToolbarVisibility"
		/// fills ExcelToolbarVisibility. Each read falls back to the default given when the value
		/// is absent.
		/// </summary>
		private SerializableDictionary<SettingId, object> CopySettingsFromRegistryToOfficeSettings()
		{
			// Values are stored as object, boxed as string, bool or int according to the
			// GetOrDefault method used, so whoever reads the dictionary has to cast each entry
			// back to that type. The indexer is used rather than Add, so assigning the same key
			// twice keeps the last value instead of throwing.
			var settingsFromRegistry = new SerializableDictionary<SettingId, object>();

			// A fresh reader is created for each call rather than reusing the one built in
			// MergeSettings.
			LanbeLioRegistrySettings melmefenRegistrySettings = new LanbeLioRegistrySettings();

			settingsFromRegistry[SettingId.AttachCreate] = melmefenRegistrySettings.GetOrDefaultString("AttachCreate", "A");
			settingsFromRegistry[SettingId.AutoGenerateNamedRanges] = melmefenRegistrySettings.GetOrDefaultBool("AutoGenerateNamedRanges", true);
			settingsFromRegistry[SettingId.CacheTimeOut] = melmefenRegistrySettings.GetOrDefaultInt("CachePersistence", 1);
			settingsFromRegistry[SettingId.MELMEFENConversionMode] = melmefenRegistrySettings.GetOrDefaultString("MELMEFENConversionMode", "H");
			settingsFromRegistry[SettingId.MELMEFENCurrencyType] = melmefenRegistrySettings.GetOrDefaultString("MELMEFENCurrencyType", "LOCAL");
			settingsFromRegistry[SettingId.MELMEFENDataUploadOp] = melmefenRegistrySettings.GetOrDefaultInt("MELMEFENDataUploadOp", 0);
			settingsFromRegistry[SettingId.MELMEFENDateFormat] = melmefenRegistrySettings.GetOrDefaultInt("MELMEFENDateFormat", 1);
			settingsFromRegistry[SettingId.MELMEFENDateToggle] = melmefenRegistrySettings.GetOrDefaultString("MELMEFENDateToggle", "P");
			settingsFromRegistry[SettingId.MELMEFENDefault] = melmefenRegistrySettings.GetOrDefaultString("MELMEFENDefault", "0");
			// More names that differ from their SettingId: "ExpCodeEnable" and "ExpCodeRequired"
			// fill the MELMEFEN-prefixed ids, and "InsertBackingComment" a few lines down fills
			// InsertCommmentOnUnlink.
			settingsFromRegistry[SettingId.MELMEFENExpCodeEnable] = melmefenRegistrySettings.GetOrDefaultBool("ExpCodeEnable", false);
			settingsFromRegistry[SettingId.MELMEFENExpCodeRequired] = melmefenRegistrySettings.GetOrDefaultBool("ExpCodeRequired", false);
			settingsFromRegistry[SettingId.MELMEFENPrecision] = melmefenRegistrySettings.GetOrDefaultInt("MELMEFENPrecision", 5);
			settingsFromRegistry[SettingId.MELMEFENRestatedFlag] = melmefenRegistrySettings.GetOrDefaultString("MELMEFENRestatedFlag", "L");
			settingsFromRegistry[SettingId.DataRefreshOn] = melmefenRegistrySettings.GetOrDefaultBool("DataRefreshOn", true);
			settingsFromRegistry[SettingId.EstimatesDataVendorId] = melmefenRegistrySettings.GetOrDefaultInt("EstimatesDataVendorId", -1);
			settingsFromRegistry[SettingId.InsertCommmentOnUnlink] = melmefenRegistrySettings.GetOrDefaultBool("InsertBackingComment", true);
			settingsFromRegistry[SettingId.MaxCacheSizeMB] = melmefenRegistrySettings.GetOrDefaultInt("MaxCacheSizeMB", 60);
			settingsFromRegistry[SettingId.MaxCacheSizePercent] = melmefenRegistrySettings.GetOrDefaultInt("MaxCacheSizePercent", 100);
			settingsFromRegistry[SettingId.MaxRefreshRecursionDepth] = melmefenRegistrySettings.GetOrDefaultInt("MaxRefreshRecursionDepth", 10);
			settingsFromRegistry[SettingId.NewVersionsDontAskInfoDisabled] = melmefenRegistrySettings.GetOrDefaultBool("NewVersionsDontAskInfoDisabled", false);
			settingsFromRegistry[SettingId.PowerPointTableCorruptedPromptEnbled] = melmefenRegistrySettings.GetOrDefaultBool("PowerPointTableCorruptedPromptEnbled", true);
			settingsFromRegistry[SettingId.PromptForOverwrite] = melmefenRegistrySettings.GetOrDefaultBool("PromptForOverwrite", true);
			settingsFromRegistry[SettingId.PropDataUploadMax] = melmefenRegistrySettings.GetOrDefaultInt("PropDataUploadMax", 10000);
			// The registry name "RightClickShortcuts" fills RightClickHotKeysEnabled.
			settingsFromRegistry[SettingId.RightClickHotKeysEnabled] = melmefenRegistrySettings.GetOrDefaultBool("RightClickShortcuts", true);
			settingsFromRegistry[SettingId.ShowRangeVRefreshOptions] = melmefenRegistrySettings.GetOrDefaultBool("ShowRangeVRefreshOptions", true);
			settingsFromRegistry[SettingId.ShowUploadPrompt] = melmefenRegistrySettings.GetOrDefaultBool("ShowUploadPrompt", true);
			settingsFromRegistry[SettingId.TemplatesDir] = melmefenRegistrySettings.GetOrDefaultString("templatesdir", "Templates");
			settingsFromRegistry[SettingId.UndoWarningAdjustRowColumnDisabled] = melmefenRegistrySettings.GetOrDefaultBool("UndoWarningAdjustRowColumnDisabled", false);
			settingsFromRegistry[SettingId.UndoWarningCleanUpAutoGeneratedNamedRangesDisabled] = melmefenRegistrySettings.GetOrDefaultBool("UndoWarningCleanUpAutoGeneratedNamedRangesDisabled", false);
			settingsFromRegistry[SettingId.UndoWarningCleanUpUnusedNamedRangesDisabled] = melmefenRegistrySettings.GetOrDefaultBool("UndoWarningCleanUpUnusedNamedRangesDisabled", false);
			settingsFromRegistry[SettingId.UndoWarningDisabled] = melmefenRegistrySettings.GetOrDefaultBool("UndoWarningDisabled", false);
			settingsFromRegistry[SettingId.UnsavedNamedRangePrompt] = melmefenRegistrySettings.GetOrDefaultBool("UnsavedNamedRangePrompt", true);
			settingsFromRegistry[SettingId.UploadCurrency] = melmefenRegistrySettings.GetOrDefaultString("UploadCurrency", "REPORTED");
			settingsFromRegistry[SettingId.UploadDataSource] = melmefenRegistrySettings.GetOrDefaultString("UploadDataSource", "LA");
			settingsFromRegistry[SettingId.UploadUnit] = melmefenRegistrySettings.GetOrDefaultString("UploadUnit", "MM");
			// The three unlink warnings are read from "UnlinkWarnSelection", "UnlinkWarnSheet" and
			// "UnlinkWarnWorkbook", each defaulting to true.
			settingsFromRegistry[SettingId.WarnOnSelectionUnlink] = melmefenRegistrySettings.GetOrDefaultBool("UnlinkWarnSelection", true);
			settingsFromRegistry[SettingId.WarnOnSheetUnlink] = melmefenRegistrySettings.GetOrDefaultBool("UnlinkWarnSheet", true);
			settingsFromRegistry[SettingId.WarnOnWorkbookUnlink] = melmefenRegistrySettings.GetOrDefaultBool("UnlinkWarnWorkbook", true);
			settingsFromRegistry[SettingId.WriteCacheToLocalFile] = melmefenRegistrySettings.GetOrDefaultBool("WriteCacheToLocalFile", false);
			settingsFromRegistry[SettingId.ExcelMenuVisibility] = melmefenRegistrySettings.GetOrDefaultBool("ExcelMenuVisibility", true);
			settingsFromRegistry[SettingId.PowerPointMenuVisibility] = melmefenRegistrySettings.GetOrDefaultBool("PowerPointMenuVisibility", true);
			settingsFromRegistry[SettingId.WordMenuVisibility] = melmefenRegistrySettings.GetOrDefaultBool("WordMenuVisibility", true);
			settingsFromRegistry[SettingId.OutlookMenuVisibility] = melmefenRegistrySettings.GetOrDefaultBool("OutlookMenuVisibility", true);
			settingsFromRegistry[SettingId.ExcelToolbarVisibility] = melmefenRegistrySettings.GetOrDefaultBool("ToolbarVisibility", true);
			settingsFromRegistry[SettingId.PowerPointToolbarVisibility] = melmefenRegistrySettings.GetOrDefaultBool("PowerPointToolbarVisibility", true);
			settingsFromRegistry[SettingId.WordToolbarVisibility] = melmefenRegistrySettings.GetOrDefaultBool("WordToolbarVisibility", true);
			settingsFromRegistry[SettingId.OutlookToolbarVisibility] = melmefenRegistrySettings.GetOrDefaultBool("OutlookToolbarVisibility", true);
			// DataRefreshScope comes from the registry value "DataRefreshOp", not from a value
			// named after the id; DataRefreshType falls back to 7 when absent.
			settingsFromRegistry[SettingId.DataRefreshScope] = melmefenRegistrySettings.GetOrDefaultInt("DataRefreshOp", 0);
			settingsFromRegistry[SettingId.DataRefreshType] = melmefenRegistrySettings.GetOrDefaultInt("DataRefreshType", 7);

			// The quick-key settings are always sent as empty strings; they are not read from the
			// registry.
			settingsFromRegistry[SettingId.QuickKeysSettings] = string.Empty;
			settingsFromRegistry[SettingId.PowerPointQuickKeysSettings] = string.Empty;

			// The dictionary is built only when MergeSettings evaluates the upgrade call's
			// arguments, so the registry is read only after the legacy file has been loaded and
			// both colours resolved.
			return settingsFromRegistry;
		}

		/// <summary>
		/// An empty path returns a new Settings. If reading or deserializing fails, the error is
		/// only logged and settings stays null. The Initialize call below then throws, and that
		/// exception is caught by MergeSettings.
		/// </summary>
		private Settings GetSettings(string path)
		{
			// Stays null unless deserialization completes or the path is empty.
			Settings settings = null;

			XmlSerializer serializer = new XmlSerializer(typeof(Settings));

			// A null path is not equal to the empty string, so it takes the read branch, where
			// opening the stream throws, the error is logged and settings stays null.
			if (!string.Equals(path, string.Empty))
			{
				try
				{
					// The file is opened read-only with FileShare.Read so other readers can open
					// it at the same time, and the using block closes it before the catch logs any
					// failure.
					using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						Settings _settings = (Settings)serializer.Deserialize(fileStream);
						// The barrier keeps the fully deserialized object from being published to
						// settings before its fields are written.
						Thread.MemoryBarrier();
						settings = _settings;
					}
				}
				catch (Exception e)
				{
					// Only the message is logged; the exception type and stack trace are not
					// written.
					Logger.Writer.WriteErrorMessage(e.Message);
				}
			}
			else
			{
				settings = new Settings();
			}
			
			// Runs for both the loaded and the newly created object, so bindings are initialised
			// either way.
			settings.ShortCuts.Bindings.Initialize();

			return settings;
		}

		/// <summary>
		/// When a legacy Settings.xml exists, the roaming folder is preferred over the local one.
		/// Its PresCenter settings, table text colours and registry values are sent to the upgrade
		/// call. On success the file is backed up to ".bak" and then deleted, so the upgrade runs
		/// once. Without a file, the service returns the user's current settings. Every failure is
		/// logged and yields null.
		/// </summary>
		public UserOfficeSettings MergeSettings(int releaseId, Uri settingsUri)
		{
			// Used here only for the two settings directories; the registry values are read later
			// through a separate instance.
			var melmefenRegistrySettings = new LanbeLioRegistrySettings();

			UserOfficeSettings temp = null;

			bool hasUserDefinedSettingsFile = false;
			try
			{
				// If building either path throws, the outer catch logs it and null is returned.
				hasUserDefinedSettingsFile =
					File.Exists(Path.Combine(melmefenRegistrySettings.UserDataSettingsDirectory, "Settings.xml")) ||
					File.Exists(Path.Combine(melmefenRegistrySettings.UserLocalDataSettingsDirectory, "Settings.xml"));

				if (hasUserDefinedSettingsFile)
				{
					string appData = string.Empty;
					if (File.Exists(Path.Combine(melmefenRegistrySettings.UserDataSettingsDirectory, "Settings.xml")))
						appData = Path.Combine(melmefenRegistrySettings.UserDataSettingsDirectory, "Settings.xml");
					else
						appData = Path.Combine(melmefenRegistrySettings.UserLocalDataSettingsDirectory, "Settings.xml");
					try
					{
						// From here on, settings.PresCenter supplies both colour indexes and the
						// payload for the upgrade call.
						settings = GetSettings(appData);

						// The map is filled only after the file has been read, so a failed read
						// never fills it.
						Populate_integerToColorPaletteMap();
						// Example: a TableTextColorIndex of 3 gives (255,0,0), sent as "#FF0000".
						// An index of 0 or 57 is not found and Color.Black is used, which ToHtml
						// writes as the name "Black" because it is a named colour, not as a hex
						// string.
						Color direction;
						// Indexes outside 1 to 56 fall back to black for the text colour and to
						// white for the exception colour.
						if (_integerToColorPaletteMap.ContainsKey(settings.PresCenter.TableTextColorIndex))
							_integerToColorPaletteMap.TryGetValue(settings.PresCenter.TableTextColorIndex, out direction);
						else
							direction = Color.Black;

						Color comparison;
						if (_integerToColorPaletteMap.ContainsKey(settings.PresCenter.TableTextColorExceptionIndex))
							_integerToColorPaletteMap.TryGetValue(settings.PresCenter.TableTextColorExceptionIndex, out comparison);
						else
							comparison = Color.White;

						// Clearing right after both lookups leaves the static map empty, so the
						// next MergeSettings call can populate it again.
						_integerToColorPaletteMap.Clear();

						// If settingsUri is null, ToString throws here; the catch below logs it
						// and temp stays null.
						SettingsWebService service = new SettingsWebService(settingsUri.ToString());

						// The service call is given an empty TOCSettings in place of null.
						if (settings.PresCenter.TableOfContentsSettings == null)
							settings.PresCenter.TableOfContentsSettings = new TOCSettings();

						// If this call throws, the backup and delete below are skipped, so the
						// legacy file stays in place and a later MergeSettings call tries the
						// upgrade again.
						temp = service.GetUpgradedSettingsForUserForMI(0, releaseId, settings.PresCenter, ColorTranslator.ToHtml(direction), ColorTranslator.ToHtml(comparison), CopySettingsFromRegistryToOfficeSettings(), PostRequest.GetMacAddress());
						if (hasUserDefinedSettingsFile)
						{
							try
							{
								// The backup is written before the delete, with overwrite on. A
								// failed backup is logged and the original is still deleted.
								File.Copy(appData, appData + ".bak", true);
							}
							catch (Exception e)
							{
								Logger.Writer.WriteErrorMessage(e.Message);
							}
							try
							{
								// If the delete fails, the file remains, so the next MergeSettings
								// call finds it and sends the upgrade again; temp still holds the
								// result already returned.
								File.Delete(appData);
							}
							catch (Exception e)
							{
								Logger.Writer.WriteErrorMessage(e.Message);
							}
						}
					}
					catch (Exception e)
					{
						// Catches failures from reading the file, the colour lookups, building the
						// registry dictionary and the upgrade call; temp stays null unless the
						// service had already returned.
						Logger.Writer.WriteErrorMessage(e.Message);
					}
				}
				else
				{
					SettingsWebService service = new SettingsWebService(settingsUri.ToString());
					// With no legacy file, nothing is read from disk or the registry; the call
					// passes null and 0 along with the release id and the machine's MAC address.
					temp = service.GetSettingsForUserForMI(null, 0, releaseId, PostRequest.GetMacAddress());
				}
			}
			catch (Exception e)
			{
				// Catches failures from building the file paths, creating the service and the
				// fetch in the else branch.
				Logger.Writer.WriteErrorMessage(e.Message);
			}
			// Null comes back when any step up to a service call failed, and also when the service
			// itself returned null.
			return temp;
		}

	}
}
