/*
 * Carries one download request and its result as JSON. The caller fills in the URL, save location,
 * save action and an optional file name. The downloader writes back the final path, the status
 * text, the return code and the length. The three flags match SaveAction exactly and
 * case-sensitively, and they are left out of the JSON.
 */
using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.Files
{
    public class FileDownloadItem
    {
        [JsonProperty("url")]
        public string URL { get; set; }

        [JsonProperty("saveLocation")]
        public string SaveLocation { get; set; }

        [JsonProperty("saveAction")]
        public string SaveAction { get; set; }

        [JsonIgnore]
        public bool IsFileCreateNew
        {
            get
            {
                return !string.IsNullOrEmpty(SaveAction) && SaveAction.Equals("createNew");
            }
        }

        [JsonIgnore]
        public bool IsFileCreate
        {
            get
            {
                return !string.IsNullOrEmpty(SaveAction) && SaveAction.Equals("create");
            }
        }

        [JsonIgnore]
        public bool IsIE11Emulate
        {
            get
            {
                return !string.IsNullOrEmpty(SaveAction) && SaveAction.Equals("IE11Emulate");
            }
        }

        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [JsonProperty("status")]
        public string ReturnStatus { get; set; }

        /// <summary>
        /// Holds the numeric HTTP status, or -1 when the download threw and ReturnStatus holds the
        /// exception message instead.
        /// </summary>
        [JsonProperty("rc")]
        public int RC { get; set; }

        [JsonProperty("length")]
        public long ContentLength { get; set; }
    }
}
