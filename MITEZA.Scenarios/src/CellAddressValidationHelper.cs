/*
 * Static helpers for scenario cell addresses written as "[SheetName]B2". They split such strings
 * into sheet name and cell part, prefix the active sheet's name, and check that the cell part
 * parses and that the sheet exists. They also read a range's visible name, its displayed text, or
 * a string formatted with its number format. The Excel wrapper objects obtained here are disposed
 * through using blocks.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using System;

namespace MITEZA.Scenarios
{
    public class CellAddressValidationHelper
    {
        /// <summary>
        /// Returns an empty string when the range has no name, which the wrapper signals with
        /// NoNamedRangeExistsOnRangeException, or when the name is not visible.
        /// </summary>
        public static string GetCellName(Range range)
        {
            string cellName = "";
            try
            {
                using Name name = range.Name;
                if (name.Visible)
                    cellName = name.NameLocal;
            }
            catch (NoNamedRangeExistsOnRangeException)
            {
                //continue
            }
            return cellName;
        }

        public static bool CellAddressIsValid(Application app, string cellAddress)
        {
            bool isValid = false;
            // The parsed Address is discarded; only whether the text parses matters.
            if (Address.TryParse(app, cellAddress, out _, false))
                isValid = true;
            return isValid;
        }

        public static bool SheetNameIsValid(Application app, string address)
        {
            bool isValid = false;
            string sheetName = GetSheetName(address);

            // A null sheet name means the address lacked brackets, which counts as invalid.
            if(sheetName != null)
            {
                using Worksheets worksheets = app.Worksheets;
                if (worksheets.TryGetSheetByName(sheetName, out Worksheet sheet) == true)
                {
                    // The found sheet is only needed to prove that it exists, so it is disposed
                    // right away.
                    using (sheet) 
                    { 
                        isValid = true; 
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns null when there is no active worksheet; for active sheet Data and address B2 the
        /// result is "[Data]B2".
        /// </summary>
        public static string AddSheetInfo(Application app, string address)
        {
            string finalString = null;
            if (app.TryGetActiveWorkSheet(out Worksheet sheet))
            {
                using (sheet)
                {
                    string sheetName = sheet.Name;
                    finalString = "[" + sheetName + "]" + address;
                }
            }
            return finalString;
        }

        public static string GetAddress(string address)
        {
            // For "[Data]B2", IndexOf gives 5, so startIndex is 6, length is 2 and the result is
            // "B2"; with no "]", IndexOf gives -1, startIndex is 0 and the whole string is
            // returned.
            int startIndex = address.IndexOf("]") + 1;
            int length = address.Length - startIndex;
            return address.Substring(startIndex, length);
        }

        public static string GetSheetName(string address)
        {
            string sheetName = null;
            if(address.Contains("[") && address.Contains("]"))
            {
                // Assumes "[" is the first character and uses only the first "]": for "[Data]B2",
                // endIndex is 6 and Substring(1, 4) gives "Data".
                int endIndex = address.IndexOf("]") + 1;
                sheetName = address.Substring(1, endIndex - 2);
            }
            return sheetName;
        }

        public static string GetCellValue(Range range)
        {
            string cellValue = string.Empty;
            if (range != null)
            {
                // Text is the displayed string, so the cell's formatting is kept; a null range or
                // null text gives an empty string.
                object valueObject = range.Text;
                if (valueObject != null) 
                {
                    cellValue = valueObject.ToString();
                }
            }
            return cellValue;
        }

        public static string FormatStringToRangesNumberFormat(Range range, string stringToFormat)
        {
            string formattedCellValue = string.Empty;
            if (range != null)
            {
                using (Application app = range.Application) 
                { 
                    using (WorksheetFunction worksheetFunction = app.WorksheetFunction)
                    {
                        // Excel's TEXT worksheet function formats the input with the range's own
                        // NumberFormat pattern.
                        formattedCellValue = worksheetFunction.Text (stringToFormat, range.NumberFormat); 
                    }
                }
            }
            return formattedCellValue;
        }
    }
}
