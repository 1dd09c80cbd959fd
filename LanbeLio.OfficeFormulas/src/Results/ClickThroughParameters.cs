using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Xml;


using System.Runtime.Serialization;
using System.Xml.Serialization;



namespace LanbeLio.OfficeFormulas.Results
{
	/// <summary>
	/// For storing all of the click-through parameters across functions within the results
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class ClickThroughParameters
	{
		#region Members

		// ID, Value
		Dictionary<int, string> _ctParams;

		/// <summary>
		/// The indexer setter uses this bound inclusively, so ids up to 16 are stored. Ids 17 and
		/// 18 are written separately by ToXMLString.
		/// </summary>
		private const int MAX_CTPARAM_COUNT = 16;

		#endregion

		#region Serialization Members

		public class SerializableKeyValuePair
		{

			[XmlAttribute("id")] public int Id { get; set; }

			[XmlAttribute("value")] public string Value { get; set; }
		}

		#endregion

		#region Constructors

		public ClickThroughParameters()
		{
			_ctParams = new Dictionary<int, string>();
		}

		#endregion

		#region Properties

		[DataMember(Order = 1)]
		[XmlIgnore]
		public Dictionary<int, string> CTParams
		{
			get { return _ctParams; }
			set { _ctParams = value; }
		}

		/// <summary>
		/// Converts Click Through Parameters to an XML string.
		/// </summary>
		/// <param name="cID"></param>
		/// <param name="result">The result returned from the server, so Sparklines, errors, and everything IQMATRIX needs to know what to do</param>
		/// <returns>A string in XML format that really resembles a concatenated string like "p1=123|p2=abc"</returns>
		public string ToXMLString(int cID, string result)
		{
			var clickThroughString = new StringBuilder();
			var xws = new XmlWriterSettings();
			// Fragment conformance allows several top-level Param elements without a root.
			// Omitting the declaration lets the output be embedded in another string.
			xws.ConformanceLevel = ConformanceLevel.Fragment;
			xws.OmitXmlDeclaration = true;

			using (var xmlWriter = XmlWriter.Create(clickThroughString, xws))
			{
				foreach (var kvp in _ctParams)
				{
					WriteClickThroughXMLNode(kvp.Key, kvp.Value, xmlWriter);
				}

				// The correlation id and the server result always follow the stored parameters,
				// under fixed ids 17 and 18.
				WriteClickThroughXMLNode(17, cID.ToString(), xmlWriter);
				WriteClickThroughXMLNode(18, result, xmlWriter);
			}

			return clickThroughString.ToString();
		}

		private void WriteClickThroughXMLNode(int id, string value, XmlWriter xw)
		{
			xw.WriteStartElement("Param");
			xw.WriteAttributeString("id", id.ToString());
			// WriteValue escapes the text, so a value containing '<' or '&' becomes entities
			// rather than markup.
			xw.WriteValue(value);
			xw.WriteEndElement();
		}

		#endregion

		#region Indexer

		[XmlIgnore]
		public string this[int i]
		{
			get { return _ctParams[i]; }
			set
			{
				// Ids above the limit are silently dropped; no exception is thrown. Add() does not
				// check this limit and throws on a duplicate key.
				if (i <= MAX_CTPARAM_COUNT)
					_ctParams[i] = value;
			}
		}


		#endregion

		#region Public Method Wrappers

		public void Add(KeyValuePair<int, string> ta)
		{
			_ctParams.Add(ta.Key, ta.Value);
		}

		#endregion
		

		#region XML serialization helper methods

		[XmlElement("param")]
		public SerializableKeyValuePair[] SerializableParamArray
		{
			// The dictionary is marked XmlIgnore, so XML output goes through this array of
			// id/value pairs instead.
			get
			{
				var serializableParamArray= new SerializableKeyValuePair[this._ctParams.Count];
				var arrayParams = _ctParams.ToArray();
				for (int i = 0; i < this._ctParams.Count; i++)
				{
					var entry = arrayParams[i];
					var pairEntry = new SerializableKeyValuePair();
					pairEntry.Id = entry.Key;
					pairEntry.Value = entry.Value;
					serializableParamArray[i] = pairEntry;
				}
				return serializableParamArray;
			}
			// The empty setter lets XmlSerializer accept the property, but deserialized pairs are
			// discarded, so XML round-trips lose the parameters.
			set { }
		}
		#endregion

		#region Overridden Object Methods
		public override string ToString()
		{
			var sb = new StringBuilder();
			if (CTParams != null && CTParams.Count > 0)
				CTParams.Aggregate(sb, (sbc, kvp) => sb.AppendFormat("{0}:{1} | ", Convert.ToString(kvp.Key), Convert.ToString(kvp.Value)));
			return sb.ToString();
		}
		#endregion
	} // end class ClickThroughParameters
} // end namespace

// vim: ts=4
