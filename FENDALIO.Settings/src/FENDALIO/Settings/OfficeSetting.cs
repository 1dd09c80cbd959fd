using FENDALIO.Collections;
using FENDALIO.Utilities.Data;
using FENDALIO.Utilities.Helper;
using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Office setting type
    /// </summary>
    [Serializable]
    public class OfficeSetting
    {
        /// <summary>
        /// Cache for SettingType, filled on first read from SettingTypeId.
        /// </summary>
        private Type _settingType;

        /// <summary>
        /// Identifies the setting.
        /// </summary>
        [Column("settingId")]
        public SettingId SettingId { get; set; }

        /// <summary>
        /// The office setting type for this setting
        /// </summary>
        [Column("settingTypeId")]
        public OfficeSettingTypeId SettingTypeId { get; set; }

        /// <summary>
        /// The office setting section for this setting
        /// </summary>
        [Column("settingSectionId")]
        public OfficeSettingSectionId SettingSectionId { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [Column("defaultValue")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [Column("settingFullDescription")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [Column("settingName")]
        public string Name { get; set; }

        /// <summary>
        /// Setting page id
        /// </summary>
        [Column("settingPageId")]
        public OfficeSettingPageId SettingPageId { get; set; }

        /// <summary>
        /// Gets or sets the setting tab id.
        /// </summary>
        /// <value>
        /// The setting tab id.
        /// </value>
        [Column("settingTabId")]
        public int SettingTabId { get; set; }

        /// <summary>
        /// Function to determine the .NET type that the setting is represented by.
        /// </summary>
        public Type SettingType
        {
            get
            {
                // The mapping runs once; later changes to SettingTypeId do not change an already
                // cached type.
                if (_settingType == null)
                {
                    switch (SettingTypeId)
                    {
                        case OfficeSettingTypeId.Boolean:
                            _settingType = typeof(Boolean);
                            break;
                        case OfficeSettingTypeId.Integer:
                            _settingType = typeof(int);
                            break;
                        case OfficeSettingTypeId.String:
                        // XML and file path settings are held as plain strings, so they share the
                        // string mapping.
                        case OfficeSettingTypeId.XML:
                        case OfficeSettingTypeId.FilePathSetting:
                            _settingType = typeof(string);
                            break;
                        case OfficeSettingTypeId.ListOfString:
                            _settingType = typeof(List<string>);
                            break;
                        case OfficeSettingTypeId.DateTime:
                            _settingType = typeof(DateTime);
                            break;
                    }
                    // Any type id without a case above leaves the cache empty and fails here, so
                    // each new type id needs its own case.
                    if (_settingType == null)
                    {
                        throw new InvalidOperationException(string.Format("{0} setting type does not exist. Specify what .NET type this corresponds to.", SettingTypeId));
                    }
                }
                return _settingType;
            }
        }

        /// <summary>
        /// Gets all setting that are applicable to this release
        /// </summary>
        /// <returns>All setting that are applicable to this release</returns>
        public static SerializableDictionary<SettingId, OfficeSetting> GetAllSettings()
        {
            // need to default this to Excel as to not break the office ref data stuff
            return GetAllSettings(int.Parse(RegistryOfficeSettings.Default.ExcelReleaseId));
        }

        /// <summary>
        /// Gets all setting that are applicable to this release
        /// </summary>
        /// <returns>All setting that are applicable to this release</returns>
        public static SerializableDictionary<SettingId, OfficeSetting> GetAllSettings(int releaseId)
        {
            return null;
        }
    }
}
