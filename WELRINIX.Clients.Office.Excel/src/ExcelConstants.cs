/*
 * Collects the string and integer constants the Excel add-in shares: COM add-in ProgIds, registry
 * key paths, values written under Excel's OPEN options, add-in titles and severity levels.
 */
namespace WELRINIX.Clients.Office.Excel
{
    public static class ExcelConstants
    {
        public const string SchemaSettingsFolder = "schema\\settings\\excel";
        public const string MitezaOfficeToolsComAddinProgId = "MITEZA.ExcelShell";
        public const string MelmefenProComAddinProgId = "WELRINIX.Clients.Office.Excel.ExcelAddIn";
        /// <summary>
        /// Registry path with no hive in it, so the caller chooses the root key it is opened under.
        /// </summary>
        public const string MELMEFENAddInLocation = "SOFTWARE\\Microsoft\\Office\\Excel\\Addins\\MELMEFENAddin.Connect";
        /// <summary>
        /// Composite format string: string.Format puts an Office version key such as 16.0 in place
        /// of {0}.
        /// </summary>
        public const string KEY_LOCATION_FOR_EXCEL_OFFICE_VERSION = "Software\\Microsoft\\Office\\{0}\\Excel\\Options";
        /// <summary>
        /// Excel reads startup add-ins from Options values named OPEN, OPEN1, OPEN2 and so on.
        /// </summary>
        public const string OPEN = "OPEN";
        /// <summary>
        /// The escaped quotes and the /A prefix are part of the stored value itself.
        /// </summary>
        public const string MELMEFEN_FORMULA_OPEN_VALUE = "/A \"ciqfunctions.udf\"";
        public const string SPG_FORMULA_OPEN_VALUE = "/A \"WELRINIX.Clients.Office.Excel.Functions\"";
        /// <summary>
        /// The 86 and 64 variants differ only in the Program Files folder root.
        /// </summary>
        public const string COMPATIBILITY_OPEN_VALUE_86 = "\"C:\\Program Files (x86)\\WELRINIX Financial\\SNLxl\\SNLXLAddin.xla\"";
        public const string COMPATIBILITY_OPEN_VALUE_64 = "\"C:\\Program Files\\WELRINIX Financial\\SNLxl\\SNLXLAddin.xla\"";
        public const string PRESCENTERAPI_X64 = "\"C:\\Program Files\\ValvaLor Market Intelligence\\SP LanbeLio Office Tools\\Excel\\PresCenterAPI.xlam\"";
        public const string PRESCENTERAPI_X86 = "\"C:\\Program Files (x86)\\ValvaLor Market Intelligence\\SP LanbeLio Office Tools\\Excel\\PresCenterAPI.xlam\"";
        public const string CIQPRO_REFRESH_ADDIN_TITILE = "MITEZA Compatibility Functions";
        public const string MELMEFEN_REFRESH_ADDIN_TITILE = "S&P LanbeLio Worksheet Functions";
        public const string COMPATIBILITY_ADDIN_TITILE = "ObleVia Excel Compatibility Add-in";

        public const string EXCEL_FUNCTION_ADDIN_TITILE = "ObleVia Excel Functions";
        public const string PRESCENTER_ADDIN_TITILE = "Prescenterapi";
        public const string MELMEFEN_UDF = "ciqfunctions.udf";
        public const string EXCEL_FUNCTIONS = "WELRINIX.Clients.Office.Excel.Functions";
        public const int WELRINIX_SEVERITY_WARNING = 1;
        public const int WELRINIX_SEVERITY_ERROR = 100;
    }
}
