/*
 * Keeps add-in settings as a dictionary from SettingId to typed setting objects, and exposes each
 * known setting as a read-only typed property. Each property goes through a private getter. The
 * getter uses the entry only when the key is present and the stored object has the expected
 * setting class, and otherwise returns a fixed default, so an absent or mistyped entry yields its
 * default. The properties are XmlIgnore, so the XML holds the base class's entries followed by an
 * OfficeUserGroupId element, and ReadXml reads them in that order. The static Serialize and
 * Deserialize methods turn objects into XML strings and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [Serializable]
    public class OfficeSettings : SerializableDictionary<SettingId, BaseOfficeSettingValue>
    {
        public OfficeSettings()
        {
        }

        /// <summary>
        /// This is the constructor signature that runtime serialization looks for. It passes
        /// everything to the base and restores nothing of its own.
        /// </summary>
        protected OfficeSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Lives outside the dictionary, so it is not a setting entry. WriteXml and ReadXml carry
        /// it as a separate element after the entries.
        /// </summary>
        public int OfficeUserGroupId { get; set; }

        private int GetIntValue(SettingId key, int defaultValue)
        {
            // Returns the default both when the key is missing and when it holds a different
            // setting class. For example, a StringSetting holding "5" still yields defaultValue,
            // because no conversion is attempted.
            if (ContainsKey(key) && this[key] is IntegerSetting)
            {
                return (this[key] as IntegerSetting).Value;
            }

            return defaultValue;
        }

        private T GetEnumValue<T>(SettingId key, T defaultValue)
        {
            if (ContainsKey(key) && this[key] is IntegerSetting)
            {
                // The stored int is turned into text and back into T through Enum.Parse.
                // Enum.Parse accepts a numeric string even when no member has that value, so a
                // stored 99 returns (T)99 unchecked. T is unconstrained, and a non-enum T fails
                // with an ArgumentException only when the key is present with an IntegerSetting.
                return (T)Enum.Parse(typeof(T), (this[key] as IntegerSetting).Value.ToString());
            }

            return defaultValue;
        }

        private string GetStringValue(SettingId key, string defaultValue)
        {
            if (ContainsKey(key) && this[key] is StringSetting)
            {
                // Reads through GetValue with an as-cast, so a non-string result comes back as
                // null rather than as the default. Callers that need a non-null string add their
                // own guard, as ExcelDefaultTemplatePath does.
                return (this[key] as StringSetting).GetValue() as string;
            }

            return defaultValue;
        }

        private bool GetBoolValue(SettingId key, bool defaultValue)
        {
            if (ContainsKey(key) && this[key] is BooleanSetting)
            {
                return (this[key] as BooleanSetting).Value;
            }

            return defaultValue;
        }

        private DateTime GetDateTimeValue(SettingId key, DateTime defaultValue)
        {
            if (ContainsKey(key) && this[key] is DateTimeSetting)
            {
                return (this[key] as DateTimeSetting).Value;
            }

            return defaultValue;
        }

        private Color GetColorValue(SettingId key, Color defaultValue)
        {
            if (ContainsKey(key) && this[key] is ColorSetting)
            {
                // Colours come only from ColorSetting entries. An int stored under the same key is
                // ignored and the default is returned.
                return (this[key] as ColorSetting).Value;
            }

            return defaultValue;
        }

        private List<string> GetListOfStringsValue(SettingId key, List<string> defaultValue)
        {
            if (ContainsKey(key) && this[key] is ListOfStringSetting)
            {
                // Hands back the stored list object itself, so changes a caller makes to it alter
                // the setting. The default is returned only when the key is missing or the entry
                // is not a ListOfStringSetting.
                return (this[key] as ListOfStringSetting).Value;
            }

            return defaultValue;
        }

        #region General Settings

        /// <summary>
        /// Each setting property below is read-only and XmlIgnore. It only interprets a dictionary
        /// entry, so none of these properties is written to XML separately. Here a missing entry
        /// falls back to a fixed number.
        /// </summary>
        [XmlIgnore]
        public int ExcelPluginVersion
        {
            get
            {
                return this.GetIntValue(SettingId.ExcelPluginVersion, 3334);
            }
        }

        [XmlIgnore]
        public bool ForceUsersToAcceptQuickLinkSettings
        {
            get
            {
                return GetBoolValue(SettingId.ForceUsersToAcceptQuickLinkSettings, false);
            }
        }


        [XmlIgnore]
        public bool AutoPublishQuickLinkSettingsOnSave
        {
            get
            {
                return GetBoolValue(SettingId.AutoPublishQuickLinkSettingsOnSave, false);
            }
        }



        /// <summary>
        /// The four path-detection flags for PowerPoint and Word default to true, so a missing
        /// entry means detection is on.
        /// </summary>
        [XmlIgnore]
        public bool PowerPointIsDetectChangedPathsOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsDetectChangedPathsOnOpenEnabled, true);
            }
        }

        [XmlIgnore]
        public bool PowerPointIsDetectChangedPathsOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsDetectChangedPathsOnUpdateEnabled, true);
            }

        }

        [XmlIgnore]
        public bool WordIsDetectChangedPathsOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordIsDetectChangedPathsOnOpenEnabled, true);
            }

        }

        [XmlIgnore]
        public bool WordIsDetectChangedPathsOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordIsDetectChangedPathsOnUpdateEnabled, true);
            }
        }

        [XmlIgnore]
        public bool PromptWhenLoadingScenarios
        {
            get
            {
                return GetBoolValue(SettingId.PromptWhenLoadingScenarios, true);
            }
        }

        [XmlIgnore]
        public DateTime LastPublishRequestDate
        {
            get
            {
                // A missing or mistyped entry yields DateTime.MinValue.
                return GetDateTimeValue(SettingId.LastPublishRequestDate, DateTime.MinValue);
            }
        }

        [XmlIgnore]
        public List<string> ImageLibraryPaths
        {
            get
            {
                // When nothing is stored, each call returns a new empty list, so items added to it
                // are not kept. When an entry exists, the stored list itself is returned. The
                // other list properties behave the same way.
                return this.GetListOfStringsValue(SettingId.ImageLibraryPaths, new List<string>());
            }
        }

        [XmlIgnore]
        public List<string> PowerPointPathDetectionExcludedPaths
        {
            get
            {
                return GetListOfStringsValue(SettingId.PowerPointPathDetectionExcludedPaths, new List<string>());
            }
        }

        [XmlIgnore]
        public List<string> WordPathDetectionExcludedPaths
        {
            get
            {
                return GetListOfStringsValue(SettingId.WordPathDetectionExcludedPaths, new List<string>());
            }
        }

        [XmlIgnore]
        public List<string> SlideLibraryPaths
        {
            get
            {
                return this.GetListOfStringsValue(SettingId.SlideLibraryPaths, new List<string>());
            }
        }

        [XmlIgnore]
        public List<string> TemplateManagerTrackedItems
        {
            get
            {
                return this.GetListOfStringsValue(SettingId.TemplateManagerTrackedItems, new List<string>());
            }
        }

        [XmlIgnore]
        public bool TableOfContentsTitleInclude
        {
            get
            {
                return this.GetBoolValue(SettingId.TableOfContentsTitleInclude, false);
            }
        }
        [XmlIgnore]
        public string TableOfContentsTitleCaption
        {
            get
            {
                // Reads the TableOfContentsTitle key, whose name differs from this property's
                // name.
                return this.GetStringValue(SettingId.TableOfContentsTitle, string.Empty);
            }

        }

        [XmlIgnore]
        public bool TableOfContentsListStyleInclude
        {
            get
            {
                return this.GetBoolValue(SettingId.TableOfContentsListStyleInclude, false);
            }
        }
        [XmlIgnore]
        public NumberingType TableOfContentsMultilevelListStyle
        {
            get
            {
                // The stored int is cast straight to NumberingType without a defined-value check.
                // A missing entry gives (NumberingType)0.
                return (NumberingType)(GetIntValue(SettingId.TableOfContentsMultilevelListStyle, 0));
            }

        }
        [XmlIgnore]
        public NumberingStyle TableOfContentsDisplayFullListStyle
        {
            get
            {
                // A stored bool is mapped onto the enum: true or a missing entry gives Full, and
                // false gives Partial.
                if (GetBoolValue(SettingId.TableOfContentsDisplayFullListStyle, true))
                    return NumberingStyle.Full;
                else
                    return NumberingStyle.Partial;


            }

        }
        [XmlIgnore]
        public bool TableOfContentsPageNumberingInclude
        {
            get
            {
                // Reads the TableOfContentsPageNumbering key.
                return GetBoolValue(SettingId.TableOfContentsPageNumbering, false);
            }
        }

        [XmlIgnore]
        public PageNumberFormat TableOfContentsPageNumberingDisplay
        {
            get
            {
                // Casts the stored int to PageNumberFormat unchecked. A missing entry gives
                // (PageNumberFormat)0.
                return (PageNumberFormat)(GetIntValue(SettingId.TableOfContentsPageNumberingDisplay, 0));

            }
        }

        [XmlIgnore]
        public bool TableOfContentsPageNumberingLeaderDots
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsPageNumberingLeaderDots, false);
            }
        }

        [XmlIgnore]
        public OutlineLayout TableOfContentsLayoutType
        {
            get
            {
                // Reads the TableOfContentsPageNumberingLayout key and casts it to OutlineLayout
                // unchecked.
                return (OutlineLayout)(GetIntValue(SettingId.TableOfContentsPageNumberingLayout, 0));
            }
        }

        [XmlIgnore]
        public int TableOfContentsOverviewSlidePosition
        {
            get
            {
                // Defaults to 1 when unset, as does TableOfContentsStartPageNumbersFrom below.
                return GetIntValue(SettingId.TableOfContentsOverviewSlidePosition, 1);
            }
        }

        [XmlIgnore]
        public int TableOfContentsStartPageNumbersFrom
        {
            get
            {
                return GetIntValue(SettingId.TableOfContentsStartPageNumbersFrom, 1);
            }
        }

        [XmlIgnore]
        public bool TableOfContentsDisplaySectionNumber
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsDisplaySectionNumber, false);
            }
        }

        [XmlIgnore]
        public bool TableOfContentsCountInNumbering
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsCountInNumbering, false);
            }
        }

        [XmlIgnore]
        public bool TableOfContentsDisplayNumber
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsDisplayNumber, false);
            }
        }

        [XmlIgnore]
        public PowerPointUpdateScope PowerPointUpdateButtonScope
        {
            get
            {
                // The enum type is inferred from the default argument, so the stored int is parsed
                // as PowerPointUpdateScope through GetEnumValue.
                return GetEnumValue(SettingId.PowerPointUpdateButtonScope, PowerPointUpdateScope.Selected);
            }
        }
        [XmlIgnore]
        public PowerPointUpdateFormattingOption PowerPointUpdateTextFormatting
        {
            get
            {
                return GetEnumValue(SettingId.PowerPointUpdateTextFormatting, PowerPointUpdateFormattingOption.UseExcelFormatting);
            }
        }
        [XmlIgnore]
        public PowerPointPasteOptions PowerPointRangePasteButtonScope
        {
            get
            {
                // Reads the key with the 2k7up suffix. The single-cell paste property and the two
                // Word paste properties follow the same pattern.
                return GetEnumValue(SettingId.PowerPointRangePasteButtonScope2k7up, PowerPointPasteOptions.AsPicture);
            }
        }
        [XmlIgnore]
        public PowerPointPasteOptions PowerPointSingleCellPasteButtonScope
        {
            get
            {
                return GetEnumValue(SettingId.PowerPointSingleCellPasteButtonScope2k7up, PowerPointPasteOptions.AsPicture);
            }
        }

        [XmlIgnore]
        public bool PowerPointIsUpdateLinksOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsUpdateLinksOnOpenEnabled, false);
            }
        }
        [XmlIgnore]
        public bool PowerPointIsUpdateLibraryObjectsOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsUpdateLibraryObjectsOnOpenEnabled, false);
            }
        }
        [XmlIgnore]
        public bool PowerPointIsCurrentDirectoryCheckOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsCurrentDirectoryCheckOnUpdateEnabled, false);
            }
        }

        [XmlIgnore]
        public bool PowerPointMaintainAspectRatio
        {
            get
            {
                // Aspect-ratio behaviour is held under two independent keys: this bool and the
                // enum behind PowerPointMaintainAspectRatio2. Neither is derived from the other,
                // and Word has the same pair.
                return GetBoolValue(SettingId.PowerPointMaintainAspectRatio, true);
            }
        }

        [XmlIgnore]
        public ImageSizingUpdateOption PowerPointMaintainAspectRatio2
        {
            get
            {
                return GetEnumValue(SettingId.PowerPointMaintainAspectRatio2, ImageSizingUpdateOption.MaintainAspectRatio);
            }
        }

        [XmlIgnore]
        public ImageSizingUpdateOption WordMaintainAspectRatio2
        {
            get
            {
                return GetEnumValue(SettingId.WordMaintainAspectRatio2, ImageSizingUpdateOption.MaintainAspectRatio);
            }
        }


        [XmlIgnore]
        public WordPasteOptions WordRangePasteButtonScope
        {
            get
            {
                return GetEnumValue(SettingId.WordRangePasteButtonScope2k7up, WordPasteOptions.AsPicture);
            }
        }

        [XmlIgnore]
        public WordPasteOptions WordSingleCellPasteButtonScope
        {
            get
            {
                return GetEnumValue(SettingId.WordSingleCellPasteButtonScope2k7up, WordPasteOptions.AsPicture);
            }
        }

        [XmlIgnore]
        public WordUpdateScope WordUpdateButtonScope
        {
            get
            {
                return GetEnumValue(SettingId.WordUpdateButtonScope, WordUpdateScope.Selected);
            }
        }

        [XmlIgnore]
        public bool WordIsUpdateLinksOnOpenEnabled
        {
            get
            {

                return GetBoolValue(SettingId.WordIsUpdateLinksOnOpenEnabled, false);

            }
        }
        [XmlIgnore]
        public bool WordIsCurrentDirectoryCheckOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordIsCurrentDirectoryCheckOnUpdateEnabled, false);
            }
        }

        [XmlIgnore]
        public bool WordMaintainAspectRatio
        {
            get
            {
                return GetBoolValue(SettingId.WordMaintainAspectRatio, true);
            }

        }
        [XmlIgnore]
        public bool WordDefaultTemplateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordDefaultTemplateEnabled, false);
            }
        }
        [XmlIgnore]
        public string WordDefaultTemplatePath
        {
            get
            {
                return GetStringValue(SettingId.WordDefaultTemplatePath, string.Empty);
            }
        }

        [XmlIgnore]
        public bool IsTableTextFormattingEnabled
        {
            get
            {
                return GetBoolValue(SettingId.IsTableTextFormattingEnabled, true);
            }
        }

        [XmlIgnore]
        public Color TableTextColor
        {
            get
            {
                // Needs a ColorSetting under the TableTextColorIndex key. Any other setting class
                // there gives Color.Black.
                return GetColorValue(SettingId.TableTextColorIndex, Color.Black);
            }
        }

        [XmlIgnore]
        public bool IsTableTextExceptionColorEnabled
        {
            get
            {
                return GetBoolValue(SettingId.IsTableTextExceptionColorEnabled, true);
            }
        }

        [XmlIgnore]
        public Color TableTextColorException
        {
            get
            {
                return GetColorValue(SettingId.TableTextColorExceptionIndex, Color.White);
            }
        }

        [XmlIgnore]
        public bool IsTableGridlinesFormattingEnabled
        {
            get
            {
                return GetBoolValue(SettingId.IsTableGridlinesFormattingEnabled, true);
            }
        }

        [XmlIgnore]
        public bool TableGridlinesOn
        {
            get
            {
                return GetBoolValue(SettingId.TableGridlinesOn, true);
            }
        }



        [XmlIgnore]
        public XlPictureAppearance CopyType
        {
            get
            {
                // The stored int is parsed as XlPictureAppearance, with xlScreen when unset.
                return GetEnumValue(SettingId.CopyType, XlPictureAppearance.xlScreen);
            }
        }

        [XmlIgnore]
        public bool UndoWarningAdjustRowColumnDisabled
        {
            get
            {
                return GetBoolValue(SettingId.UndoWarningAdjustRowColumnDisabled, false);
            }
        }

        [XmlIgnore]
        public bool UndoWarningDisabled
        {
            get
            {
                return GetBoolValue(SettingId.UndoWarningDisabled, false);
            }
        }

        [XmlIgnore]
        public int NamedRangeExpirationDays
        {
            get
            {
                return GetIntValue(SettingId.NamedRangeExpirationDays, 90);
            }
        }

        [XmlIgnore]
        public bool HighNamedRangesNumberWarning
        {
            get
            {
                return GetBoolValue(SettingId.HighNamedRangesNumberWarning, true);
            }
        }

        [XmlIgnore]
        public TemplateManagerNotificationSettings TemplateManagerNotificationSetting
        {
            get
            {
                return GetEnumValue(SettingId.TemplateManagerNotificationSetting, TemplateManagerNotificationSettings.NotifyOfChanges);
            }
        }

        [XmlIgnore]
        public int TemplateManagerDefaultTemplateId
        {
            get
            {
                return GetIntValue(SettingId.TemplateManagerDefaultTemplateId, 0);
            }
        }

        [XmlIgnore]
        public bool ExcelDefaultTemplateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.ExcelDefaultTemplateEnabled, false);
            }
        }

        [XmlIgnore]
        public string ExcelDefaultTemplatePath
        {
            get
            {
                // The ?? covers the null that GetStringValue returns for a non-string value.
                // Replace then turns each pair of backslashes into one, scanning left to right. A
                // stored C:\\T\\a.xltx becomes C:\T\a.xltx, and three backslashes in a row become
                // two.
                string s = GetStringValue(SettingId.ExcelDefaultTemplatePath, string.Empty) ?? string.Empty;
                s = s.Replace("\\\\", "\\");
                return s;
            }
        }

        [XmlIgnore]
        public string MELMEFENConversionMode
        {

            get
            {
                // Falls back to a fixed code string when unset. The other MELMEFEN and upload
                // string properties below do the same, each with its own code.
                return GetStringValue(SettingId.MELMEFENConversionMode, "H");
            }

        }

        [XmlIgnore]
        public string MELMEFENCurrencyType
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENCurrencyType, "LOCAL");
            }

        }

        [XmlIgnore]
        public string MELMEFENDateToggle
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENDateToggle, "P");
            }
        }

        [XmlIgnore]
        public string MELMEFENRestatedFlag
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENRestatedFlag, "L");
            }
        }

        [XmlIgnore]
        public string EstimatesDataVendorId
        {
            get
            {
                // The value is stored as an int but returned as text. A missing entry gives "-1".
                return GetIntValue(SettingId.EstimatesDataVendorId, -1).ToString();
            }
        }

        [XmlIgnore]
        public string UploadCurrency
        {
            get
            {
                return GetStringValue(SettingId.UploadCurrency, "REPORTED");
            }
            
        }

        [XmlIgnore]
        public string UploadUnit
        {
            get
            {
                return GetStringValue(SettingId.UploadUnit, "MM");
            }
            
        }

        [XmlIgnore]
        public string AttachCreate
        {
            get
            {
                return GetStringValue(SettingId.AttachCreate, "A");
            }
        }
        [XmlIgnore]
        public string UploadDataSource
        {
            get
            {
                return GetStringValue(SettingId.UploadDataSource, "LA");
            }
            
        }
        [XmlIgnore]
        public bool PromptForOverwrite
        {
            get
            {
                // Defaults to true when the entry is missing.
                return GetBoolValue(SettingId.PromptForOverwrite, true);
            }
        }
        [XmlIgnore]
        public string QuickKeysSettings
        {
            get
            {
                // Returns the stored text as it is. Any structure inside the text is left for
                // callers to interpret.
                return GetStringValue(SettingId.QuickKeysSettings, string.Empty);
            }
        }
        [XmlIgnore]
        public string PowerPointQuickKeysSettings
        {
            get
            {
                return GetStringValue(SettingId.PowerPointQuickKeysSettings, string.Empty);
            }
        }

        #endregion

        #region SQLServer Quick Links settings


        [XmlIgnore]
        public string SQLServerUserName
        {
            get
            {
                // Each of these three is a plain string lookup with an empty default.
                return GetStringValue(SettingId.SQLServerUserName, string.Empty);
            }
        }

        [XmlIgnore]
        public string SQLServerPassword
        {
            get
            {
                return GetStringValue(SettingId.SQLServerPassword, string.Empty);
            }
        }

        [XmlIgnore]
        public string SQLServerDataSource
        {
            get
            {
                return GetStringValue(SettingId.SQLServerDataSource, string.Empty);
            }
        }

        #endregion

        [XmlIgnore]
        public ColorPalette ColorPaletteSettings
        {
            get
            {
                // GetDefaultColorPalette runs on every read, even when a stored entry exists,
                // because the argument is evaluated before the lookup. The chosen text is
                // deserialized again on each call, so each read returns a new ColorPalette. A
                // stored empty string gives null.
                return Deserialize<ColorPalette>(GetStringValue(SettingId.ColorPaletteSettings, GetDefaultColorPalette()));
            }
        }
        private string GetDefaultColorPalette()
        {
            // The lookup uses the resource's full manifest name, so the name must match the
            // resource as it is embedded in this assembly.
            return CommonUtilities.GetManifestResourceAsString(Assembly.GetExecutingAssembly(), "WELRINIX.Clients.Office.Common.Resources.melmefen-default-color-palette.xml");
        }

        [XmlIgnore]
        public string DataRefreshScope
        {
            get
            {
                // The value is stored as an int and returned as text. A missing entry gives "0".
                return GetIntValue(SettingId.DataRefreshScope, 0).ToString();
            }

        }

        [XmlIgnore]
        public string MELMEFENDefault
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENDefault, "0");
            }

        }


        public static string Serialize<T>(T value)
        {
            // A null value returns null instead of an empty document.
            if (value == null)
            {
                return null;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UnicodeEncoding(false, false);
            // No indentation plus a kept XML declaration gives one line of XML that starts with
            // the declaration.
            settings.Indent = false;
            settings.OmitXmlDeclaration = false;

            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    serializer.Serialize(xmlWriter, value);
                }
                // Read only after the inner using block ends, because disposing the XmlWriter
                // flushes its buffer into textWriter. Reading earlier could return incomplete XML.
                return textWriter.ToString();
            }
        }

        public static T Deserialize<T>(string xml)
        {
            // Null or empty text gives default(T), which is null for a class such as ColorPalette.
            // Malformed XML makes XmlSerializer throw InvalidOperationException.
            if (string.IsNullOrEmpty(xml))
            {
                return default(T);
            }

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlReaderSettings settings = new XmlReaderSettings();

            using (StringReader textReader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                {
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }



        /// <summary>
        /// This has been added to modifiy the output to support the new OfficeUserGroupId property.
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            // The base entries are written first and OfficeUserGroupId after them. ReadXml expects
            // this order.
            base.WriteXml(writer);
            writer.WriteStartElement("OfficeUserGroupId");
            writer.WriteValue(this.OfficeUserGroupId);
            writer.WriteEndElement();
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            // The element is optional, so XML without it leaves OfficeUserGroupId unchanged.
            // ReadContentAsInt throws on non-numeric content.
            if (reader.IsStartElement("OfficeUserGroupId"))
            {
                reader.ReadStartElement("OfficeUserGroupId");
                this.OfficeUserGroupId = reader.ReadContentAsInt();
                reader.ReadEndElement();

                // When the id element was the last child, the reader now sits on the enclosing end
                // tag. Consuming it moves the reader past this settings element, and this happens
                // only on this branch.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }
        }
    }
}
