using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors
{
    /// <summary>
    /// One worksheet function as the function metadata describes it. DispId is renumbered when the
    /// model is built; the number read from the metadata is kept as ExternalDispId.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [XmlRoot("function", Namespace = "http://www.welrinix.com/applications/office")]
    public class FunctionDescriptor
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("legacyName")]
        public string LegacyName { get; set; }

        [XmlAttribute("dispId")]
        public int DispId { get; set; }

        [XmlIgnore]
        public int ExternalDispId { get; set; }

        [XmlAttribute("cost")]
        public int Cost { get; set; } = 1;

        [XmlAttribute("legacy")]
        public bool LegacyFunction { get; set; }

        [XmlAttribute("minimumClientVersion")]
        public string MinimumClientVersion { get; set; }

        [XmlArray("modes")]
        [XmlArrayItem("mode")]
        public FunctionModeDescriptor[] ModeMap { get; set; }

        [XmlIgnore]
        public bool Enabled { get; set; }

        /// <summary>
        /// A function is enabled when the running client is at least the version it names.
        /// </summary>
        public void UpdateEnabled(OfficeModel officeModel)
        {
            Enabled = FunctionModeDescriptor.VersionMet(officeModel.ClientVersion, MinimumClientVersion);
        }
    }

    /// <summary>
    /// One way a function can run; the native function engine reads its parts.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class FunctionModeDescriptor
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("minimumClientVersion")]
        public string MinimumClientVersion { get; set; }

        [XmlIgnore]
        public bool Enabled { get; set; }

        public void UpdateEnabled(OfficeModel officeModel)
        {
            Enabled = VersionMet(officeModel.ClientVersion, MinimumClientVersion);
        }

        internal static bool VersionMet(string current, string minimum)
        {
            Version currentVersion;
            Version minimumVersion;
            if (string.IsNullOrEmpty(minimum) || !Version.TryParse(minimum, out minimumVersion))
            {
                return true;
            }
            return Version.TryParse(current, out currentVersion) && currentVersion >= minimumVersion;
        }
    }
}
