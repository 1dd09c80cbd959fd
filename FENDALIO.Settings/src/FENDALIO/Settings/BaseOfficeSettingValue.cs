using FENDALIO.Utilities.Helper;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Base for every typed setting value. The XmlInclude list lets XmlSerializer write and read
    /// each listed subclass through a field typed as this base class.
    /// </summary>
    [XmlInclude(typeof(IntegerSetting))]
    [XmlInclude(typeof(BooleanSetting))]
    [XmlInclude(typeof(StringSetting))]
    [XmlInclude(typeof(DateTimeSetting))]
    [XmlInclude(typeof(ListOfStringSetting))]
    [XmlInclude(typeof(ColorSetting))]
    [XmlInclude(typeof(FilePathStringSetting))]
    [XmlInclude(typeof(BaseOfficeListSettingValue))]
    [Serializable]
    public abstract class BaseOfficeSettingValue
    {
        #region Public Properties
        /// <summary>
        /// The value ID
        /// </summary>
        public SettingId SettingId { get; set; }
        /// <summary>
        /// The original value
        /// </summary>
        [XmlIgnore]
        protected string OriginalValue { get; set; }
        /// <summary>
        /// The original value, exposed so that XmlSerializer writes and reads it
        /// </summary>
        [XmlElement("OriginalValue")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string OriginalValueXml
        {
            get { return this.OriginalValue; }
            set { this.OriginalValue = value; }
        }
        /// <summary>
        /// The new value
        /// </summary>
        [XmlElement("DatabaseValue")]
        public string DatabaseValue { get; set; }
        /// <summary>
        /// Whether this setting is dirty (i.e. been modified)
        /// </summary>
        public bool IsDirty { get; set; }
        /// <summary>
        /// The setting that stores information about this particular setting
        /// </summary>
        public OfficeSetting Setting => OfficeSetting.GetAllSettings()[SettingId];
        #endregion Public Properties

        #region CTOR

        /// <summary>
        /// CTOR
        /// </summary>
        protected BaseOfficeSettingValue()
        {
        }
        #endregion CTOR

        #region Methods

        #region Helpers

        /// <summary>
        /// Sets the value
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>Whether the value has changed or not</returns>
        public virtual bool SetValue(object value)
        {
            // The subclass parses and stores the value first, so DatabaseValue is rebuilt from the
            // stored typed value and not from the raw input.
            this.ChangeValue(value);
            this.DatabaseValue = this.GetStringValue();

            // Values are compared without case, so "True" against "TRUE" or "#ff0000" against
            // "#FF0000" does not count as a change.
            if (this.OriginalValue != null && this.DatabaseValue != null)
            {                
                this.IsDirty = this.DatabaseValue.ToUpper() != this.OriginalValue.ToUpper();
            }
            else
            {
                // If either side is null, only null against null counts as unchanged; an empty
                // string against null is dirty.
                this.IsDirty = this.DatabaseValue != this.OriginalValue;
            }
            return this.IsDirty;
        }

        /// <summary>
        /// Creates a new setting given the setting ID and the inital value
        /// </summary>
        /// <param name="settingId">The setting ID</param>
        /// <returns>The object</returns>
        public static BaseOfficeSettingValue CreateSetting(SettingId settingId)
        {
            // The settings lookup is indexed by SettingId, and the setting's DefaultValue becomes
            // the initial value.
            OfficeSetting os = OfficeSetting.GetAllSettings()[settingId];
            if (os != null)
            {
                return CreateSetting(settingId, os.DefaultValue);
            }
            throw new InvalidOperationException(string.Format(ResourceStrings.Settings_SettingsNotFound, settingId));
        }

        /// <summary>
        /// Creates a new setting given the setting ID and the inital value
        /// </summary>
        /// <param name="settingId">The setting ID</param>
        /// <param name="initialValue">The initial value</param>
        /// <returns>The object</returns>
        public static BaseOfficeSettingValue CreateSetting(SettingId settingId, object initialValue)
        {
            // A null initial value becomes an empty raw string, so the subclass parses "" and not
            // null.
            if (initialValue == null)
            {
                return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = "" });
            }

            if (initialValue is Color)
            {
                // Colours are stored by their Name, so a named colour like Red is stored as "Red"
                // and not as a hex string.
                return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = ((Color)initialValue).Name });
            }

            if (initialValue is DateTime)
            {
                // Dates are stored as tick counts, which is the format
                // DateTimeSetting.SetInitialValue parses with long.Parse.
                return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = ((DateTime)initialValue).Ticks.ToString() });
            }

            return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = initialValue.ToString() });
        }

        /// <summary>
        /// Creates a new setting given the setting ID and the inital value
        /// </summary>
        /// <param name="settingId">The setting ID</param>
        /// <param name="initialValue">The initial value</param>
        /// <param name="settingTypeId">The setting type ID</param>
        /// <returns>The object</returns>
        public static BaseOfficeSettingValue CreateSetting(SettingId settingId, object initialValue, OfficeSettingTypeId settingTypeId)
        {
            // Same conversions as the overload above, but the type is chosen by the caller and not
            // looked up from the setting's metadata.
            if (initialValue == null)
            {
                return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = "" }, settingTypeId);
            }

            if (initialValue is Color)
            {
                return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = ((Color)initialValue).Name }, settingTypeId);
            }

            if (initialValue is DateTime)
            {
                return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = ((DateTime)initialValue).Ticks.ToString() }, settingTypeId);
            }

            return CreateSetting(new UnparsedSetting { SettingId = settingId, RawValue = initialValue.ToString() }, settingTypeId);
        }

        /// <summary>
        /// Creates a new setting given the setting ID and the inital value
        /// </summary>
        /// <param name="rawSetting">The raw setting</param>
        /// <param name="settingTypeId">The setting type ID</param>
        /// <returns>The object</returns>
        public static BaseOfficeSettingValue CreateSetting(UnparsedSetting rawSetting, OfficeSettingTypeId settingTypeId)
        {
            BaseOfficeSettingValue returnValue;

            // XML settings are held as plain strings. A type with no case here throws
            // InvalidOperationException.
            switch (settingTypeId)
            {
                case OfficeSettingTypeId.Integer:
                    returnValue = new IntegerSetting();
                    break;
                case OfficeSettingTypeId.Boolean:
                    returnValue = new BooleanSetting();
                    break;
                case OfficeSettingTypeId.FilePathSetting:
                    returnValue = new FilePathStringSetting();
                    break;
                case OfficeSettingTypeId.String:
                    returnValue = new StringSetting();
                    break;
                case OfficeSettingTypeId.ListOfString:
                    returnValue = new ListOfStringSetting();
                    break;
                case OfficeSettingTypeId.Color:
                    returnValue = new ColorSetting();
                    break;
                case OfficeSettingTypeId.XML:
                    returnValue = new StringSetting();
                    break;
                case OfficeSettingTypeId.DateTime:
                    returnValue = new DateTimeSetting();
                    break;
                default:
                    throw new InvalidOperationException(ResourceStrings.Settings_SettingsCantHandleThisType);
            }

            returnValue.SettingId = rawSetting.SettingId;
            // OriginalValue and DatabaseValue both start as the raw text, so any later SetValue is
            // compared against the value as it was loaded.
            returnValue.OriginalValue = rawSetting.RawValue;
            returnValue.DatabaseValue = rawSetting.RawValue;
            // The subclass parses the raw text here, so a raw value in the wrong format for the
            // type throws at creation.
            returnValue.SetInitialValue(rawSetting.RawValue);
            // A newly created value always starts dirty, even though it matches the original,
            // until Saved() is called.
            returnValue.IsDirty = true;

            return returnValue;
        }

        /// <summary>
        /// Creates a new setting given the rawSetting
        /// </summary>
        /// <param name="rawSetting">The unparsed value</param>
        /// <returns>The object</returns>
        public static BaseOfficeSettingValue CreateSetting(UnparsedSetting rawSetting)
        {
            return CreateSetting(rawSetting, OfficeSetting.GetAllSettings()[rawSetting.SettingId].SettingTypeId);
        }

        /// <summary>
        /// Creates a new setting given the rawSetting
        /// </summary>
        /// <param name="rawSettings">The unparsed values</param>
        /// <returns>The object</returns>
        public static BaseOfficeSettingValue CreateSetting(IEnumerable<UnparsedSetting> rawSettings)
        {
            // One row gives a value of the setting's own type. Several rows, or none, are always
            // read as a list of strings. First() throws on an empty sequence.
            if (rawSettings.Count() == 1)
            {
                return CreateSetting(rawSettings.First());
            }
            else
            {
                ListOfStringSetting returnSetting = new ListOfStringSetting();
                returnSetting.SettingId = rawSettings.First().SettingId;
                // Rows are taken in the order they are enumerated. SortOrder is not used when
                // reading them back.
                returnSetting.SetInitialValues(rawSettings.Select(t => t.RawValue).ToList());
                return returnSetting;
            }
        }

        /// <summary>
        /// Returns the enum member's Description attribute if it has one, and otherwise the member
        /// name. A value that matches no member has no member info and falls back to ToString(),
        /// which gives the number.
        /// </summary>
        public static string GetEnumDescription(Enum en)
        {
            var type = en.GetType();

            var memInfo = type.GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                var attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }

            return en.ToString();
        }

        /// <summary>
        /// Gets a full description of this value
        /// </summary>
        /// <returns>The value in string format</returns>
        public virtual string GetFullDescription()
        {
            // Builds the summary line for a change. Several settings hold an integer enum code as
            // a string, and those are turned back into an enum name or description here. A value
            // that is not a number makes int.Parse throw.
            string returnValue = this.GetDescriptionValue();
            string description = "";

            if (!string.IsNullOrEmpty(returnValue))
            {
                if (this.Setting.SettingId == SettingId.PowerPointUpdateButtonScope)
                {
                    description = ((Presentation.Settings.PowerPointUpdateScope)int.Parse(returnValue)).ToString();
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if (this.Setting.SettingId == SettingId.PowerPointRangePasteButtonScope2k7up || this.Setting.SettingId == SettingId.PowerPointRangePasteButtonScope2k3
                    || this.Setting.SettingId == SettingId.PowerPointSingleCellPasteButtonScope2k3 || this.Setting.SettingId == SettingId.PowerPointSingleCellPasteButtonScope2k7up)
                {
                    description = GetEnumDescription((Presentation.Settings.PowerPointPasteOptions)int.Parse(returnValue));
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if (this.Setting.SettingId == SettingId.WordUpdateButtonScope)
                {
                    description = ((Presentation.Settings.WordUpdateScope)int.Parse(returnValue)).ToString();
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if (this.Setting.SettingId == SettingId.WordRangePasteButtonScope2k3 || this.Setting.SettingId == SettingId.WordRangePasteButtonScope2k7up
                    || this.Setting.SettingId == SettingId.WordSingleCellPasteButtonScope2k3 || this.Setting.SettingId == SettingId.WordSingleCellPasteButtonScope2k7up)
                {
                    description = GetEnumDescription((Presentation.Settings.WordPasteOptions)int.Parse(returnValue));
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if(this.Setting.SettingId == SettingId.CopyType)
                {
                    // Only code 1 maps to "as shown on screen". Every other number is reported as
                    // "as shown when printed".
                    if (int.Parse(returnValue) == 1)
                    { 
                        description = ResourceStrings.Settings_AsShownOnScreen;
                    }
                    else
                    {
                        description = ResourceStrings.Settings_AsShownWhenPrinted;
                    }
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if (this.Setting.SettingId == SettingId.ColorPaletteSettings)
                {
                    // The palette summary reports how many colours differ between the saved
                    // original and the current palette, not what the colours are.
                    ColorPalette originalPalette = OfficeSettings.Deserialize<ColorPalette>(OriginalValue);
                    ColorPalette currentPalette = OfficeSettings.Deserialize<ColorPalette>(returnValue);
                    var diffs = currentPalette.GetModifications(originalPalette);
                    
                    if (diffs == null)
                    {
                        description = ResourceStrings.General_General_Error;
                    }
                    else if (diffs.Count <= 1)
                    {
                            description = string.Format(ResourceStrings.Settings_ColorModified, diffs.Count);                        
                    }
                    else
                    {
                            description = string.Format(ResourceStrings.Settings_ColorModified, diffs.Count);                        
                    }

                    return $"{description}";
                }
                else if (this.Setting.SettingId == SettingId.QuickKeysSettings)
                {
                    return $"{string.Format(MITEZA.Localization.ResourceStrings.Settings_NewConfigurationUploaded,this.Setting.Description)}";
                }
                else if (this.Setting.SettingId == SettingId.TableOfContentsMultilevelListStyle)
                {
                    description = GetEnumDescription((NumberingType)int.Parse(returnValue));
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if (this.Setting.SettingId == SettingId.TableOfContentsPageNumberingLayout)
                {
                    description = GetEnumDescription((OutlineLayout)int.Parse(returnValue));
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if (this.Setting.SettingId == SettingId.TableOfContentsPageNumberingDisplay)
                {
                    description = GetEnumDescription((PageNumberFormat)int.Parse(returnValue));
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(description) ? "." : ": ")}{description}";
                }
                else if (this.Setting.SettingId == SettingId.TableTextColorIndex || this.Setting.SettingId == SettingId.TableTextColorExceptionIndex)
                {
                    // Both values are read as HTML colours, so the message shows the change as RGB
                    // channels, e.g. #FF0000 to #00FF00 gives 255,0,0 to 0,255,0.
                    Color orig = ColorTranslator.FromHtml(OriginalValue);
                    Color updated = ColorTranslator.FromHtml(returnValue);
                    return $"{string.Format(ResourceStrings.Settings_ChangedFromRGB, this.Setting.Description, orig.R, orig.G, orig.B, updated.R, updated.G, updated.B)}";
                }
                else
                {
                    return $"{this.Setting.Description}{(string.IsNullOrEmpty(returnValue) ? "." : ": ")}{returnValue}";
                }
            }

            // An empty description value gives "Description." with a full stop and no colon.
            return $"{this.Setting.Description}{(string.IsNullOrEmpty(returnValue) ? "." : ": ")}{returnValue}";
        }

        #endregion Helpers

        #region Abstract Methods

        /// <summary>
        /// Gets the current setting value as a string. Should be the same as what is saved to the database
        /// </summary>
        /// <returns>The string value</returns>
        protected abstract string GetStringValue();

        /// <summary>
        /// Gets the current setting value as an object
        /// </summary>
        /// <returns>The value</returns>
        public abstract object GetValue();

        /// <summary>
        /// Changes the value
        /// </summary>
        /// <param name="newValue">The new value - must match the type of the underlying storage</param>
        protected abstract void ChangeValue(object newValue);

        /// <summary>
        /// Sets the initial value by parsing the supplied input
        /// </summary>
        /// <param name="initialValue">The new value</param>
        protected abstract void SetInitialValue(string initialValue);

        /// <summary>
        /// Gets the description value of the setting
        /// </summary>
        protected virtual string GetDescriptionValue()
        {
            return this.DatabaseValue;
        }

        /// <summary>
        /// Gets the input to be written to the database
        /// </summary>
        /// <returns>The input list</returns>
        public virtual List<UnparsedSetting> GetInputForDatabase()
        {
            //THIS MUST BE A LIST BECAUSE IT IS A SERIALIZABLE CLASS ONLY LISTS CAN BE SERIALIZED NOT IEUMERABLE TYPES
            return new List<UnparsedSetting>
            {
                new UnparsedSetting
                {
                    SettingId = this.SettingId,
                    RawValue = this.DatabaseValue,
                    SortOrder = 1
                }
            };
        }

        #endregion Abstract Methods

        /// <summary>
        /// Reset the IsDirty flag after a recent save has occurred.
        /// </summary>
        internal virtual void Saved()
        {
            // After a save, the value just stored becomes the baseline for the next dirty check.
            this.OriginalValue = this.DatabaseValue;
            this.IsDirty = false;
        }
        #endregion Methods
    }
}
