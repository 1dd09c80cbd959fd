/*
 * Holds one condition of a data-source query: key fields, a connector to the previous condition,
 * an operator, a value and its English form, and grouping flags. Instances are built by the public
 * constructor or rebuilt by runtime serialization from named entries. Writing an instance through
 * ISerializable throws, so this type can be read from a serialized stream but not written to one.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries {
	[Serializable]
	public class DataSourceStatement : ISerializable {
		public int KeyField { get; private set; }
		public string SecondaryKey { get; private set; }
		public string OtherKeys { get; private set; }
		public StatementConnector Connector { get; private set; }
		public StatementOperator Op { get; private set; }
		public string Value { get; private set; }
		public string EnglishValue { get; private set; }
		public bool BeginGroup { get; private set; }
		public bool EndGroup { get; private set; }
		public bool SuppressReturnField { get; private set; }

		/// <summary>
		/// SuppressReturnField is not set here and stays false.
		/// </summary>
		public DataSourceStatement(int keyField, string secondaryKey, string otherKeys, StatementConnector connector, StatementOperator op, bool beginGroup, bool endGroup, string value, string englishValue) {
			KeyField = keyField;
			SecondaryKey = secondaryKey;
			OtherKeys = otherKeys;
			Connector = connector;
			Op = op;
			BeginGroup = beginGroup;
			EndGroup = endGroup;
			Value = value;
			EnglishValue = englishValue;
		}
		/// <summary>
		/// Each entry is matched by name, and names not listed are ignored. A property with no
		/// entry keeps its default, such as 0 or null. A stored value of another type makes the
		/// cast throw InvalidCastException.
		/// </summary>
		private DataSourceStatement(SerializationInfo info, StreamingContext context) {
			foreach (SerializationEntry serEntry in info) {
				if ("_primary".Equals(serEntry.Name)) {
					KeyField = (int)serEntry.Value;
				} else if ("_secondary".Equals(serEntry.Name)) {
					SecondaryKey = (string)serEntry.Value;
				} else if ("_tertiary".Equals(serEntry.Name)) {
					OtherKeys = (string)serEntry.Value;
				} else if ("_connector".Equals(serEntry.Name)) {
					Connector = (StatementConnector)serEntry.Value;
				} else if ("_operator".Equals(serEntry.Name)) {
					Op = (StatementOperator)serEntry.Value;
				} else if ("_beginGroup".Equals(serEntry.Name)) {
					BeginGroup = (bool)serEntry.Value;
				} else if ("_endGroup".Equals(serEntry.Name)) {
					EndGroup = (bool)serEntry.Value;
				} else if ("_value".Equals(serEntry.Name)) {
					Value = (string)serEntry.Value;
				} else if ("_supressselect".Equals(serEntry.Name)) {
					SuppressReturnField = (bool)serEntry.Value;
				} else if ("_englishValue".Equals(serEntry.Name)) {
					EnglishValue = (string)serEntry.Value;
				}
			}
			// Data with no "_englishValue" entry falls back to Value, so both hold the same text.
			if (EnglishValue == null) {
				EnglishValue = Value;
			}
		}

		/// <summary>
		/// Serializing an instance always fails here.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			throw new NotSupportedException();
		}

		/// <summary>
		/// NotSet is the default (0) when no "_connector" entry is present.
		/// </summary>
		public enum StatementConnector { NotSet, And, Or }
		public enum StatementOperator {
			BeginWith, NotBeginWith, Equal, NotEqual, IsNa, NotNa, Includes, NotIncludes, GreaterThan, LessThan,
			GreaterThanOrEqual, LessThanOrEqual, In, NotIn, Is, Between, TopNOrderByAscending, TopNOrderByDescending, Contains
		}
	}
}
