/*
 * Gathers shared values for the plug-in: file and folder names, registry key paths, user messages,
 * COM error codes, chart size limits and enums for scope, data types, refresh kinds and setting
 * operations, plus DynamicSetting, which records one setting change. Most members are compile-time
 * consts, whose values are copied into calling assemblies when those are built, so changing one
 * requires those callers to be rebuilt. The static readonly and plain static fields are instead
 * read at run time, once the Constants type is initialised.
 */
using System;
using System.IO;
using FENDALIO.SystemConfiguration;

namespace FENDALIO.Utilities.Helper
{
   /// <summary>
   /// Nested enums are referred to through this class, as in Constants.RefreshType, which is how
   /// DynamicSetting names its operation type.
   /// </summary>
   public class Constants
   {
      /// <summary>
      /// The ampersand marks the following letter as the menu's keyboard access key.
      /// </summary>
      public const string LANBELIO_MENU_CAPTION = "Northwind &Data";

      public const string CIQKEYS_ExecuteUndo = "CIQKEYS_ExecuteUndo";

      public const string UI_SETTINGS_ID = "GeneralUISettings";
      // user agent
      public const string UserAgent = "Northwind Office Plug-In";
      /// <summary>
      /// This is read once when the class is initialised; it is null if the TEMP variable is unset,
      /// and later changes to the variable are not seen.
      /// </summary>
      public static readonly string TEMP_DIR = Environment.GetEnvironmentVariable("TEMP");
      
      //metadata keys on the cells
      public const string DISPLAY_NAME_TAG_KEY = "MELMEFENId";
      public const string LAST_ID_TAG_KEY = "_MELMEFENLastId";

      // Shape name metadata key
      public const string MELMEFENShapeNameTag = "MELMEFENShapeNameTag";
      
      public const string OFFICE_VERSION_13  = "15.0";

      //XML file names
      public const string SETTINGS_XML_NAME = "Settings.xml";
      /// <summary>
      /// These are bare file names with no folder part, so they must be combined with a directory
      /// before use.
      /// </summary>
      public const string SAVED_FORM_PROPERTIES_XML_NAME = "formProperties.xml";
      public const string INTEGRATION_TEST_SETTINGS_XML_NAME = "integrationTestSettings.xml";      
      public const string FAST_USER_SWITCHING_NAME = "fast.xml";
      public const string MERGED_FORMULAS_XML_NAME = "mergedformulas.xml";
      public const string PUBLIC_FORMULAS_XML_NAME = "formulas.xml";
      public const string PROP_FORMULAS_XML_NAME = "propformulas.xml";
      public const string MENU_XML_NAME = "menu.xml";
      /// <summary>
      /// This is the only binary name in the group; the others are XML files.
      /// </summary>
      public const string CLIPBOARD_CHAIN_REPAIR_BIN_NAME = "clipboardChain.bin";

      /// <summary>
      /// Unlike the other members, this is a plain static field rather than readonly, so code can
      /// replace the Version object at run time; it is built by parsing "7.0" when the class is
      /// initialised.
      /// </summary>
      public static Version EXCEL_OFFICE_PLUGIN_TRANSITION_VERSION = new Version("7.0");
      /// <summary>
      /// DataScopeOptions and RefreshScope below have the same member names and values (0, 1, 2)
      /// but are separate types, so converting between them needs a cast, which keeps the number.
      /// </summary>
      public enum DataScopeOptions
      {
         Selection = 0,
         Worksheet = 1,
         Workbook = 2
      }

      /// <summary>
      /// The values are set explicitly, so reordering the members never changes the numbers.
      /// </summary>
      public enum EstimatesDataVendorIds
      {
         MELMEFEN = 1,
         Reuters = 10,
         Thomson = 314
      }

      /// <summary>
      /// Numbering starts at 1, so default(DataTypeId), which is 0, matches no named member.
      /// </summary>
      public enum DataTypeId
      {
         Integer = 1,
         Numeric = 2,
         VarChar = 3,
         Bit = 4,
         Date = 5,
         DateTime = 6,
         Time = 7,
         Error = 8
      }

      /// <summary>
      /// Each base member is its own bit (1, 2, 4, 8), so values combine with |: NormalAndRange is
      /// Normal|Range, 1+2 = 3, and AllNonUpload is Normal|Range|RangeV, 1+2+4 = 7, which leaves
      /// the Upload bit 8 clear. None has no bits, so HasFlag(None) is true for every value.
      /// </summary>
      [Flags]
      public enum RefreshType
      {
         None = 0,
         Normal = 1,
         Range = 2,
         NormalAndRange = 3,
         RangeV = 4,
         Upload = 8,
         // This is a shortcut used often in the code to do a refresh but skip upload requests
         AllNonUpload = 7
      }

      /// <summary>
      /// This enum also starts at 1, so 0 names no member.
      /// </summary>
      public enum SearchableTreeItemTypes
      {
         SearchableTreeItem = 1,
         Country = 2
      }

