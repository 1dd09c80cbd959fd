namespace FENDALIO.ExcelWrappers
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices.ComTypes;
    using System.Text;
    using System.Text.RegularExpressions;
    using FENDALIO.ExcelWrappers.Utils;
    using FENDALIO.OfficeWrappers;
    using FENDALIO.PlatformInvoke;
    using MITEZA.Localization;

    /// <summary>
    /// Disguises the internal working of paths in monikers.
    /// </summary>
    public class ExcelMonikerHelper
    {
        /// <summary>
        /// The range used to find the row and column indicators of the current culture.
        /// </summary>
        private const string RANGE_ADDRESS = "A1:B3";

        /// <summary>
        /// Contains the "row" and "column" indicators of the current culture.
        /// </summary>
        private static string[] rowColumnIndicatorArray = new string[2];

        /// <summary>
        /// The display name.
        /// </summary>
        private readonly string _displayName;

        /// <summary>
        /// The sheet name.
        /// </summary>
        private string _sheetName;

        /// <summary>
        /// The region name.
        /// </summary>
        private string _regionName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelMonikerHelper"/> class.
        /// </summary>
        /// <param name="excelItemMoniker">The excel item moniker.</param>
        /// <param name="bindCtx">The bind CTX.</param>
        /// <param name="workbook">The workbook.</param>
        /// <exception cref="ArgumentNullException">
        /// If the excel item moniker is null then this exception is thrown.
        /// </exception>
        /// <exception cref="ApplicationException">
        /// If display name is null then this exception is thrown.
        /// </exception>
        public ExcelMonikerHelper(IMoniker excelItemMoniker, IBindCtx bindCtx, Workbook workbook)
        {
            if (excelItemMoniker == null)
            {
                throw new ArgumentNullException(ResourceStrings.ExcelMoniker_excelItemMoniker);
            }

            // The item moniker's display name has the form "!Sheet1!R4C2".
            excelItemMoniker.GetDisplayName(bindCtx, null, out _displayName);

            // Must run before ParseWorksheetName, whose regexes use the static indicators set
            // here; the field is shared by all instances.
            GetCurrentCultureRowColumnIndicator(workbook);

            // Checked after the indicators are read, so an empty name still reads the active sheet
            // first.
            if (string.IsNullOrEmpty(_displayName))
            {
                throw new ApplicationException(ResourceStrings.ExcelMoniker_CannotObtainWorkBook);
            }

            ParseWorksheetName();
        }

        /// <summary>
        /// Gets the range based on the specified workbook and region name.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <returns>The range for the specified workbook and region name.</returns>
        public Range GetRange(Workbook workbook)
        {
            using (Worksheet sheet = workbook.GetWorksheetByName(_sheetName))
            {
                return sheet.GetRange(_regionName);
            }
        }

        /// <summary>
        /// Parses the sheetname and regionname in the _displayName.
        /// When _displayName's content is: "!Sheet1!R4C2", for example,
        /// sheet name will be "Sheet1", and the region name will be "B4".
        /// </summary>
        private void ParseWorksheetName()
        {
            // "!Sheet1!R4C2" splits into "", "Sheet1" and "R4C2"; fewer than three parts throws
            // IndexOutOfRangeException, which the caller turns into a null range.
            var monikerComponents = _displayName.Split('!');
            _sheetName = monikerComponents[1];

            // A span such as "R1C1:R3C2" is split at ':' and each end is converted on its own,
            // giving "A1:B3".
            string[] namesArray = monikerComponents[2].
                                        Split(':').
                                        Select(NormalizeRegionName).
                                        ToArray();
            _regionName = string.Join(":", namesArray);
        }

        /// <summary>
        /// Normalizes the ExcelMonikerHelper object's region name.
        /// </summary>
        /// <param name="regionName">Name of the region.</param>
        /// <returns>A valid spreadsheet reference, probably in the form of "A1".</returns>
        private string NormalizeRegionName(string regionName)
        {
            // Names that are not row-column addresses, such as defined names, pass through
            // unchanged.
            if (!GetAddressRegex().IsMatch(regionName))
            {
                return regionName;
            }

            string normalRegionName = R1C1ToA1(regionName);

            // An entire row "R4" becomes "4:4" and an entire column "C2" becomes "B:B".
            return GetEntireRowColumnRegex().IsMatch(regionName)
                ? string.Format("{0}:{0}", normalRegionName)
                : normalRegionName;
        }

        /// <summary>
        /// Converts a row-column-type link (i.e. R4C2) to an Excel-compatible string (i.e. B4).
        /// </summary>
        /// <param name="r1c1Name">The r1c1 name to convert (i.e. R4C2).</param>
        /// <returns>An Excel-compatible string (i.e. B4).</returns>
        private static string R1C1ToA1(string r1c1Name)
        {
            // With indicators "R" and "C", "R4C2" splits into "", "4" and "2", so part 1 is the
            // row and part 2 the column.
            var regionNameParts = r1c1Name.Split(rowColumnIndicatorArray, StringSplitOptions.None);

            if ((regionNameParts.Length) == 3)
            {
                return new StringBuilder().
                            Append(ExcelAddinUtils.GetExcelColumnName(int.Parse(regionNameParts[2]))).
                            Append(regionNameParts[1]).
                            ToString();
            }

             // Column is tested before row, so a name with only the column indicator, e.g. "C2",
             // gives the column letter.
             if ((regionNameParts.Length == 2) && r1c1Name.Contains(rowColumnIndicatorArray[1]))
            {
                // C2
                return ExcelAddinUtils.GetExcelColumnName(int.Parse(regionNameParts[1]));
            }

             // A name with only the row indicator, e.g. "R4", gives the row number alone.
             if ((regionNameParts.Length == 2) && r1c1Name.Contains(rowColumnIndicatorArray[0]))
            {
                // R4
                return regionNameParts[1];
            }

            // Reached when the name has neither indicator or splits into more parts.
            throw new ApplicationException(ResourceStrings.ExcelMoniker_CannotParse);
        }

        /// <summary>
        /// Gets (current culture)'s row column indicator.
        /// </summary>
        /// <param name="workbook">The workbook</param>
        private static void GetCurrentCultureRowColumnIndicator(Workbook workbook)
        {
            using (Worksheet activeWorksheet = workbook.ActiveSheet)
            {
                if (activeWorksheet != null)
                {
                    using (Range range = activeWorksheet.GetRange(RANGE_ADDRESS))
                    {
                        // "A1:B3" in local R1C1 style is "R1C1:R3C2" in English; other cultures
                        // use other letters.
                        string[] ranges = range.GetAddressLocal(OfficeWrapperEnums.ExcelReferenceStyle.xlR1C1).ToString().Split(':');

                        // Extract the complete column indicator.
                        var columnIndicatorCharArray = from i in ranges[1] where !ranges[0].Contains(i) select i;

                        // Only the digits 3 and 2 in the second part are absent from the first
                        // part, which is why B3 is used; replacing them gives "R*C*".
                        string columnRowRange = ranges[1];
                        foreach (char ch in columnIndicatorCharArray)
                        {
                            columnRowRange = columnRowRange.Replace(ch.ToString(), "*");
                        }

                        // "R*C*" splits into "R" and "C". If there is no active sheet the values
                        // from an earlier call stay in place.
                        rowColumnIndicatorArray = columnRowRange.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a regular expression that checks if the region name is a row-column style address.
        /// </summary>
        /// <returns>A regular expression that matches row-column style addresses.</returns>
        private static Regex GetAddressRegex()
        {
            // The indicators are placed into the pattern unescaped. Both groups are optional, so
            // the pattern also matches "R4" or "C2" alone.
            var addressRegexString = string.Format(@"\A({0}\d+)?({1}\d+)?\Z",
                                                     rowColumnIndicatorArray[0],
                                                     rowColumnIndicatorArray[1]);
            return new Regex(addressRegexString, RegexOptions.Compiled);
        }

        /// <summary>
        /// Gets a regular expression that checks if the region name denotes an entire row or column.
        /// </summary>
        /// <returns>A regular expression that matches entire row or column addresses.</returns>
        private static Regex GetEntireRowColumnRegex()
        {
            // A character class matches one character, so this holds only while each indicator is
            // a single character, e.g. "R4" or "C2".
            var entiireRowColumnRegexString = string.Format(@"\A[{0}{1}]\d+\Z",
                                                          rowColumnIndicatorArray[0],
                                                          rowColumnIndicatorArray[1]);
            return new Regex(entiireRowColumnRegexString, RegexOptions.Compiled);
        }
    }
}
