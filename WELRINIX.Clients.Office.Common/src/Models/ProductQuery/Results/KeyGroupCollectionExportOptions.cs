/*
 * Serializable value type with the export position (row and column), the range of groups to
 * export, whether to export statistics, and per-field format options.
 */
using System;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	[Serializable]
	public struct KeyGroupCollectionExportOptions {
		public int ExportRowIndex { get; set; }
		public int ExportColumnIndex { get; set; }
		public int StartGroupIndex { get; set; }
		public int GroupCount { get; set; }
		public bool ExportStatistics { get; set; }
		public FormatOptions[] FormatOptions { get; set; }
	}
}
