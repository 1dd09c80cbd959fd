/*
 * Holds constants shared by the plugin manager. These include registry subpaths and add-in
 * identifiers for the Office host applications, process and folder names, log file names with the
 * per-user log locations derived from them, a list of host names, and four sets of registry
 * entries for pointing the ciqfunctions.udf ProgID at one of two CLSIDs. The derived locations and
 * lists are static fields set once, when PIMConstants is first used. ContactCSUtil reads the
 * event-log and content-library locations from here when it exports and collects logs.
 * FormulaRefreshRegistryData pairs a key path with the name and value entries that belong under
 * it.
 */
using FENDALIO.Localization;
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;

using Microsoft.Win32;

using MITEZA.Notification;
using MITEZA.PluginManager.Model;
using MITEZA.PluginManager.ViewModel;
using MITEZA.PluginManager.Views;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Management;
using System.CodeDom;

namespace MITEZA.PluginManager
{
    /// <summary>
    /// Every member is a constant or a static field; the class has no instance state.
    /// </summary>
    public class PIMConstants
    {
        public const string EDGE_REGISTRYKEY = @"SOFTWARE\Microsoft\Edge\BLBeacon";
        public const string IE_REGISTRYKEY = @"Software\Microsoft\Internet Explorer";
        /// <summary>
        /// OFFICE_ADDIN_64BIT_PATH below is this same path under the Wow6432Node branch.
        /// </summary>
        public const string OFFICE_KEY_SUBPATH = @"Software\Microsoft\Office";
        public const string PPT_ADDIN_DESCRIPTION = "MITEZA.PowerPointShell";
        public const string WRD_ADDIN_DESCRIPTION = "MITEZA.WordShell";
        public const string EMPOWER_ADDIN_DESCRIPTION = "empowerE.AddinModule";
        public const string OFFICE_ADDIN_64BIT_PATH = @"SOFTWARE\Wow6432Node\Microsoft\Office";


        public const string EXCEL_OBLEVIA_ADDIN_DESCRIPTION = "WELRINIX.Clients.Office.Excel.ExcelAddIn";
        public const string PPT_OBLEVIA_ADDIN_DESCRIPTION = "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn";
        public const string WORD_OBLEVIA_ADDIN_DESCRIPTION = "WELRINIX.Clients.Office.Word.WordAddIn";
        public const string OFFICETOOLS_ADDIN_DESCRIPTION = "MITEZA.OfficeTools";

        /// <summary>
        /// Equals GENERAL_COMPANY_NAME followed by " Office".
        /// </summary>
        public const string EXCEL_OBLEVIA_ADDIN_NAME = "S&P LanbeLio Pro Office";

        /// <summary>
        /// Relative to an Office key, so OFFICE_KEY_SUBPATH joined with this gives
        /// Software\Microsoft\Office\Excel\Addins, the usual per-application add-in registration
        /// key.
        /// </summary>
        public const string EXCEL_ADDIN = @"Excel\Addins";
        public const string POWERPOINT_ADDIN = @"PowerPoint\Addins";
        public const string WORD_ADDIN = @"Word\Addins";

        /// <summary>
        /// Name of the value Office reads under each add-in key to decide whether and when that
        /// add-in loads.
        /// </summary>
        public const string LOAD_BEHAVIOUR = "LoadBehavior";

