/*
 * Carries, under the JSON name dataItems, the blocks that the export utilities handle one by one.
 */
using Newtonsoft.Json;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    [Serializable]
    [JsonObject]
    public class ExportDataItems
    {
        [JsonProperty("dataItems")]
        public ExportData[] ExportData { set; get; }
    }
}
