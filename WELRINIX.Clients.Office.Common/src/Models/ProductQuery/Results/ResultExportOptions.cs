/*
 * Serializable value type of export settings: a target row and column index, the start and count
 * of rows and columns to take, a statistics flag, and auto-size with optional maximum row height
 * and column width.
 */
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using System;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    [Serializable]
    public struct ResultExportOptions
    {
        public int ExportRowIndex { get; set; }

        public int ExportColumnIndex { get; set; }

        public bool ExportStatistics { get; set; }

        public int StartRow { get; set; }

        public int RowCount { get; set; }

        public int StartColumn { get; set; }

        public int ColumnCount { get; set; }

        public bool AutoSize { get; set; }

        public int? MaxRowHeight { get; set; }

        public int? MaxColumnWidth { get; set; }
    }
}
