using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FENDALIO.Collections
{
    /// <summary>
    /// A dictionary that XmlSerializer can write and read: one item element per entry, holding a
    /// key and a value element. Reading stops at the first element that is no item, so that a
    /// derived class can read the elements it writes after the entries.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary()
        {
        }

        /// <summary>
        /// Needed for binary deserialization of the Dictionary base state.
        /// </summary>
        protected SerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// IXmlSerializable expects null here.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Entries read are added to those already present, not replacing them. A key read twice
        /// keeps its last value.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty wrapper element such as <x/> has no end tag, so after Read there is nothing
            // more to consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
            {
                return;
            }

            // Skips whitespace and comments so that IsStartElement sees the next real node.
            reader.MoveToContent();
            while (reader.IsStartElement("item"))
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // Moves past whitespace before the next item test.
                reader.MoveToContent();

                this[key] = value;
            }

            // Consumes the wrapper's end tag only when the reader stands on it. If a non-item
            // element follows, the reader is left on it for a derived ReadXml.
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// The caller has already written the wrapper element, so only the items go inside it. Each
        /// key and value carries its own serializer's root element: a string key "a" becomes
        /// &lt;item&gt;&lt;key&gt;&lt;string&gt;a&lt;/string&gt;&lt;/key&gt;…&lt;/item&gt;.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (KeyValuePair<TKey, TValue> entry in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, entry.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, entry.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