      /// <summary>
      /// Appropriate constants for specifying a data scope for refresh
      /// </summary>
      public enum RefreshScope
      {
         Selection = 0,
         Worksheet = 1,
         Workbook = 2
      }

      // Dynamic Setting Operation Types
      public enum DynamicSettingOperationType
      {
         /// <summary>
         /// AddOrUpdate is 0, which makes it the value of an uninitialised field of this type.
         /// </summary>
         AddOrUpdate = 0,
         AddNotUpdate = 1,
         Delete = 2
      }
      //The minimum version required by the office plugin suite
      public const MsoVersion MINIMUM_SUPPORTED_OFFICE_VERSION = MsoVersion.Office_2003;      

      //PIABs needed but not installed
      public const string MISSING_PIABS_KEY_NAME = "IgnorePiabs";

      //usage tracking identity of a user who has no profile yet
      public const int ANONYMOUS_USER_KOU = -1;
      /// <summary>
      /// This value is used together with ANONYMOUS_USER_KOU of -1; it is a literal string, not a
      /// parsed address.
      /// </summary>
      public const string ANONYMOUS_USER_CLIENT_IP = "0.0.0.0";

      //registry keys of the Office tools Excel add-in (64-bit view and the 32-bit view on 64-bit Windows)
      public const string OFFICETOOLS_ADDINS_PATH = @"Software\Microsoft\Office\Excel\Addins\MITEZA.ExcelShell";
      /// <summary>
      /// This path differs from the one above only by the Wow6432Node segment after Software.
      /// </summary>
      public const string OFFICETOOLS_ADDINS_WOW6432PATH = @"Software\Wow6432Node\Microsoft\Office\Excel\Addins\MITEZA.ExcelShell";

      //ProgId of the WELRINIX Excel COM add-in (the UI add-in the Excel tools talk to)
      public const string ExcelAddinName = "WELRINIX.Clients.Office.Excel.ExcelAddIn";

