/*
 * Holds one key tuple with its caption, formatting and data type. Its selection state lives in the
 * owning KeyGroupCollection, keyed by the Keys array, not in the object itself. A group therefore
 * needs its collection to read or set Selected, and it throws once that collection is disposed.
 * ExportKeys is derived once from Keys and is not updated if Keys changes.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	using WELRINIX.Clients.Office.Common.Models.OfficeDocument;

	[Serializable]
	public class KeyGroup {

		private static readonly char KeyUnionCharacter = '|';
		private readonly KeyGroupCollection collection;
		public HAlign HorizontalAlignment = HAlign.General;

		public int OriginalIndex { get; private set; }
		public object[] Keys { get; private set; }
		public object[] ExportKeys { get; private set; }
		public string Caption { get; private set; }
		/// <summary>
		/// Both accessors go to the collection's selected-key set. Moving or sorting groups does
		/// not change selection.
		/// </summary>
		public bool Selected {
			get { return this.collection.HasSelection(this.Keys); }
			set { this.collection.ChangeSelection(this.Keys, value); }
		}
		public object FieldIdentifier { get; set; }
		public string NumberFormat { get; set; }
		public string DataType { get; set; }

		public KeyGroup(KeyGroupCollection collection, int originalIndex, object[] keys, string caption, string dataType = null) {
			this.collection = collection;
			this.OriginalIndex = originalIndex;
			this.Keys = keys;
			this.Caption = caption;
			this.NumberFormat = null;
			this.ExportKeys = this.GetExportKeys(this.Keys);
			this.DataType = dataType;
		}
		/// <summary>
		/// Keys and ExportKeys arrays are shared with the source, not cloned. The collection field
		/// is set first because the Selected assignment at the end writes into the new collection;
		/// reading other.Selected needs the source collection to be alive.
		/// </summary>
		public KeyGroup(KeyGroupCollection collection, KeyGroup other) {
			this.collection = collection;
			this.OriginalIndex = other.OriginalIndex;
			this.Keys = other.Keys;
			this.Caption = other.Caption;
			this.NumberFormat = other.NumberFormat;
			this.HorizontalAlignment = other.HorizontalAlignment;
			this.ExportKeys = other.ExportKeys;
			this.DataType = other.DataType;
			this.Selected = other.Selected;
		}

		public KeyGroup(KeyGroupCollection collection, int originalIndex, object key, string caption, string dataType = null) :
			this(collection, originalIndex, new object[] { key }, caption, dataType) {
		}

		/// <summary>
		/// A null DataType throws. Numeric types return the given placeholder, string types return
		/// null, and any other type returns an empty string.
		/// </summary>
		public string GetNullValue(string nullValue) {
			if (this.DataType == null) {
				throw new NotSupportedException();
			}
			if (ProductQueryResults.NumericTypes.Contains(this.DataType)) {
				return nullValue;
			} else if (ProductQueryResults.StringTypes.Contains(this.DataType)) {
				return null;
			}
			return string.Empty;
		}

		/// <summary>
		/// Only numeric types get a marker. A non-null but non-numeric type returns null.
		/// </summary>
		public string GetNotMeaningfulValue() {
			if (this.DataType == null) {
				throw new NotSupportedException();
			}
			if (ProductQueryResults.NumericTypes.Contains(this.DataType)) {
				return "NM";
			}
			return null;
		}

		/// <summary>
		/// The first two keys are kept as they are, and any further keys are joined with '|'. For
		/// example, [7, "S", "a", "b"] becomes [7, "S", "a|b"], and two or fewer keys come back
		/// unchanged.
		/// </summary>
		private object[] GetExportKeys(object[] keys) {
			var result = new List<object>(3);
			var unionStringBuilder = new StringBuilder();
			for (int index = 0; index < keys.Length; index++) {
				if (index < 2) {
					result.Add(keys[index]);
				} else {
					unionStringBuilder.AppendFormat("{0}{1}", keys[index], KeyUnionCharacter);
				}
			}
			if (unionStringBuilder.Length > 0) {
				// Drops the separator left after the last joined key.
				unionStringBuilder.Length -= 1;
				result.Add(unionStringBuilder.ToString());
			}
			return result.ToArray();
		}
	}
}
