using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Localization;
using System.IO;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Immutable class that represents an address in an Excel Workbook, and that fully encompasses all "highest common
    /// denominator" address types.
    /// A "highest denominator" address
    /// Must include:
    /// 1.	The sheet name
    /// 2.	The row and column range
    /// 3.	$/absolute dollar signs for rows and columns
    /// It may contain:
    /// 1.	Multiple row and column ranges
    /// 2.	[book_name] - surrounded by square braces
    /// On the path, the following characters are not allowed: < > : / \ | ? * [ ]
    /// </summary>
    public class Address : ICellReference
    {
        /// <summary>
        /// Represents a cell by itself
        /// </summary>
        public const string NONE_FIXED_CELL_FORMAT = "{0}{1}";

        /// <summary>
        /// Represents an entire column to end or entire row to end
        /// </summary>
        public const string ENTIRE_ROW_OR_COLUMN_NONE_FIXED_CELL_FORMAT = "{0}:{1}";
        /// <summary>
        /// Fixed entire rows or columns put '$' on both ends, e.g. "$A:$C" or "$1:$5".
        /// </summary>
        public const string ENTIRE_ROW_OR_COLUMN_FIXED_CELL_FORMAT = "${0}:${1}";

        /// <summary>
        /// Represents a cell where nothing in the cell should be relative to changes
        /// </summary>
        public const string COLUMN_AND_ROW_FIXED_CELL_FORMAT = "${0}${1}";

        /// <summary>
        /// Represents a cell where only the letter portion of the address should be adjusted with changes
        /// </summary>
        public const string ROW_FIXED_CELL_FORMAT = "{0}${1}";

        /// <summary>
        /// Represents a cell where the the digits portion of the address should be adjusted with changes
        /// </summary>
        public const string COLUMN_FIXED_CELL_FORMAT = "${0}{1}";

        private const string ROW_FIXED_REGEX_GROUP_NAME = "rowDollr";
        private const string COLUMN_FIXED_REGEX_GROUP_NAME = "colDollr";
        /// <summary>
        /// Only the first match is used, and the pattern is unanchored, so the first
        /// letters-then-digits run anywhere in the string decides the format. It allows 1 to 3
        /// column letters and 1 to 10 row digits.
        /// </summary>
        private static readonly Regex _cellParsingRegex = new Regex("(?<colDollr>\\$?)(?<colNum>[A-Za-z]{1,3})(?<rowDollr>\\$?)(?<rowNum>[0-9]{1,10})");

        private readonly string _sheetString;
        private readonly string _workbookName;
        private readonly string _workbookPath;
        private readonly bool _isSingleCell;
        private readonly List<TokenizedAddress> _tokenizedAddressList;
        private Address _relativeToAddress;

        #region "Static methods"

        public static bool IsValid(Application app, string address, bool requireExactlyOneCell = false)
        {
            Address resultAddress;
            // The parsed address is discarded; TryParse disposes the range either way.
            return TryParse(app, address, out resultAddress, requireExactlyOneCell);
        }
        
        #endregion


        /// <summary>
        /// Initializes an Address from a Range, presumably from the local workbook.
        /// </summary>
        public Address(Range target)
            : this(target, CellFormat.NoneFixed)
        {
        }

        /// <summary>
        /// Initializes an Address from a Range, presumably from the local workbook.
        /// </summary>
        public Address(Range target, CellFormat cellFormat)
        {
            Format = cellFormat;
            // Fixed at construction: a single-cell range always prints one cell through RangePart.
            _isSingleCell = target.IsRangeASingleCell;
            // The sheet and workbook wrappers are disposed here; target stays owned by the caller.
            using (var sheet = target.Worksheet)
            using (var workbook = sheet.Workbook)
            {
                _sheetString = sheet.EscapedName;
                _workbookName = workbook.Name;
                _workbookPath = workbook.Path;
                // The address is taken without '$' signs; they are added back from Format when
                // printing.
                _tokenizedAddressList = GetTokenizedAddressList(target.GetAddressLocal(false, false, ExcelReferenceStyle.ExcelReferenceStyle_A1));
            }
        }


        /// <summary>
        /// Represents the escaped sheet name of the range
        /// </summary>
        public string SheetPart
        {
            get { return _sheetString; }
        }

        public string WorkbookPath
        {
            get { return _workbookPath; }
        }

        public string WorkbookName
        {
            get { return _workbookName; }
        }

        public string WorkbookFullName
        {
            // An empty path yields the workbook name alone.
            get { return Path.Combine(_workbookPath, _workbookName); }
        }

        /// <summary>
        /// Represents the range part of the range, like A1:B2
        /// </summary>
        public string RangePart
        {
            get
            {
                // Multi-cell ranges print both ends of each piece; single cells print once.
                return CellPart(_isSingleCell);
            }
        }

        public CellFormat Format { get; set; }
      
        /// <summary>
        /// Looks for and contains information about a source address if RelativeToReference was called
        /// </summary>
        public ICellReference RelativeToReference
        {
            get { return _relativeToAddress; }
            set
            {
                // Only an Address or null is accepted; any other ICellReference throws.
                if (value == null)
                {
                    _relativeToAddress = null;
                    return;
                }
                Address newRelativeTo = value as Address;
                if (newRelativeTo == null)
                {
                    throw new ArgumentException(string.Format(ResourceStrings.RelativeReferenceMustBeAddressType, value.GetType().FullName));
                }
                _relativeToAddress = newRelativeTo;
            }
        }


        public Address RelativeToAddress
        {
            // Unlike RelativeToReference, this setter does no type check.
            get { return _relativeToAddress; }
            set { _relativeToAddress = value; }
        }

        public List<TokenizedAddress> TokenizedAddressList
        {
            get { return _tokenizedAddressList; }
        }

        /// <summary>
        /// Encodes and returns the "highest denominator" address string.
        /// This method returns cell section of address, like A2:B3, being mindful of the cell type.
        /// </summary>
        /// <param name="singleCellOnly">If true and the cells begin and end are equal, then it will only return one side
        /// of the cell part, ignoring the ':' delimiter in the actual part.</param>
        public string CellPart(bool singleCellOnly)
        {
            // In each template {0} is the column and {1} is the row; e.g. RowFixed on B2 gives
            // "B$2".
            switch (Format)
            {
                case CellFormat.NoneFixed:
                    return GetFormattedTokenizedAddressList(NONE_FIXED_CELL_FORMAT, singleCellOnly);
                case CellFormat.ColumnAndRowFixed:
                    return GetFormattedTokenizedAddressList(COLUMN_AND_ROW_FIXED_CELL_FORMAT, singleCellOnly);
                case CellFormat.RowFixed:
                    return GetFormattedTokenizedAddressList(ROW_FIXED_CELL_FORMAT, singleCellOnly);
                case CellFormat.ColumnFixed:
                    return GetFormattedTokenizedAddressList(COLUMN_FIXED_CELL_FORMAT, singleCellOnly);
                default:
                    throw new ArgumentException(string.Format(ResourceStrings.UnrecognizedCellFormat, Format.ToString()));
            }
        }

        /// <summary>
        /// Returns false with a null result when the application cannot parse the text, or when
        /// exactly one cell is required and the count differs. The range is disposed on every path.
        /// The format comes from the text, not the range.
        /// </summary>
        public static bool TryParse(Application app, string address, out Address result, bool requireExactlyOneCell = false)
        {
            bool success = false;
            result = null;
            Range range;
            if (app.TryParseAsRange(address, out range))
            {
                using (range)
                {
                    if (requireExactlyOneCell)
                    {
                        bool exactlyOneCell;
                        try
                        {
                            exactlyOneCell = range.CellCount == 1;
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                            exactlyOneCell = false;
                        }
                        // always return the unsuccessful result if the requireExactlyOneCell parameter is true and
                        // the range does not encompass exactly one cell
                        if (!exactlyOneCell)
                            return success;
                    }
                    var format = GetFormatFromRangeAddressString(address);
                    result = new Address(range, format);
                    success = true;
                }
            }
            return success;
        }

        private static CellFormat GetFormatFromRangeAddressString(string address)
        {
            var m = _cellParsingRegex.Match(address);
            if (!m.Success)
                return CellFormat.NoneFixed;
            // Examples: "$A1" gives ColumnFixed, "A$1" RowFixed, "$A$1" ColumnAndRowFixed, "A1"
            // NoneFixed.
            bool lettersAbsolute = m.Groups[COLUMN_FIXED_REGEX_GROUP_NAME]
                .ToString()
                .Length > 0;
            bool numbersAbsolute = m.Groups[ROW_FIXED_REGEX_GROUP_NAME]
                .ToString()
                .Length >
                                   0;
            if (lettersAbsolute && numbersAbsolute)
            {
                return CellFormat.ColumnAndRowFixed;
            }
            if (lettersAbsolute)
            {
                return CellFormat.ColumnFixed;
            }
            if (numbersAbsolute)
            {
                return CellFormat.RowFixed;
            }
            return CellFormat.NoneFixed;
        }

        public static string GetWorkbookName(string addr)
        {
            // Assumes the text starts with "'[": "'[Book1.xlsx]Sheet1'!A1" gives "Book1.xlsx". No
            // ']' from index 2 on gives an empty string. Text shorter than 2 characters throws.
            int startIndex = 2;//skips the leading "'[" of the address
            int finalIndex = addr.IndexOf("]", startIndex);
            if (finalIndex == -1)
            {
                return string.Empty;
            }
            return addr.Substring(startIndex, finalIndex - startIndex);
        }

        public static string GetWorksheetName(string addr)
        {
            // "'[Book1.xlsx]Sheet1'!A1" gives "Sheet1". No ']' gives an empty string, while ']'
            // without "'!" gives null, so callers must handle both.
            int startIndex = addr.IndexOf("]") + 1; //Find the position of "]"
            if (startIndex == 0)
            {
                return "";
            }//No position means '.Sheet1' ,with no workbookname in the string so no worksheet found
            int finalIndex = addr.IndexOf("'!", startIndex);//finds an address like Sheet1' which has : or /
            //No position means it is an local reference and worksheet name is found in the range address.
            if (finalIndex == -1)
            {
                return null;
            }
            return addr.Substring(startIndex, finalIndex - startIndex);
        }

        public void ToggleCellFormat()
        {
            // Cycles NoneFixed to ColumnAndRowFixed to RowFixed to ColumnFixed and back, e.g. A1,
            // $A$1, A$1, $A1. Every token's Format is then updated to match.
            switch (Format)
            {
                case CellFormat.NoneFixed:
                    Format = CellFormat.ColumnAndRowFixed;
                    break;
                case CellFormat.ColumnAndRowFixed:
                    Format = CellFormat.RowFixed;
                    break;
                case CellFormat.RowFixed:
                    Format = CellFormat.ColumnFixed;
                    break;
                default:
                    Format = CellFormat.NoneFixed;
                    break;
            }
            _tokenizedAddressList.ForEach(t => t.Format = Format);
        }

        /// <summary>
        /// Looks through the input string, and breaks down any composite cell addresses into individual groupings of (possibly) four - see the
        /// TokenizedAddress class.
        /// A cell address is of the generic type A1:B9,D12:E19, so this method would return a list with items "A1:B9," and "D12:E19".
        /// </summary>
        /// <param name="cellAddress">Represents the range part of an excel address, like 'A1:E12'</param>
        /// <returns>A list of tokenized addresses, each with a beginning and ending row and column designated. See the class for info.</returns>
        public static List<Address.TokenizedAddress> GetTokenizedAddressList(string cellAddress)
        {
            // Splits on ',' only, e.g. "A1:B9,D12:E19" gives two tokens. An empty piece, as in ""
            // or "A1,,B2", throws from the token parser.
            return cellAddress.Split(',').Select(s => new TokenizedAddress(s)).ToList();
        }

        /// <summary>
        /// Formats the tokenized address list to a string using the format provided in the 'format' parameter.
        /// 
        /// This method has the following potential final output formats:
        /// nonFixed - A1,B2
        /// columnFixed - $A1,$B2
        /// rowFixed -  A$1,B$2
        /// columnAndRowFixed - $A$1,$B$2
        /// </summary>
        private string GetFormattedTokenizedAddressList(string format, bool singleCellOnly)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TokenizedAddress token in _tokenizedAddressList)
            {
                sb.AppendFormat("{0},", token.GetFormatted(format, singleCellOnly));
            }
            // Drops the separator left after the last piece, e.g. "A1:B2,D4".
            return sb.ToString().TrimEnd(',');
        }

        public override string ToString()
        {
            // A null RelativeToAddress gives the quoted sheet prefix. singleCellOnly is true, so
            // each piece prints its first cell only, e.g. A1:B2 prints A1.
            return ToString(RelativeToAddress, true);
        }

        public string ToString(ICellReference relativeTo)
        {
            Address address = relativeTo as Address;
            if (address == null)
            {
                // relativeTo must not be null; a null fails when building this message.
                throw new ArgumentException(string.Format(ResourceStrings.RelativeReferenceMustBeAddressType, relativeTo.GetType().FullName));
            }
            return ToString(address, true);
        }
        public string RelativeAddressToString(bool singleCellOnly)
        {
            return ToString(RelativeToAddress, singleCellOnly);
        }

        public string ToString(Address relativeTo, bool singleCellOnly)
        {
            // Sheet names are compared case-sensitively. A null or different sheet always gets a
            // quoted sheet prefix.
            if (relativeTo != null && relativeTo.SheetPart == this.SheetPart)
            {
                return CellPart(singleCellOnly);
            }
            else
            {
                return $"'{this.SheetPart}'!{CellPart(singleCellOnly)}";
            }
        }

        public string ToString(bool external, bool singleCellOnly)
        {
            if (!external)
            {
                return ToString((Address)null, singleCellOnly);
            }
            else
            {
                // The external form is quoted and has no path, e.g. "'[Book1.xlsx]Sheet1'!A1".
                return string.Format("'[{0}]{1}'!{2}", _workbookName, SheetPart, CellPart(singleCellOnly));
            }
        }

        public string ToString(bool external)
        {
            return ToString(external, true);
        }

        /// <summary>
        /// One part of a cell address, split into its low and high column and row
        /// </summary>
        [Serializable]
        public class TokenizedAddress
        {
            public string LowCol { get; set; }

            public string LowRow { get; set; }

            public string HiCol { get; set; }

            public string HiRow { get; set; }

            public CellFormat Format { get; set; }

            /// <summary>
            /// True for row-only ranges such as "3:5".
            /// </summary>
            public bool IsEntireRow
            {
                get { return HiCol == null && LowCol == null; }
            }

            /// <summary>
            /// True for column-only ranges such as "A:C".
            /// </summary>
            public bool IsEntireColumn
            {
                get { return HiRow == null && LowRow == null; }
            }

            /// <summary>
            /// True when nothing follows ':', e.g. "B2".
            /// </summary>
            public bool IsSingleCellAddress
            {
                get { return HiRow == null && HiCol == null; }
            }

            public TokenizedAddress(string cellAddress)
            {
                string[] parts = ParseAddress(cellAddress);
                LowCol = parts[0];
                LowRow = parts[1];
                HiCol = parts[2];
                HiRow = parts[3];
            }

            public string GetFormatted(string format, bool singleCellOnly)
            {
                if (!singleCellOnly)
                {
                    if (IsEntireColumn)
                    {
                        // For a whole column only column fixing matters; ColumnAndRowFixed or
                        // ColumnFixed turns "A:C" into "$A:$C". Formats are matched by template
                        // text.
                        string columnFormat = (format == NONE_FIXED_CELL_FORMAT || format == ROW_FIXED_CELL_FORMAT)
                            ? ENTIRE_ROW_OR_COLUMN_NONE_FIXED_CELL_FORMAT
                            : ENTIRE_ROW_OR_COLUMN_FIXED_CELL_FORMAT;
                        return string.Format(columnFormat, LowCol, HiCol);
                    }
                    if (IsEntireRow)
                    {
                        // For whole rows only row fixing matters; ColumnAndRowFixed or RowFixed
                        // turns "3:5" into "$3:$5".
                        string rowFormat = (format == NONE_FIXED_CELL_FORMAT || format == COLUMN_FIXED_CELL_FORMAT)
                            ? ENTIRE_ROW_OR_COLUMN_NONE_FIXED_CELL_FORMAT
                            : ENTIRE_ROW_OR_COLUMN_FIXED_CELL_FORMAT;
                        return string.Format(rowFormat, LowRow, HiRow);
                    }
                }
                // Matching ends collapse to one cell, e.g. "A1:A1" gives "A1". With singleCellOnly
                // a whole column also reaches here, so "A:C" prints "A".
                if (singleCellOnly || IsSingleCellAddress || (HiRow == LowRow && HiCol == LowCol))
                {
                    return string.Format(format, LowCol, LowRow);
                }
                return string.Format(format, LowCol, LowRow) + ":" + string.Format(format, HiCol, HiRow);
            }

            /// <summary>
            /// Splits an address like $A$1:B2 into low column, low row, high column and high row
            /// </summary>
            private string[] ParseAddress(string address)
            {
                // Slots hold low column, low row, high column and high row; side 0 is before ':'
                // and side 1 after.
                string[] parts = new string[4];
                int length = address.Length;
                int side = 0;
                int pos = 0;
                while (pos < length)
                {
                    char current = address[pos];
                    // '$' is skipped, so "$A$1" and "A1" parse the same; fixing comes from Format.
                    if (current == '$')
                    {
                        pos++;
                        continue;
                    }
                    if (current == ':')
                    {
                        side++;
                        // Anything after a second ':' is ignored, e.g. "A1:B2:C3" parses as A1:B2.
                        if (side > 1)
                        {
                            break;
                        }
                        pos++;
                        continue;
                    }
                    int end = pos + 1;
                    // char.IsNumber also accepts non-ASCII numeric characters.
                    if (char.IsNumber(current))
                    {
                        while (end < length && char.IsNumber(address[end]))
                        {
                            end++;
                        }
                        parts[side * 2 + 1] = address.Substring(pos, end - pos);
                    }
                    else
                    {
                        // A column run ends at a digit, '$' or ':'; any other character, such as a
                        // space, stays in the column text.
                        while (end < length && !char.IsNumber(address[end]) && address[end] != '$' && address[end] != ':')
                        {
                            end++;
                        }
                        parts[side * 2] = address.Substring(pos, end - pos);
                    }
                    pos = end;
                }
                // Only the low side is required; "" or ":B2" throw.
                if (parts[0] == null && parts[1] == null)
                {
                    throw new ArgumentException(string.Format(ResourceStrings.FailedParsingRowAndColumnOutOf, address));
                }
                return parts;
            }

            protected bool Equals(TokenizedAddress other)
            {
                // Format is not compared, so tokens differing only in Format are equal.
                return string.Equals(LowCol, other.LowCol)
                    && string.Equals(LowRow, other.LowRow)
                    && string.Equals(HiCol, other.HiCol)
                    && string.Equals(HiRow, other.HiRow);
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                if (obj.GetType() != GetType())
                {
                    return false;
                }
                return Equals((TokenizedAddress)obj);
            }

            public override int GetHashCode()
            {
                // Matches Equals by leaving Format out. The properties are settable, so changing
                // one after the token is stored in a hash set changes its hash.
                int hash = LowCol != null ? LowCol.GetHashCode() : 0;
                hash = (hash * 397) ^ (LowRow != null ? LowRow.GetHashCode() : 0);
                hash = (hash * 397) ^ (HiCol != null ? HiCol.GetHashCode() : 0);
                hash = (hash * 397) ^ (HiRow != null ? HiRow.GetHashCode() : 0);
                return hash;
            }
        }

        /// <summary>
        /// Member order matches the ToggleCellFormat cycle.
        /// </summary>
        public enum CellFormat
        {
            NoneFixed = 0,
            ColumnAndRowFixed = 1,
            RowFixed = 2,
            ColumnFixed = 3,
            // The names callers use for the same formats
            Absolute = ColumnAndRowFixed,
            A1 = NoneFixed
        }
    }
}