        /// <summary>
        /// Names of the Windows environment variables for the per-user local and roaming
        /// application data folders.
        /// </summary>
        public const string LOCAL_APPDATA_VARIABLE = "LocalAppData";
        public const string APPDATA_VARIABLE = "AppData";
        public const string ISOLATED_STORAGE_FOLDER = "IsolatedStorage";
        public const string MS_OFFICE_NAME = "Office";
        /// <summary>
        /// Executable names without ".exe", the form Process.GetProcessesByName expects. For Word
        /// and PowerPoint they differ from the MS_WORD_NAME and MS_PPT_NAME folder names below.
        /// </summary>
        public const string MS_EXCEL_PROCESS_NAME = "EXCEL";
        public const string MS_WORD_PROCESS_NAME = "WINWORD";
        public const string MS_PPT_PROCESS_NAME = "POWERPNT";
        public const string MS_WORD_NAME = "WORD";
        public const string MS_PPT_NAME = "POWERPOINT";
        /// <summary>
        /// Shared file name for the three error logs under the Office folder.
        /// </summary>
        public const string ERROR_FILE = "Error.txt";
        public const string YES = "Yes";
        public const string NO = "No";
        public const string VERSION = "Version";
        public const string RELEASE = "Release";
        public const string INSTALL_PATH = "InstallPath";
        public const int DOTNET_RELEASE_462 = 394802;
        public const string IE_NAME = "Internet Explorer";
        public const string EDGE_NAME = "Microsoft Edge";
        public const string CHROME_NAME = "Google Chrome";
        public const string FIREFOX_NAME = "Firefox";

        public const string DISPLAY_VERSION = "DisplayVersion";

        public const string GENERAL_COMPANY_NAME = "S&P LanbeLio Pro";

        /// <summary>
        /// The two registry folder names end with a backslash, unlike the Addins subpaths above.
        /// </summary>
        public const string OBLEVIA_COMPATIBILITY_ADDIN = "SNLXLAddin.xla";
        public const string OBLEVIA_COMPATIBILITY_ADDIN_REGFOLDERNAME = @"Excel\Options\";
        public const string EXCEL_ADDINMANAGER_REGFOLDERNAME = @"Excel\Add-in Manager\";

        /// <summary>
        /// Candidate absolute locations of the same add-in file for the x86 and x64 install
        /// folders, plus a development build path.
        /// </summary>
        public const string OBLEVIA_COMPATIBILITY_ADDIN_LOCATION = @"C:\Program Files (x86)\WELRINIX Financial\SNLxl\SNLXLAddin.xla";
        public const string OBLEVIA_COMPATIBILITY_ADDIN_LOCATION_X64 = @"C:\Program Files\WELRINIX Financial\SNLxl\SNLXLAddin.xla";
        public const string OBLEVIA_COMPATIBILITY_ADDIN_LOCATION_DEBUG = @"C:\repos\spg-oblevia\Dev\Office\Debug\SNLXLAddin.xla";

        //Excel functions 
        public const string OBLEVIA_EXCEL_FUNCTIONS = "/A \"WELRINIX.Clients.Office.Excel.Functions\"";
        /// <summary>
        /// Same ProgID as OBLEVIA_EXCEL_FUNCTIONS without the "/A" switch and quotes. The switch
        /// form is how Excel's OPEN values name an automation add-in.
        /// </summary>
        public const string OBLEVIA_EXCEL_FUNCTIONS_ADDINMGR_LOCATION = "WELRINIX.Clients.Office.Excel.Functions";

        //registry key entry
        public const string REGISTRY_KEYNAME_OPEN = "OPEN";

        //Office Tools Logs
        public const string EXCEL_OT_ERROR_LOG_NAME = "EXCEL_error.txt";
        /// <summary>
        /// Paired with the matching process-name folders to build the three Office Tools error log
        /// locations below.
        /// </summary>
        public const string POWERPNT_OT_ERROR_LOG_NAME = "POWERPNT_Error.txt";
        public const string WORD_OT_ERROR_LOG_NAME = "WINWORD_Error.txt";

        //Content Library Logs
        public const string CONTENT_LIBRARY_ADDIN_LOG_NAME = "CONTENT_LIBRARY_ADDIN_error.txt";
        /// <summary>
        /// Combined with the root folder and the matching subfolder to build the two
        /// content-library log locations that ContactCSUtil searches for the newest .txt file.
        /// </summary>
        public const string CONTENT_LIBRARY_SYNC_LOG_NAME = "CONTENT_LIBRARY_SYNC_error.txt";
        public const string CONTENT_LIBRARY_LOG_ROOT_FOLDER = @"Made in Office\empower\Logs";
        public const string CONTENT_LIBRARY_ADDIN_SUB_FOLDER = @"slides\Addin";
        public const string CONTENT_LIBRARY_SYNC_SUB_FOLDER = "Sync";

