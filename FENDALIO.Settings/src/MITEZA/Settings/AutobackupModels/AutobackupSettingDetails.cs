using Newtonsoft.Json;
using System;

namespace MITEZA.Settings.AutobackupModels
{
    /// <summary>
    /// Settings details model after autobackup
    /// </summary>
    public class AutobackupSettingDetails
    {
        /// <summary>
        /// OData Type
        /// </summary>
        [JsonProperty("@odata.type")]
        public string OdataType { get; set; }
        /// <summary>
        /// Key
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// StoredObjectType
        /// </summary>
        public string StoredObjectType { get; set; }
        /// <summary>
        /// Created
        /// </summary>
        public DateTime Created { get; set; }
        /// <summary>
        /// AutoBackupSettingsName
        /// </summary>
        public string AutoBackupSettingsName { get; set; }
    }
}
