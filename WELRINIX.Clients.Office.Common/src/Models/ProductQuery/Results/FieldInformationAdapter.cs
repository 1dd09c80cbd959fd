/*
 * Turns a FieldInformation into display values: a flat key list, a caption with the magnitude
 * added, the number format, the data type, and an alignment chosen from the data type.
 */
using System.Linq;
using System.Collections.Generic;

using WELRINIX.Services.Common.Client.DataContract;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	public class FieldInformationAdapter {
		private const char keyDelimiter = '|';
		public string[] Keys { get; private set; }
		public object FieldIdentifier { get; private set; }
		public string Caption { get; private set; }
		public string NumberFormat { get; private set; }
		public HAlign HorizontalAlignment { get; private set; }
		public string DataType { get; private set; }

		public FieldInformationAdapter(FieldInformation fieldInformation) {
			this.Keys = GetKeys(fieldInformation).ToArray();
			this.FieldIdentifier = fieldInformation.KeyProductQueryItem;
			this.Caption = GetCaption(fieldInformation);
			this.NumberFormat = GetNumberFormat(fieldInformation);
			this.HorizontalAlignment = GetHorizontalAlignment(fieldInformation);
			this.DataType = fieldInformation.DataType;
		}

		/// <summary>
		/// The list always holds at least three entries. For example, Secondary null and Tertiary
		/// "a|b" give [primary, "", "a", "b"]. Empty parts stay empty strings, so a key position is
		/// never dropped.
		/// </summary>
		private static IEnumerable<string> GetKeys(FieldInformation fieldInformation) {
			yield return fieldInformation.KeyProductQueryItem;
			if (!string.IsNullOrEmpty(fieldInformation.Secondary)) {
				yield return fieldInformation.Secondary;
			} else {
				yield return string.Empty;
			}
			if (!string.IsNullOrEmpty(fieldInformation.Tertiary)) {
				var tertiary = fieldInformation.Tertiary.Split(keyDelimiter);
				foreach (var s in tertiary) {
					yield return s;
				}
			} else {
				yield return string.Empty;
			}
		}

		private static string GetNumberFormat(FieldInformation fieldInformation) {
			return fieldInformation.NumberFormat;
		}

		/// <summary>
		/// The match is exact and case-sensitive. Any other type, including null, is left-aligned.
		/// </summary>
		private static HAlign GetHorizontalAlignment(FieldInformation fieldInformation) {
			switch (fieldInformation.DataType) {
				case "int":
				case "long":
				case "number":
				case "numeric":
				case "date":
					return HAlign.Right;
				default:
					return HAlign.Left;
			}
		}

		/// <summary>
		/// Magnitude "(000)" with caption "Assets" gives "Assets (000)". Leading '(' and trailing
		/// ')' characters are trimmed so the brackets are not doubled.
		/// </summary>
		private static string GetCaption(FieldInformation fieldInformation) {
			if (string.IsNullOrEmpty(fieldInformation.Magnitude)) {
				return fieldInformation.DisplayCaption;
			}
			return string.Format("{0} ({1})", fieldInformation.DisplayCaption, fieldInformation.Magnitude.TrimStart('(').TrimEnd(')'));
		}
	}
}