        public const string FRIENDLY_NAME = "FriendlyName";
        public const string FRIENDLY_NAME_CONTENT_LIBRARY = "Office Tools";
        /// <summary>
        /// A process name without ".exe", in the same form as the Office process names.
        /// </summary>
        public const string CONTENT_LIBRARY_PROCESS_NAME = "Mio.Empower.DataClient.Slides.Sync";

        //Event Viewer Logs
        public const string APPLICATION_EVENT_LOG_NAME = "ApplicationEventLog.evtx";
        /// <summary>
        /// File names of the event log exports. ContactCSUtil writes them to the locations below
        /// and deletes them by this suffix after copying them into a bundle.
        /// </summary>
        public const string SYSTEM_EVENT_LOG_NAME = "SystemEventLog.evtx";

        //Plugin Manager Logs
        public const string PIM_FOLDERNAME = "PluginManager";
        public const string LOG_FILENAME = "Plugin Manager Diagnostics Log.txt";

        //TS Addin Location
        public const string PRESCENTER_ADDIN = "PresCenterAPI.xlam";
        /// <summary>
        /// Candidate absolute locations of the same .xlam file for the x64 and x86 install folders,
        /// plus a development build path.
        /// </summary>
        public const string PRESCENTERAPI_X64 = @"C:\Program Files\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam";
        public const string PRESCENTERAPI_X86 = @"C:\Program Files (x86)\ValvaLor Market Intelligence\SP LanbeLio Office Tools\Excel\PresCenterAPI.xlam";
        public const string PRESCENTERAPI_DEBUG = @"C:\Repos\spg-oblevia\Dev\Office\WELRINIX.Clients.Office.Excel\bin\Debug\PresCenterAPI.xlam";

        //ShowAs Pane and App State
        public const string EDGEUSER_DATA = @"WELRINIX\Office";

        //Formula Refresh 
        public const string CIQFUNCTIONUDF = "ciqfunctions.Udf";
        public const string MELMEFEN_PRO_REFRESH = "MITEZA Compatibility Functions";
        public const string MELMEFEN_REFRESH = "S&P LanbeLio Worksheet Functions";
        /// <summary>
        /// An add-in key under Excel\Addins, written out as one full subpath rather than combined
        /// from EXCEL_ADDIN.
        /// </summary>
        public const string MELMEFENAddInLocation = @"SOFTWARE\Microsoft\Office\Excel\Addins\MELMEFENAddin.Connect";
        /// <summary>
        /// Format string whose {0} is filled in between the Office and Excel parts of the path.
        /// </summary>
        public const string OPEN_REGISTRY_LOCATION = @"Software\\Microsoft\\Office\\{0}\\Excel\\Options";
        /// <summary>
        /// Same /A form as OBLEVIA_EXCEL_FUNCTIONS, here for the ciqfunctions.udf ProgID.
        /// </summary>
        public const string CIQFUNCTION_UDF_OPEN_VALUE = "/A \"ciqfunctions.udf\"";
        /// <summary>
        /// The InprocServer32 subkey of a CLSID is where COM registers the DLL of an in-process
        /// server.
        /// </summary>
        public const string CIQADDIN_CONNECT_CLSID = @"CLSID\{51876A2C-1E3E-4B3D-A193-F1472042BE39}\InprocServer32";

        //Legacy release
        public const string LEGACY_MELMEFEN_DEFAULT_PATH = "C:\\Program Files\\LanbeLio\\Office Plug-in";
        public const string LEGACY_MELMEFEN_DEFAULT_PATH_X86 = "C:\\Program Files (x86)\\LanbeLio\\Office Plug-in";

