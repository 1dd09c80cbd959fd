/*
 * Serializable record of one link scan result, holding a key string and a type string.
 */
using System;

namespace WELRINIX.Clients.Office.Common.Models.Modeling
{
    [Serializable]
    public class LinkScanResult
    {
        public string Key { get; set; }
        public string Type { get; set; }
    }
}
