using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities.Enums;
using Newtonsoft.Json;
using System.IO;

namespace FENDALIO.Utilities.Helper
{
    public sealed class RegistryOfficeSettings
    {
        #region Private Constants
        /// <summary>
        /// Marker value in DynamicSetting.KeyType that means "subkey" rather than a value kind. It
        /// must not collide with any RegistryValueKind value used for values.
        /// </summary>
        private const int REG_KEY = 11;
        #endregion

        #region Private Fields
        private static RegistryOfficeSettings _default;
        private static string _appDataKey = @"Software\ValvaLor\ObleVia";
        private static string _appDataDir = @"LanbeLio\Office Plug-in";

        private string _cuMelmefenPluginRegKey;
        private string _hklmMelmefenPluginRegKey;
        private string _cuExcelAddinRegKey;
        private string _cuPowerPointAddinRegKey;

        private static object _lock = new object();
        #endregion

        /// <summary>
        /// Sets the root registry key.  Must be called before logging in.
        /// </summary>
        /// <param name="fullKey">The full key.</param>
        public static void SetRegistryKey(string fullKey)
        {
            // Only the path string changes here. The singleton rebuilds its cached subkey paths so
            // that later reads and writes go to the new key. If this runs after settings have been
            // read, the earlier values stay under the old key.
            _appDataKey = fullKey;
            if (_default != null) _default.Refresh();
        }

        /// <summary>
        /// Sets the app data directory.
        /// </summary>
        /// <param name="dir">The dir.</param>
        public static void SetAppDataDir(string dir)
        {
            // This is not applied retroactively. Directory properties combine _appDataDir on every
            // call, so only paths built afterwards use the new folder, and folders already created
            // under the old name remain.
            _appDataDir = dir;
        }