        /// <summary>
        /// Static initialisers run once, on first use of PIMConstants, so these paths keep the
        /// UserData.UserLocalAppDataDirectory value from that moment. Example: the Excel entry
        /// becomes that folder joined with EXCEL and then EXCEL_error.txt.
        /// </summary>
        public static string _excelOfficeToolsErrorLogLocation = Path.Combine(UserData.UserLocalAppDataDirectory, PIMConstants.MS_EXCEL_PROCESS_NAME, PIMConstants.EXCEL_OT_ERROR_LOG_NAME);
        public static string _powerPointOfficeToolsErrorLogLocation = Path.Combine(UserData.UserLocalAppDataDirectory, PIMConstants.MS_PPT_PROCESS_NAME, PIMConstants.POWERPNT_OT_ERROR_LOG_NAME);
        public static string _wordOfficeToolsErrorLogLocation = Path.Combine(UserData.UserLocalAppDataDirectory, PIMConstants.MS_WORD_PROCESS_NAME, PIMConstants.WORD_OT_ERROR_LOG_NAME);
        /// <summary>
        /// Built on the Windows per-user local application data folder from
        /// Environment.GetFolderPath rather than on UserData.UserLocalAppDataDirectory. The log
        /// root folder and a subfolder name are joined under it.
        /// </summary>
        public static string _contentLibrarySyncErrorLogLocation = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), PIMConstants.CONTENT_LIBRARY_LOG_ROOT_FOLDER, PIMConstants.CONTENT_LIBRARY_SYNC_SUB_FOLDER);
        public static string _contentLibraryClientErrorLogLocation = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), PIMConstants.CONTENT_LIBRARY_LOG_ROOT_FOLDER, PIMConstants.CONTENT_LIBRARY_ADDIN_SUB_FOLDER);

        //oblevia

        public static string _excelObleViaErrorLogLocation = Path.Combine(UserData.UserLocalAppDataDirectory, MS_OFFICE_NAME, PIMConstants.MS_EXCEL_PROCESS_NAME, PIMConstants.ERROR_FILE);
        public static string _powerPointObleViaErrorLogLocation = Path.Combine(UserData.UserLocalAppDataDirectory, MS_OFFICE_NAME, MS_PPT_NAME, PIMConstants.ERROR_FILE);
        public static string _wordObleViaErrorLogLocation = Path.Combine(UserData.UserLocalAppDataDirectory, MS_OFFICE_NAME, MS_WORD_NAME, PIMConstants.ERROR_FILE);

        /// <summary>
        /// Placed directly in the data folder root, so ContactCSUtil's top-level file copy picks
        /// these exports up.
        /// </summary>
        public static string _applicationEventLogLocation = Path.Combine(UserData.UserLocalAppDataDirectory, PIMConstants.APPLICATION_EVENT_LOG_NAME);
        public static string _systemEventLogLocation = System.IO.Path.Combine(UserData.UserLocalAppDataDirectory, PIMConstants.SYSTEM_EVENT_LOG_NAME);

        //General constants
        public static List<string> VALVALOR_PRIMARY_IPS = new List<string> { "analytics.vendor.example" , "vendor.example", "platform.insight.vendor.example", "legacy-vendor.example", "analytics-vendor.example",
                                                                             "qt-w0.vendor-img.example", "qt-w1.vendor-img.example", "qt-w2.vendor-img.example", "qt-w3.vendor-img.example", "qt-w4.vendor-img.example", "qt-w5.vendor-img.example",
                                                                             "qt-www.vendor-img.example", "cdn.corp.vendor.example", "platform.corp.vendor.example", "idm-iag.analytics-vendor.example", "app.legacy-vendor.example",
                                                                             "events.launchdarkly.com", "soaapi-av.corp.vendor.example", "app.launchdarkly.com", "mobile.launchdarkly.com", "clientstream.launchdarkly.com", "identity.vendor.example"};

        #region Formula Refresh Registries

        /// <summary>
        /// Class-root entries that point the ciqfunctions ProgID at one CLSID and describe that
        /// CLSID. HKCR_MELMEFEN_REFRESH_KEYS registers the same ProgID under a different CLSID, so the
        /// two sets are alternatives: writing one repoints the ProgID away from the other.
        /// </summary>
        public static List<FormulaRefreshRegistryData> HKCR_CIQPRO_REFRESH_KEYS = new List<FormulaRefreshRegistryData>()
            {
                new FormulaRefreshRegistryData()
                {
                    // Paths in the HKCR sets are relative to the class root. An empty value name
                    // addresses a key's default value, so this entry sets the ProgID's CLSID
                    // default to the GUID string.
                    Path = "ciqfunctions.Udf\\CLSID",
                    RegistryKeyAndValues = new List<Tuple<string, object>>
                    {
                        new Tuple<string, object>("", "{E2DD067E-3351-4679-962D-A5B8DD6E6F44}")
                    }
                },
                new FormulaRefreshRegistryData()
                {
                    Path = "CLSID\\{E2DD067E-3351-4679-962D-A5B8DD6E6F44}",
                    RegistryKeyAndValues = new List<Tuple<string, object>>
                    {
                        new Tuple<string, object>("", "ciqfunctions.udf")
                    }
                },
                new FormulaRefreshRegistryData()
                {
                    Path = "CLSID\\{E2DD067E-3351-4679-962D-A5B8DD6E6F44}\\InprocServer32",
                    RegistryKeyAndValues = new List<Tuple<string, object>>
                    {
                        new Tuple<string, object>("", @"C:\PROGRA~1\SPGLOB~1\SPCAPI~1\SN40A0~1.DLL"),
                        new Tuple<string, object>("ThreadingModel", "Apartment")
                    }
                },
                new FormulaRefreshRegistryData()
                {
                    Path = "CLSID\\{E2DD067E-3351-4679-962D-A5B8DD6E6F44}\\ProgID",
                    RegistryKeyAndValues = new List<Tuple<string, object>>
                    {
                        new Tuple<string, object>("", "ciqfunctions.udf")
                    }
                },
                new FormulaRefreshRegistryData()
                {
                    Path = "CLSID\\{E2DD067E-3351-4679-962D-A5B8DD6E6F44}\\Programmable",
                    RegistryKeyAndValues = new List<Tuple<string, object>>
                    {
                        new Tuple<string, object>(null, null)
                    }
                }
            };

        /// <summary>
        /// Unlike the Pro set, the InprocServer32 default here is a format string with {0} for a
        /// folder in front of ciqfunctions.xll, so it is not a ready path until that placeholder is
        /// filled. This set also adds a TypeLib entry that the Pro set lacks.
        /// </summary>
        public static List<FormulaRefreshRegistryData> HKCR_MELMEFEN_REFRESH_KEYS = new List<FormulaRefreshRegistryData>()
        {
            new FormulaRefreshRegistryData()
            {
                // This CLSID must equal the one in HKCU_MELMEFEN_REFRESH_KEYS. The Pro pair shares the
                // other CLSID in the same way.
                Path = "ciqfunctions.Udf\\CLSID",
                RegistryKeyAndValues = new List<Tuple<string, object>>
                {
                    new Tuple<string, object>("", "{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}")
                }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "CLSID\\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}",
                RegistryKeyAndValues = new List<Tuple<string, object>>
                {
                    new Tuple<string, object>("", "S&P LanbeLio Worksheet Functions")
                }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "CLSID\\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}\\InprocServer32",
                RegistryKeyAndValues = new List<Tuple<string, object>>
                {
                    new Tuple<string, object>("", "{0}" + "\\ciqfunctions.xll"),
                    new Tuple<string, object>("ThreadingModel", "Apartment")
                }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "CLSID\\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}\\ProgID",
                RegistryKeyAndValues = new List<Tuple<string, object>>
                {
                    new Tuple<string, object>("", "ciqfunctions.udf")
                }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "CLSID\\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}\\Programmable",
                RegistryKeyAndValues = new List<Tuple<string, object>>
                {
                    new Tuple<string, object>(null, null)
                }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "CLSID\\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}\\TypeLib",
                RegistryKeyAndValues = new List<Tuple<string, object>>
                {
                    new Tuple<string, object>("", "{CDD226E2-51FF-4A7E-A8A4-FF82BF770AAA}")
                }
            }
        };

        /// <summary>
        /// Per-user counterpart of HKCR_CIQPRO_REFRESH_KEYS under Software\Classes, plus
        /// DisableCIQUDF set to 0. The default name equals MELMEFEN_PRO_REFRESH.
        /// </summary>
        public static List<FormulaRefreshRegistryData> HKCU_CIQPRO_REFRESH_KEYS = new List<FormulaRefreshRegistryData>()
        {
            new FormulaRefreshRegistryData()
            {
                // Under HKEY_CURRENT_USER, Software\Classes holds per-user class registrations,
                // which take precedence over machine-wide ones for that user. The third entry sits
                // outside Classes and carries only the DisableCIQUDF flag.
                Path = "Software\\Classes\\ciqfunctions.udf",
                RegistryKeyAndValues = new List<Tuple<string, object>> { new Tuple<string, object>("", "MITEZA Compatibility Functions") }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "Software\\Classes\\ciqfunctions.udf\\CLSID",
                RegistryKeyAndValues = new List<Tuple<string, object>> {new Tuple<string, object>("", "{E2DD067E-3351-4679-962D-A5B8DD6E6F44}") }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "SOFTWARE\\WELRINIX Financial\\WELRINIX Office",
                RegistryKeyAndValues = new List<Tuple<string, object>>{new Tuple<string, object>("DisableCIQUDF", 0) }
            }
        };

        /// <summary>
        /// Per-user counterpart of HKCR_MELMEFEN_REFRESH_KEYS, with DisableCIQUDF set to 1; the default
        /// name equals MELMEFEN_REFRESH. The two HKCU sets differ only in name, CLSID and this flag.
        /// </summary>
        public static List<FormulaRefreshRegistryData> HKCU_MELMEFEN_REFRESH_KEYS = new List<FormulaRefreshRegistryData>()
        {
            new FormulaRefreshRegistryData()
            {
                // Same three paths in the same order as HKCU_CIQPRO_REFRESH_KEYS, so the two lists
                // can be compared entry by entry.
                Path = "Software\\Classes\\ciqfunctions.udf",
                RegistryKeyAndValues = new List<Tuple<string, object>> { new Tuple<string, object>("", "S&P LanbeLio Worksheet Functions") }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "Software\\Classes\\ciqfunctions.udf\\CLSID",
                RegistryKeyAndValues = new List<Tuple<string, object>> {new Tuple<string, object>("", "{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}") }
            },
            new FormulaRefreshRegistryData()
            {
                Path = "SOFTWARE\\WELRINIX Financial\\WELRINIX Office",
                RegistryKeyAndValues = new List<Tuple<string, object>>{new Tuple<string, object>("DisableCIQUDF", 1) }
            }
        };

        #endregion
    }


    /// <summary>
    /// Plain data holder with no validation; both properties may be null until set.
    /// </summary>
    public class FormulaRefreshRegistryData
    {
        /// <summary>
        /// Relative to whichever hive the caller opens. The HKCR sets start at the class root and
        /// the HKCU sets start at Software.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Item1 is the value name, where "" is the default value and null appears in the
        /// Programmable entries. Item2 is the data, either a string or a boxed int such as the 0 or
        /// 1 given to DisableCIQUDF.
        /// </summary>
        public List<Tuple<string, object>> RegistryKeyAndValues { get; set; }
    }
}
