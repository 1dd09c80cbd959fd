using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using Microsoft.Win32;
using MITEZA.PluginManager.ViewModel;
using MITEZA.Utilities.Helper;
using System;
using System.Collections.Generic;

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// Health test that finds the suite's add-ins in Office's Resiliency\DisabledItems lists under
    /// HKCU and HKLM, and checks that the required Excel add-ins have an OPEN entry. Test() must
    /// run before Fix() or CheckIfDisabled(), because both only act on the lists Test() fills.
    /// </summary>
    class DisabledItemsTest : HealthTest
    {
        /// <summary>
        /// Format arguments are the Office application name and the add-in registration name, e.g.
        /// "EXCEL" and "MITEZA.EXCELSHELL" give
        /// SOFTWARE\Microsoft\Office\EXCEL\Addins\MITEZA.EXCELSHELL.
        /// </summary>
        public const string AddInLocation = @"SOFTWARE\Microsoft\Office\{0}\Addins\{1}";

        //Keep track of disabled items to delete
        List<RegistryValueWrapper> _registryValuesToDelete;

        /// <summary>
        /// The order matters: the constructor builds _addinNameMap from these entries by index 0 to
        /// 5.
        /// </summary>
        private string[] _addinNames =
        {
            "MITEZA.EXCELSHELL.DLL", "MITEZA.POWERPOINTSHELL.DLL",
            "MITEZA.WORDSHELL.DLL", "WELRINIX.Clients.Office.Excel.ExcelAddIn", "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn", "WELRINIX.Clients.Office.Word.WordAddIn"
        };

        private string[] _msoAppNames = { "EXCEL", "POWERPOINT", "WORD" };

        //Store list of office addin names that we identified as being disabled.
        private List<string> _disabledAddinNames = new List<string>();
        /// <summary>
        /// Holds the names that Fix() passes to SetExcelAddinEnabledState. The Functions add-in is
        /// stored by its ProgId without the "/A" wrapper, and Fix() adds the wrapper back.
        /// </summary>
        private List<string> ExcelAddinsToFix = new List<string>();

        //Key is the OfficeAddin.Key, Value is OfficeAddin.Link
        private Dictionary<string, string> _OfficeAddinNames = new Dictionary<string, string>()
        {
            {"MITEZA.EXCELSHELL.DLL", "MITEZA.EXCELSHELL"},
            {"WELRINIX.Clients.Office.Excel.ExcelAddIn", "WELRINIX.Clients.Office.Excel.ExcelAddIn"},

            {"MITEZA.POWERPOINTSHELL.DLL", "MITEZA.POWERPOINTSHELL"},
            {"WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn", "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn"},

            {"MITEZA.WORDSHELL.DLL", "MITEZA.WORDSHELL"},
            {"WELRINIX.Clients.Office.Word.WordAddIn", "WELRINIX.Clients.Office.Word.WordAddIn"},

            {"CIQADDIN.DLL", "MELMEFENAddin.connect"},
        };


        /// <summary>
        /// Constructor.
        /// </summary>
        public DisabledItemsTest()
            : base()
        {
            Name = "Disabled Items Test";
            Fixable = HealthTestFixable.FIXABLE;
            ErrorMessage = "One or more required plugins are disabled.";

            // Created here rather than at the field, so it must be in place before Test() clears
            // it.
            _registryValuesToDelete = new List<RegistryValueWrapper>();


            //Key is the OfficeAddin.Key, Value is addinName above
            _addinNameMap = new Dictionary<string, string>()
                {
                    {"MITEZA.OfficeTools", _addinNames[0]},

                    {"MITEZA.PowerPointShell", _addinNames[1]},
                    {"MITEZA.WordShell", _addinNames[2]},
                    {"WELRINIX.Clients.Office.Excel.ExcelAddIn", _addinNames[3]},
                    {"WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn", _addinNames[4]},
                    {"WELRINIX.Clients.Office.Word.WordAddIn", _addinNames[5]}
                };
        }

        private Dictionary<string, string> _addinNameMap;
        private const string _melmefenAddin = "CIQADDIN.DLL";
        /// <summary>
        /// Perform the disabled items test and initialize the Registry Key Values that will need to have their DisabledItem key value changed.
        /// </summary>
        /// <param name="disableErrorMessages">Boolean to determine if errors should be logged for reporting.</param>
        /// <returns>Boolean that indicates whether the test succeeded or not.</returns>
        public override bool Test(bool disableErrorMessages = false)
        {
            // Clears the results of any earlier run, so that Fix() only acts on what this run
            // found.
            _disabledAddinNames.Clear();
            ExcelAddinsToFix.Clear();
            _registryValuesToDelete.Clear();
            bool success = true;
            try
            {
                List<MsoInstallation> officeVersions = MsoInstallation.KnownOfficeMsoInstallations();

                List<RegistryValueWrapper> hkcuValuesToDelete = FindDisabledAddins(RegistryKeyWrapper.CurrentUser, officeVersions, disableErrorMessages);
                if (hkcuValuesToDelete.Count > 0)
                {
                    _registryValuesToDelete.AddRange(hkcuValuesToDelete);
                }

                // HKLM is scanned after HKCU. Entries found here raise the fix level to admin,
                // because deleting machine-wide values needs elevated rights.
                List<RegistryValueWrapper> hklmValuesToDelete = FindDisabledAddins(RegistryKeyWrapper.LocalMachine, officeVersions, disableErrorMessages);
                if (hklmValuesToDelete.Count > 0)
                {
                    _registryValuesToDelete.AddRange(hklmValuesToDelete);
                    Fixable = HealthTestFixable.FIXABLE_BY_ADMIN;
                }

                if (_registryValuesToDelete.Count > 0)
                {
                    success = false;
                }

                //Check Excel Addin State
                if (!ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("SNLXLAddin.xla"))
                {
                    ExcelAddinsToFix.Add("SNLXLAddin.xla");
                    // This can lower FIXABLE_BY_ADMIN, set by the HKLM scan above, back to
                    // FIXABLE. The level is raised again after these checks if HKLM entries exist.
                    Fixable = HealthTestFixable.FIXABLE;
                    success = false;
                }

                if (!ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("/A \"WELRINIX.Clients.Office.Excel.Functions\""))
                {
                    ExcelAddinsToFix.Add("WELRINIX.Clients.Office.Excel.Functions");
                    Fixable = HealthTestFixable.FIXABLE;
                    success = false;
                }

                if (!ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("/A \"ciqfunctions.udf\""))
                {
                    ExcelAddinsToFix.Add("/A \"ciqfunctions.udf\"");
                    Fixable = HealthTestFixable.FIXABLE;
                    success = false;
                }

                if (!ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("PresCenterAPI.xlam"))
                {
                    ExcelAddinsToFix.Add("PresCenterAPI.xlam");
                    Fixable = HealthTestFixable.FIXABLE;
                    success = false;
                }

                if (hklmValuesToDelete.Count > 0)
                {
                    Fixable = HealthTestFixable.FIXABLE_BY_ADMIN;
                }
            }
            catch (Exception e)
            {
                // On an exception, success keeps whatever value it had reached, and
                // TestNotCompleted is set so the caller can tell that the result is partial.
                Logger.Default.Error(e.ToString());

                if (!disableErrorMessages)
                {
                    LoggingViewModel.Instance.UpdateLogFile("Test could not be completed, see error log for more details", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                }
                TestNotCompleted = true;
            }

            return success;
        }

        /// <summary>
        /// Perform all fixes needed corresponding to what was determined by the Test()
        /// </summary>
        /// <returns>Boolean indicating if the fix was successful</returns>
        public override bool Fix()
        {
            bool success = true;
            try
            {
                // Disabled-item entries are removed first. A failure here throws before any Excel
                // OPEN entry is written, so a partial fix leaves the OPEN entries untouched.
                DeleteDisabledKeys();

                foreach (string s in ExcelAddinsToFix)
                {
                    // Test() stores this add-in by bare ProgId, while the modifier matches on the
                    // full "/A \"...\"" form, so the wrapper is restored here.
                    if (s.Equals("WELRINIX.Clients.Office.Excel.Functions"))
                    {
                        ExcelAddinRegistryValueModifier.SetExcelAddinEnabledState(true, "/A \"WELRINIX.Clients.Office.Excel.Functions\"");
                    }
                    else
                    {
                        ExcelAddinRegistryValueModifier.SetExcelAddinEnabledState(true, s);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Default.Error(e.ToString());

                success = false;
            }
            return success;
        }

        /// <summary>
        /// Deletes every value collected by the last Test(). If a value is already gone or access
        /// is denied, the exception propagates to Fix().
        /// </summary>
        public void DeleteDisabledKeys()
        {
            foreach (RegistryValueWrapper registryValue in _registryValuesToDelete)
            {
                registryValue.Key.DeleteValue(registryValue.RegistryValueName);
            }
        }

        /// <summary>
        /// Get the disabled item key values within a HKLM or HKLM
        /// </summary>
        /// <param name="rootKey">Root Registry Hive</param>
        /// <param name="msoInstallsToCheck">MsoInstallations to check for disabled addins</param>
        /// <param name="disableErrorMessages">Boolean to determine if messages should be logged for reporting.</param>
        /// <returns></returns>
        private List<RegistryValueWrapper> FindDisabledAddins(RegistryKeyWrapper rootKey, List<MsoInstallation> msoInstallsToCheck, bool disableErrorMessages = false)
        {

            // Checks every combination of application and Office installation. Each DisabledItems
            // key is opened in the registry view that matches that installation's bitness.
            List<RegistryValueWrapper> registryValuesToDelete = new List<RegistryValueWrapper>();
            foreach (string app in _msoAppNames)
            {
                foreach (MsoInstallation msoInstall in msoInstallsToCheck)
                {
                    RegistryKeyWrapper disabledItemsRegKey = rootKey.GetSubKeyWrapper($@"Software\Microsoft\Office\{(int)msoInstall.Version}.0\{app}\Resiliency\DisabledItems", msoInstall.Bitness);
                    var myValues = disabledItemsRegKey.GetValueNames();
                    if (myValues != null)
                    {
                        foreach (var valueName in myValues)
                        {
                            //Get the contents of the key.
                            byte[] rawKeyData = (byte[])disabledItemsRegKey.GetValue(valueName);
                            //If reading the raw key data succeeded: 
                            if (rawKeyData.Length > 12)
                            {
                                // Each DisabledItems value is binary: 12 header bytes followed by
                                // UTF-16 text. The text is upper-cased so the matching below
                                // ignores case. Values of 12 bytes or fewer have no text and are
                                // skipped.
                                string dataString = System.Text.Encoding.Unicode.GetString(rawKeyData, 12, rawKeyData.Length - 12).ToUpper();
                                foreach (var officeAddin in _OfficeAddinNames)
                                {
                                    // This is a substring match, so one value can match several
                                    // entries. The same value can then be queued for deletion more
                                    // than once.
                                    if (dataString.Contains(officeAddin.Key.ToUpper()))
                                    {
                                        // The MELMEFEN add-in is only logged, never queued for
                                        // deletion. It is matched solely so that diagnostics can
                                        // report it.
                                        if (!string.Equals(officeAddin.Key, _melmefenAddin, StringComparison.OrdinalIgnoreCase))
                                        {
                                            _disabledAddinNames.Add(officeAddin.Key);
                                            registryValuesToDelete.Add(new RegistryValueWrapper(disabledItemsRegKey, valueName));
                                        }

                                        // Logging happens only when messages are disabled. This
                                        // inverts the meaning of the flag in Test().
                                        if (disableErrorMessages)
                                        {
                                            LogDisabledAddins(app, rootKey.Hive, officeAddin);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            return registryValuesToDelete;
        }

        /// <summary>
        /// Takes a single disabled addin value and chcecks to see if the addin is actually disabled.
        /// </summary>
        /// <param name="singleDisabledAddinValue"></param>
        /// <returns></returns>
        public bool CheckIfDisabled(string singleDisabledAddinValue)
        {
            // Maps an OfficeAddin key to its DLL or ProgId name through _addinNameMap, then
            // reports whether the last Test() found that name disabled. Unknown keys give false.
            bool isdisabled = false;
            try
            {
                List<string> addinNamesToCheck = new List<string>();
                if (_addinNameMap.ContainsKey(singleDisabledAddinValue))
                    addinNamesToCheck.Add(_addinNameMap[singleDisabledAddinValue]);

                foreach (string disabledAddin in _disabledAddinNames)
                {
                    if ((addinNamesToCheck.Count > 0) && addinNamesToCheck.Contains(disabledAddin))
                    {
                        isdisabled = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                isdisabled = false;
                Logger.Default.Error(e.ToString());
            }

            return isdisabled;
        }

        public void LogDisabledAddins(string msoApp, RegistryHive registryHive, KeyValuePair<string, string> addin)
        {
            // Reads LoadBehavior from the same hive in which the disabled entry was found, to show
            // why Office may not load the add-in.
            string fullKeyName = string.Format(AddInLocation, msoApp, addin.Value);

            object registryValue;

            if (registryHive == RegistryHive.CurrentUser)
            {
                registryValue = RegistryOfficeSettings.ReadRegistryKey(Registry.CurrentUser, fullKeyName, "LoadBehavior");
            }
            else
            {
                registryValue = RegistryOfficeSettings.ReadRegistryKey(Registry.LocalMachine, fullKeyName, "LoadBehavior");
            }

            string loadBehavior = registryValue != null ? registryValue.ToString() : "null";

            LoggingViewModel.Instance.UpdateLogFile(addin.Key + " in " + msoApp + " is in disabled items list and its LoadBehaviour under " + registryHive.ToString() + " is " + loadBehavior, LoggingViewModel.LogFileType.DIAGNOSTICS, true);
        }

        /// <summary>
        /// Container for a registry key and its corresponding value name.  Used to remove the disabled keys.
        /// </summary>
        class RegistryValueWrapper
        {
            public RegistryValueWrapper(RegistryKeyWrapper key, string valueName)
            {
                Key = key;
                RegistryValueName = valueName;
            }

            public RegistryKeyWrapper Key { get; set; }
            public string RegistryValueName { get; set; }
        }
    }
}
