/*
 * Holds the palettes offered for line, font and fill colors, plus the allowed font names. Each
 * JSON name is pinned by an attribute, so renaming a property leaves the JSON shape unchanged.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.Formatting
{
    [System.Serializable]
    public class AllowedFormats
    {
        [JsonProperty(PropertyName = "LineColors")]
        public List<FormattingColor> LineColors { get; set; }

        [JsonProperty(PropertyName = "FontColors")]
        public List<FormattingColor> FontColors { get; set; }

        [JsonProperty(PropertyName = "FillColors")]
        public List<FormattingColor> FillColors { get; set; }

        [JsonProperty(PropertyName = "FontNames")]
        public List<string> FontNames { get; set; }
    }
}
