using Newtonsoft.Json;
using System.Collections.Generic;

namespace MITEZA.Settings.AutobackupModels
{
    /// <summary>
    /// latest autobackup settings 
    /// </summary>
    public class LatestAutobackupSettings
    {
        /// <summary>
        /// Odata Context
        /// </summary>
        [JsonProperty("@odata.context")]
        public string OdataContext { get; set; }
        /// <summary>
        /// AutobackupSettings
        /// </summary>
        [JsonProperty("value")]
        public List<AutobackupSettingDetails> AutobackupSettings { get; set; }
    }
}
