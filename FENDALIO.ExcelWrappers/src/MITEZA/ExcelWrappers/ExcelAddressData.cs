/*
 * Holds an Excel address split into path, workbook, sheet and range, and rebuilds it as text in
 * the shortest form that still points to the right place. Setting RangeAddress also derives the
 * first cell's column letters and row number, so those two fields follow the range string.
 * Instances are filled either from a live Range or by setting fields directly, and the helpers in
 * Address_Extender produce the quoted external, open external or sheet-qualified strings.
 */
using System;
using System.Linq;
using System.IO;

namespace MITEZA.ExcelWrappers
{
    /// <summary>
    /// Represents an Excel address string broken down into its constituent parts
    /// </summary>
    public class ExcelAddressData
    {
        public string PathName;
        public string WorkbookName;
        public string WorksheetName;
        public int RowOfFirstCell;
        public string ColOfFirstCell;

        public string _rangeAddress;
        public string RangeAddress
        {
            get
            {
                return _rangeAddress;
            }
            set
            {
                // The raw value is stored as given; for null or whitespace the derived first-cell
                // fields keep whatever they held before.
                _rangeAddress = value;
                if(!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // Dollar signs are removed first, then the leading letters become the
                        // column and the digits right after them become the row: "$B$12:C3" gives
                        // column "B" and row 12.
                        string ra = _rangeAddress.Replace("$", "");
                        ColOfFirstCell = new string(ra.TakeWhile(char.IsLetter).ToArray());
                        string rowDigits = "";
                        for (int i = ColOfFirstCell.Length; i < ra.Length && char.IsDigit(ra, i); i++)
                        {
                            rowDigits = rowDigits + ra[i];
                        }
                        // With no digits, as in "A:A", or with more digits than int can hold,
                        // int.Parse throws and the catch keeps the whole original value as the
                        // column with row 0.
                        RowOfFirstCell = int.Parse(rowDigits);
                    } 
                    catch
                    {
                        ColOfFirstCell = value;
                        RowOfFirstCell = 0;
                    }
                   
                }
            }
        }

        public ExcelAddressData() { }

        public ExcelAddressData(FENDALIO.ExcelWrappers.Range sourceCell)
        {
            // The worksheet and workbook wrappers are disposed by the using blocks; the range goes
            // through the RangeAddress setter, so the first-cell fields are filled too.
            using (FENDALIO.ExcelWrappers.Worksheet worksheet = sourceCell.Worksheet)
            using (FENDALIO.ExcelWrappers.Workbook workbook = worksheet.Workbook)
            {
                PathName = workbook.Path;
                WorkbookName = workbook.Name;
                WorksheetName = worksheet.Name;
                RangeAddress = sourceCell.Address.RangePart;
            }
        }
        
        /// <summary>
        /// Determines if specified address is referencing a different workbook from this one
        /// </summary>
        public bool IsDifferentWorkbook(ExcelAddressData addressData)
        {
            //if pathnames exist for both and don't match
            bool diffNames = (!string.IsNullOrEmpty(addressData.PathName) 
                && !string.IsNullOrEmpty(this.PathName)
                && addressData.PathName != this.PathName);
            //if workbook names exist for both and don't match
            bool diffPaths = (!string.IsNullOrEmpty(addressData.WorkbookName) 
                && !string.IsNullOrEmpty(this.WorkbookName)
                && addressData.WorkbookName != this.WorkbookName);
            // A part missing on either side never counts as a difference, so two objects with no
            // path and no workbook name compare as the same workbook.
            return (diffNames || diffPaths);
        }

        /// <summary>
        /// Gets the combined Path+Name for this object
        /// </summary>
        public string FullPathName
        {
            get
            {
                //concatenate pathname and name, using correct DirectorySeparatorChar if necessary
                if (!string.IsNullOrEmpty(PathName) && PathName.StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
                {
                    // Web locations are joined with a forward slash; local paths use Path.Combine,
                    // and with no path the bare workbook name is returned.
                    return PathName + "/" + WorkbookName;
                }
                else if(!string.IsNullOrEmpty(PathName)) //if there is a path defined
                {
                    return Path.Combine(PathName, WorkbookName);
                }
                return WorkbookName;
            }
        }

        public bool IsComplete()
        {
            return (!string.IsNullOrWhiteSpace(PathName)
                && !string.IsNullOrWhiteSpace(WorkbookName)
                && !string.IsNullOrWhiteSpace(WorksheetName)
                && !string.IsNullOrWhiteSpace(RangeAddress));
        }

        public string ToStringAsLocal()
        {
            if (!string.IsNullOrWhiteSpace(WorksheetName))
            {
                return Address_Extender.FormatToLocalAddress(WorksheetName, this.RangeAddress);
            }
            else
            {
                return this.RangeAddress;
            }
        }

        public override string ToString()
        {
            // Picks the fullest form the filled fields allow: the bare range without a sheet,
            // sheet-qualified without a workbook, open external without a path, and otherwise the
            // external form with its path.
            if (string.IsNullOrWhiteSpace(this.WorksheetName))
            {
                return RangeAddress;
            }
            else if (string.IsNullOrWhiteSpace(this.WorkbookName))
            {
                return Address_Extender.FormatToLocalAddress(WorksheetName, RangeAddress);
            }
            if (string.IsNullOrWhiteSpace(this.PathName))
            {
                return Address_Extender.FormatToOpenExternalAddress(WorkbookName, WorksheetName, RangeAddress);
            }
            else
            {
                return Address_Extender.FormatToClosedExternalAddress(PathName, WorkbookName, WorksheetName, RangeAddress);
            }
        }
        public string ToString(ExcelAddressData relativeAddress, bool isWorkbookOpen)
        {
            if (relativeAddress == null)
            {
                return RangeAddress;
            }
            else
            {
                if (this.IsDifferentWorkbook(relativeAddress))
                {
                    // The open form leaves out the path, and it is also used when no path is
                    // known.
                    if (isWorkbookOpen || string.IsNullOrWhiteSpace(PathName))
                    {
                        return Address_Extender.FormatToOpenExternalAddress(WorkbookName, WorksheetName, RangeAddress);
                    }
                    else
                    {
                        return Address_Extender.FormatToClosedExternalAddress(PathName, WorkbookName, WorksheetName, RangeAddress);
                    }
                }
                else
                {
                    // Within the same workbook, the sheet is named only when it is known and
                    // differs from the reference sheet.
                    if(!string.IsNullOrWhiteSpace(WorksheetName)  && WorksheetName != relativeAddress.WorksheetName)
                    {
                        return ToStringAsLocal();
                    }
                    else
                    {
                        return RangeAddress;
                    }
                }
            }
        }
    }
}
