/*
 * Reads the add-in's per-user and per-machine settings from the Windows registry and exposes them
 * as typed properties. It also builds a tree of per-user data folders, creating each folder the
 * first time its path is asked for. Registry values are read again on every property access: most
 * getters go through GetString, GetBool and the GetOrDefault helpers, which end in ReadRegistryKey
 * opening the same relative key under the current-user hive, or under the local-machine hive for
 * InstallPath. The SSL proxy getters choose between the shared proxy values, the HTTP values and
 * their own values, based on ProxyEnable and ProxyStatusSsl. Stored proxy passwords are decrypted
 * from Base64 with the static KEY and IV. A lazily created Default instance is shared across
 * threads, and SetAppDataDir changes the folder name that every data-directory property combines
 * into.
 */
using System;
using WELRINIX.Clients.Office.Common.Interop;
using Microsoft.Win32;
using System.Reflection;
using WELRINIX.Clients.Office.Common.Utilities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    /// <summary>
    /// Holds no registry state of its own beyond PluginType and three plain auto-properties. Every
    /// registry-backed getter opens the key, reads one value and closes it, so values written by
    /// other processes show up on the next read.
    /// </summary>
    public class LanbeLioRegistrySettings
    {
        /// <summary>
        /// Used in the shown code only to supply the ToolbarPosition default, msoBarTop, whose
        /// value is 1.
        /// </summary>
        enum MsoBarPosition
        {
            msoBarLeft = 0,
            msoBarTop = 1,
            msoBarRight = 2,
            msoBarBottom = 3,
            msoBarFloating = 4,
            msoBarPopup = 5,
            msoBarMenuBar = 6,
        }

        /// <summary>
        /// PluginEnabled switches on this value to pick which registry value it reads. An unset
        /// PluginType is 0, which is Excel.
        /// </summary>
        public enum OfficeApplicationId
        {
            Excel = 0,
            PowerPoint = 1,
            Word = 2,
            Outlook = 3,
        }

        /// <summary>
        /// Of these file names, the shown code itself uses only MERGED_FORMULAS_XML_NAME, whose
        /// last-write time FormulasDate reports from the MetaData folder.
        /// </summary>
        public const string SETTINGS_XML_NAME = "Settings.xml";
        public const string SAVED_FORM_PROPERTIES_XML_NAME = "formProperties.xml";
        public const string INTEGRATION_TEST_SETTINGS_XML_NAME = "integrationTestSettings.xml";
        public const string EXPENSE_TXT_NAME = "expense.txt";
        public const string FAST_USER_SWITCHING_NAME = "fast.xml";
        public const string MERGED_FORMULAS_XML_NAME = "mergedformulas.xml";
        public const string PUBLIC_FORMULAS_XML_NAME = "formulas.xml";
        public const string PROP_FORMULAS_XML_NAME = "propformulas.xml";
        public const string MENU_XML_NAME = "menu.xml";
        public const string CLIPBOARD_CHAIN_REPAIR_BIN_NAME = "clipboardChain.bin";

        /// <summary>
        /// OFFICE_APPDATA_DIR is the starting value of _appDataDir. It is a relative path, so
        /// Path.Combine nests it under the application-data folders as two levels.
        /// </summary>
        public const string OLD_APPDATA_DIR = @"LanbeLio\Excel Plug-in";
        public const string OFFICE_APPDATA_DIR = @"LanbeLio\Office Plug-in";
        public const string OFFICE_PERMANENTUSERDATALOCAL_DIR = @"PermanentUserData";
        public const string OUTLOOK_APPDATA_DIR = @"LanbeLio\Outlook Add-in";
        /// <summary>
        /// Each of these names is joined under UserLocalAppDataDirectory, or under a folder derived
        /// from it, by the directory properties further down.
        /// </summary>
        public const string SETTINGS_DIR_NAME = "Settings";
        public const string META_DATA_DIR_NAME = "MetaData";
        public const string CUSTOM_WORKBOOKS_DIR_NAME = "CustomWorkbooks";
        public const string TEMP_IMAGE_DIR_NAME = "TempImage";
        public const string TEMP_CHART_TEMPLATES_DIR_NAME = "TempChartTemplates";
        public const string FORMULA_BUIDLER_DIR_NAME = "FormulaBuilder";
        public const string CHART_BUIDLER_DIR_NAME = "ChartBuilder";
        public const string METRIC_TREES_DIR_NAME = "MetricTrees";
        public const string CONTENT_LIBRARY_DIR_NAME = "ContentLibrary";

        /// <summary>
        /// The two full keys are built at compile time as the root key, a backslash and the product
        /// key name. OFFICE_APPDATA_FULL_KEY is the key every settings read opens.
        /// </summary>
        public const string APPDATA_ROOT_KEY = @"Software\LanbeLio";
        public const string OFFICE_APPDATA_KEY_NAME = "Office Plug-in";
        public const string OFFICE_APPDATA_FULL_KEY = APPDATA_ROOT_KEY + @"\" + OFFICE_APPDATA_KEY_NAME;
        public const string OUTLOOK_APPDATA_KEY_NAME = "Outlook Add-in";
        public const string OUTLOOK_APPDATA_FULL_KEY = APPDATA_ROOT_KEY + @"\" + OUTLOOK_APPDATA_KEY_NAME ;

        // This key is still set and used for knowing the product setup type, among other things.
        public const string OFFICE_SETUP_KEY = @"Software\LanbeLio\Setup";
        public const string OUTLOOK_SETUP_KEY = @"Software\LanbeLio\Outlook Add-in Setup";

        //"tagged" constant values in the LanbeLio_Registry.reg file
        //i.e. <OFFICE_APPDATA_DIR>
        public const string TEMPLATES_KEYVALUE_NAME = "templatesdir";
        /// <summary>
        /// TEMPIMAGEDIR_KEYVALUE_NAME is not read by the shown code. The temp image folder comes
        /// from TEMP_IMAGE_DIR_NAME in TempFileDir instead.
        /// </summary>
        public const string TEMPIMAGEDIR_KEYVALUE_NAME = "tempimagedir";
        /// <summary>
        /// InstallPath reads this value name from the local-machine hive rather than the
        /// current-user hive.
        /// </summary>
        public const string INSTALL_PATH_KEYVALUE_NAME = "InstallPath";
        
        public const string PROFILE_LIST_KEY_SUBPATH = @"Software\Microsoft\Windows NT\CurrentVersion\ProfileList";
        public const string WIN_UNINSTALL_KEY_SUBPATH = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
        public const string OFFICE_KEY_SUBPATH = @"Software\Microsoft\Office";
        /// <summary>
        /// Both fields hold the same relative path. GetOrDefaultString passes one or the other
        /// depending on which hive was asked for, so the same subkey is opened under either root.
        /// </summary>
        private static readonly string _cuMelmefenPluginRegKey = OFFICE_APPDATA_FULL_KEY;
        private static readonly string _hklmMelmefenPluginRegKey = OFFICE_APPDATA_FULL_KEY;
        /// <summary>
        /// ExcelAddinEnabled appends PLUGIN_LOCATION_LOOKUP_CLASS to this path and reads
        /// LoadBehavior from that subkey under the current-user hive.
        /// </summary>
        private string _cuExcelAddinRegKey = @"SOFTWARE\Microsoft\Office\Excel\Addins";

        /// <summary>
        /// PowerPointAddinEnabled reads LoadBehavior from this subkey of the current-user hive.
        /// </summary>
        private string _cuPowerPointAddinRegKey = string.Empty;

        //name of the classes that will be created by the real time addins to read the registry
        public const string OFFICE_RIBBON_MGR_CLASS_NAME  = "MELMEFENExcelPluginNet.RibbonManager" ;
        public const string OUTLOOK_RIBBON_MGR_CLASS_NAME = "MELMEFENOutlookPluginNet.RibbonManager";

        public const string CONTACT_CLIENT_SUPPORT_URL = "https://www.vendor.example/home/contact-us/support-training.aspx";

        /// <summary>
        /// Used as the final subkey name of the Excel add-in registration path in
        /// ExcelAddinEnabled.
        /// </summary>
        public const string PLUGIN_LOCATION_LOOKUP_CLASS = "MELMEFENAddin.Connect";
        public const string PIM_TEMP_DIR_NAME = "CIQTEMP";
        /// <summary>
        /// Evaluated once when the type is initialized. Environment.GetEnvironmentVariable gives
        /// null if TEMP is not defined.
        /// </summary>
        public static readonly string TEMP_DIR = System.Environment.GetEnvironmentVariable("TEMP");
        /// <summary>
        /// These predefined root handles are passed to the native RegOpenKeyEx call in
        /// GetRegistryKeyLastWriteTime. The managed Registry roots cannot be handed to that
        /// P/Invoke signature.
        /// </summary>
        private static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        private static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);

        /// <summary>
        /// A static, mutable Version object, parsed once at type initialization. Version("7.0") has
        /// major 7, minor 0, with build and revision left undefined.
        /// </summary>
        public static Version EXCEL_OFFICE_PLUGIN_TRANSITION_VERSION = new Version("7.0");

        /// <summary>
        /// Key and IV for Decrypt. Their lengths match a 256-bit key and the 128-bit block size
        /// that RijndaelManaged uses by default.
        /// </summary>
        static byte[] KEY = new byte[32];
        static byte[] IV = new byte[16];

        /// <summary>
        /// REGEDIT name of addins to check for being in the disabled items list
        /// </summary>
        private static string[] _addinNames = new string[] {	"CIQMOD.XLA", "CIQFUNCTIONS.UDF", "CIQADDIN.DLL",
                                                                "CIQFUNCTIONS.XLL", "CIQFUN~1.XLL", "ADXLOADER.DLL","ADXLOADER64.DLL" };

        /// <summary>
        /// Office Applications to check whether or not addins have been disabled into the registry
        /// </summary>
        private static string[] _msoAppNames = new string[] { "Excel" };

        /// <summary>
        /// Guards only the creation of _default in EnsureDefault.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Written once inside the lock and then only read. Instances created with new are separate
        /// from this one but share every static field.
        /// </summary>
        private static LanbeLioRegistrySettings _default;
        /// <summary>
        /// Gets the shared instance of the LanbeLioRegistrySettings class (thread-safe).
        /// </summary>
        public static LanbeLioRegistrySettings Default
        {
            get
            {
                // The getter never returns null, because EnsureDefault sets the field before it is
                // read.
                EnsureDefault();
                return _default;
            }
        }

        /// <summary>
        /// Double-checked locking. The outer test avoids taking the lock once the instance exists.
        /// The inner test stops a second thread that waited on the lock from building another
        /// instance after the first one has published.
        /// </summary>
        static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_lock)
                {
                    if (_default == null)
                    {
                        var newItem = new LanbeLioRegistrySettings();
                        // The barrier keeps the constructor's writes from being reordered after
                        // the publishing store. A thread that passes the unlocked null test
                        // therefore sees a fully built object.
                        System.Threading.Thread.MemoryBarrier();
                        _default = newItem;
                    }
                }
            }
        }

        /// <summary>
        /// Static, so the path cached by TempFileDir is shared by every instance. A later
        /// SetAppDataDir does not change it once it is set.
        /// </summary>
        private static string _tempFileDir = null;

        // Proxy settings
        public bool ProxyEnable
        {
            get
            {
                // GetBool turns a missing value into an empty string, so an absent proxyEnable
                // reads as false.
                return GetBool("proxyEnable");
            }
        }

        public string ProxyHost
        {
            get
            {
                return GetString("proxyServer");
            }
        }

        public string ProxyPort
        {
            get
            {
                return GetString("proxyPort");
            }
        }

        public string ProxyUsername
        {
            get
            {
                return GetString("proxyUsername");
            }
        }

        public string ProxyPassword
        {
            get
            {
                // Returning early on empty text keeps Decrypt from being called, because Decrypt
                // throws on null or empty input.
                string cipherText = GetString("proxyPassword");
                if (cipherText == null || cipherText == String.Empty)
                {
                    return "";
                }
                else
                {
                    return Decrypt(cipherText);
                }
            }
        }

        public string ProxyDomain
        {
            get
            {
                return GetString("proxyDomain");
            }
        }

        // Per error message, proxy status can be greater than 3.
        public ProxyStatusCode ProxyStatusHttp
        {
            get
            {                
                // The integer is turned back into a string so Enum.Parse can accept it. A numeric
                // string parses even when no member matches, so a stored 7 gives
                // (ProxyStatusCode)7 instead of an error. A non-numeric stored string makes
                // Convert.ToInt32 throw FormatException inside GetOrDefaultInt.
                return (ProxyStatusCode)Enum.Parse(typeof(ProxyStatusCode),GetOrDefaultInt("proxyStatusHttp", 0).ToString());
            }
        }        

        public string ProxyHostHttp
        {
            get
            {
                return GetString("proxyServerHttp");
            }
        }

        public string ProxyPortHttp
        {
            get
            {
                return GetString("proxyPortHttp");
            }
        }

        public string ProxyUsernameHttp
        {
            get
            {
                return GetString("proxyUsernameHttp");
            }
        }

        public string ProxyPasswordHttp
        {
            get
            {
                string cipherText = GetString("proxyPasswordHttp");
                if ( cipherText == null || cipherText == String.Empty)
                {
                    return "";
                }
                else
                {
                    return Decrypt(cipherText);
                }
            }
        }

        public string ProxyDomainHttp
        {
            get
            {
                return GetString("proxyDomainHttp");
            }
        }

        // Per error message, proxy status can be greater than 3
        public ProxyStatusCode ProxyStatusSsl
        {
            get
            {                
                // When proxyStatusSsl is absent, the default is DefaultProxyStatusSsl (UseHttp).
                // The SSL getters then take the HTTP values.
                return (ProxyStatusCode)Enum.Parse(typeof(ProxyStatusCode), GetOrDefaultInt("proxyStatusSsl", (int)DefaultProxyStatusSsl).ToString());
            }
        }

        /// <summary>
        /// If ProxyEnable is set, this is always false. Otherwise it is true when SSL is Disabled,
        /// or when SSL follows HTTP and HTTP is Disabled. Example: proxyStatusSsl missing (so
        /// UseHttp) with proxyStatusHttp = 2 gives true. proxyStatusSsl = 1 gives false whatever
        /// HTTP holds.
        /// </summary>
        public bool DoNotUseProxySsl
        {
            get
            {
                if (ProxyEnable)
                {
                    return false;
                }
                else if (ProxyStatusSsl == ProxyStatusCode.Disabled ||
                         (ProxyStatusHttp == ProxyStatusCode.Disabled && ProxyStatusSsl == ProxyStatusCode.UseHttp))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A fixed value, not read from the registry. It supplies the fallback for ProxyStatusSsl
        /// only.
        /// </summary>
        private ProxyStatusCode DefaultProxyStatusSsl
        {
            get
            {
                return ProxyStatusCode.UseHttp;
            }
        }

        /// <summary>
        /// Precedence for this and the following SSL getters: the shared proxy value when
        /// ProxyEnable is on, then the HTTP value when ProxyStatusSsl is UseHttp, and only then the
        /// SSL-specific registry value.
        /// </summary>
        public string ProxyHostSsl
        {
            get
            {
                if (ProxyEnable)
                {
                    return ProxyHost;
                }
                else if (ProxyStatusSsl == ProxyStatusCode.UseHttp)
                {
                    return ProxyHostHttp;
                }
                else
                {
                    // Reached for Enabled, Disabled, UseIESettings, ForceUseIESettings and any
                    // out-of-range status. A missing value gives an empty string.
                    return GetString("proxyServerSsl");
                }
            }
        }

        /// <summary>
        /// Follows the same three-way precedence as ProxyHostSsl. The port stays a string exactly
        /// as stored.
        /// </summary>
        public string ProxyPortSsl
        {
            get
            {
                if (ProxyEnable)
                {
                    return ProxyPort;
                }
                else if (ProxyStatusSsl == ProxyStatusCode.UseHttp)
                {
                    return ProxyPortHttp;
                }
                else
                {
                    return GetString("proxyPortSsl");
                }
            }
        }

        /// <summary>
        /// Follows the same precedence as ProxyHostSsl, falling back to proxyUsernameSsl.
        /// </summary>
        public string ProxyUsernameSsl
        {
            get
            {
                if (ProxyEnable)
                {
                    return ProxyUsername;
                }
                else if (ProxyStatusSsl == ProxyStatusCode.UseHttp)
                {
                    return ProxyUsernameHttp;
                }
                else
                {
                    return GetString("proxyUsernameSsl");
                }
            }
        }

        /// <summary>
        /// The first two branches reuse getters that already decrypt. Only the last branch decrypts
        /// the SSL-specific value itself.
        /// </summary>
        public string ProxyPasswordSsl
        {
            get
            {
                if (ProxyEnable)
                {
                    return ProxyPassword;
                }
                else if (ProxyStatusSsl == ProxyStatusCode.UseHttp)
                {
                    return ProxyPasswordHttp;
                }
                else
                {
                    // An empty or missing proxyPasswordSsl yields an empty string, and Decrypt is
                    // not called.
                    string cipherText = GetString("proxyPasswordSsl");
                    if (cipherText == null || cipherText == String.Empty)
                    {
                        return "";
                    }
                    else
                    {
                        return Decrypt(cipherText);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same precedence as ProxyHostSsl, falling back to proxyDomainSsl.
        /// </summary>
        public string ProxyDomainSsl
        {
            get
            {
                if (ProxyEnable)
                {
                    return ProxyDomain;
                }
                else if (ProxyStatusSsl == ProxyStatusCode.UseHttp)
                {
                    return ProxyDomainHttp;
                }
                else
                {
                    return GetString("proxyDomainSsl");
                }
            }
        }

        /// <summary>
        /// Static and shared by all instances, including Default. A change through SetAppDataDir
        /// takes effect on the next read of any directory property, except TempFileDir once it has
        /// cached its path.
        /// </summary>
        private static string _appDataDir = OFFICE_APPDATA_DIR;
        public static void SetAppDataDir(string dir)
        {
            _appDataDir = dir;
        }

        /// <summary>
        /// The numeric values are the integers stored in proxyStatusHttp and proxyStatusSsl. Other
        /// stored integers still convert, as the getters' casts show.
        /// </summary>
        public enum ProxyStatusCode
        {
            UseIESettings = 0,
            Enabled       = 1,
            Disabled      = 2,
            UseHttp       = 3,
            ForceUseIESettings = 4,
        }

        /// <summary>
        /// An auto-property with no registry backing. It lives only as long as the instance.
        /// </summary>
        public OfficeApplicationId PluginType { get; set; }

        /// <summary>
        /// GetOrDefaultBool returns the given default only when the value is absent. A present
        /// value, even an empty string, is interpreted by GetBool.
        /// </summary>
        public bool UseLocalContentLibrary2Settings
        {
            get
            {
                return GetOrDefaultBool("UseLocalContentLibrary2Settings", false);
            }
        }
        public bool EnableLibraryLocal
        {
            get
            {
                return GetOrDefaultBool("EnableLibraryLocal", false);
            }
        }

        /// <summary>
        /// Returned as the stored text. A missing value gives an empty string, not null.
        /// </summary>
        public string SQLServerUserName
        {
            get 
            {
                return GetString("SQLServerUserName");
            }
        }

        /// <summary>
        /// Returned exactly as stored, with no decryption step, unlike the proxy passwords.
        /// </summary>
        public string SQLServerPassword
        {
            get 
            {
                return GetString("SQLServerPassword");
            }
        }

        public string SQLServerConnectionString
        {
            get
            {
                return GetString("SQLServerConnectionString");
            }
        }

        /// <summary>
        /// These Last* getters each return the stored string, or an empty string when absent.
        /// </summary>
        public string LastCL2Platform
        {
            get
            {
                return GetString("LastCL2Platform");
            }
        }

        public string LastCL2ConnectionString
        {
            get
            {
                return GetString("LastCL2ConnectionString");
            }
        }

        public string LastCL2User
        {
            get
            {
                return GetString("LastCL2User");
            }
        }

        public string LastSQLServerUserName
        {
            get
            {
                return GetString("LastSQLServerUserName");
            }
        }

        public string LastSqlServerPassword
        {
            get
            {
                return GetString("LastSqlServerPassword");
            }
        }
        public string LastSqlServerDataSource
        {
            get
            {
                return GetString("LastSqlServerDataSource");
            }
        }

        public bool IsPrerequisiteInstalled
        {
            get 
            {
                return GetOrDefaultBool("IsPrerequisiteInstalled", false);
            }
        }

        /// <summary>
        /// Uses GetBool directly, so an absent value is false. Non-zero numbers and the accepted
        /// true words are true.
        /// </summary>
        public bool DebugSoap
        {
            get
            {
                return GetBool("debugsoap");
            }
        }

        public bool IsLog4NetDebugLoggingOn
        {
            get
            {
                return GetBool("DebugLog");
            }
        }

        public bool CommLog
        {
            get
            {
                return GetBool("CommLog");
            }
        }

        public bool UpdateNotificationTesting
        {
            get
            {
                return GetBool("UpdateNotificationTesting");
            }
        }

        public int TraceLog
        {
            get
            {
                return GetOrDefaultInt("TraceLog", 0);
            }
        }

        /// <summary>
        /// A constant, with no registry read behind it.
        /// </summary>
        public int CreateCommandBarsForAutomation
        {
            get
            {
                return 1;
            }
        }

        public bool IsFirstLogin
        {
            get
            {
                // A missing firstlogin value counts as true. A value of 0 turns it off.
                return GetOrDefaultBool("firstlogin", true);
            }
        }

        public string Username
        {
            get
            {
                return GetString("username");
            }
        }

        /// <summary>
        /// Returns the stored password value as is.
        /// </summary>
        public string EncryptedPassword
        {
            get
            {
                return GetString("password");
            }
        }

        public string Password
        {
            get
            {
                return GetString("password");
            }
        }

        public int PasswordLen
        {
            get
            {
                // A missing passln yields 0. A non-numeric string value makes Convert.ToInt32
                // throw.
                return GetOrDefaultInt("passln", 0);
            }
        }

        public bool AutoLoginOnFail
        {
            get
            {
                return GetOrDefaultBool("AutoLoginOnFail", true);
            }
        }

        public string XMLRoot
        {
            get
            {
                // When XML_ROOT is absent, the fixed default host string is returned.
                return GetOrDefaultString("XML_ROOT", "vendor.example");
            }
        }

        public string LastUsedXMLRoot
        {
            get
            {
                // A missing value yields a single space, not an empty string.
                return GetOrDefaultString("LAST_USED_XML_ROOT", " ");
            }
        }

        public bool NoXmlOverwrite
        {
            get
            {
                return GetOrDefaultBool("NoXmlOverwrite", false);
            }
        }

        public string URLRoot
        {
            get
            {
                return GetOrDefaultString("URL_ROOT", "vendor.example");
            }
        }

        public int ToolbarLeft
        {
            get
            {
                return GetOrDefaultInt("ToolbarLeft", 0);
            }
        }

        public int ToolbarTop
        {
            get
            {
                return GetOrDefaultInt("ToolbarTop", 0);
            }
        }

        public int ToolbarPosition
        {
            get
            {
                // The default is (int)msoBarTop, which is 1.
                return GetOrDefaultInt("ToolbarPosition", (int)MsoBarPosition.msoBarTop);
            }
        }

        public int ToolBarRowIndex
        {
            get
            {
                // When ToolBarRowIndex is absent, the fixed default of 26 is used.
                return GetOrDefaultInt("ToolBarRowIndex", 26);
            }
        }

        /// <summary>
        /// Normalizes FormSticky to one of three strings, comparing without regard to case. "TRUE"
        /// gives "true", "False" gives "false", and missing, "1" or anything else gives "". Unlike
        /// GetBool, numbers and the other accepted true words are not recognized here.
        /// </summary>
        public string FormSticky
        {
            get
            {
                string value = GetString("FormSticky");               
                string isEnable;

                if (string.IsNullOrEmpty(value))
                {
                    isEnable = "";
                }
                else if (value.ToLower().Equals("true"))
                {
                    isEnable = "true";
                }
                else if (value.ToLower().Equals("false"))
                {
                    isEnable = "false";
                }
                else
                {
                    isEnable = "";
                }

                return isEnable;
            }
        }

        /// <summary>
        /// Applies the same three-way normalization to ExcelInteractionLockEnabled. Missing yields
        /// "", whereas the bool ExcelInterationLockEnabled reads the same value and defaults to
        /// true.
        /// </summary>
        public string ExcelInteraction
        {
            get
            {
                string value = GetString("ExcelInteractionLockEnabled");
                string isEnable;

                if (string.IsNullOrEmpty(value))
                {
                    isEnable = "";
                }
                else if (value.ToLower().Equals("true"))
                {
                    isEnable = "true";
                }
                else if (value.ToLower().Equals("false"))
                {
                    isEnable = "false";
                }
                else
                {
                    isEnable = "";
                }

                return isEnable;
            }
        }

        /// <summary>
        /// Applies the same normalization to IsTemplateNotificationEnabled.
        /// IsTemplateNotificationEnabled below reads the same value through Convert.ToBoolean
        /// instead.
        /// </summary>
        public string TemplateNotification
        {
            get
            {
                string value = GetString("IsTemplateNotificationEnabled");
                string isEnable;

                if (string.IsNullOrEmpty(value))
                {
                    isEnable = "";
                }
                else if (value.ToLower().Equals("true"))
                {
                    isEnable = "true";
                }
                else if (value.ToLower().Equals("false"))
                {
                    isEnable = "false";
                }
                else
                {
                    isEnable = "";
                }

                return isEnable;
            }
        }
        
        /// <summary>
        /// Excel, PowerPoint and Word each default to true when their value is missing. Outlook
        /// goes through OutlookPluginEnabled, which has the same default. Example: with no
        /// PluginEnabled value and PluginType Excel, this returns true while ExcelPluginEnabled
        /// returns false.
        /// </summary>
        public bool PluginEnabled
        {
            get
            {
                switch (this.PluginType)
                {
                    case OfficeApplicationId.Excel:        return GetOrDefaultBool("PluginEnabled",           true);
                    case OfficeApplicationId.PowerPoint:   return GetOrDefaultBool("PowerPointPluginEnabled", true);
                    case OfficeApplicationId.Word:         return GetOrDefaultBool("WordPluginEnabled",       true);
                    case OfficeApplicationId.Outlook:      return this.OutlookPluginEnabled;
                    default:
                        // Reached only when PluginType holds a value outside the four named
                        // members, such as a cast from 7.
                        throw new Exception(WELRINIX.Clients.Office.Common.Utilities.StringUtilities.Format("RegistryOfficeSettings.PluginType[{0}] is not set, or is not of a valid type", this.PluginType));
                }
            }
        }

        /// <summary>
        /// Uses GetBool without a default, so an absent PluginEnabled value reads as false here,
        /// unlike PluginEnabled.
        /// </summary>
        public bool ExcelPluginEnabled
        {
            get
            {
                return GetBool("PluginEnabled");
            }
        }

        /// <summary>
        /// The Excel Installer writes the entire path to Registry,
        /// because it wants to avoid the hive redirection that happens in 64-bit environment 
        /// when code uses native registry functions.  The call below reads the actual value   
        /// 
        /// The fourth issue is that
        /// the Microsoft Excel installer registers each installed add-in in the local machine registry.
        /// Some add-in installers over-register add-ins in the client registry too and this
        /// causes the add-in app path entry to point to the installation file path associated with 
        /// the last add-in that was installed.
        /// 
        /// from:
        /// http://msdn.microsoft.com/en-us/library/bb386106.aspx
        /// 
        ///  looking for:
        ///  SOFTWARE\Microsoft\Office\Excel\Addins\MELMEFENAddin.Connect
        ///  for CUReg loadbehavior = 3 (2 is off/1 = load at user open/0 = load at computer start)
        /// </summary>
        public bool ExcelAddinEnabled
        {
            get
            {
                // Path.Combine is used only to join the registry path segments with a backslash.
                // No file-system path is involved.
                string keyName = System.IO.Path.Combine(_cuExcelAddinRegKey, PLUGIN_LOCATION_LOOKUP_CLASS);
                object myKeyValue = ReadRegistryKey(Registry.CurrentUser, keyName, "LoadBehavior");
                
                bool isEnabled = false;
                if ( myKeyValue != null )
                {
                    // Both conditions must hold. Example: LoadBehavior 3 with an add-in from
                    // _addinNames listed in Excel's disabled items gives false, and LoadBehavior 2
                    // gives false without the disabled scan running. If the value is missing,
                    // AddinsDisabled is not called either.
                    isEnabled = Convert.ToInt32(myKeyValue) == 3 && !AddinsDisabled();
                }
                return isEnabled;
            }
        }

        /// <summary>
        /// Scans the current-user DisabledItems list of every Office application in _msoAppNames,
        /// for every installation MsoInstallation reports. It returns true if any entry's path
        /// contains any name in _addinNames. Scanning does not stop at the first match.
        /// </summary>
        public static bool AddinsDisabled()
        {
            bool disabled = false;
            try
            {
                List<MsoVersion> msoVersions = MsoInstallation.KnownMsoInstallations();
                
                foreach (string msoApp in _msoAppNames)
                {
                    foreach (MsoVersion msoVersion in msoVersions)
                    {
                        // The version enum's integer value becomes the Office version folder. For
                        // a version whose integer value is 14, the path is
                        // Software\Microsoft\Office\14.0\Excel\Resiliency\DisabledItems.
                        string msoDisabledKey = @"Software\Microsoft\Office\" + ((int)msoVersion).ToString() + ".0\\" + msoApp + @"\Resiliency\DisabledItems";

                        using (RegistryKey disabledItemKey = Registry.CurrentUser.OpenSubKey(msoDisabledKey))
                        {
                            if (disabledItemKey != null)
                            {
                                string[] disabledItemValues = disabledItemKey.GetValueNames();
                                if (disabledItemValues != null)
                                {
                                    foreach (string disabledItem in disabledItemValues)
                                    {
                                        // Assumes each value is binary. A value of another type
                                        // makes this cast throw, and the catch below then reports
                                        // disabled.
                                        byte[] disabledItemObject = (byte[])disabledItemKey.GetValue(disabledItem);

                                        // Disabled item path comes after the 12-byte disabled item header
                                        if (disabledItemObject.Length > 12)
                                        {
                                            // The remainder is decoded as UTF-16 and upper-cased,
                                            // so the Contains test against the upper-case names in
                                            // _addinNames ignores case.
                                            string itemPath = System.Text.Encoding.Unicode.GetString(disabledItemObject, 12, disabledItemObject.Length - 12).ToUpper();
                                            foreach (string addinName in _addinNames)
                                            {
                                                // A substring test, so a full path ending in one of
                                                // the names matches. Values of 12 bytes or fewer are
                                                // skipped.
                                                if (itemPath.Contains(addinName))
                                                {
                                                    disabled = true;
                                                }
                                            } // foreach addinName
                                        }
                                    } // foreach disabledItems
                                }
                            } // if disabledItemKey not null
                        } // using disabledItemKey
                    } // foreach msoVersion
                } // foreach msoApp
            }
            catch (Exception)
            {
                // Any failure, including one from KnownMsoInstallations, counts as disabled.
                // ExcelAddinEnabled therefore returns false when the check cannot run.
                disabled = true;
            }
            
            return disabled;
        }

        /// <summary>
        /// Treats only a LoadBehavior of 3 as enabled. Unlike ExcelAddinEnabled, it does not
        /// consult the disabled-items list.
        /// </summary>
        public bool PowerPointAddinEnabled
        {
            get
            {                
                object myKeyValue = ReadRegistryKey(Registry.CurrentUser, _cuPowerPointAddinRegKey, "LoadBehavior");

                bool isEnabled = false;
                if (myKeyValue != null)
                {
                    isEnabled = Convert.ToInt32(myKeyValue) == 3;
                }

                return isEnabled;
            }
        }

        /// <summary>
        /// GetBool without a default, so a missing value is false. PluginEnabled with PluginType
        /// PowerPoint reads the same value but defaults to true.
        /// </summary>
        public bool PowerPointPluginEnabled
        {
            get
            {
                return GetBool("PowerPointPluginEnabled");
            }
        }

        /// <summary>
        /// Reads the same WordPluginEnabled value as PluginEnabled does for Word, but a missing
        /// value is false here and true there.
        /// </summary>
        public bool WordPluginEnabled
        {
            get
            {
                return GetBool("WordPluginEnabled");
            }
        }

        /// <summary>
        /// The following properties are true in case the settings are not found and they are false when the setting's value is 0.
        /// </summary>
        public bool OutlookPluginEnabled
        {
            get
            {
                return GetOrDefaultBool("OutlookPluginEnabled", true);
            }
        }

        public bool PowerPointFeatures
        {
            get
            {
                return GetOrDefaultBool("PowerPointFeatures", true);
            }
        }

        public bool WordFeatures
        {
            get
            {
                return GetOrDefaultBool("WordFeatures", true);
            }
        }

        public bool PresCenterFeatures
        {
            get
            {
                // True unless both PowerPointFeatures and WordFeatures are explicitly off. When
                // both values are absent, the result is true.
                return this.PowerPointFeatures || this.WordFeatures;
            }
        }

        /// <summary>
        /// The registry value name is ExcelOnOpenDisabled, which differs from the property name.
        /// </summary>
        public bool ExcelOnOpenHandlerDisabled
        {
            get
            {
                return GetOrDefaultBool("ExcelOnOpenDisabled", false);
            }
        }
        public bool DisableExcelPrompts
        {
            get
            {
                return GetOrDefaultBool("DisableExcelPrompts", false);
            }
        }

        /// <summary>
        /// Reads the same value as ExcelInteraction, but as a bool that defaults to true when the
        /// value is absent.
        /// </summary>
        public bool ExcelInterationLockEnabled
        {
            get
            {
                return GetOrDefaultBool("ExcelInteractionLockEnabled", true);
            }
        }

        public bool PowerPointOnOpenHandlerDisabled
        {
            get
            {
                return GetOrDefaultBool("PowerPointOnOpenDisabled", false);
            }
        }
        
        public bool WordOnOpenHandlerEnabled
        {
            get
            {
                //only enabled by default
                return GetOrDefaultBool("WordOnOpenEnabled", true);
            }
        }

        public bool WordTableCorruptedPromptEnbled
        {
            get
            {
                // Reads the value named WordTableCorruptedPromptEnbled, spelled as the property
                // is. A missing value counts as enabled.
                return GetOrDefaultBool("WordTableCorruptedPromptEnbled", true);
            }
        }

        public bool EditDataWarningDisabled
        {
            get
            {
                // The value name is all lower case. Registry value names are matched without
                // regard to case.
                return GetOrDefaultBool("editdatawarningdisabled", false);
            }
        }

        public int UserDefaultGroupId
        {
            get
            {
                int defaultGroupId = 0;
                // A missing value gives 0, and a non-numeric string value throws from
                // Convert.ToInt32.
                defaultGroupId = GetOrDefaultInt("UserDefaultGroupId", 0);

                return defaultGroupId;
            }
        }

        public int UseUncPaths
        {
            get 
            {
                // Returned as an int, not a bool. Any stored integer is passed through unchanged.
                return GetOrDefaultInt("UseUncPaths", 0);
            }
        }

        public bool InsertNamedRangeEnabled
        {
            get
            {
                return GetOrDefaultBool("InsertNamedRangeEnabled", false);
            }
        }

        /// <summary>
        /// The default is DateTime.MinValue turned into a string in the current culture and parsed
        /// back. A stored string that DateTime.Parse cannot read throws FormatException here,
        /// unlike NextNotification, which catches it.
        /// </summary>
        public DateTime LastTemplateNotification
        {
            get
            {
                string key = "LastTemplateNotification";
                DateTime defaultValue = DateTime.MinValue;
                return DateTime.Parse(GetOrDefaultString(key, defaultValue.ToString()));
            }
        }

        public bool IsTemplateNotificationEnabled
        {
            get
            {
                // Convert.ToBoolean accepts only "True" or "False" in any case, with surrounding
                // whitespace allowed. A stored "1" throws FormatException, although GetBool would
                // read it as true.
                return Convert.ToBoolean(GetOrDefaultString("IsTemplateNotificationEnabled", true.ToString()));
            }
        }

        public Version Version
        {
            // The version of the assembly that contains this class, not of the calling add-in.
            get { return typeof(LanbeLioRegistrySettings).Assembly.GetName().Version; }
        }

        public string CreateStrongAssemblyName(string assembly)
        {
            return String.Format("{0}, Culture=\"\", PublicKeyToken=eeba4a15ef618cfc, Version={1}", assembly, this.Version);
        }
        
        public string UserLocalAppDataDirectory
        {
            get
            {
                // The local (non-roaming) application-data folder plus _appDataDir.
                // Directory.CreateDirectory also creates any missing parent folders, so both
                // levels of the default relative path appear on first access.
                String localAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string applicationDir = Path.Combine(localAppDataDir, _appDataDir);
                if (!Directory.Exists(applicationDir))
                {
                    Directory.CreateDirectory(applicationDir);
                }
                return applicationDir;
            }
        }

        public string UserAppDataDirectory
        {
            get
            {
                // Same as UserLocalAppDataDirectory, but under the roaming application-data
                // folder.
                String appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string applicationDir = Path.Combine(appDataDir, _appDataDir);
                if (!Directory.Exists(applicationDir))
                {
                    Directory.CreateDirectory(applicationDir);
                }
                return applicationDir;
            }
        }

        /// <summary>
        /// Nested under UserLocalAppDataDirectory, so reading this creates both folders if needed.
        /// </summary>
        public string PermanentUserData
        {
            get
            {
                // stores things like 'CustomWorkbooks'
                string permanentSettingsDir = Path.Combine(this.UserLocalAppDataDirectory, 
                                                            OFFICE_PERMANENTUSERDATALOCAL_DIR);
                if (!Directory.Exists(permanentSettingsDir))
                {
                    Directory.CreateDirectory(permanentSettingsDir);
                }
                return permanentSettingsDir;
            }
        }

        public string CustomWorkbooksdata
        {
            get
            {
                // Resolves to local app data, then _appDataDir, then PermanentUserData, then
                // CustomWorkbooks. Each level is created by the property that returns it.
                string customWorkbookDir = Path.Combine(this.PermanentUserData, 
                                                            CUSTOM_WORKBOOKS_DIR_NAME);
                if (!Directory.Exists(customWorkbookDir))
                {
                    Directory.CreateDirectory(customWorkbookDir);
                }
                return customWorkbookDir;
            }
        }

        public string ExcelDefaultTemplatePath_DefaultValue
        {
            get
            {
                // Plain concatenation. The folder is created by CustomWorkbooksdata, but the
                // template file itself is neither checked nor created.
                return this.CustomWorkbooksdata + "\\Book.xltx";
            }
        }

        public string WordDefaultTemplatePath_DefaultValue
        {
            get
            {
                // Same as the Excel default template path, but with the Word template file name.
                // Only the containing folder is ensured.
                return this.CustomWorkbooksdata + "\\Document.dotx";
            }
        }

        public string UserProfileDirectory
        {
            get
            {
                String localAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // Uses a fixed product folder directly under local app data, independent of
                // _appDataDir.
                string applicationDir = Path.Combine(localAppDataDir, "LanbeLio");
                if (!Directory.Exists(applicationDir))
                {
                    Directory.CreateDirectory(applicationDir);
                }
                return applicationDir;
            }
        }

        /// <summary>
        /// Adds a per-process folder. For a host whose process name is EXCEL, the result is the
        /// product folder, then Addins, then EXCEL. ProcessName carries no .exe extension.
        /// </summary>
        public string UserAddinsDir
        {
            get
            {
                string subDir;
                subDir = this.UserProfileDirectory;
                subDir = Path.Combine(subDir, "Addins");
                subDir = Path.Combine(subDir, this.ProcessName);
                if (!Directory.Exists(subDir))
                {
                    Directory.CreateDirectory(subDir);
                }
                return subDir;
            }
        }


        public string UserDataMetaDirectory
        {
            get
            {
                // All folders built from META_DATA_DIR_NAME nest under this one, so reading any of
                // them creates MetaData first.
                string metaDataDir = Path.Combine(this.UserLocalAppDataDirectory, META_DATA_DIR_NAME);
                if (!Directory.Exists(metaDataDir))
                {
                    Directory.CreateDirectory(metaDataDir);
                }
                return metaDataDir;
            }
        }

        public string UserDataTempChartTemplatesDirectory
        {
            get
            {
                string TempChartTemplatesDir = Path.Combine(this.UserLocalAppDataDirectory, TEMP_CHART_TEMPLATES_DIR_NAME);
                if (!Directory.Exists(TempChartTemplatesDir))
                {
                    Directory.CreateDirectory(TempChartTemplatesDir);
                }
                return TempChartTemplatesDir;
            }
        }

        /// <summary>
        /// Unlike most neighbouring properties, this one does not create the Settings folder. Only
        /// its parent is ensured, through UserLocalAppDataDirectory.
        /// </summary>
        public string UserLocalDataSettingsDirectory
        {
            get
            {
                string localSettingsDir = Path.Combine(this.UserLocalAppDataDirectory, SETTINGS_DIR_NAME);
                return localSettingsDir;
            }
        }

        /// <summary>
        /// Likewise, Settings under the roaming folder is not created, but the roaming parent is.
        /// </summary>
        public string UserDataSettingsDirectory
        {
            get
            {
                string settingsDir = Path.Combine(UserAppDataDirectory, SETTINGS_DIR_NAME);
                return settingsDir;
            }
        }

        public string RecentlyUsedDirectory
        {
            get
            {
                string recentlyusedDir = Path.Combine(UserAppDataDirectory, "RecentlyUsed");
                if (!Directory.Exists(recentlyusedDir))
                {
                    Directory.CreateDirectory(recentlyusedDir);
                }
                return recentlyusedDir;
            }
        }

        public string UserDataLogsDirectory
        {
            get
            {
                string logsDir = Path.Combine(UserLocalAppDataDirectory, "Logs");
                if (!Directory.Exists(logsDir))
                {
                    Directory.CreateDirectory(logsDir);
                }
                return logsDir;
            }
        }

        public string ContentLibraryDirectory
        {
            get
            {
                // ContentLibrary2 sits under MetaData, separate from the ContentLibrary folders
                // under PermanentUserData.
                string contentLibraryDir = Path.Combine(UserDataMetaDirectory, "ContentLibrary2");
                if (!Directory.Exists(contentLibraryDir))
                {
                    Directory.CreateDirectory(contentLibraryDir);
                }
                return contentLibraryDir;
            }
        }

        public string UserDataCacheDirectory
        {
            get
            {
                string cacheDir = Path.Combine(UserLocalAppDataDirectory, "CacheData");
                if (!Directory.Exists(cacheDir))
                {
                    Directory.CreateDirectory(cacheDir);
                }
                return cacheDir;
            }
        }
        
        public string UserContentLibraryCacheDirectory
        {
            get
            {
                // Resolves to PermanentUserData, then ContentLibrary, then ContentLibraryCache.
                // Every level is created on the way.
                string cacheCsDir = Path.Combine(LocalContentLibraryCache, "ContentLibraryCache");
                if (!Directory.Exists(cacheCsDir))
                {
                    Directory.CreateDirectory(cacheCsDir);
                }
                return cacheCsDir;
            }              
        }

        public string LocalContentLibraryCache
        {
            get 
            {
                string contentLibraryCacheDir = Path.Combine(this.PermanentUserData, CONTENT_LIBRARY_DIR_NAME);
                if (!Directory.Exists(contentLibraryCacheDir))
                {
                    Directory.CreateDirectory(contentLibraryCacheDir);
                }
                return contentLibraryCacheDir;
            }
        }

        public string CachedLocalContentLibraryFavoritesDirectory
        {
            get 
            {
                // Joins CONTENT_LIBRARY_DIR_NAME onto a path that already ends in it, giving
                // ContentLibrary\ContentLibrary under PermanentUserData.
                string cachedCL2FavoritesDir = Path.Combine(this.LocalContentLibraryCache, CONTENT_LIBRARY_DIR_NAME);
                if (!Directory.Exists(cachedCL2FavoritesDir))
                {
                    Directory.CreateDirectory(cachedCL2FavoritesDir);
                }
                return cachedCL2FavoritesDir;
            }
        }

        public string CustomWorkbookSourceDirectory
        {
            get
            {
                // Nothing is created here. If InstallPath is missing it is an empty string, and
                // the result is the relative path "Templates".
                return Path.Combine(InstallPath, "Templates");
            }
        }


        public string FormulaBuilderDirectory
        {
            get
            {
                // Lives under MetaData, and the folder is created on first access.
                string formulaBuilderDir = Path.Combine(UserDataMetaDirectory, FORMULA_BUIDLER_DIR_NAME);
                if (!Directory.Exists(formulaBuilderDir))
                {
                    Directory.CreateDirectory(formulaBuilderDir);
                }
                return formulaBuilderDir;
            }
        }

        public string ChartBuilderRefDataDirectory
        {
            get
            {
                string chartBuilderDir = Path.Combine(UserDataMetaDirectory, CHART_BUIDLER_DIR_NAME);
                if (!Directory.Exists(chartBuilderDir))
                {
                    Directory.CreateDirectory(chartBuilderDir);
                }
                return chartBuilderDir;
            }
        }

        public string MetricTreesRefDataDirectory
        {
            get
            {
                // Nested inside the ChartBuilder folder, so reading this ensures MetaData,
                // ChartBuilder and MetricTrees in turn.
                string metricTreesDir = Path.Combine(ChartBuilderRefDataDirectory, METRIC_TREES_DIR_NAME);
                if (!Directory.Exists(metricTreesDir))
                {
                    Directory.CreateDirectory(metricTreesDir);
                }
                return metricTreesDir;
            }
        }

        public string TempFileDir
        {
            get 
            {
                // After the first call, the cached static path is returned without checking the
                // disk. A folder deleted later is not recreated by this getter.
                if(_tempFileDir != null) 
                    return _tempFileDir;

                _tempFileDir = Path.Combine(UserLocalAppDataDirectory, TEMP_IMAGE_DIR_NAME);
                if (!Directory.Exists(_tempFileDir))
                    Directory.CreateDirectory(_tempFileDir);

                return _tempFileDir;
            } 
        }

        public string ProcessName
        {
            // Queries the current process on every access. The name carries no extension.
            get { return Process.GetCurrentProcess().ProcessName; }
        }


        public System.DateTime FormulasDate
        {
            get
            {
                try
                {
                    string path = Path.Combine(UserDataMetaDirectory, MERGED_FORMULAS_XML_NAME);
                    // For a file that does not exist, File.GetLastWriteTime returns a fixed
                    // placeholder time rather than throwing. The catch covers other failures, such
                    // as creating the MetaData folder.
                    return File.GetLastWriteTime(path);
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }
            }
        }

        public string FormulaDateString
        {
            get
            {
                // Formatted with the current culture's default date and time pattern.
                return FormulasDate.ToString();
            }
        }

        public string InstallPath
        {
            get
            {
                // The only getter in this class that reads the local-machine hive. A missing value
                // yields an empty string.
                return GetString(INSTALL_PATH_KEYVALUE_NAME, Registry.LocalMachine);
            }
        }


        public System.DateTime NextNotification
        {
            get
            {


                // The default is one second before now, so a missing value or one that cannot be
                // parsed always yields a time already in the past.
                string valueName = "NextNotification";
                string storedTime;
                DateTime defaultTime = DateTime.Now;
                defaultTime = defaultTime.AddSeconds(-1);
                storedTime = GetOrDefaultString(valueName, defaultTime.ToString());

                DateTime result;
                try
                {
                    // Only FormatException is caught. A stored string is parsed in the current
                    // culture, and a DWORD value becomes its decimal text and then falls back to
                    // the default.
                    result = DateTime.Parse(storedTime);
                }
                catch (FormatException)
                {
                    DateTime time = DateTime.Now.AddSeconds(-1);
                    result = time;
                }
                return result;
            }
        }

        public int RTDThrottleInterval
        {
            get 
            {
                // A missing value gives 100. The unit is not stated in this code.
                return GetOrDefaultInt("RTDThrottleInterval", 100);
            }
        }

        public int CompressionFormat
        {
            get
            {
                return GetOrDefaultInt("CompressionFormat", 0);
            }
        }

        public int DefaultConnectionLimit
        {
            get
            {
                // Zero or negative values are replaced. A stored -5 gives 200, a stored 50 gives
                // 50, and a missing value gives 200.
                int limit = GetOrDefaultInt("DefaultConnectionLimit", 200);
                if (limit <= 0)
                {
                    limit = 200;
                }
                return limit;
            }
        }

        public int PropDataUploadMax
        {
            get
            {
                // A missing value gives 10000. Stored values are passed through without a range
                // check.
                return GetOrDefaultInt("PropDataUploadMax", 10000);
            }
        }

        //This is a flag that determines if the user has already migrated their templates from the old location to the new location.
        //Used to make sure we dont overwrite excel book.xltx with what ever the user has chosen in the Save As dialog.
        public bool TemplatesMigrated
        {
            get
            {
                // A missing value reads as false, meaning not yet migrated.
                return GetBool("TemplatesMigrated"); 
            }
        }

        public bool PerformanceTestingEnabled
        {
            get
            {
                return GetBool("PerformanceTestingEnabled");
            }
        }

        public bool DontSaveSettingsOnServer
        {
            get
            {
                return GetOrDefaultBool("DontSaveSettingsOnServer", false);
            }
        }

        /// <summary>
        /// This and the next two auto-properties are held only in memory on the instance. They are
        /// never read from or written to the registry.
        /// </summary>
        public string ExcelReleaseId
        {
            get;
            set;
        }

        public string LatestVersion
        {
            get;
            set;
        }

        /// <summary>
        /// The property shares its name with its type, MsoVersion. Inside the class, the name
        /// refers to the property where a value is expected.
        /// </summary>
        public MsoVersion MsoVersion
        {
            get;
            set;
        }

        public string RealTimeAuthHost
        {
            get
            {
                // A missing value yields the fixed default host string.
                return GetOrDefaultString("RealTimeAuthHost","realtime.vendor.example");
            }
        }

        public string RealTimeRoot
        {
            get
            {
                return GetOrDefaultString("RealTimeRoot", "realtime.vendor.example");
            }
        }

        /// <summary>
        ///  This setting indicates whether a number of server calls should not be made
        ///  when a user copies, because this often results in the copy process being
        ///  kicked-out when it fails.  It also should speed up the copying
        /// </summary>
        public bool SpeedUpCopyWithLinkColoring
        {
            get
            {
                // A missing value counts as enabled. A stored 0 or false disables the behaviour.
                return GetOrDefaultBool("speedUpCopyWithLinkColoring", true);
            }
        }

        #region Registry Code

        /// <summary>
        /// Reads the value once just to test presence, then reads it again through GetBool. A value
        /// present but empty is therefore false, not the default.
        /// </summary>
        public bool GetOrDefaultBool(string name, bool @default)
        {            
            object s = ReadRegistryKey(Registry.CurrentUser,
                                      _cuMelmefenPluginRegKey,
                                      name);
            if (s == null)
                return @default;

            return GetBool(name);
        }

        /// <summary>
        /// Takes a value name, not a value. A string that parses as an integer is true when
        /// non-zero, so "2" and "-1" give true. Otherwise the string must equal one of the accepted
        /// words, ignoring case. Missing or unrecognized text is false.
        /// </summary>
        private bool GetBool(string value)
        {
            int intValue = 0;
            if (!Int32.TryParse(GetString(value), out intValue))
            {
                // check to see if the  rule is true
                string upperValue = GetString(value).ToUpper();
                if ((upperValue == "TRUE") || (upperValue == "VRAI") || (upperValue == "WAHR") ||
                     (upperValue == "VERDADERO") || (upperValue == "VERO"))
                {
                    intValue = 1;
                }
            }

            if (intValue == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Convert.ToInt32 handles a DWORD directly and a numeric string such as "12". Non-numeric
        /// text throws FormatException, and a QWORD beyond int range throws OverflowException.
        /// Neither is caught here.
        /// </summary>
        public int GetOrDefaultInt(string name, Int32 @default)
        {
            object s = ReadRegistryKey(Registry.CurrentUser,
                                      _cuMelmefenPluginRegKey,
                                      name);
            if (s == null)
                return @default;

            return System.Convert.ToInt32(s);
        }

        /// <summary>
        /// topKey is compared by reference with Registry.LocalMachine. Any other key, such as
        /// Registry.Users, is read from the current-user hive. A present value is returned through
        /// ToString, so a DWORD 5 becomes "5".
        /// </summary>
        public string GetOrDefaultString(string name, string @default,
                                         RegistryKey topKey)
        {
            object s = null;
            if (topKey == Registry.LocalMachine)
            {
                s = ReadRegistryKey(Registry.LocalMachine,
                                          _hklmMelmefenPluginRegKey,
                                          name);
            }
            else
            {
                s = ReadRegistryKey(Registry.CurrentUser,
                                          _cuMelmefenPluginRegKey,
                                          name);
            }

            if (s == null)
                return @default;

            return s.ToString();
        }

        public string GetOrDefaultString(string value, string @default)
        {
            return GetOrDefaultString(value, @default, Registry.CurrentUser);
        }

        /// <summary>
        /// Yields an empty string, never null, when the value or key is missing, which the proxy
        /// and FormSticky getters rely on.
        /// </summary>
        private string GetString(string value)
        {
            return GetOrDefaultString(value, String.Empty);
        }

        private string GetString(string value, RegistryKey baseKey)
        {
            if (baseKey == Registry.LocalMachine)
            {
                // Only the local-machine and current-user roots are supported. Any other base key
                // falls through to the current-user read below.
                return GetOrDefaultString(value, String.Empty, 
                                            Registry.LocalMachine);
            }

                return GetOrDefaultString(value, String.Empty, 
                                            Registry.CurrentUser);
        }

        /// <summary>
        /// Opens the subkey read-only and returns the raw value object: int for DWORD, string for
        /// string values, byte[] for binary. It returns null when either the subkey or the value is
        /// missing.
        /// </summary>
        public object ReadRegistryKey(RegistryKey baseKey,
                                      string subKey,
                                      string name)
        {
            object s = null;
            using (RegistryKey keyDir = baseKey.OpenSubKey(subKey))
            {
                if (keyDir != null)
                {
                    s = keyDir.GetValue(name);
                    keyDir.Close();
                }
            }
            return s;
        }

        /// <summary>
        /// Reads the registry 'last written' timestamp on the melmefen_plugin key
        /// NOTE -- New code must have this permission to work under UAC 
        /// RegistryPermission  FullControl 
        /// </summary>
        public DateTime GetRegistryKeyLastWriteTime()
        {
            int flags = 1; // KEY_QUERY_VALUE
            
            // Stays 0 if the key cannot be opened. The method then returns the FILETIME origin
            // rather than throwing.
            long lastWriteTimeValue = 0;

            UIntPtr hKeyValue;
            StringBuilder className = new StringBuilder(256);
            uint nLocalClassNameSize = 10; // size for the class name

            // The managed RegistryKey class exposes no last-write time, so the key is opened
            // natively, with only query-value access.
            int nResult = UnsafeNativeMethods.RegOpenKeyEx(HKEY_CURRENT_USER, 
                                                            _cuMelmefenPluginRegKey, 
                                                            0, 
                                                            flags, 
                                                            out hKeyValue);

            if (nResult == (int)UnsafeNativeMethods.Result.ERROR_SUCCESS)
            {
                // Only the class-name buffer and the last-write time are requested. Every null
                // pointer argument tells the API to skip that item.
                nResult = UnsafeNativeMethods.RegQueryInfoKey(hKeyValue,
                                                            className,
                                                            ref nLocalClassNameSize,
                                                            IntPtr.Zero,	// specifies the number of SubKeys 
                                                            IntPtr.Zero,	// specifies the number of consecutive 
                                                                            // bytes required for the longest subkey name.
                                                            IntPtr.Zero,	// specifies the number of SubKeys
                                                            IntPtr.Zero,	// specifies the length of the longest name of the value  
                                                            IntPtr.Zero,	// specifies the length of the 
                                                                            // longest value data of any value 
                                                            IntPtr.Zero,	// specifies the count of the number of value keys
                                                            IntPtr.Zero,	// specifies the length of the 
                                                                            // security descriptor for registry entry 
                                                            IntPtr.Zero, 
                                                            out lastWriteTimeValue);

                // The handle opened by RegOpenKeyEx is released here, and only when the open
                // succeeded.
                UnsafeNativeMethods.RegCloseKey(hKeyValue);
            }

            // The FILETIME counts 100-nanosecond ticks in UTC, so the result has DateTimeKind.Utc
            // and callers must convert it for local display.
            return DateTime.FromFileTimeUtc(lastWriteTimeValue);
        }

        /// <summary>
        /// Returns the fallback only when the named value is empty and ProxyEnable is on. Example:
        /// an empty value with ProxyEnable on returns property7_8, and with it off returns "".
        /// </summary>
        private string GetProxyValue(string registryName, string property7_8)
        {
            string value = string.Empty;
            value = GetString(registryName);
            if ( string.IsNullOrEmpty(value) && ProxyEnable )
            {
                return property7_8;
            }
            return value;
        }

        /// <summary>
        /// Base64-decodes the text, decrypts it with RijndaelManaged's default CBC mode and PKCS7
        /// padding, and reads the result as UTF-8. Invalid Base64 throws FormatException, and a
        /// padding mismatch throws CryptographicException. Neither is caught, so both reach callers
        /// of the proxy password getters.
        /// </summary>
        private string Decrypt(string cipherText) 
        {
            if( string.IsNullOrEmpty(cipherText) )
            {
                throw new ArgumentNullException("Cannot decrypt null or empty strings.");
            }

            RijndaelManaged rijAlg = null;
            string plaintext = null;
            try
            {
                rijAlg = new RijndaelManaged();
                rijAlg.Key = KEY;
                rijAlg.IV = IV;

                // The key and IV are passed explicitly, so the transform uses KEY and IV exactly
                // as assigned above.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csEncrypt, System.Text.Encoding.UTF8))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                if (rijAlg != null)
                {
                    // Releases the algorithm's resources even when decryption throws.
                    rijAlg.Clear();
                }
            }

            return plaintext;
        }

        #endregion
    }
}
