/*
 * Describes one stored Office settings record, and the settings themselves travel as a JSON string
 * in OfficeSettingsJson.
 */
namespace MITEZA.Settings
{
    using System;
    using Newtonsoft.Json;

    public class OfficeSettingsObject
    {
        [JsonProperty("@odata.type")]
        public string OdataType { get; set; }

        public string StoredObjectType { get; set; }

        public DateTime Created { get; set; }

        public string OfficeSettingName { get; set; }

        public string OfficeSettingDescription { get; set; }
        #region API field names
        public string OfficeSettingsJson { get; set; }

        public bool AutoBackup { get; set; }
        #endregion
    }
}
