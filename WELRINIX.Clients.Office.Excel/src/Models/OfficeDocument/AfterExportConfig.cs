/*
 * Holds flags and row and column offsets, read from camel-case JSON names, that describe steps to
 * take once an export has finished.
 */
using Newtonsoft.Json;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    [Serializable]
    [JsonObject]
    public class AfterExportConfig
    {
        [JsonProperty("selectRange")]
        public bool SelectRange { set; get; }

        [JsonProperty("autosizeColumns")]
        public bool AutosizeColumns { set; get; }

        [JsonProperty("autofitColumn")]
        public bool AutofitColumn { set; get; }

        /// <summary>
        /// The offsets are plain integers with no range check here.
        /// </summary>
        [JsonProperty("moveToRowOffset")]
        public int MoveToRowOffset { set; get; }

        [JsonProperty("moveToColumnOffset")]
        public int MoveToColumnOffset { set; get; }
    }
}
