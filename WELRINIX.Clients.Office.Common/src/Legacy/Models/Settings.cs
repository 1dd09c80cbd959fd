/*
 * Root of the XML-serialized settings; the XmlInclude attributes register the types XmlSerializer
 * must know.
 */
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [XmlInclude(typeof (ShortCutKeySettings))]
    [XmlInclude(typeof (PresCenterSettings))]
    [XmlInclude(typeof (CellFormat))]
    [XmlInclude(typeof (KeyBinding))]
    [XmlInclude(typeof (KeyPrefix))]
    public class Settings
    {
        public Settings()
        {
            this.ShortCuts = new ShortCutKeySettings();
            this.PresCenter = new PresCenterSettings();
        }

        public ShortCutKeySettings ShortCuts { get; set; }

        /// <summary>
        /// Stored as element PowerPoint, so renaming the property does not change the XML.
        /// </summary>
        [XmlElement(ElementName="PowerPoint")]
        public PresCenterSettings PresCenter { get; set; }
    }
}
