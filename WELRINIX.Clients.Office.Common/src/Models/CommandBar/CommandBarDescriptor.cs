/*
 * Two XML-bound descriptors, one for a command bar and one for each control it holds. Each has
 * enabled, visible and caption attributes plus optional minimum script, Office and client version
 * limits. Both classes follow the same rule: UpdateEnabled overwrites Enabled from the version
 * checks alone, replacing whatever the enabled attribute said. The bar's Controls array holds
 * separate objects, so updating the bar does not update its controls, and each control needs its
 * own call.
 */
using System;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Models.CommandBar
{
    [Serializable]
    [XmlRoot("commandBarControl", Namespace = "http://www.vendor.example/applications/office")]
    public class CommandBarControlDescriptor
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("actionId")]
        public string ActionId { get; set; }

        [XmlAttribute("refreshScope")]
        public string RefreshScope { get; set; }

        /// <summary>
        /// Left at the constructor's true when the attribute is absent, because XmlSerializer only
        /// assigns attributes that are present.
        /// </summary>
        [XmlAttribute("enabled")]
        public bool Enabled { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("tag")]
        public string Tag { get; set; }

        [XmlAttribute("visible")]
        public bool Visible { get; set; }

        [XmlAttribute("minimumScriptVersion")]
        public string MinimumScriptVersion { get; set; }

        /// <summary>
        /// Set by XmlSerializer when minimumScriptVersion is present. Without it, IsEnabled ignores
        /// the limit.
        /// </summary>
        [XmlIgnore]
        public bool MinimumScriptVersionSpecified { get; set; }

        [XmlAttribute("minimumClientVersion")]
        public string MinimumClientVersion { get; set; }

        [XmlIgnore]
        public bool MinimumClientVersionSpecified { get; set; }

        [XmlAttribute("minimumOfficeVersion")]
        public string MinimumOfficeVersion { get; set; }

        [XmlIgnore]
        public bool MinimumOfficeVersionSpecified { get; set; }

        public CommandBarControlDescriptor()
        {
            // Create a better default.
            Enabled = true;
            Visible = true;
        }

        public void UpdateEnabled(OfficeModel officeModel)
        {
            // There is no maximum version limit here, unlike ActionDescriptor. Example: an
            // OfficeVersion of "15.0" against a specified minimum of "16.0" gives false.
            Enabled = IsEnabled(officeModel.ScriptVersion, MinimumScriptVersion, MinimumScriptVersionSpecified)
                      && IsEnabled(officeModel.OfficeVersion, MinimumOfficeVersion, MinimumOfficeVersionSpecified) 
                      && IsEnabled(officeModel.ClientVersion, MinimumClientVersion, MinimumClientVersionSpecified);
        }

        /// <summary>
        /// Returns true when no limit is set or the current version string is empty. Otherwise both
        /// sides go through Version.Parse, which throws if the limit is malformed.
        /// </summary>
        private static bool IsEnabled(string versionString, string minimumVersionString, bool minimumVersionSpecified)
        {
            if (minimumVersionSpecified && !string.IsNullOrEmpty(versionString))
            {
                var version = System.Version.Parse(versionString);
                var minimumVersion = System.Version.Parse(minimumVersionString);
                return version >= minimumVersion;
            }

            // We're enabled if we didn't specify a minimum version.
            return true;
        }
    }

    [Serializable]
    [XmlRoot("commandBar", Namespace = "http://www.vendor.example/applications/office")]
    public class CommandBarDescriptor
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("enabled")]
        public bool Enabled { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("tag")]
        public string Tag { get; set; }

        [XmlAttribute("visible")]
        public bool Visible { get; set; }

        [XmlAttribute("minimumScriptVersion")]
        public string MinimumScriptVersion { get; set; }

        [XmlIgnore]
        public bool MinimumScriptVersionSpecified { get; set; }

        [XmlAttribute("minimumClientVersion")]
        public string MinimumClientVersion { get; set; }

        [XmlIgnore]
        public bool MinimumClientVersionSpecified { get; set; }

        [XmlAttribute("minimumOfficeVersion")]
        public string MinimumOfficeVersion { get; set; }

        [XmlIgnore]
        public bool MinimumOfficeVersionSpecified { get; set; }
        
        /// <summary>
        /// Serialized as a commandBarControls wrapper element holding commandBarControl items. The
        /// field stays null when the wrapper element is absent.
        /// </summary>
        [XmlArray("commandBarControls", Namespace = "http://www.vendor.example/applications/office")]
        [XmlArrayItem("commandBarControl", Namespace = "http://www.vendor.example/applications/office")]
        public CommandBarControlDescriptor[] Controls;

        public CommandBarDescriptor()
        {
            // Create a better default.
            Enabled = true;
            Visible = true;
        }
        
        public void UpdateEnabled(OfficeModel officeModel)
        {
            // The bar's Enabled depends only on its own limits, not on whether any of its controls
            // are enabled.
            Enabled = IsEnabled(officeModel.ScriptVersion, MinimumScriptVersion, MinimumScriptVersionSpecified)
                      && IsEnabled(officeModel.OfficeVersion, MinimumOfficeVersion, MinimumOfficeVersionSpecified) 
                      && IsEnabled(officeModel.ClientVersion, MinimumClientVersion, MinimumClientVersionSpecified);
        }

        /// <summary>
        /// Same rule as CommandBarControlDescriptor.IsEnabled. A change to the rule has to be made
        /// in both classes to keep bars and controls consistent.
        /// </summary>
        private static bool IsEnabled(string versionString, string minimumVersionString, bool minimumVersionSpecified)
        {
            if (minimumVersionSpecified && !string.IsNullOrEmpty(versionString))
            {
                var version = System.Version.Parse(versionString);
                var minimumVersion = System.Version.Parse(minimumVersionString);
                return version >= minimumVersion;
            }

            // We're enabled if we didn't specify a minimum version.
            return true;
        }
    }
}
