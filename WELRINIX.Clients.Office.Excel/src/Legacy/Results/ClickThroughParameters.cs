/*
 * Holds click-through arguments as a dictionary from parameter number to string, and renders them
 * as a flat XML fragment of Param elements. Entries are filled through the indexer or Add.
 * ToXMLString then writes each entry and appends the correlation id and the result under the fixed
 * keys 17 and 18. The same dictionary backs the DataContract member, the XML array view and
 * ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// XML Serializable dataContract holding the click through collection of arguments
    /// XML serializable.
    /// </summary>
    [Serializable, DataContract]
    public sealed class ClickThroughParameters
    {
        //Dictionary of click through parameters
        private Dictionary<int, string> _ctParams;

        /// <summary>
        /// Highest key the indexer setter accepts; ToXMLString writes keys 17 and 18 separately.
        /// </summary>
        private const int MAX_CTPARAM_COUNT = 16;

        public ClickThroughParameters()
        {
            _ctParams = new Dictionary<int, string>();
        }

        [DataMember(Order = 1)]
        [XmlIgnore]
        public Dictionary<int, string> CTParams
        {
            get { return _ctParams; }
            set { _ctParams = value; }
        }

        /// <summary>
        /// Converts clickthrough description to XML format for appfx main
        /// </summary>
        public string ToXMLString(int cID, string result)
        {
            StringBuilder xmlString = new StringBuilder();

            // Fragment conformance lets the writer emit several top-level Param elements with no
            // single root and no XML declaration. For example, entries {1:"A"} with ToXMLString(5,
            // "1.2") yield <Param id="1">A</Param><Param id="17">5</Param><Param
            // id="18">1.2</Param>.
            var xwSettings = new XmlWriterSettings()
                                 {
                                     ConformanceLevel = ConformanceLevel.Fragment,
                                     OmitXmlDeclaration = true
                                 };

            // Disposing the writer flushes it, so the builder is read only after the using block
            // ends.
            using (XmlWriter xw = XmlWriter.Create(xmlString, xwSettings))
            {
                foreach (var kvp in _ctParams)
                {
                    WriteClickThroughXMLNode(kvp.Key, kvp.Value, xw);
                }

                // CorrelationID id is key 17 and 
                // result value is key 18
                WriteClickThroughXMLNode(17, cID.ToString(), xw);
                WriteClickThroughXMLNode(18, result, xw);
            }

            return xmlString.ToString();
        }

        private void WriteClickThroughXMLNode(int id, string value, XmlWriter xw)
        {
            xw.WriteStartElement("Param");
            xw.WriteAttributeString("id", id.ToString());
            xw.WriteValue(value);
            xw.WriteEndElement();
        }

        /// <summary>
        /// Index to add a value given a key.
        /// </summary>
        [XmlIgnore]
        public string this[int i]
        {
            get { return _ctParams[i]; }
            // Keys above 16 are ignored without error rather than stored; keys up to 16, including
            // zero and negatives, overwrite any existing entry.
            set
            {
                if (i <= MAX_CTPARAM_COUNT)
                {
                    _ctParams[i] = value;
                }
            }
        }

        /// <summary>
        /// Unlike the indexer, Add applies no key limit, and it throws ArgumentException when the
        /// key is already present.
        /// </summary>
        public void Add(KeyValuePair<int, string> ta)
        {
            _ctParams.Add(ta.Key, ta.Value);
        }

        #region Obsolete

        [XmlElement("param")]
        public SerializableKeyValuePair[] SerializableParamArray
        {
            // Projects the dictionary into id/value pairs for XmlSerializer; because the setter is
            // empty, deserialization does not refill the dictionary from this array.
            get
            {
                var s = new SerializableKeyValuePair[_ctParams.Count];
                var ctParamArray = _ctParams.ToArray();

                for (var i = 0; i < _ctParams.Count; i++)
                {
                    var oldKvp = ctParamArray[i];
                    var newKvp = new SerializableKeyValuePair
                                     {
                                         Id = oldKvp.Key,
                                         Value = oldKvp.Value
                                     };

                    s[i] = newKvp;
                }
                return s;
            }
            set { }
        }

        public class SerializableKeyValuePair
        {
            [XmlAttribute("id")]
            public int Id { get; set; }

            [XmlAttribute("value")]
            public string Value { get; set; }
        }

        #endregion

        #region ToString
        public override String ToString()
        {
            var sb = new StringBuilder();
            if (CTParams != null && CTParams.Count > 0)
            {
                // Each entry appends "key:value | ", so {1:"A", 2:"B"} gives "1:A | 2:B | " with a
                // trailing separator; an empty or null dictionary gives an empty string.
                CTParams.Aggregate(sb, (sbc, kvp)=>
                    sb.AppendFormat("{0}:{1} | ", Convert.ToString(kvp.Key), Convert.ToString(kvp.Value)));
            }
            return sb.ToString();
        }
        #endregion
    }
}
