/*
 * Adds a UserId element to the XML written and read by OfficeSettings, placed after the base
 * content.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [Serializable]
    public class UserOfficeSettings : Models.OfficeSettings
    {
        public UserOfficeSettings() : base()
        {
        }

        protected UserOfficeSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public int UserId { get; set; }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteStartElement(nameof(UserId));
            writer.WriteValue(this.UserId);
            writer.WriteEndElement();
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            // Read any public properties added after the first version was released.
            if (reader.IsStartElement(nameof(UserId)))
            {
                // When the element is absent, UserId keeps its default of 0, so XML written
                // without it still loads.
                reader.ReadStartElement(nameof(UserId));
                // ReadContentAsInt throws if the text is not an integer.
                this.UserId = reader.ReadContentAsInt();
                reader.ReadEndElement();
                // If the next node is an end tag, it is consumed too, leaving the reader past it.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }
        }
    }
}
