using System.IO;
using System.Linq;

namespace MITEZA.ExcelWrappers
{
    public static class Address_Extender
    {
        /// <summary>
        /// Like if we share a workbook from 1 folder over network and need address pointing to [Book1.xlsx]Sheet1, but file is not open
        /// </summary>
        public static string FormatToClosedExternalAddress(string workbookPath, string workbookName, string worksheetName, string rangeAddress)
        {
            // A blank path falls back to the open-workbook form, e.g. "'[Book1.xlsx]Sheet1'!A1",
            // so callers may pass an empty path.
            if (string.IsNullOrWhiteSpace(workbookPath))
            {
                return FormatToOpenExternalAddress(workbookName, worksheetName, rangeAddress);
            }
            else
            {
                // Web-hosted paths are joined with '/' and local ones with the platform separator;
                // e.g. "C:\Docs", "Book1.xlsx", "Sheet1", "A1" gives
                // "'C:\Docs\[Book1.xlsx]Sheet1'!A1".
                if (workbookPath.StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
                {
                    return $"'{workbookPath}/[{workbookName}]{worksheetName}'!{rangeAddress}";
                }
                else
                {
                    return $"'{workbookPath}{Path.DirectorySeparatorChar}[{workbookName}]{worksheetName}'!{rangeAddress}";
                }
            }
        }

        /// <summary>
        /// Like if we want to link to another workbook that is open, so the path is not needed
        /// </summary>
        public static string FormatToOpenExternalAddress(string workbookName, string worksheetName, string rangeAddress)
        {
            // The "[book]sheet" part is always quoted, whether or not the names contain spaces.
            return string.Format("'[{0}]{1}'!{2}", workbookName, worksheetName, rangeAddress);
        }

        public static string FormatToLocalAddress(string worksheetName, string rangeAddress)
        {
            //need to wrap in single quotes if sheet name has spaces or punctuation, or starts with a digit
            if (worksheetName.Length > 0 && (char.IsDigit(worksheetName[0]) || !worksheetName.All(c => char.IsLetterOrDigit(c) || c == '_')))
            {
                worksheetName = "'" + worksheetName + "'";
            }
            return string.Format("{0}!{1}", worksheetName, rangeAddress);
        }

        public static string ToStringAsClosedExternal(this FENDALIO.ExcelWrappers.Address address)
        {
            return FormatToClosedExternalAddress(address.WorkbookPath, address.WorkbookName, address.SheetPart, address.RangePart);
        }

        public static string ToStringAsOpenExternal(this FENDALIO.ExcelWrappers.Address address)
        {
            return FormatToOpenExternalAddress(address.WorkbookName, address.SheetPart, address.RangePart);
        }

        public static string ToStringAsDifferentSheet(this FENDALIO.ExcelWrappers.Address address)
        {
            return FormatToLocalAddress(address.SheetPart, address.RangePart);
        }

        /// <summary>
        /// A null reference, or the same workbook and sheet, yields the bare range.
        /// isTargetBookOpen picks the name-only form over the path form for another workbook.
        /// </summary>
        public static string GetDisplayString(this FENDALIO.ExcelWrappers.Address address, ExcelAddressData referenceAddress, bool isTargetBookOpen)
        {
            if (referenceAddress != null)
            {
                // Both comparisons are ordinal and case-sensitive.
                if (address.WorkbookFullName != referenceAddress.FullPathName)//different workbooks
                {
                    if (!isTargetBookOpen)
                    {
                        return address.ToStringAsClosedExternal();
                    }
                    else
                    {
                        return address.ToStringAsOpenExternal();
                    }
                }
                else if (address.SheetPart != referenceAddress.WorksheetName) //different sheets
                {
                    return address.ToStringAsDifferentSheet();
                }
            }
            return address.RangePart;
        }
    }
}