      /// <summary>
      /// Runtimes the tools need, by name, with the registry key (under HKLM) that shows each is
      /// installed; RegistryOfficeSettings.PrerequisitesExisits checks them.
      /// </summary>
      public static readonly System.Collections.Generic.Dictionary<string, string> Prerequisites_SubPath = new System.Collections.Generic.Dictionary<string, string>
      {
         { "Microsoft .NET Framework 4.8", @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full" },
         { "Visual Studio Tools for Office Runtime", @"SOFTWARE\Microsoft\VSTO Runtime Setup\v4R" }
      };

      //application data directory constants
      public const string OLD_APPDATA_DIR = @"LanbeLio\Excel Plug-in";
      /// <summary>
      /// These are relative paths with no drive or leading backslash, so they have to be appended
      /// to a root folder.
      /// </summary>
      public const string OFFICE_APPDATA_DIR = @"LanbeLio\Office Plug-in";
      public const string OFFICE_PERMANENTUSERDATALOCAL_DIR = "PermanentUserData";
      public const string OUTLOOK_APPDATA_DIR = @"LanbeLio\Outlook Add-in";
      
      /// <summary>
      /// These are single folder names without separators, unlike the two-level paths above.
      /// </summary>
      public const string SETTINGS_DIR_NAME = "Settings";
      public const string META_DATA_DIR_NAME = "MetaData";
      public const string CUSTOM_WORKBOOKS_DIR_NAME = "CustomWorkbooks";
      public const string TEMP_CHART_TEMPLATES_DIR_NAME = "TempChartTemplates";
      public const string CHART_BUIDLER_DIR_NAME = "ChartBuilder";
      public const string METRIC_TREES_DIR_NAME = "MetricTrees";
      public const string CONTENT_LIBRARY_DIR_NAME = "ContentLibrary";

      //application registry key constants
      public const string APPDATA_ROOT_KEY = @"Software\ValvaLor";
      /// <summary>
      /// Each FULL_KEY value is APPDATA_ROOT_KEY, a backslash and the matching KEY_NAME, written
      /// out rather than built, so changing the root or a name means editing the full key as well.
      /// </summary>
      public const string OFFICE_APPDATA_KEY_NAME = "ObleVia";
      public const string OFFICE_APPDATA_FULL_KEY = @"Software\ValvaLor\ObleVia";
      public const string OUTLOOK_APPDATA_KEY_NAME = "Outlook Add-in";
      public const string OUTLOOK_APPDATA_FULL_KEY = @"Software\ValvaLor\Outlook Add-in";
      public const string OFFICE_SETUP_KEY = @"Software\ValvaLor\Setup";
      public const string OUTLOOK_SETUP_KEY = @"Software\ValvaLor\Outlook Add-in Setup";

      //application registry value key names
      public const string TEMPLATES_KEYVALUE_NAME = "templatesdir";
      /// <summary>
      /// These are value names read inside a registry key, not key paths.
      /// </summary>
      public const string TEMPIMAGEDIR_KEYVALUE_NAME = "tempimagedir";
      public const string INSTALL_PATH_KEYVALUE_NAME = "InstallPath";
      
      //other registry sub-path constants
      public const string PROFILE_LIST_KEY_SUBPATH = @"Software\Microsoft\Windows NT\CurrentVersion\ProfileList";
      /// <summary>
      /// Of these subpaths, only the uninstall one ends with a backslash, so a key name can be
      /// appended to it directly.
      /// </summary>
      public const string WIN_UNINSTALL_KEY_SUBPATH = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
      public const string OFFICE_KEY_SUBPATH = @"Software\Microsoft\Office";
      public const string OFFICE_RIBBON_MGR_CLASS_NAME = "MELMEFENExcelPluginNet.RibbonManager";
      public const string OUTLOOK_RIBBON_MGR_CLASS_NAME = "MELMEFENOutlookPluginNet.RibbonManager";
      public const string CONTACT_CLIENT_SUPPORT_URL = "https://www.northwind.example/home/contact-us/support-training.aspx";
      /// <summary>
      /// This has the same text as the last segment of OFFICETOOLS_ADDINS_PATH.
      /// </summary>
      public const string PLUGIN_LOCATION_LOOKUP_CLASS = "MITEZA.ExcelShell";
      public const string PIM_TEMP_DIR_NAME = "CIQTEMP";

      //old data for blanket uninstall cleanup
      public const string OLD_APPDATA_ROOT_KEY = @"Software\LanbeLio";
      /// <summary>
      /// OLD_OFFICE_APPDATA_FULL_KEY is OLD_APPDATA_ROOT_KEY, a backslash and this name, written
      /// out in the same way as the newer keys.
      /// </summary>
      public const string OLD_OFFICE_APPDATA_KEY_NAME = "Excel Add-in";
      public const string OLD_OFFICE_APPDATA_FULL_KEY = @"Software\LanbeLio\Excel Add-in";              

      //edit mode messages
      public const string IN_EDIT_MODE_CREATE_CHART = "Please exit edit mode before trying to build a chart.";
      /// <summary>
      /// Each message is a complete sentence shown as it stands, so a wording change reaches users
      /// directly.
      /// </summary>
      public const string IN_EDIT_MODE_COPY_LINK = "Please leave edit mode before trying to copy a link.";
      public const string IN_EDIT_MODE_UPLOAD_DATA = "Please leave edit mode before trying to upload data.";
      public const string IN_EDIT_MODE_REFRESH_DATA = "Please leave edit mode before trying to refresh data.";
      public const string IN_EDIT_MODE_SCREEN = "Please leave edit mode before trying to run a screen.";
      public const string IN_EDIT_MODE_EXPORT_SHORTCUTS = "Please leave edit mode before trying to export a list of shortcuts.";
      public const string IN_EDIT_MODE_NEW_WORKBOOK = "Please leave edit mode before trying to create a new workbook.";
      public const string IN_EDIT_MODE_CUSTOMIZE_WORKBOOK = "Please leave edit mode before trying to edit the custom template.";
      public const string IN_EDIT_MODE_APPLY_COLOR_PALETTE = "Please leave edit mode before trying to apply the custom color palette.";
      public const string IN_EDIT_MODE_SEARCH = "Please leave edit mode before starting a search.";
      public const string IN_EDIT_MODE_UNLINK = "Please leave edit mode before trying to unlink this cell.";

      //COM error constants
      public const uint TYPE_E_INVALIDRANGE = 0x800A03EC;
      /// <summary>
      /// These codes are declared as uint because each has the top bit set and exceeds
      /// int.MaxValue; comparing one with the int COMException.ErrorCode needs a cast such as
      /// unchecked((int)TYPE_E_BADINDEX).
      /// </summary>
      public const uint TYPE_E_BADINDEX = 0x8002000B;
      public const uint TYPE_E_CORRUPTEDCHARTOFFICE2K7 = 0x81DE018A;
      public const uint TYPE_E_CORRUPTEDCHARTOFFICE2K10 = 0x84040C6C;

      //Chart constants
      public const double MAX_ALLOWED_CHART_HEIGHT = 850;
      /// <summary>
      /// Both limits are doubles, and the height limit of 850 is larger than the width limit of
      /// 600.
      /// </summary>
      public const double MAX_ALLOWED_CHART_WIDTH = 600;
   }

   /// <summary>
   /// Every property has a private setter that is assigned only in the constructor, so changing a
   /// setting means building a new instance.
   /// </summary>
   public class DynamicSetting
   {
      /// <summary>
      /// No argument is checked; nulls and any KeyType number are stored exactly as given.
      /// </summary>
      public DynamicSetting(Constants.DynamicSettingOperationType opType, string keyName, string value, string path, int keyType)
      {
         OperationType = opType;
         KeyName = keyName;
         Value = value;
         Path = path;
         KeyType = keyType;
      }

      public Constants.DynamicSettingOperationType OperationType { get; private set; }

      public string KeyName { get; private set; }

      public string Value { get; private set; }

      public string Path { get; private set; }

      public int KeyType { get; private set; }
   }
}
