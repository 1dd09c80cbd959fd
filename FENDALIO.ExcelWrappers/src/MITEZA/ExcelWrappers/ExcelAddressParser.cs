using System.IO;

namespace MITEZA.ExcelWrappers
{
    /// <summary>
    /// Utility class to break up a string Excel address into its constituent parts.
    /// </summary>
    public static class ExcelAddressParser
    {
        public static bool IsRoot(string path)
        {
            // A drive root such as "C:\" has no parent. DirectoryInfo throws on an empty path or
            // on invalid path characters.
            DirectoryInfo cs_dir = new DirectoryInfo(path);
            return (cs_dir.Parent == null);
        }

        /// <summary>
        /// Removes '/' or '\' directory separators from the end of the path in a rawPath value.
        /// </summary>
        /// <param name="rawPath">Path as string value (may contain '/' or '\' at the end). </param>
        /// <returns> rawPath stripped of ending '/' or '\' </returns>
        public static string FormatPath(string rawPath)
        {
            if(string.IsNullOrWhiteSpace(rawPath))
            {
                return rawPath;
            }
            if(rawPath.StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
            {
                return rawPath.TrimEnd('/');
            }
            string cleanPath = rawPath.TrimEnd(Path.DirectorySeparatorChar);
            // A root keeps one trailing separator, so "C:\" stays "C:\" rather than "C:", which
            // names the current directory on that drive.
            if(IsRoot(rawPath))
            {
                cleanPath = cleanPath + Path.DirectorySeparatorChar;
            }

            return cleanPath;
        }

        /// <summary>
        /// address must not be null. Example: "'C:\Docs\[Book1.xlsx]Sheet1'!$A$1" gives range
        /// "$A$1", sheet "Sheet1", workbook "Book1.xlsx" and path "C:\Docs".
        /// </summary>
        public static ExcelAddressData Parse(string address)
        {
            string addr = address;
            ExcelAddressData addrData = new ExcelAddressData();
            // The last '!' is used, so one inside a path or sheet name is kept. With no '!', the
            // whole text is the range and the other parts stay null.
            int shIndex = addr.LastIndexOf('!');
            addrData.RangeAddress = addr.Substring(shIndex + 1);

            if (shIndex != -1)
            {
                //truncate end part leaving sheetname and pathname
                addr = addr.Substring(0, shIndex);
                //strip quotes
                addr = addr.Trim('\'');

                int wbIndex = addr.LastIndexOf(']');
                string sheet = addr.Substring(wbIndex + 1);
                string[] excelExtensions = new string[] { ".xls", ".xlsx", ".xlsm", ".xlsb", ".xlt", ".xltx", ".xltm", ".xlm", ".xlam", ".xlw" };

                // if it is an address of self it will store workbook name instead of sheetname in the string
                bool isSelfReference = false;
                // Text ending in a workbook extension, e.g. "'Book1.xlsx'!A1", is taken as a
                // workbook name with no sheet. A sheet whose name ends that way is read the same
                // way.
                var fileName = sheet.Trim('\'');
                foreach (string extension in  excelExtensions)
                {
                    if (fileName.EndsWith(extension, System.StringComparison.OrdinalIgnoreCase))
                    {
                        isSelfReference = true;
                        break;
                    }
                }
                if (isSelfReference)
                {
                    addrData.WorkbookName = fileName;
                    addrData.WorksheetName = null;
                }
                else
                {
                    addrData.WorksheetName = sheet;
                }

                if (wbIndex != -1)
                {
                    //truncate end part leaving pathname and workbookname
                    addr = addr.Substring(0, wbIndex);

                    //look for directory separators
                    char sep = System.IO.Path.DirectorySeparatorChar;
                    // The "http" test needs at least four characters, so shorter paths use the
                    // platform separator.
                    if(addr.Length >= 4 && addr.Substring(0, 4).Equals("http", System.StringComparison.OrdinalIgnoreCase))
                    {
                        //http paths use '/' as separator
                        sep = '/';
                    }
                    // When "sep[" is missing, LastIndexOf returns -1 and fIndex becomes 1. That
                    // skips the '[' in "[Book1.xlsx" and marks "no path" for the check below.
                    int fIndex = addr.LastIndexOf(sep + "[") + 2;

                    if (!isSelfReference)
                    {
                        addrData.WorkbookName = addr.Substring(fIndex);
                    }
                    if(fIndex != 1)
                    {
                        //truncate end part leaving pathname ending with seperator
                        addr = addr.Substring(0, fIndex-1);
                        addrData.PathName = FormatPath(addr);
                    }
                }
            }
            return addrData;
        }
       
    }
}
