using FENDALIO.Utilities.Data;
using System;
using System.Xml.Serialization;

namespace FENDALIO.Settings
{
    /// <summary>
    /// This is the setting that will be returned from the database. Its value will not be parsed.
    /// Used for passing into a object to preserve naming, type sameness and immutability.
    /// </summary>
    [Serializable, XmlType(Namespace = "https://www.settingsvendor.example/DotNet/Excel/SettingsWebService")]
    public class UnparsedSetting
    {
        /// <summary>
        /// SettingId
        /// </summary>
        [Column("settingId")]
        public SettingId SettingId { get; set; }

        /// <summary>
        /// The raw setting value
        /// </summary>
        [Column("settingValue")]
        public string RawValue { get; set; }

        /// <summary>
        /// Sort Order of the setting
        /// </summary>
        [Column("sortOrder")]
        public int SortOrder { get; set; }
    }
}
