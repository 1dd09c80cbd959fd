/*
 * JSON batch of download items sharing an action and save location, passed in and returned whole.
 */
using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.Files
{
    public class FileDownloadItems
    {
        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("saveLocation")]
        public string SaveLocation { get; set; }

        [JsonProperty("files")]
        public FileDownloadItem[] Files { get; set; }
    }
}
