using System;
using System.Text.RegularExpressions;

namespace FENDALIO.ExcelWrappers.Utils
{
    /// <summary>
    /// Column letters and A1 cell address arithmetic.
    /// </summary>
    public static class ExcelAddinUtils
    {
        private static readonly Regex _cellRegex = new Regex(@"\$?(?<col>[A-Za-z]{1,3})\$?(?<row>\d+)");

        /// <summary>
        /// The column letters of a 1-based column number: 1 gives "A", 28 gives "AB".
        /// </summary>
        public static string GetExcelColumnName(int columnNumber)
        {
            string name = string.Empty;
            while (columnNumber > 0)
            {
                int modulo = (columnNumber - 1) % 26;
                name = Convert.ToChar('A' + modulo) + name;
                columnNumber = (columnNumber - modulo) / 26;
            }
            return name;
        }

        /// <summary>
        /// The 1-based column number of column letters: "AB" gives 28.
        /// </summary>
        public static int ExcelColumnNameToNumber(string columnName)
        {
            int number = 0;
            foreach (char c in columnName.Trim('$').ToUpperInvariant())
            {
                number = number * 26 + (c - 'A' + 1);
            }
            return number;
        }

        /// <summary>
        /// The row and column distance from the first cell of one address to the first cell of
        /// another (second minus first).
        /// </summary>
        public static void GetDifferenceBetweenCellAddresses(string fromAddress, string toAddress, out int rowDifference, out int columnDifference)
        {
            int fromRow, fromColumn, toRow, toColumn;
            ParseCell(fromAddress, out fromRow, out fromColumn);
            ParseCell(toAddress, out toRow, out toColumn);
            rowDifference = toRow - fromRow;
            columnDifference = toColumn - fromColumn;
        }

        /// <summary>
        /// The row and column of the first cell of an address moved by the given offsets.
        /// </summary>
        public static void ShiftCellAddress(string address, int rowOffset, int columnOffset, ref int shiftedRow, ref int shiftedColumn)
        {
            int row, column;
            ParseCell(address, out row, out column);
            shiftedRow = row + rowOffset;
            shiftedColumn = column + columnOffset;
        }

        private static void ParseCell(string address, out int row, out int column)
        {
            Match match = _cellRegex.Match(address.Substring(address.LastIndexOf('!') + 1));
            if (!match.Success)
            {
                throw new ArgumentException(address, "address");
            }
            row = int.Parse(match.Groups["row"].Value);
            column = ExcelColumnNameToNumber(match.Groups["col"].Value);
        }
    }
}
