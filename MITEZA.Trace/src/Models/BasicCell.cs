/*
 * Models a traced worksheet cell that has no formula to expand. The live-cell constructor copies
 * the displayed text, number format, numeric value and row and column headers once, so later reads
 * do not touch the sheet. If the text reads as empty, the code unhides the cell's rows and
 * columns, rereads the text and then puts the earlier hidden flags back. The other two
 * constructors build address-only cells without reading a live cell.
 */
using Newtonsoft.Json;
using MITEZA.ExcelWrappers;
using System;
using System.Collections.Generic;

namespace MITEZA.Trace.Models
{
    public class BasicCell : ExcelSheetObject
    {
        public override TraceObjectType TraceType => TraceObjectType.ConstantCell;

        public string RowHeader;
        public string ColumnHeader;

        private string _numberFormat;
        public string NumberFormat
        {
            get
            {
                return _numberFormat;
            }
        }

        private decimal _value2 = 0;
        public decimal Value2
        {
            get
            {
                return _value2;
            }
        }

        private string _value;
        public override string Value
        {
            get
            {
                return _value;
            }
        }

        public BasicCell(FENDALIO.ExcelWrappers.Cell cell, ExcelAddressData originalAddress, bool isWbOpen, ExcelAddressData rootAddressData, int start, string originalStr) : base(cell, originalAddress, isWbOpen, rootAddressData, start, originalStr)
        {
            this.RowHeader = cell.GetRowHeader();
            this.ColumnHeader = cell.GetColumnHeader();
            this._value = GetText(cell);
            this._numberFormat = cell.NumberFormat;
            // TryParse writes 0 when it fails, so a null or non-numeric Value2 such as "abc"
            // leaves Value2 at 0.
            decimal.TryParse(cell.Value2?.ToString(), out _value2);
        }

        /// <summary>
        /// Address-only cell: the headers, text and format stay null and Value2 stays 0.
        /// </summary>
        public BasicCell(string address, int start, string originalStr) : base(address, start, originalStr)
        {
        }

        /// <summary>
        /// Keeps the supplied parsed address in place of the one the base constructor builds from
        /// the text.
        /// </summary>
        public BasicCell(string addressString, ExcelAddressData address, int start, string originalStr) : base(addressString, start, originalStr)
        {
            this.AddressData = address;
        }

        /// <summary>
        /// Joins both headers when both are present, so RowHeader "Sales" and ColumnHeader "Q1"
        /// give "Sales | Q1". A blank RowHeader returns ColumnHeader alone, even if that is blank
        /// too, and a blank ColumnHeader returns RowHeader.
        /// </summary>
        public override string Header
        {
            get
            {
                    if (string.IsNullOrWhiteSpace(RowHeader))
                    {
                        return this.ColumnHeader;
                    }
                    if (string.IsNullOrWhiteSpace(ColumnHeader))
                    {
                        return this.RowHeader;
                    }

                    return $"{RowHeader} | {ColumnHeader}";
            }
        }

        /// <summary>
        /// An empty Text falls back to rereading the text with the cell's rows and columns made
        /// visible.
        /// </summary>
        private static string GetText(FENDALIO.ExcelWrappers.Cell cell)
        {
            string result = cell.Text;
            if (string.IsNullOrEmpty(result))
            {
                result = GetTextFromHiddenOrGroupedCells(cell);
            }
            return result;
        }

        private static string GetTextFromHiddenOrGroupedCells(FENDALIO.ExcelWrappers.Cell cell)
        {
            string result = string.Empty;
            using (FENDALIO.ExcelWrappers.Range rows = cell.Rows)
            using (FENDALIO.ExcelWrappers.Range columns = cell.Columns)
            {
                // The hidden flags are captured before they are changed, so the read can undo its
                // own unhiding.
                bool rowsOriginalState = rows.Hidden;
                bool columnsOriginalState = columns.Hidden;
                ShowRowsAndColumns(rows, columns);
                result = cell.Text;
                SetBackToOriginalHiddenState(rows, rowsOriginalState, columns, columnsOriginalState);
            }
            return result;
        }

        private static void ShowRowsAndColumns(FENDALIO.ExcelWrappers.Range rows, FENDALIO.ExcelWrappers.Range columns)
        {
            rows.Hidden = false;
            columns.Hidden = false;
        }

        private static void SetBackToOriginalHiddenState(FENDALIO.ExcelWrappers.Range rows, bool rowsOriginalState, FENDALIO.ExcelWrappers.Range columns, bool columnsOriginalState)
        {
            rows.Hidden = rowsOriginalState;
            columns.Hidden = columnsOriginalState;
        }

        /// <summary>
        /// Shared equality comparer for BasicCell collections, built from RangeAddressComparer.
        /// </summary>
        public static readonly IEqualityComparer<BasicCell> AddressComparer = new RangeAddressComparer<BasicCell>();
    }
}