        public static RegistryOfficeSettings Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        /// <summary>
        /// Double-checked lock. The outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both saw null from each building an instance.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_lock)
                {
                    if (_default == null)
                    {
                        var ros = new RegistryOfficeSettings();
                        // The barrier keeps the constructor's writes, such as ExcelReleaseId and
                        // the cached key paths, from being reordered after the publish to
                        // _default. Without it, a thread taking the unlocked fast path could see a
                        // half-built object.
                        Thread.MemoryBarrier();
                        _default = ros;
                    }
                }
            }
        }

        public Enums.OfficeApplicationId PluginType { get; set; }

        /// <summary>
        /// flag to enable login to local repository
        /// </summary>
        public bool UseLocalContentLibrary2Settings
        {
            get
            {
                return GetOrDefaultBool("UseLocalContentLibrary2Settings", false);
            }
            set
            {
                SetBool("UseLocalContentLibrary2Settings", value);
            }
        }

        /// <summary>
        /// flag to enable content library 2 customization
        /// </summary>
        public bool EnableLibraryLocal
        {
            get
            {
                return GetOrDefaultBool("EnableLibraryLocal", false);
            }
            set
            {
                SetBool("EnableLibraryLocal", value);
            }
        }

        public string SQLServerUserName
        {
            get
            {
                return GetString("SQLServerUserName");
            }
            set
            {
                Save("SQLServerUserName", value);
            }
        }

        public string SQLServerPassword
        {
            get
            {
                return GetString("SQLServerPassword");
            }
            set
            {
                Save("SQLServerPassword", value);
            }
        }

        public string SQLServerConnectionString
        {
            get
            {
                return GetString("SQLServerConnectionString");
            }
            set
            {
                Save("SQLServerConnectionString", value);
            }
        }

        /// <summary>
        /// last used Local Repository platform
        /// </summary>
        public string LastCL2Platform
        {
            get
            {
                return GetString("LastCL2Platform");
            }
            set
            {
                Save("LastCL2Platform", value);
            }
        }

        /// <summary>
        /// last used Local Repository connection string
        /// </summary>
        public string LastCL2ConnectionString
        {
            get
            {
                return GetString("LastCL2ConnectionString");
            }
            set
            {
                Save("LastCL2ConnectionString", value);
            }
        }

        /// <summary>
        /// last used Local Repository user
        /// </summary>
        public string LastCL2User
        {
            get
            {
                return GetString("LastCL2User");
            }
            set
            {
                Save("LastCL2User", value);
            }
        }

        /// <summary>
        /// last used LocalRepository SQL Server Username
        /// </summary>
        public string LastSQLServerUserName
        {
            get
            {
                return GetString("LastSQLServerUserName");
            }
            set
            {
                Save("LastSQLServerUserName", value);
            }
        }

        /// <summary>
        /// last used LocalRepository SqlServer password
        /// </summary>
        public string LastSqlServerPassword
        {
            get
            {
                return GetString("LastSqlServerPassword");
            }
            set
            {
                Save("LastSqlServerPassword", value);
            }
        }

        /// <summary>
        /// last used LocalRepository SQLServer data source
        /// </summary>
        public string LastSqlServerDataSource
        {
            get
            {
                return GetString("LastSqlServerDataSource");
            }
            set
            {
                Save("LastSqlServerDataSource", value);
            }
        }

        /// <summary>
        /// flag to questions cl2 prerequisite is installed
        /// </summary>
        public bool IsPrerequisiteInstalled
        {
            get
            {
                return GetOrDefaultBool("IsPrerequisiteInstalled", false);
            }
            set
            {
                SetBool("IsPrerequisiteInstalled", value);
            }
        }

        /// <summary>
        /// true iff the DebugSoap flag is true.
        /// </summary>
        public bool DebugSoap
        {
            get
            {
                return GetBool("debugsoap");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is log4 net debug logging on].
        /// </summary>
        /// <value><c>true</c> if [is log4 net debug logging on]; otherwise, <c>false</c>.</value>
        public bool IsLog4NetDebugLoggingOn
        {
            get
            {
                return GetBool("DebugLog");
            }
        }

        /// <summary>
        /// true iff the CommLog flag is true.
        /// </summary>
        public bool CommLog
        {
            get
            {
                return GetBool("CommLog");
            }
        }

        /// <summary>
        /// the TraceLog level.
        /// </summary>
        public int TraceLog
        {
            get
            {
                return GetOrDefaultInt("TraceLog", 0);
            }
        }

        /// <summary>
        /// The RetryCopyMax
        /// </summary>
        public int RetryCopyMax
        {
            get
            {
                // Zero and negative stored values fall back to 5, so callers always get at least
                // one attempt.
                var val = GetOrDefaultInt("RetryCopyMax", 5);
                if (val < 1)
                {
                    val = 5;
                }
                return val;
            }
        }

        /// <summary>
        /// always 1: command bars are created for automation.
        /// </summary>
        public int CreateCommandBarsForAutomation
        {
            get
            {
                /// always on for simplication
                return 1;
            }
        }

        /// <summary>
        /// flag to indicate if the user has opened the plugin for the very first time
        /// </summary>
        public bool IsFirstLogin
        {
            get
            {
                return GetOrDefaultBool("firstlogin", true);
            }
            set
            {
                SetBool("firstlogin", value);
            }
        }

        /// <summary>
        /// user name of the user of a particular session
        /// </summary>
        public string Username
        {
            get
            {
                return GetString("username");
            }
            set
            {
                Save("username", value);
            }
        }

        /// <summary>
        /// Password of the user of a particular session in encrypted format
        /// </summary>
        public String EncryptedPassword
        {
            get { return GetString("password"); }
        }

        /// <summary>
        /// Password of the user of a particular session
        /// </summary>
        public String Password
        {
            get { return GetString("password"); }
            set { Save("password", value); }
        }

        /// <summary>
        /// Length of the Encrypted password
        /// </summary>
        public int PasswordLen
        {
            get { return GetOrDefaultInt("passln", 0); }
            set { Save("passln", value); }
        }

        /// <summary>
        /// AutoLoginOnFail
        /// </summary>
        public bool AutoLoginOnFail
        {
            get { return GetOrDefaultBool("AutoLoginOnFail", true); }
            set { SetBool("AutoLoginOnFail", value); }
        }

        /// <summary>
        /// gets or sets the xml root
        /// </summary>
        public string XMLRoot
        {
            // The first read stores this default, so a later change to the default in code does
            // not reach users who already have the value.
            get { return GetOrDefaultString("XML_ROOT", "marketplatform.example"); }
            set { Save("XML_ROOT", value); }
        }

        /// <summary>
        /// gets or sets the last used xml root
        /// </summary>
        public string LastUsedXMLRoot
        {
            // The default is a single space, not empty, so that GetOrDefaultString saves it. An
            // empty default would never be written.
            get { return GetOrDefaultString("LAST_USED_XML_ROOT", " "); }
            set { Save("LAST_USED_XML_ROOT", value); }
        }

        public bool NoXmlOverwrite
        {
            get { return GetOrDefaultBool("NoXmlOverwrite", false); }
            set { Save("NoXmlOverwrite", value); }
        }

        /// <summary>
        /// gets or sets the url root.
        /// </summary>
        public string URLRoot
        {
            get { return GetOrDefaultString("URL_ROOT", "marketplatform.example"); }
            set { Save("URL_ROOT", value); }
        }

        /// <summary>
        /// Toolbar position
        /// </summary>
        public int ToolbarLeft
        {
            get { return GetOrDefaultInt("ToolbarLeft", 0); }
            set { Save("ToolbarLeft", value); }
        }
        public int ToolbarTop
        {
            get { return GetOrDefaultInt("ToolbarTop", 0); }
            set { Save("ToolbarTop", value); }
        }
        public int ToolbarPosition
        {
            // The default is msoBarTop, stored as its integer 1.
            get { return GetOrDefaultInt("ToolbarPosition", (int)MsoBarPosition.msoBarTop); }
            set { Save("ToolbarPosition", value); }
        }
        public int ToolBarRowIndex
        {
            get { return GetOrDefaultInt("ToolBarRowIndex", 26); }
            set { Save("ToolBarRowIndex", value); }
        }

        /// <summary>
        /// Flag to determine the toolBar is sticky or not
        /// </summary>
        public string FormSticky
        {
            // Any value other than "true" or "false", ignoring case, is reduced to "". Callers get
            // one of three strings, and "" means unset.
            get
            {
                string sticky;
                string strSticky = GetString("FormSticky");
                if (string.IsNullOrEmpty(strSticky))
                {
                    sticky = "";
                }
                else if (strSticky.ToLower().Equals("true"))
                {
                    sticky = "true";
                }
                else if (strSticky.ToLower().Equals("false"))
                {
                    sticky = "false";
                }
                else
                {
                    sticky = "";
                }

                return sticky;
            }
        }

        #region HTTP Proxy settings

        /// <summary>
        /// proxy status.  indicates which option has been selected by the user
        /// </summary>
        public ProxyStatusCode ProxyStatusHttp
        {
            // Goes through the integer's string form, so a stored number outside ProxyStatusCode
            // still parses to an unnamed enum value instead of failing.
            get { return (ProxyStatusCode)Enum.Parse(typeof(ProxyStatusCode), GetOrDefaultInt("proxyStatusHttp", 0).ToString()); }
            set { Save("proxyStatusHttp", Convert.ToInt32(value)); }
        }

        /// <summary>
        /// proxy host for http
        /// </summary>
        public string ProxyHostHttp
        {
            get { return GetString("proxyServerHttp"); }
            set { Save("proxyServerHttp", value); }
        }

        /// <summary>
        /// proxy port for http
        /// </summary>
        public string ProxyPortHttp
        {
            get { return GetString("proxyPortHttp"); }
            set { Save("proxyPortHttp", value); }
        }

        /// <summary>
        /// proxy username for http
        /// </summary>
        public string ProxyUsernameHttp
        {
            get { return GetString("proxyUsernameHttp"); }
            set { Save("proxyUsernameHttp", value); }
        }

        /// <summary>
        /// proxy password for http.
        /// </summary>
        public string ProxyPasswordHttp
        {
            get
            {
                // An empty stored value is returned as "" without decrypting. Only non-empty data
                // goes through EncryptDecrypt, so the registry holds ciphertext or nothing.
                string val = GetString("proxyPasswordHttp");
                if (val == null || val == string.Empty)
                {
                    return "";
                }
                else
                {
                    return EncryptDecrypt.Decrypt(val);
                }
            }
            set
            {
                // Null and empty both store "", which the getter reads back as "".
                if (value == null || value == string.Empty)
                {
                    Save("proxyPasswordHttp", "");
                }
                else
                {
                    Save("proxyPasswordHttp", EncryptDecrypt.Encrypt(value));
                }
            }
        }

        /// <summary>
        /// proxy domain for http
        /// </summary>
        public string ProxyDomainHttp
        {
            get { return GetString("proxyDomainHttp"); }
            set { Save("proxyDomainHttp", value); }
        }
        #endregion

        #region HTTPS Proxy settings

        /// <summary>
        /// proxy status https.  indicates which option has been selected by the user
        /// </summary>
        public ProxyStatusCode ProxyStatusSsl
        {
            // The default depends on PluginType. Outlook falls back to the IE settings and every
            // other host to the HTTP proxy choice. The first read stores that default for the host
            // that made it.
            get { return (ProxyStatusCode)Enum.Parse(typeof(ProxyStatusCode), GetOrDefaultInt("proxyStatusSsl", (int)DefaultProxyStatusSsl).ToString()); }
            set { Save("proxyStatusSsl", Convert.ToInt32(value)); }
        }

        /// <summary>
        /// default https proxy setting, dependent on whether we are Outlook or not
        /// </summary>
        private ProxyStatusCode DefaultProxyStatusSsl
        {
            get
            {
                switch (this.PluginType)
                {
                    case OfficeApplicationId.Outlook:
                        return ProxyStatusCode.UseIESettings;
                    default:
                        return ProxyStatusCode.UseHttp;
                }
            }
        }

        /// <summary>
        /// proxy host https
        /// </summary>
        public string ProxyHostSsl
        {
            get { return GetString("proxyServerSsl"); }
            set { Save("proxyServerSsl", value); }
        }

        /// <summary>
        /// proxy port https
        /// </summary>
        public string ProxyPortSsl
        {
            get { return GetString("proxyPortSsl"); }
            set { Save("proxyPortSsl", value); }
        }

        /// <summary>
        /// proxy username https
        /// </summary>
        public string ProxyUsernameSsl
        {
            get { return GetString("proxyUsernameSsl"); }
            set { Save("proxyUsernameSsl", value); }
        }

        /// <summary>
        /// proxy password https.  encrypted in the
        /// registry
        /// </summary>
        public string ProxyPasswordSsl
        {
            get
            {
                // Same rule as the HTTP password: "" means no password, anything else is stored
                // encrypted.
                string val = GetString("proxyPasswordSsl");
                if (val == null || val == string.Empty)
                {
                    return "";
                }
                else
                {
                    return EncryptDecrypt.Decrypt(val);
                }
            }
            set
            {
                if (value == null || value == string.Empty)
                {
                    Save("proxyPasswordSsl", "");
                }
                else
                {
                    Save("proxyPasswordSsl", EncryptDecrypt.Encrypt(value));
                }
            }
        }

        /// <summary>
        /// proxy domain https
        /// </summary>
        public string ProxyDomainSsl
        {
            get { return GetString("proxyDomainSsl"); }
            set { Save("proxyDomainSsl", value); }
        }
        #endregion

        #region AddIn Enabled Flags

        /// <summary>
        /// delegate used by plug-in enabled handler
        /// </summary>
        /// <param name="newState">the new state of the plugin</param>
        public delegate void PluginEnabledStateChangedHandler(bool newState);

        /// <summary>
        /// event delegate for PowerPoint plug-in
        /// </summary>
        public event PluginEnabledStateChangedHandler PowerPointPluginEnabledStateChanged;

        /// <summary>
        /// responds to a change of whether the PowerPoint plug-in is enabled or not
        /// </summary>
        /// <param name="newState">the new state of the plug-in</param>
        public void OnPowerPointPluginEnabledStateChanged(bool newState)
        {
            if (PowerPointPluginEnabledStateChanged != null)
                PowerPointPluginEnabledStateChanged(newState);
        }

        /// <summary>
        /// event delegate for Word plug-in
        /// </summary>
        public event PluginEnabledStateChangedHandler WordPluginEnabledStateChanged;

        /// <summary>
        /// responds to a change of whether the Word plug-in is enabled or not
        /// </summary>
        /// <param name="newState">the new state of the plug-in</param>
        public void OnWordPluginEnabledStateChanged(bool newState)
        {
            if (WordPluginEnabledStateChanged != null)
                WordPluginEnabledStateChanged(newState);
        }

        /// <summary>
        /// event delegate for Excel plug-in
        /// </summary>
        public event PluginEnabledStateChangedHandler ExcelPluginEnabledStateChanged;

        /// <summary>
        /// responds to a change of whether the Excel plug-in is enabled or not
        /// </summary>
        /// <param name="newState">the new state of the plug-in</param>
        public void OnExcelPluginEnabledStateChanged(bool newState)
        {
            if (ExcelPluginEnabledStateChanged != null)
                ExcelPluginEnabledStateChanged(newState);
        }

        /// <summary>
        /// event delegate for Outlook plug-in
        /// </summary>
        public event PluginEnabledStateChangedHandler OutlookPluginEnabledStateChanged;

        /// <summary>
        /// responds to a change of whether the Outlook plug-in is enabled or not
        /// </summary>
        /// <param name="newState">the new state of the plug-in</param>
        public void OnOutlookPluginEnabledStateChanged(bool newState)
        {
            if (OutlookPluginEnabledStateChanged != null)
                OutlookPluginEnabledStateChanged(newState);
        }

        /// <summary>
        /// gets or sets whether this plugin is enabled or not
        /// </summary>
        public bool PluginEnabled
        {
            // Excel keeps its flag under the unprefixed name "PluginEnabled". All four
            // applications default to enabled when no value is stored. An unset PluginType throws,
            // so PluginType must be assigned before this is used.
            get
            {
                switch (this.PluginType)
                {
                    case OfficeApplicationId.Excel:
                        return GetOrDefaultBool("PluginEnabled", true);
                    case OfficeApplicationId.PowerPoint:
                        return GetOrDefaultBool("PowerPointPluginEnabled", true);
                    case OfficeApplicationId.Word:
                        return GetOrDefaultBool("WordPluginEnabled", true);
                    case OfficeApplicationId.Outlook:
                        return OutlookPluginEnabled;
                    default:
                        throw new Exception(string.Format("RegistryOfficeSettings.PluginType[{0}] is not set, or is not of a valid type", this.PluginType));
                }
            }
            set
            {
                // The comparison reads the current state first, which may write the default.
                // Setting the same value again is a no-op, so the change events fire only on a
                // real change. The per-application setters further down raise their event on every
                // assignment.
                if (value != this.PluginEnabled)
                {
                    switch (this.PluginType)
                    {
                        case OfficeApplicationId.Excel:
                            SetBool("PluginEnabled", value);
                            OnExcelPluginEnabledStateChanged(value);
                            break;
                        case OfficeApplicationId.PowerPoint:
                            SetBool("PowerPointPluginEnabled", value);
                            OnPowerPointPluginEnabledStateChanged(value);
                            break;
                        case OfficeApplicationId.Word:
                            SetBool("WordPluginEnabled", value);
                            OnWordPluginEnabledStateChanged(value);
                            break;
                        case OfficeApplicationId.Outlook:
                            // The Outlook setter raises its own event, so no separate call is made
                            // here.
                            OutlookPluginEnabled = value;
                            break;
                        default:
                            throw new Exception(string.Format("RegistryOfficeSettings.PluginType[{0}] is not set, or is not of a valid type", this.PluginType));
                    }
                }
            }
        }

        /// <summary>
        /// gets or sets whether the excel plugin is enabled or not
        /// </summary>
        public bool ExcelPluginEnabled
        {
            // Plain GetBool with no default, so a missing value reads as false here while
            // PluginEnabled treats it as true.
            get
            {
                return GetBool("PluginEnabled");
            }
            set
            {
                SetBool("PluginEnabled", value);
                OnExcelPluginEnabledStateChanged(value);
            }
        }

        /// <summary>
        /// true indicates that the Excel Add-in is installed.
        /// </summary>
        public bool ExcelAddinEnabled
        {
            get
            {
                // The same HKCU-relative path is also tried under HKLM, covering a machine-wide
                // install. Only LoadBehavior 3, which loads at startup, counts as enabled. Any
                // other value or a missing one gives false.
                object o = ReadRegistryKey(Registry.CurrentUser, _cuExcelAddinRegKey, "LoadBehavior");

                if (o == null)
                {
                    o = ReadRegistryKey(Registry.LocalMachine, _cuExcelAddinRegKey, "LoadBehavior");
                }

                return (o != null && Convert.ToInt32(o) == 0x3);
            }
        }

        /// <summary>
        /// true indicates that the PowerPoint Add-in is installed.
        /// </summary>
        public bool PowerPointAddinEnabled
        {
            get
            {
                // Unlike the Excel check, only HKCU is read here, so a machine-wide install
                // reports false.
                object o = ReadRegistryKey(Registry.CurrentUser, _cuPowerPointAddinRegKey, "LoadBehavior");
                return (o != null && Convert.ToInt32(o) == 0x3);
            }
        }

        /// <summary>
        /// gets or sets whether the powerpoint plugin is enabled or not
        /// </summary>
        public bool PowerPointPluginEnabled
        {
            get
            {
                return GetBool("PowerPointPluginEnabled");
            }
            set
            {
                SetBool("PowerPointPluginEnabled", value);
                OnPowerPointPluginEnabledStateChanged(value);
            }
        }

        /// <summary>
        /// gets or sets whether the word plugin is enabled or not
        /// </summary>
        public bool WordPluginEnabled
        {
            get
            {
                return GetBool("WordPluginEnabled");
            }
            set
            {
                SetBool("WordPluginEnabled", value);
                OnWordPluginEnabledStateChanged(value);
            }
        }

        /// <summary>
        /// gets or sets whether the Outlook plugin is enabled or not
        /// </summary>
        public bool OutlookPluginEnabled
        {
            get
            {
                return GetOrDefaultBool("OutlookPluginEnabled", true);
            }
            set
            {
                SetBool("OutlookPluginEnabled", value);
                OnOutlookPluginEnabledStateChanged(value);
            }
        }

        /// <summary>
        /// flag that indicates whether PowerPoint features are to be enabled or not
        /// </summary>
        public bool PowerPointFeatures
        {
            get
            {
                return GetOrDefaultBool("PowerPointFeatures", true);
            }
        }

        /// <summary>
        /// flag whether word features are enabled or not
        /// </summary>
        public bool WordFeatures
        {
            get
            {
                return GetOrDefaultBool("WordFeatures", true);
            }
        }

        /// <summary>
        /// true iff either Word or Powerpoint features are enabled
        /// </summary>
        public bool PresCenterFeatures
        {
            get
            {
                // True when either feature flag is on. Each flag defaults to true and is written
                // on first read.
                return this.PowerPointFeatures || this.WordFeatures;
            }
        }

        /// <summary>
        /// true iff the Excel on open handler is disabled
        /// </summary>
        public bool ExcelOnOpenHandlerDisabled
        {
            get
            {
                return GetOrDefaultBool("ExcelOnOpenDisabled", false);
            }
            set
            {
                this.SetBool("ExcelOnOpenDisabled", value);
            }
        }

        /// <summary>
        /// flag that indicates whether prompts are enabled in excel
        /// </summary>
        public bool DisableExcelPrompts
        {
            get
            {
                return GetOrDefaultBool("DisableExcelPrompts", false);
            }
            set
            {
                this.SetBool("DisableExcelPrompts", value);
            }
        }

        /// <summary>
        /// flag that indicates whether Excel Interaction Should be Locked or not
        /// </summary>
        public bool ExcelInterationLockEnabled
        {
            get
            {
                return GetOrDefaultBool("ExcelInteractionLockEnabled", true);
            }
            set
            {
                this.SetBool("ExcelInteractionLockEnabled", value);
            }
        }

        /// <summary>
        /// true iff the PowerPoint on open handler is disabled
        /// </summary>
        public bool PowerPointOnOpenHandlerDisabled
        {
            get
            {
                return GetOrDefaultBool("PowerPointOnOpenDisabled", false);
            }
            set
            {
                this.SetBool("PowerPointOnOpenDisabled", value);
            }
        }

        /// <summary>
        /// true iff the Word on open handler is enabled
        /// </summary>
        public bool WordOnOpenHandlerEnabled
        {
            get
            {
                return GetOrDefaultBool("WordOnOpenEnabled", true);
            }
            set
            {
                this.SetBool("WordOnOpenEnabled", value);
            }
        }

        /// <summary>
        /// true iff the Word table corrupted prompt is enabled
        /// </summary>
        public bool WordTableCorruptedPromptEnbled
        {
            get
            {
                return GetOrDefaultBool("WordTableCorruptedPromptEnbled", true);
            }
            set
            {
                this.SetBool("WordTableCorruptedPromptEnbled", value);
            }
        }


        /// <summary>
        /// true if warning dialog to be disabled
        /// </summary>
        public bool EditDataWarningDisabled
        {
            get
            {
                return GetOrDefaultBool("editdatawarningdisabled", false);
            }
            set
            {
                this.SetBool("editdatawarningdisabled", value);
            }
        }

        /// <summary>
        /// gets or sets the user's group id
        /// </summary>
        public int UserDefaultGroupId
        {
            get
            {
                // 0 is the default when unset, and it is stored on first read.
                return GetOrDefaultInt("UserDefaultGroupId", 0);
            }
            set
            {
                Save("UserDefaultGroupId", value);
            }
        }

        /// <summary>
        /// flag that enables UNC paths for local users
        /// </summary>
        public int UseUncPaths
        {
            get
            {
                return GetOrDefaultInt("UseUncPaths", 0);
            }
        }

        /// <summary>
        /// flag that indicates whether inserting named ranges is enabled
        /// </summary>
        public bool InsertNamedRangeEnabled
        {
            get
            {
                return GetOrDefaultBool("InsertNamedRangeEnabled", false);
            }
        }
        #endregion

        #region AddIn Version Checking
        private enum MsoBarPosition
        {
            msoBarLeft = 0,
            msoBarTop = 1,
            msoBarRight = 2,
            msoBarBottom = 3,
            msoBarFloating = 4,
            msoBarPopup = 5,
            msoBarMenuBar = 6
        }

        public DateTime LastTemplateNotification
        {
            get
            {
                String lastTemplateNotification = "LastTemplateNotification";
                DateTime d = DateTime.MinValue;

                // Stored with the current culture's DateTime.ToString and parsed with the current
                // culture, so the value survives only while the culture stays the same. When
                // nothing is stored, MinValue is formatted, saved and parsed back.
                DateTime lastNotification = DateTime.Parse(GetOrDefaultString(lastTemplateNotification, d.ToString()));

                return lastNotification;
            }
            set
            {
                Save("LastTemplateNotification", value.ToString());
            }
        }

        public bool IsTemplateNotificationEnabled
        {
            get
            {
                // Saved as bool.ToString ("True"/"False") rather than 1/0, so GetBool must not be
                // used for this value. Convert.ToBoolean throws on any other text.
                return Convert.ToBoolean(GetOrDefaultString("IsTemplateNotificationEnabled", "True"));
            }
            set
            {
                Save("IsTemplateNotificationEnabled", value.ToString());
            }
        }

        /// <summary>
        /// gets the version of the assembly within which this class lives
        /// </summary>
        public Version Version
        {
            get
            {
                return typeof(RegistryOfficeSettings).Assembly.GetName().Version;
            }
        }

        /// <summary>
        /// creates a strongly named assembly name based on this assembly's version
        /// </summary>
        /// <param name="assembly">the raw assembly name</param>
        /// <returns>a strongly named assembly with the same version number as this assembly</returns>
        public string CreateStrongAssemblyName(string assembly)
        {
            // The version comes from this assembly, so the name produced always matches the build
            // that is running.
            return string.Format("{0}, Culture=\"\", PublicKeyToken=eeba4a15ef618cfc, Version={1}", assembly, Version);
        }
        #endregion

        #region DataDirectories
        public string UserLocalAppDataDirectory
        {
            get
            {
                // Every directory property checks and creates its folder on each call. Reading a
                // path therefore has the side effect of creating it, and can throw if the profile
                // folder cannot be written.
                string appDataDirBase = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string appDataDir = System.IO.Path.Combine(appDataDirBase, _appDataDir);

                if (!System.IO.Directory.Exists(appDataDir))
                    System.IO.Directory.CreateDirectory(appDataDir);
                return appDataDir;
            }
        }

        public string UserAppDataDirectory
        {
            get
            {
                string appDataDirBase = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string appDataDir = System.IO.Path.Combine(appDataDirBase, _appDataDir);

                if (!System.IO.Directory.Exists(appDataDir))
                    System.IO.Directory.CreateDirectory(appDataDir);
                return appDataDir;
            }
        }

        public string PermanentUserData
        {
            get
            {
                // Built under the local (non-roaming) profile.
                string dir = System.IO.Path.Combine(this.UserLocalAppDataDirectory, "PermanentUserData");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string CustomWorkbooksdata
        {
            get
            {
                string dir = System.IO.Path.Combine(this.PermanentUserData, "CustomWorkbooks");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string ExcelDefaultTemplatePath_DefaultValue
        {
            get
            {
                // Goes through the singleton rather than this instance. The result is the same,
                // since the only constructor is private.
                return RegistryOfficeSettings.Default.CustomWorkbooksdata + "\\Book.xltx";
            }
        }

        public string WordDefaultTemplatePath_DefaultValue
        {
            get
            {
                return RegistryOfficeSettings.Default.CustomWorkbooksdata + "\\Document.dotx";
            }
        }

        public string UserProfileDirectory
        {
            get
            {
                string appDataDirBase = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // Fixed folder name, independent of SetAppDataDir.
                string userProfileDir = System.IO.Path.Combine(appDataDirBase, "LanbeLio");

                if (!System.IO.Directory.Exists(userProfileDir))
                    System.IO.Directory.CreateDirectory(userProfileDir);
                return userProfileDir;
            }
        }

        public string UserAddinsDir
        {
            get
            {
                string dir = this.UserProfileDirectory;

                dir = System.IO.Path.Combine(dir, "Addins");

                // Splits add-ins by host, e.g. "...\LanbeLio\Addins\EXCEL" when running inside
                // Excel.
                dir = System.IO.Path.Combine(dir, this.ProcessName);

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string UserDataMetaDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.UserLocalAppDataDirectory, "MetaData");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string UserDataTempChartTemplatesDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.UserLocalAppDataDirectory, "TempChartTemplates");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string UserDataSettingsDirectory
        {
            get
            {
                // Settings sit in the roaming profile, unlike Logs, MetaData and caches, which sit
                // in the local one.
                string dir = System.IO.Path.Combine(this.UserAppDataDirectory, "Settings");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string RecentlyUsedDirectory
        {
            get
            {
                string RecentlyUsedDir = System.IO.Path.Combine(RegistryOfficeSettings.Default.UserAppDataDirectory, "RecentlyUsed");

                if (!System.IO.Directory.Exists(RecentlyUsedDir))
                    System.IO.Directory.CreateDirectory(RecentlyUsedDir);
                return RecentlyUsedDir;
            }
        }

        public string UserDataLogsDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.UserLocalAppDataDirectory, "Logs");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string ContentLibraryDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.UserDataMetaDirectory, "ContentLibrary2");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// new content library cache directory: use User.LocalAppData directory.
        /// </summary>
        public string UserDataCacheDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.UserLocalAppDataDirectory, "CacheData");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string UserContentLibraryCacheDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(RegistryOfficeSettings.Default.LocalContentLibraryCache, "ContentLibraryCache");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string LocalContentLibraryCache
        {
            get
            {
                string localContentLibraryCacheDir = System.IO.Path.Combine(this.PermanentUserData, "ContentLibrary");

                if (!System.IO.Directory.Exists(localContentLibraryCacheDir))
                    System.IO.Directory.CreateDirectory(localContentLibraryCacheDir);
                return localContentLibraryCacheDir;
            }

        }

        public string CachedLocalContentLibraryFavoritesDirectory
        {
            get
            {
                // This resolves to "...\PermanentUserData\ContentLibrary\ContentLibrary".
                string cacheLocalContentLibraryPath = System.IO.Path.Combine(RegistryOfficeSettings.Default.LocalContentLibraryCache, "ContentLibrary");

                if (!System.IO.Directory.Exists(cacheLocalContentLibraryPath))
                    System.IO.Directory.CreateDirectory(cacheLocalContentLibraryPath);
                return cacheLocalContentLibraryPath;
            }
        }

        public string CustomWorkbookSourceDirectory
        {
            get
            {
                // InstallPath is read from HKLM with no default, so if it is missing this is just
                // "Templates", relative to the working directory.
                return Path.Combine(InstallPath, "Templates");
            }
        }

        public string ChartBuilderRefDataDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.UserDataMetaDirectory, "ChartBuilder");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string MetricTreesRefDataDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.ChartBuilderRefDataDirectory, "MetricTrees");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string ProcessName
        {
            get
            {
                return System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            }
        }

        public DateTime FormulasDate
        {
            get
            {
                // GetLastWriteTime does not throw for a missing file. It returns 1601-01-01 local
                // time, so only errors such as a bad path reach the catch.
                try
                {
                    string folder = System.IO.Path.Combine(this.UserDataMetaDirectory, "mergedformulas.xml");
                    return System.IO.File.GetLastWriteTime(folder);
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
                return this.FormulasDate.ToString();
            }
        }

        #endregion

        #region Properties: InstallPath, RTDThrottleInterval, CompressionFormat

        public string InstallPath
        {
            get
            {
                // Only HKLM is read. An empty default means a missing value returns "" and nothing
                // is written.
                return GetString("InstallPath", Microsoft.Win32.Registry.LocalMachine);
            }
        }
        public int RTDThrottleInterval
        {
            get
            {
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
        #endregion

        public int DefaultConnectionLimit
        {
            get
            {
                // Zero or negative falls back to 200. The stored value itself is left as it is.
                var val = GetOrDefaultInt("DefaultConnectionLimit", 200);
                if (val <= 0)
                {
                    val = 200;
                }
                return val;
            }
        }

        /// <summary>
        /// Max number of propdata customers to replace in a range.
        /// </summary>
        public int PropDataUploadMax
        {
            get
            {
                return GetOrDefaultInt("PropDataUploadMax", 10000);
            }
            set
            {
                Save("PropDataUploadMax", value);
            }
        }

        /// <summary>
        /// flag to determine if templates have been migrated to user profile or not
        /// </summary>
        public bool TemplatesMigrated
        {
            get
            {
                return GetBool("TemplatesMigrated");
            }
            set
            {
                SetBool("TemplatesMigrated", value);
            }
        }

        public bool PerformanceTestingEnabled
        {
            get
            {
                return GetBool("PerformanceTestingEnabled");
            }
            set
            {
                SetBool("PerformanceTestingEnabled", value);
            }
        }

        /// <summary>
        /// flag to determine if settings should only apply to client instead of the server as well
        /// </summary>
        public bool DontSaveSettingsOnServer
        {
            get
            {
                return GetOrDefaultBool("DontSaveSettingsOnServer", false);
            }
            set
            {
                SetBool("DontSaveSettingsOnServer", value);
            }
        }

        /// <summary>
        /// flag to determine if upgrade settings is necessary or not
        /// </summary>
        public bool IsSettingsUpgradeNecessary()
        {
            TraceLogger.Instance.Get(TraceCategory.SettingsUi).TraceEvent(TraceEventType.Information, 84, "LanbeLio.Client.RegistryOfficeSettings.IsUpgradeNecessary() - IsUpgradeNecessary() - Open SubKeys");

            //Set flag true if version changed
            Boolean blnNewVersion = false;

            //check LocalAppData and set flag if settings already exist
            //Trigger upgrade logic when both old standalone and new plugin regkeys exist
            RegistryKey melmefenExcelAddInRegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\LanbeLio\Excel Add-in");
            // This is fixed to the default key name, so a path set by SetRegistryKey is not looked
            // at here. Both keys opened here are never disposed.
            RegistryKey cl2ExcelAddInRegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ValvaLor\ObleVia");

            TraceLogger.Instance.Get(TraceCategory.SettingsUi).TraceEvent(TraceEventType.Information, 84, "LanbeLio.Client.RegistryOfficeSettings.IsUpgradeNecessary() - IsUpgradeNecessary() - Setting Return Value");

            // An upgrade is needed when the old Excel add-in key exists and the new key is either
            // missing or has no URL_ROOT yet.
            if ((melmefenExcelAddInRegistryKey != null))
            {
                if ((cl2ExcelAddInRegistryKey == null || cl2ExcelAddInRegistryKey.GetValue("URL_ROOT", null) == null))
                {
                    blnNewVersion = true;
                }
            }

            string upgradeSettingsPath = System.IO.Path.Combine(RegistryOfficeSettings.Default.UserLocalAppDataDirectory, "Settings");
            string defaultPath = System.IO.Path.Combine(RegistryOfficeSettings.Default.UserAppDataDirectory, "Settings");

            // Settings found only in the local profile and not in the roaming one also count as
            // needing an upgrade. The roaming check runs after UserAppDataDirectory has already
            // created the base folder, but not Settings.
            if (System.IO.Directory.Exists(upgradeSettingsPath) && (!System.IO.Directory.Exists(defaultPath)))
            {
                blnNewVersion = true;
            }

            TraceLogger.Instance.Get(TraceCategory.SettingsUi).TraceEvent(TraceEventType.Information, 84, "LanbeLio.Client.RegistryOfficeSettings.IsUpgradeNecessary() - IsUpgradeNecessary() Complete - Value:" + blnNewVersion);

            return blnNewVersion;
        }

        /// <summary>
        /// The ExcelReleaseId
        /// </summary>
        public string ExcelReleaseId { get; set; }

        /// <summary>
        /// The LatestVersion
        /// </summary>
        public string LatestVersion { get; set; }

        /// <summary>
        /// microsoft office version, e.g. "2003", "2010"
        /// </summary>
        public MsoVersion MsoVersion { get; set; }

        public string RealTimeAuthHost
        {
            get
            {
                return GetOrDefaultString("RealTimeAuthHost", "realtime.marketplatform.example");
            }
        }

        public string RealTimeRoot
        {
            get
            {
                return GetOrDefaultString("RealTimeRoot", "realtime.marketplatform.example");
            }
        }

        /// <summary>
        /// The SpeedUpCopyWithLinkColoring
        /// </summary>
        public bool SpeedUpCopyWithLinkColoring
        {
            get
            {
                return GetOrDefaultBool("speedUpCopyWithLinkColoring", true);
            }
        }

        #region Properties: Quick keys, MELMEFEN add-in, Formula builder, Prerequisites

        /// <summary>
        /// Modes of the quick-key undo setting, read from "DisableQuickKeyUndoInExcel". Off (0) is
        /// single-step quick-key undo, Disabled (1) turns it off, Multi (2) is the multi-step undo;
        /// the other names are spellings of these three.
        /// </summary>
        public enum DisableQuickKeyUndoInExcelEnum
        {
            Off = 0,
            Disabled = 1,
            Multi = 2,
            NotDisable = Off,
            No = Off,
            enabled = Off,
            Show = Off,
            UnLocked = Off,
            Hide = Multi,
            UseFENDALIOQuickKeys = Multi
        }

        public DisableQuickKeyUndoInExcelEnum DisableQuickKeyUndoInExcel
        {
            get { return (DisableQuickKeyUndoInExcelEnum)GetOrDefaultInt("DisableQuickKeyUndoInExcel", (int)DisableQuickKeyUndoInExcelEnum.Off); }
            set { Save("DisableQuickKeyUndoInExcel", (int)value); }
        }

        /// <summary>
        /// Reads a quick-key switch stored under its own name; the first read stores the default.
        /// </summary>
        public bool GetEnableOTKeyboardShortcuts(string name, bool @default)
        {
            return GetOrDefaultBool(name, @default);
        }

        public void SetEnableOTKeyboardShortcuts(string name, bool value)
        {
            SetBool(name, value);
        }

        /// <summary>
        /// LegacyMigrationOption as a number: 0 migrates after a prompt.
        /// </summary>
        public int EnableMigration
        {
            get { return GetOrDefaultInt("EnableMigration", 0); }
        }

        /// <summary>
        /// Milliseconds the background Excel automator waits before it is released.
        /// </summary>
        public int ExcelComAutomatorSleepBeforeDispose
        {
            get { return GetOrDefaultInt("ExcelComAutomatorSleepBeforeDispose", 0); }
        }

        public bool IsLoggingPerformanceStatistics
        {
            get { return GetOrDefaultBool("IsLoggingPerformanceStatistics", false); }
        }

        /// <summary>
        /// Timeout in milliseconds of the settings web requests.
        /// </summary>
        public int SettingWebRequestTimeout
        {
            get { return GetOrDefaultInt("SettingWebRequestTimeout", 100000); }
        }

        public bool SP_IS_SAML_USER
        {
            get { return GetOrDefaultBool("SP_IS_SAML_USER", false); }
        }

        /// <summary>
        /// Whether links are updated with the plugin loaded in the background Excel; the background
        /// automator clears it while it runs without plugins and sets it back when it is disposed.
        /// </summary>
        public bool PluginEnabledForUpdateLinks
        {
            get { return GetOrDefaultBool("PluginEnabledForUpdateLinks", true); }
            set { SetBool("PluginEnabledForUpdateLinks", value); }
        }

        /// <summary>
        /// The installed Office tools version (HKLM "OfficeToolsVersion"); without it, the version of
        /// this assembly.
        /// </summary>
        public string OfficeToolsVersion
        {
            get
            {
                string version = GetString("OfficeToolsVersion", Microsoft.Win32.Registry.LocalMachine);
                return string.IsNullOrEmpty(version) ? Version.ToString() : version;
            }
        }

        public bool IsMELMEFENPluginEnabled
        {
            get { return GetOrDefaultBool("MELMEFENPluginEnabled", false); }
        }

        public bool IsMELMEFENPluginEnabledCheck
        {
            get { return GetOrDefaultBool("MELMEFENPluginEnabledCheck", true); }
        }

        public bool IsMELMEFENQuickKeyEnabled
        {
            get { return GetOrDefaultBool("MELMEFENQuickKeyEnabled", false); }
        }

        /// <summary>
        /// true when the legacy MELMEFEN COM add-in is set to load with Excel (LoadBehavior 3).
        /// </summary>
        public bool IsMelmefenAddinLoaded
        {
            get
            {
                object o = ReadRegistryKey(Registry.CurrentUser, @"Software\Microsoft\Office\Excel\Addins\MELMEFENAddin.Connect", "LoadBehavior");
                return (o != null && Convert.ToInt32(o) == 0x3);
            }
        }

        /// <summary>
        /// Whether the MELMEFEN functions are enabled for the given Excel version ("16.0").
        /// </summary>
        public bool IsMelmefenFunctionEnabled(string excelVersion)
        {
            return GetOrDefaultBool("MelmefenFunctionEnabled_" + excelVersion, true);
        }

        public string FormulaBuilderDirectory
        {
            get
            {
                string dir = System.IO.Path.Combine(this.UserLocalAppDataDirectory, "FormulaBuilder");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string FormulaBuilderMetadata
        {
            get
            {
                string dir = System.IO.Path.Combine(this.FormulaBuilderDirectory, "MetaData");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public string FormulaBuilderPermanentUserData
        {
            get
            {
                string dir = System.IO.Path.Combine(this.PermanentUserData, "FormulaBuilder");

                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// true when the registry key that Constants.Prerequisites_SubPath gives for this
        /// prerequisite exists under HKLM (or HKCU).
        /// </summary>
        public bool PrerequisitesExisits(string prerequisite)
        {
            string subPath;
            if (!Constants.Prerequisites_SubPath.TryGetValue(prerequisite, out subPath))
            {
                return false;
            }

            foreach (RegistryKey baseKey in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                using (RegistryKey key = baseKey.OpenSubKey(subPath))
                {
                    if (key != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks for the add-in file among the OPEN, OPEN1, OPEN2... values of the Excel options
        /// key of this Excel version. Found: returns the value and gives its name. Not found:
        /// returns null and gives the first free OPEN name, to write the add-in under.
        /// </summary>
        public static string GetExcelOptionsRegKey(string addInFileName, string excelVersion, ref string openKeyName, ref string openKeyPath)
        {
            openKeyPath = string.Format(@"Software\Microsoft\Office\{0}\Excel\Options", excelVersion);
            openKeyName = "OPEN";

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(openKeyPath))
            {
                if (key == null)
                {
                    return null;
                }

                for (int i = 0; ; i++)
                {
                    string name = i == 0 ? "OPEN" : "OPEN" + i;
                    object value = key.GetValue(name);
                    if (value == null)
                    {
                        openKeyName = name;
                        return null;
                    }
                    if (value.ToString().IndexOf(addInFileName, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        openKeyName = name;
                        return value.ToString();
                    }
                }
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// GetOrDefaultString
        /// </summary>
        /// <param name="name">string name</param>
        /// <param name="default">defualt string</param>
        /// <param name="topKey">registry to use for storage</param>
        /// <returns>string key / value</returns>
        public string GetOrDefaultString(string name, string @default, Microsoft.Win32.RegistryKey topKey)
        {
            // The LocalMachine branch is taken only when the exact Registry.LocalMachine instance
            // is passed; any other key, including an opened subkey of HKLM, falls back to the
            // current-user path.
            object value = null;

            if (object.ReferenceEquals(topKey, Registry.LocalMachine))
            {
                value = ReadRegistryKey(Microsoft.Win32.Registry.LocalMachine, _hklmMelmefenPluginRegKey, name);
            }
            else
            {
                value = ReadRegistryKey(Microsoft.Win32.Registry.CurrentUser, _cuMelmefenPluginRegKey, name);
            }

            // On a miss the default is saved only when it is non-empty. Empty defaults, as used by
            // GetString, return "" without creating a value. Save always writes under HKCU, even
            // when the read came from HKLM.
            if (value == null)
            {
                if (!string.IsNullOrEmpty(@default))
                {
                    Save(name, @default);
                }
                return @default;
            }

            return value.ToString();
        }

        public string GetOrDefaultString(string value, string @default)
        {
            return GetOrDefaultString(value, @default, Microsoft.Win32.Registry.CurrentUser);
        }

        private string GetString(string value)
        {
            return GetOrDefaultString(value, string.Empty);
        }

        private string GetString(string value, Microsoft.Win32.RegistryKey baseKey)
        {
            if (object.ReferenceEquals(baseKey, Microsoft.Win32.Registry.LocalMachine))
            {
                return GetOrDefaultString(value, string.Empty, Microsoft.Win32.Registry.LocalMachine);
            }
            return GetOrDefaultString(value, string.Empty, Microsoft.Win32.Registry.CurrentUser);
        }

        /// <summary>
        /// GetOrDefaultInt
        /// </summary>
        /// <param name="name">string name</param>
        /// <param name="default">default int</param>
        /// <returns>int key / value</returns>
        public int GetOrDefaultInt(string name, int @default)
        {
            // Convert.ToInt32 throws if the stored value is a non-numeric string, so a hand-edited
            // value such as "abc" makes the caller fail rather than fall back to the default.
            object value = ReadRegistryKey(Microsoft.Win32.Registry.CurrentUser, _cuMelmefenPluginRegKey, name);

            if (value == null)
            {
                Save(name, @default);
                return @default;
            }

            return Convert.ToInt32(value);
        }

        /// <summary>
        /// GetOrDefaultBool
        /// </summary>
        /// <param name="name">string name</param>
        /// <param name="default">bool default</param>
        /// <returns>bool key / value</returns>
        public bool GetOrDefaultBool(string name, bool @default)
        {
            // A missing value is written back with the default before returning, so the first read
            // of any setting creates it under the current-user key. Later reads then return the
            // stored value even if the code default changes.
            object value = ReadRegistryKey(Microsoft.Win32.Registry.CurrentUser, _cuMelmefenPluginRegKey, name);
            if (value == null)
            {
                SetBool(name, @default);
                return @default;
            }
            else
            {
                // The value is read a second time through GetBool instead of converting the object
                // already in hand, so string and DWORD forms are both handled by the same parsing
                // rules.
                return GetBool(name);
            }
        }

        /// <summary>
        /// Reads as an integer first, so a REG_DWORD 1/0 written by SetBool and a numeric string
        /// behave alike. A non-numeric string counts as true only for the listed words, compared in
        /// upper case, e.g. "True", "vrai" or "Wahr" give true. Any other text, and a missing
        /// value, give false.
        /// </summary>
        private bool GetBool(string value)
        {
            int n = 0;
            if (!int.TryParse(GetString(value), out n))
            {
                string s = GetString(value).ToUpper();
                if (s == "TRUE" || s == "VRAI" || s == "WAHR" || s == "VERDADERO" || s == "VERO")
                {
                    n = 1;
                }
            }

            if (n == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the bool to registry key
        /// </summary>
        /// <param name="name">Name of the key to be set</param>
        /// <param name="val">The bool value to be set</param>
        public void SetBool(string name, bool val)
        {
            this.Save(name, val ? 1 : 0);
        }

        /// <summary>
        /// Saves the settings to registry key location
        /// </summary>
        /// <param name="name">Name of the key to be set</param>
        /// <param name="value">object to be stored</param>
        public void Save(string name, object value)
        {
            Save(name, value, Microsoft.Win32.RegistryValueKind.Unknown);
        }

        /// <summary>
        /// Saves the settings to registry key location
        /// </summary>
        /// <param name="name">Name of the key to be set</param>
        /// <param name="value">object to be stored</param>
        /// <param name="kind">registry value kind to be written to registry</param>
        public void Save(string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            // CreateSubKey opens the key for writing and creates it when missing, so the first
            // Save on a clean profile builds the whole _appDataKey path under HKCU.
            using (Microsoft.Win32.RegistryKey key = OpenKey())
            {
                // Unknown lets SetValue infer the kind from the CLR type: an int becomes REG_DWORD
                // and a string becomes REG_SZ. This is why SetBool stores 1/0 as DWORD.
                if (kind == Microsoft.Win32.RegistryValueKind.Unknown)
                {
                    key.SetValue(name, value);
                }
                else
                {
                    key.SetValue(name, value, kind);
                }
            }
            // Rebuilds the cached subkey paths from _appDataKey after every write, so a change
            // made through SetRegistryKey is used by every read that follows.
            Refresh();
        }

        /// <summary>
        /// The OpenKey
        /// </summary>
        /// <returns>registry key CreateSubKey</returns>
        private static Microsoft.Win32.RegistryKey OpenKey()
        {
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_appDataKey);
        }

        /// <summary>
        /// The Refresh
        /// </summary>
        private void Refresh()
        {
            // The HKCU and HKLM reads use the same relative path, so machine-wide values such as
            // InstallPath must sit under the same subkey name in HKLM.
            _cuMelmefenPluginRegKey = _appDataKey;
            _hklmMelmefenPluginRegKey = _appDataKey;
            // Path.Combine is used only to join registry path parts with a backslash, e.g.
            // "Software\Microsoft\Office\Excel\Addins\MITEZA.ExcelShell".
            _cuExcelAddinRegKey = System.IO.Path.Combine(@"Software\Microsoft\Office", System.IO.Path.Combine(@"Excel\Addins", "MITEZA.ExcelShell"));
            _cuPowerPointAddinRegKey = System.IO.Path.Combine(@"Software\Microsoft\Office", System.IO.Path.Combine(@"PowerPoint\Addins", "MITEZA.ExcelShell"));
        }

        /// <summary>
        /// Private, so Default is the only instance. ExcelReleaseId starts at "-1" until something
        /// assigns it, and Refresh must run before any read so the key paths are not null.
        /// </summary>
        private RegistryOfficeSettings()
        {
            this.ExcelReleaseId = "-1";
            this.Refresh();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the dynamic settings.
        /// </summary>
        /// <param name="settings">Sequence of settings.</param>
        public void UpdateDynamicSettings(IEnumerable<DynamicSetting> settings)
        {
            // Each setting opens or creates its own path under HKCU, so settings can target keys
            // outside _appDataKey. The settings are applied in order, so a later entry for the
            // same name overrides an earlier one.
            foreach (var setting in settings)
            {
                var operation = setting.OperationType;
                var keyname = setting.KeyName;
                var keyvalue = setting.Value;
                var keypath = setting.Path;
                var keytype = setting.KeyType;

                using (var subKey = Registry.CurrentUser.CreateSubKey(keypath))
                {
                    // Subkey entries skip the value logic. AddNotUpdate and AddOrUpdate both just
                    // ensure the subkey exists. Delete uses DeleteSubKey, which throws if the
                    // subkey has children or is missing, and any other operation does nothing.
                    if (keytype == REG_KEY)
                    {
                        if (operation == Constants.DynamicSettingOperationType.AddNotUpdate || operation == Constants.DynamicSettingOperationType.AddOrUpdate)
                        {
                            subKey.CreateSubKey(keyname);
                        }
                        else if (operation == Constants.DynamicSettingOperationType.Delete)
                        {
                            subKey.DeleteSubKey(keyname);
                        }
                        continue;
                    }

                    // AddNotUpdate writes only when no value of that name exists yet, so a value
                    // already on the machine is left as it is.
                    if (operation == Constants.DynamicSettingOperationType.AddOrUpdate
                        || (operation == Constants.DynamicSettingOperationType.AddNotUpdate && !HasRegistryValue(subKey, keyname)))
                    {
                        if (HasRegistryValue(subKey, keyname))
                        {
                            var type = subKey.GetValueKind(keyname);
                            // A value whose stored kind differs from the requested one is deleted
                            // first, so the write then replaces it with the requested kind, e.g. a
                            // REG_SZ "5" replaced by DWORD 5.
                            if ((int)type != keytype)
                            {
                                subKey.DeleteValue(keyname, false);
                            }
                        }

                        // KeyType is cast straight to RegistryValueKind, so the numbers sent must
                        // match that enum, e.g. 4 for DWORD and 1 for String, and the value must
                        // convert to that kind or SetValue throws.
                        subKey.SetValue(keyname, keyvalue, (RegistryValueKind)keytype);
                    }
                    else if (operation == Constants.DynamicSettingOperationType.Delete && HasRegistryValue(subKey, keyname))
                    {
                        subKey.DeleteValue(keyname);
                    }
                }
            }
        }
        /// <summary>
        /// Tests for a value, not a subkey. A value whose data is null would
        /// still report as absent.
        /// </summary>
        private static bool HasRegistryValue(RegistryKey key, string keyName)
        {
            return key.GetValue(keyName) != null;
        }

        /// <summary>
        /// Determines whether a key exists in the registry
        /// </summary>
        /// <param name="name">Name of the key</param>
        /// <returns>value of key</returns>
        public bool RegValueExists(string name)
        {
            object value = ReadRegistryKey(Microsoft.Win32.Registry.CurrentUser, _cuMelmefenPluginRegKey, name);
            return !(value == null);
        }

        /// <summary>
        /// Content library 2 enabled.
        /// </summary>
        public bool ContentLibrary2Enabled
        {
            get
            {
                return GetBool("ContentLibrary2Enabled");
            }

            set
            {
                SetBool("ContentLibrary2Enabled", value);
            }
        }

        /// <summary>
        /// read value from registry key
        /// </summary>
        /// <param name="baseKey">base key to retrieve the value from</param>
        /// <param name="subKey">sub key to retrieve the value from</param>
        /// <param name="name">name of the value to retrieve from the key</param>
        /// <returns>the value read from the registry</returns>
        public static object ReadRegistryKey(Microsoft.Win32.RegistryKey baseKey, string subKey, string name)
        {
            object result = null;
            // A missing subkey yields null rather than an exception, and callers treat that the
            // same as a missing value.
            using (Microsoft.Win32.RegistryKey key = baseKey.OpenSubKey(subKey))
            {
                if (null != key)
                {
                    result = key.GetValue(name);
                    key.Close();
                }
            }
            return result;
        }
        #endregion
    }
}
