/*
 * Describes one configurable action read from an XML manifest: which host runs it, what URI or
 * command it invokes, and how its window is placed and sized. XmlSerializer fills the
 * attribute-bound properties, and the paired XxxSpecified flags record which optional attributes
 * were present. UpdateEnabled and UpdateWebview2Enabled compare version limits against an
 * OfficeModel to decide whether the action is usable and which browser host it gets.
 * SaveDefaultDimensions copies the manifest's size and position into runtime-only Default fields
 * so that ResetDimensions can put them back later.
 */
using System;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Models.Actions
{
    [Serializable]
    [XmlRoot("action", Namespace = "http://www.vendor.example/applications/office")]
    public class ActionDescriptor
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Runtime-only result of the version checks. It is not read from XML, starts true in the
        /// constructor and is overwritten by UpdateEnabled.
        /// </summary>
        [XmlIgnore]
        public bool Enabled { get; set; }

        [XmlAttribute("hostId")]
        public string HostId { get; set; }

        [XmlAttribute("allowAnonymous")]
        public bool AllowAnonymous { get; set; }

        [XmlAttribute("useChromium")]
        [Obsolete("CefSharp Chromium has been deprecated. Use 'useWebview2' attribute for Chromium browser host from 20.2")]
        public bool UseChromium { get; set; }

        [XmlAttribute("useWebview2")]
        public bool UseWebview2 { get; set; }

        /// <summary>
        /// A version string. When it is non-empty, UpdateWebview2Enabled turns UseWebview2 on if
        /// the client version reaches it.
        /// </summary>
        [XmlAttribute("useWebview2IfMinVersion")]
        public string UseWebview2IfMinVersion { get; set; }

        [XmlAttribute("preInit")]
        public bool PreInit { get; set; }

        [XmlAttribute("preLoad")]
        public bool PreLoad { get; set; }

        [XmlAttribute("uri")]
        public string Uri { get; set; }

        [XmlAttribute("command")]
        public string Command { get; set; }

        [XmlAttribute("apiCommand")]
        public string ApiCommand { get; set; }

        [XmlAttribute("quickKeyId")]
        public string QuickKeyId { get; set; }

        [XmlAttribute("allowDynamicImage")]
        public bool AllowDynamicImage { get; set; }

        [XmlAttribute("visible")]
        public bool Visible { get; set; }

        [XmlAttribute("modal")]
        public bool Modal { get; set; }

        [XmlAttribute("allowBackground")]
        public bool AllowBackground { get; set; }

        [XmlAttribute("resizable")]
        public bool Resizable { get; set; }

        [XmlAttribute("setFocus")]
        public bool SetFocus { get; set; }

        [XmlAttribute("preferTaskPane")]
        public bool PreferTaskPane { get; set; }

        [XmlAttribute("disableMinimumButton")]
        public bool DisableMinimumButton { get; set; }

        /// <summary>
        /// XmlSerializer pairs any public XxxSpecified property with Xxx. On read it sets the flag
        /// true when the attribute is present, and on write it leaves Xxx out while the flag is
        /// false. The same holds for every Specified flag below.
        /// </summary>
        [XmlIgnore]
        public bool DisableMinimumButtonSpecified { get; set; }

        [XmlAttribute("disableMaximumButton")]
        public bool DisableMaximumButton { get; set; }

        [XmlIgnore]
        public bool DisableMaximumButtonSpecified { get; set; }

        [XmlAttribute("invisible")]
        public bool Invisible { get; set; }

        [XmlAttribute("position")]
        public HostPosition Position { get; set; }
        
        [XmlIgnore]
        public bool PositionSpecified { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }
        
        [XmlIgnore]
        public bool HeightSpecified { get; set; }
        
        /// <summary>
        /// The Default values and their flags are never read from XML. Only SaveDefaultDimensions
        /// fills them, from whichever of Height, Width, Left and Top were specified.
        /// </summary>
        [XmlIgnore]
        public bool DefaultHeightSpecified { get; set; }

        [XmlIgnore]
        public int DefaultHeight { get; set; }
        
        [XmlAttribute("width")]
        public int Width { get; set; }
        
        [XmlIgnore]
        public bool WidthSpecified { get; set; }
        
        [XmlIgnore]
        public bool DefaultWidthSpecified { get; set; }

        [XmlIgnore]
        public int DefaultWidth { get; set; }

        [XmlAttribute("top")]
        public int Top { get; set; }

        [XmlIgnore]
        public bool TopSpecified { get; set; }

        [XmlIgnore]
        public int DefaultTop { get; set; }

        [XmlIgnore]
        public bool DefaultTopSpecified { get; set; }

        [XmlAttribute("left")]
        public int Left { get; set; }

        [XmlIgnore]
        public bool LeftSpecified { get; set; }

        [XmlIgnore]
        public int DefaultLeft { get; set; }

        [XmlIgnore]
        public bool DefaultLeftSpecified { get; set; }
        
        [XmlAttribute("topMost")]
        public bool TopMost { get; set; }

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
        
        [XmlAttribute("maximumClientVersion")]
        public string MaximumClientVersion { get; set; }

        [XmlIgnore]
        public bool MaximumClientVersionSpecified { get; set; }

        [XmlAttribute("remote")]
        public bool Remote { get; set; }

        [XmlAttribute("hideOnClose")]
        public bool HideOnClose { get; set; }

        [XmlAttribute("secondaryUIThread")]
        public bool SecondaryUIThread { get; set; }

        /// <summary>
        /// True when apiCommand carries text. Check it before reading ApiCommandAsInt.
        /// </summary>
        public bool IsApiCommandSet
        {
            get { return !string.IsNullOrEmpty(ApiCommand); }
        }

        public int ApiCommandAsInt
        {
            get
            {
                // Parsed with the invariant culture, so "42" gives 42 on any locale. A null string
                // gives 0, and non-numeric text throws FormatException.
                return System.Convert.ToInt32(ApiCommand, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public ActionDescriptor()
        {
            // Create a better default.
            Enabled = true;
        }

        /// <summary> Updates the Enabled flag using the provided OfficeModel. </summary>
        public void UpdateEnabled(OfficeModel officeModel)
        {
            // All four checks must pass, and && stops at the first failure. Example: a
            // ScriptVersion of "3.1" against a specified minimumScriptVersion of "3.2" disables
            // the action without the remaining limits being parsed.
            Enabled = MinimumVersionMet(officeModel.ScriptVersion, MinimumScriptVersion, MinimumScriptVersionSpecified) 
                      && MinimumVersionMet(officeModel.OfficeVersion, MinimumOfficeVersion, MinimumOfficeVersionSpecified) 
                      && MinimumVersionMet(officeModel.ClientVersion, MinimumClientVersion, MinimumClientVersionSpecified)
                      && MaximumVersionMet(officeModel.ClientVersion, MaximumClientVersion, MaximumClientVersionSpecified);
        }

        /// <summary>
        /// Returns true only when useWebview2IfMinVersion is set and met, and in that case it also
        /// sets UseWebview2. It never clears UseWebview2, so a true value from the manifest stays
        /// even when this method returns false.
        /// </summary>
        public bool UpdateWebview2Enabled(OfficeModel officeModel)
        {
            bool webview2Enabled = false;
            if (!String.IsNullOrEmpty(UseWebview2IfMinVersion))
            {
                // The string is non-empty here, so it is treated as specified. If the client
                // version is empty, MinimumVersionMet returns true and WebView2 is switched on.
                webview2Enabled = MinimumVersionMet(officeModel.ClientVersion, UseWebview2IfMinVersion, true);
                if (webview2Enabled)
                {
                    UseWebview2 = webview2Enabled;
                }
            }
            
            return webview2Enabled;
        }

        private static bool MinimumVersionMet(string versionString, string minimumVersionString, bool minimumVersionSpecified)
        {
            // An unknown current version counts as meeting the limit. A comparison happens only
            // when the flag is set and the version is known.
            if (minimumVersionSpecified && !string.IsNullOrEmpty(versionString))
            {
                var version = System.Version.Parse(versionString);
                // Version.Parse throws on null or malformed text, so a set Specified flag needs a
                // parseable limit. Components compare in order, and a missing component sorts
                // lower: "16.0.1" >= "16.0" is true, but "16.0" >= "16.0.0" is false.
                var minimumVersion = System.Version.Parse(minimumVersionString);
                return version >= minimumVersion;
            }
            
            // If the minimum version was not specified or we don't have the version string then it is OK.
            return true;
        }
        
        private static bool MaximumVersionMet(string versionString, string maximumVersionString, bool maximumVersionSpecified)
        {
            // Same shape as MinimumVersionMet, but the limit is exclusive. A client version of
            // "5.0" against a maximum of "5.0" fails, while "4.9.9" passes.
            if (maximumVersionSpecified && !string.IsNullOrEmpty(versionString))
            {
                var version = System.Version.Parse(versionString);
                var minimumVersion = System.Version.Parse(maximumVersionString);
                return version < minimumVersion;
            }
            
            // If the maximum version was not specified or we don't have the version string then it is OK.
            return true;
        }

        /// <summary>
        /// Puts each of Height, Width, Left and Top back to its saved default. When no default was
        /// saved, the value is cleared to 0 and its Specified flag set false, so it is left out
        /// when serialized.
        /// </summary>
        public void ResetDimensions()
        {
            if (DefaultHeightSpecified)
            {
                Height = DefaultHeight;
                HeightSpecified = true;
            }
            else
            {
                Height = 0;
                HeightSpecified = false;
            }

            if (DefaultWidthSpecified)
            {
                Width = DefaultWidth;
                WidthSpecified = true;
            }
            else
            {
                Width = 0;
                WidthSpecified = false;
            }

            if (DefaultLeftSpecified)
            {
                Left = DefaultLeft;
                LeftSpecified = true;
            }
            else
            {
                Left = 0;
                LeftSpecified = false;
            }

            if (DefaultTopSpecified)
            {
                Top = DefaultTop;
                TopSpecified = true;
            }
            else
            {
                Top = 0;
                TopSpecified = false;
            }
        }

        /// <summary>
        /// Copies only the dimensions whose Specified flag is set. An unspecified dimension keeps
        /// any earlier default rather than clearing it. Example on a fresh object: with Height 400
        /// specified and Width not specified, DefaultHeight becomes 400, and a later
        /// ResetDimensions restores Height to 400 but sets Width to 0.
        /// </summary>
        public void SaveDefaultDimensions()
        {
            if (HeightSpecified)
            {
                DefaultHeight = Height;
                DefaultHeightSpecified = true;
            }

            if (WidthSpecified)
            {
                DefaultWidth = Width;
                DefaultWidthSpecified = true;
            }

            if (LeftSpecified)
            {
                DefaultLeft = Left;
                DefaultLeftSpecified = true;
            }

            if (TopSpecified)
            {
                DefaultTop = Top;
                DefaultTopSpecified = true;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so every property value carries over to the copy,
        /// including the Default snapshot and the Enabled result.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
