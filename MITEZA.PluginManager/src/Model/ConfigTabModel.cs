/*
 * Reads and writes whether Office add-ins load, through the LoadBehavior value under each add-in's
 * registry key, where 3 means enabled and 2 disabled. Each LoadBehavior property branches on admin
 * rights. Admins read through GetAllLoadBehavior, which combines HKCU and HKLM, and write through
 * SetAllLoadBehavior only where a value already exists. Standard users read through
 * GetOrCreateHKCULoadBehavior, which copies an HKLM state into a new HKCU key, and they write only
 * to HKCU. On x64 Windows with any 32-bit Office install, HKLM reads use the Wow6432Node path. The
 * four Excel-level add-in properties delegate to ExcelAddinRegistryValueModifier instead.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using FENDALIO.SystemConfiguration;
using FENDALIO.Localization;
using FENDALIO.Logging;
using MITEZA.Localization;
using MITEZA.Notification;
using MITEZA.SystemConfiguration;
using MITEZA.Utilities.Helper;
using Clipboard = System.Windows.Clipboard;
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;
using MITEZA.Utilities;
using System.Management;
using Microsoft.Win32;

#endregion

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// Every getter reads the registry again on each call, so a value reflects changes made
    /// elsewhere; for a standard user several getters also write to HKCU, so reading a property can
    /// change the registry.
    /// </summary>
    public class ConfigTabModel
    {
        #region Private Fields
        /// <summary>
        /// Relative subkey paths built once in the constructor; each add-in has a native path and a
        /// Wow6432Node path, and the Wow6432Node path is only ever opened under HKLM.
        /// </summary>
        private string _cuExcelAddinRegKey;
        private string _cuExcelAddin64BitRegKey;
        private string _cuPowerPointAddinRegKey;
        private string _cuPowerPoint64BitAddinRegKey;
        private string _cuWordAddinRegKey;
        private string _cuWord64BitAddinRegKey;
        private string _cuEmpowerAddinRegKey;
        private string _cuEmpower64BitAddinRegKey;
        private string _PowerPointObleViaAddinRegKey;
        private string _powerPointObleVia64BitAddinRegKey;
        private string _wordObleViaAddinRegKey;
        private string _wordObleVia64BitAddinRegKey;
        private string _excelObleViaAddinRegKey;
        private string _excelObleVia64BitRegKey;
        /// <summary>
        /// Each of these four flags is overwritten by its getter on every read and is not read
        /// anywhere else, so none of them acts as a cache.
        /// </summary>
        private bool _excelObleViaCompatibilityAddinEnabled;
        private bool _obleViaFunctionsEnabled;
        public bool _excelObleViaKeyFound = false;
        const string OBLEVIA_COMPATIBILITY_ADDIN_REG_KEYNAME = @"OPEN";
        private bool _melmefenFunctionAddinEnabled;
        private bool _prescenterApiAddinEnabled;
        #endregion
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ConfigTabModel()
        {
            // Path.Combine joins with a backslash, giving relative subkey paths such as
            // Software\Microsoft\Office\Excel\Addins\MITEZA.ExcelShell. The same paths are opened
            // under HKCU or HKLM later on.
            _cuExcelAddinRegKey = Path.Combine(@"Software\Microsoft\Office",
                                               Path.Combine(@"Excel\Addins", "MITEZA.ExcelShell"));
            // Wow6432Node is where 64-bit Windows keeps the registry view of 32-bit programs, so
            // this path holds the HKLM entry seen by 32-bit Office.
            _cuExcelAddin64BitRegKey = Path.Combine(@"Software\Wow6432Node\Microsoft\Office",
                                                    Path.Combine(@"Excel\Addins", "MITEZA.ExcelShell"));

            _cuPowerPointAddinRegKey = Path.Combine(@"Software\Microsoft\Office",
                                                    Path.Combine(@"PowerPoint\Addins", "MITEZA.PowerPointShell"));
            _cuPowerPoint64BitAddinRegKey = Path.Combine(@"Software\Wow6432Node\Microsoft\Office",
                                                    Path.Combine(@"PowerPoint\Addins", "MITEZA.PowerPointShell"));

            _cuWordAddinRegKey = Path.Combine(@"Software\Microsoft\Office",
                                              Path.Combine(@"Word\Addins", "MITEZA.WordShell"));
            _cuWord64BitAddinRegKey = Path.Combine(@"Software\Wow6432Node\Microsoft\Office",
                                                   Path.Combine(@"Word\Addins", "MITEZA.WordShell"));

            // The Empower keys exist only under PowerPoint, with an add-in name different from the
            // MITEZA shell.
            _cuEmpowerAddinRegKey = Path.Combine(@"Software\Microsoft\Office",
                                                 Path.Combine(@"PowerPoint\Addins", "empowerE.AddinModule"));
            _cuEmpower64BitAddinRegKey = Path.Combine(@"Software\Wow6432Node\Microsoft\Office",
                                                      Path.Combine(@"PowerPoint\Addins", "empowerE.AddinModule"));

            _excelObleViaAddinRegKey = Path.Combine(@"Software\Microsoft\Office",
                                                     Path.Combine(@"Excel\Addins", "WELRINIX.Clients.Office.Excel.ExcelAddIn"));
            // The capitalised SOFTWARE makes no difference, since registry key names are
            // case-insensitive.
            _excelObleVia64BitRegKey = Path.Combine(@"SOFTWARE\Wow6432Node\Microsoft\Office",
                                                     Path.Combine(@"Excel\Addins", "WELRINIX.Clients.Office.Excel.ExcelAddIn"));

            _PowerPointObleViaAddinRegKey = Path.Combine(@"Software\Microsoft\Office",
                                                          Path.Combine(@"PowerPoint\Addins", "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn"));
            _powerPointObleVia64BitAddinRegKey = Path.Combine(@"SOFTWARE\Wow6432Node\Microsoft\Office",
                                                               Path.Combine(@"PowerPoint\Addins", "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn"));
            _wordObleViaAddinRegKey = Path.Combine(@"Software\Microsoft\Office",
                                                    Path.Combine(@"Word\Addins", "WELRINIX.Clients.Office.Word.WordAddIn"));
            _wordObleVia64BitAddinRegKey = Path.Combine(@"SOFTWARE\Wow6432Node\Microsoft\Office",
                                                         Path.Combine(@"Word\Addins", "WELRINIX.Clients.Office.Word.WordAddIn"));

        }
        /// <summary>
        /// OfficeTools Excel Addin Enabled Property
        /// </summary>
        public bool OfficeToolsExcelAddinEnabled
        {
            get
            {
                // Both products must be installed; otherwise false is returned without any
                // registry read.
                if (IsObleViaInstalled && IsOfficeToolsInstalled)
                {
                    bool isEnabled = false;
                    // Admins see the combined HKCU and HKLM state; standard users read HKCU,
                    // falling back to HKLM and copying that state into a new HKCU key.
                    if (InfoManager.Default.RunningUserHasAdminRights)
                    {
                        // Get value from HKCU or HKLM(both hives)
                        if (GetAllLoadBehavior(_cuExcelAddinRegKey, _cuExcelAddin64BitRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                    else
                    {
                        // Standard user; create key if it does not exist
                        if (GetOrCreateHKCULoadBehavior(_cuExcelAddinRegKey, _cuExcelAddin64BitRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                }
                // Also reached when no LoadBehavior value exists in any checked location.
                return false;
            }
            set
            {
                // Read first so the log entry is written only on a real change; this read runs the
                // getter and may itself create an HKCU key for a standard user.
                bool previousValue = OfficeToolsExcelAddinEnabled;

                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    // Admin writes touch only the locations where LoadBehavior already exists.
                    SetAllLoadBehavior(value, _cuExcelAddinRegKey, _cuExcelAddin64BitRegKey);
                }
                else
                {
                    // Standard users write HKCU only, where SetAddInLoadBehavior creates the key
                    // if needed; the setter does not check that the products are installed.
                    SetAddInLoadBehavior(value, false, _cuExcelAddinRegKey);
                }

                if (previousValue != value)
                {
                    string enabled = value ? "enabled" : "disabled";
                    Logger.Default.Info("MITEZA.OfficeTools add-in is " + enabled + " from PIM");
                }
            }
        }
        /// <summary>
        /// Word ObleVia Addin Enabled Property
        /// </summary>
        public bool WordMIAddinEnabled
        {
            get
            {
                // Same flow as OfficeToolsExcelAddinEnabled, but for the ObleVia Word add-in keys,
                // and its setter writes no log entry.
                if (IsObleViaInstalled && IsOfficeToolsInstalled)
                {
                    bool isEnabled = false;
                    if (InfoManager.Default.RunningUserHasAdminRights)
                    {
                        // Get value from HKCU or HKLM(both hives)
                        if (GetAllLoadBehavior(_wordObleViaAddinRegKey, _wordObleVia64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                    else
                    {
                        // Standard user; create key if it does not exist
                        if (GetOrCreateHKCULoadBehavior(_wordObleViaAddinRegKey, _wordObleVia64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                }
                return false;
            }
            set
            {
                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    SetAllLoadBehavior(value, _wordObleViaAddinRegKey, _wordObleVia64BitAddinRegKey);
                }
                else
                {
                    SetAddInLoadBehavior(value, false, _wordObleViaAddinRegKey);
                }
            }
        }
        /// <summary>
        /// OfficeTools Word Addin Enabled Property
        /// </summary>
        public bool WordAddinEnabled
        {
            get
            {
                // Same flow for the MITEZA Word shell add-in keys.
                if (IsObleViaInstalled && IsOfficeToolsInstalled)
                {
                    bool isEnabled = false;
                    if (InfoManager.Default.RunningUserHasAdminRights)
                    {
                        // Get value from HKCU or HKLM(both hives)
                        if (GetAllLoadBehavior(_cuWordAddinRegKey, _cuWord64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                    else
                    {
                        // Standard user; create key if it does not exist
                        if (GetOrCreateHKCULoadBehavior(_cuWordAddinRegKey, _cuWord64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                }
                return false;
            }
            set
            {
                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    SetAllLoadBehavior(value, _cuWordAddinRegKey, _cuWord64BitAddinRegKey);
                }
                else
                {
                    SetAddInLoadBehavior(value, false, _cuWordAddinRegKey);
                }
            }
        }
        /// <summary>
        /// Empower Addin Enabled Property
        /// </summary>
        public bool EmpowerAddinEnabled
        {
            get
            {
                bool isEnabled = false;
                // IsEmpowerInstalled is itself a registry read: it is true when a LoadBehavior
                // value is found in HKCU or in the HKLM path that IsUsingWowNode picks.
                if (IsEmpowerInstalled)
                {
                    // Check whether the Empower add-in is installed
                    // if yes, read the load behavior value
                    // for different scenarios like cross bit scenario, etc.
                    if (InfoManager.Default.RunningUserHasAdminRights)
                    {
                        // Get value from HKCU or HKLM(both hives)
                        if (GetAllLoadBehavior(_cuEmpowerAddinRegKey, _cuEmpower64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                    else
                    {
                        // Standard user; create key in HKCU if it does not exist
                        string name = string.Empty;
                        // The HKCU state is returned when the key has no FriendlyName or has
                        // Office Tools as its FriendlyName, compared ignoring case; any other
                        // FriendlyName leaves name set and falls through to HKLM.
                        if (IsEnabledInHKCU(_cuEmpowerAddinRegKey, out isEnabled))
                        {
                            // When GetValueAsString returns false for a missing or empty
                            // FriendlyName, name stays empty and Equals is never called.
                            if (!GetValueAsString(
                                _cuEmpowerAddinRegKey,
                                false,
                                "FriendlyName",
                                out name) || name.Equals("Office Tools", StringComparison.OrdinalIgnoreCase))
                            {
                                return isEnabled;
                            }
                        }
                        // Reached with name empty only when HKCU had no LoadBehavior value; with
                        // name set, HKCU holds a value under a different FriendlyName, which is
                        // left unchanged while the HKLM state is returned.
                        if (IsEnabledInHKLM(_cuEmpowerAddinRegKey, _cuEmpower64BitAddinRegKey, out isEnabled))
                        {
                            if (string.IsNullOrEmpty(name))
                            {
                                // The HKLM state is copied into HKCU only when HKCU had no value,
                                // so the next standard-user read takes the HKCU branch above.
                                CreateAndPopulateLoadBehavior(_cuEmpowerAddinRegKey, isEnabled);
                            }
                            return isEnabled;
                        }
                    }
                }
                return false;
            }
            set
            {
                // Disabling first ends the named process for the current user, if it is running,
                // before the load behavior changes.
                if (!value)
                {
                    // if Process Mio.Empower.DataClient.Slides.Sync is running, close it
                    if (PluginUtilities.IsProcessRunningForCurrentUser("Mio.Empower.DataClient.Slides.Sync"))
                    {
                        PluginUtilities.KillProcessForCurrentUser("Mio.Empower.DataClient.Slides.Sync");
                    }
                }

                // We will always change the load behavior in HKLM value if the user is admin as
                // we are trying to set the load behavior for all users now.
                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    SetAllLoadBehavior(value, _cuEmpowerAddinRegKey, _cuEmpower64BitAddinRegKey);
                    // Admins return here, so the FriendlyName checks below apply only to standard
                    // users.
                    return;
                }

                // if we don't have a friendly name then safer we set the load behavior in HKCU as
                // will hit this block if for some reason enumeration of hkcu subkeys failed
                string friendlyName = string.Empty;
                // Same FriendlyName rule as the getter: no name, or Office Tools, means the HKCU
                // key is written and created if missing.
                if (!GetValueAsString(_cuEmpowerAddinRegKey, false, "FriendlyName", out friendlyName) ||
                    friendlyName.Equals("Office Tools", StringComparison.OrdinalIgnoreCase))
                {
                    SetAddInLoadBehavior(value, false, _cuEmpowerAddinRegKey);
                    return;
                }

                // standard user but HKCU load behavior was already created by PIM so
                // set the load behavior in HKCU, which is always read at the native path
                if (!IsUsingWowNode())
                {
                    SetAddInLoadBehavior(value, false, _cuEmpowerAddinRegKey);
                }
                else
                {
                    SetAddInLoadBehavior(value, false, _cuEmpowerAddinRegKey);
                }
            }
        }


        /// <summary>
        /// Determines whether [is empower installed].
        /// </summary>
        /// <returns>
        /// <c>true</c> if [is empower installed]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEmpowerInstalled
        {
            get
            {
                // The enabled state found is discarded; only whether a value exists matters.
                bool isEnabled = false;
                if (GetAllLoadBehavior(_cuEmpowerAddinRegKey, _cuEmpower64BitAddinRegKey, out isEnabled))
                {
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// ObleVia PowerPoint AddinEnabled Property
        /// </summary>
        public bool PPTMIAddinEnabled
        {
            get
            {
                // Same flow as OfficeToolsExcelAddinEnabled for the ObleVia PowerPoint add-in
                // keys, with no log entry on change.
                if (IsObleViaInstalled && IsOfficeToolsInstalled)
                {
                    bool isEnabled = false;
                    if (InfoManager.Default.RunningUserHasAdminRights)
                    {
                        // Get value from HKCU or HKLM(both hives)
                        if (GetAllLoadBehavior(_PowerPointObleViaAddinRegKey, _powerPointObleVia64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                    else
                    {
                        // Standard user; create key if it does not exist
                        if (GetOrCreateHKCULoadBehavior(_PowerPointObleViaAddinRegKey, _powerPointObleVia64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                }
                return false;
            }
            set
            {
                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    SetAllLoadBehavior(value, _PowerPointObleViaAddinRegKey, _powerPointObleVia64BitAddinRegKey);
                }
                else
                {
                    SetAddInLoadBehavior(value, false, _PowerPointObleViaAddinRegKey);
                }
            }
        }

        /// <summary>
        /// OfficeTools PowerPoint AddinEnabled Property
        /// </summary>
        public bool PPTAddinEnabled
        {
            get
            {
                // Same flow for the MITEZA PowerPoint shell add-in keys.
                if (IsObleViaInstalled && IsOfficeToolsInstalled)
                {
                    bool isEnabled = false;
                    if (InfoManager.Default.RunningUserHasAdminRights)
                    {
                        // Get value from HKCU or HKLM(both hives)
                        if (GetAllLoadBehavior(_cuPowerPointAddinRegKey, _cuPowerPoint64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                    else
                    {
                        // Standard user; create key if it does not exist
                        if (GetOrCreateHKCULoadBehavior(_cuPowerPointAddinRegKey, _cuPowerPoint64BitAddinRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                }
                return false;
            }
            set
            {
                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    SetAllLoadBehavior(value, _cuPowerPointAddinRegKey, _cuPowerPoint64BitAddinRegKey);
                }
                else
                {
                    SetAddInLoadBehavior(value, false, _cuPowerPointAddinRegKey);
                }
            }
        }

        /// <summary>
        /// Check Whether Office Tools is installed or not
        /// </summary>
        public bool IsOfficeToolsInstalled
        {
            get
            {
                // Either PluginUtilities check returning true is enough.
                if (PluginUtilities.CheckIfInstalled("MITEZA.OfficeTools") || PluginUtilities.IsOfficeToolsMsiInstalled())
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Check Whether ObleVia is installed or not
        /// </summary>
        public bool IsObleViaInstalled
        {
            get
            {
                // Both must hold: the file at the compatibility add-in location exists, and
                // PluginUtilities reports the named product as installed. The LoadBehavior getters
                // other than Empower's call this on every read.
                if (File.Exists(PluginUtilities.GetCompatibilityAddinLocation()) && PluginUtilities.CheckIfInstalled("OBRENIX LanbeLio Pro"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Excel Addin Enabled Property
        /// </summary>
        public bool ExcelAddinEnabled
        {
            get
            {
                // Unlike the OfficeTools add-ins, this one depends only on ObleVia being
                // installed.
                if (IsObleViaInstalled)
                {
                    bool isEnabled = false;
                    if (InfoManager.Default.RunningUserHasAdminRights)
                    {
                        // Get value from HKCU or HKLM(both hives)
                        if (GetAllLoadBehavior(_excelObleViaAddinRegKey, _excelObleVia64BitRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                    else
                    {
                        // Standard user; create key if it does not exist
                        if (GetOrCreateHKCULoadBehavior(_excelObleViaAddinRegKey, _excelObleVia64BitRegKey, out isEnabled))
                        {
                            return isEnabled;
                        }
                    }
                }
                return false;
            }
            set
            {
                // As in OfficeToolsExcelAddinEnabled, the prior state is read for logging, and
                // that getter call may create an HKCU key.
                bool previousValue = ExcelAddinEnabled;

                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    SetAllLoadBehavior(value, _excelObleViaAddinRegKey, _excelObleVia64BitRegKey);
                }
                else
                {
                    SetAddInLoadBehavior(value, false, _excelObleViaAddinRegKey);
                }

                if (previousValue != value)
                {
                    string enabled = value ? "enabled" : "disabled";
                    Logger.Default.Info("WELRINIX.Clients.Office.Excel.ExcelAddIn add-in is " + enabled + " from PIM");
                }
            }
        }

        /// <summary>
        /// These four properties manage Excel add-ins by an identifier string passed to
        /// ExcelAddinRegistryValueModifier, not by a LoadBehavior key; they check neither admin
        /// rights nor installation.
        /// </summary>
        public bool ExcelCompatibilityAddinEnabled
        {
            get
            {
                _excelObleViaCompatibilityAddinEnabled = ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("SNLXLAddin.xla");
                return _excelObleViaCompatibilityAddinEnabled;
            }
            set
            {
                // The comparison re-reads the state through the getter, so a write happens only
                // when the requested state differs.
                if (ExcelCompatibilityAddinEnabled != value)
                {
                    ExcelAddinRegistryValueModifier.SetExcelAddinEnabledState(value, "SNLXLAddin.xla");
                }
            }
        }
        public bool ObleViaFunctionsAddinEnabled
        {
            get
            {
                // The identifier is passed exactly as written, switch and embedded quotes
                // included, and the setter uses the same string.
                _obleViaFunctionsEnabled = ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("/A \"WELRINIX.Clients.Office.Excel.Functions\"");
                return _obleViaFunctionsEnabled;
            }
            set
            {
                if (ObleViaFunctionsAddinEnabled != value)
                {
                    ExcelAddinRegistryValueModifier.SetExcelAddinEnabledState(value, "/A \"WELRINIX.Clients.Office.Excel.Functions\"");
                }
            }
        }
        public bool MelmefenFunctionAddinEnabled
        {
            get
            {
                // Same get-then-compare pattern as the other Excel-level add-ins; the getter and
                // setter must use the identical string.
                _melmefenFunctionAddinEnabled = ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("/A \"ciqfunctions.udf\"");
                return _melmefenFunctionAddinEnabled;
            }
            set
            {
                if (MelmefenFunctionAddinEnabled != value)
                {
                    ExcelAddinRegistryValueModifier.SetExcelAddinEnabledState(value, "/A \"ciqfunctions.udf\"");
                }
            }
        }
        public bool PrescenterApiAddinEnabled
        {
            get
            {
                // Same pattern for the .xlam identifier.
                _prescenterApiAddinEnabled = ExcelAddinRegistryValueModifier.GetExcelAddinEnabledState("PresCenterAPI.xlam");
                return _prescenterApiAddinEnabled;
            }
            set
            {
                if (PrescenterApiAddinEnabled != value)
                {
                    ExcelAddinRegistryValueModifier.SetExcelAddinEnabledState(value, "PresCenterAPI.xlam");
                }
            }
        }

        /// <summary>
        /// Reports whether a LoadBehavior value was found in HKCU or in the HKLM path that
        /// IsEnabledInHKLM picks; value is true only when every value found is 3. Examples: HKCU 3
        /// and HKLM 2 give true with value false; HKCU 2 with no HKLM value gives true with value
        /// false; no HKCU value and HKLM 3 give true with value true; neither gives false.
        /// </summary>
        private bool GetAllLoadBehavior(string registryKey, string wowNodeRegistryKey, out bool value)
        {
            // The initial true is overwritten by the out parameter before use.
            bool keyInHKCU = true;
            value = false;
            if (IsEnabledInHKCU(registryKey, out keyInHKCU))
            {
                if (IsEnabledInHKLM(registryKey, wowNodeRegistryKey, out value))
                {
                    // Both hives must say enabled for the combined state to be enabled.
                    value = value && keyInHKCU;
                }
                else
                {
                    value = keyInHKCU;
                }
                return true;
            }
            // Without an HKCU value, the HKLM state alone decides.
            if (IsEnabledInHKLM(registryKey, wowNodeRegistryKey, out value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes each of three locations independently, and only where LoadBehavior already
        /// exists, so admins never create keys: the HKCU native path, the HKLM native path and the
        /// HKLM Wow6432Node path. Unlike reads, both HKLM paths are written whatever IsUsingWowNode
        /// says.
        /// </summary>
        private void SetAllLoadBehavior(bool value, string registryKey, string wowNodeRegistryKey)
        {
            // keyEnabled only receives the out value; the checks below look at whether a value
            // exists, not at its state.
            bool keyEnabled = false;
            // Since we have admin rights, set in HKCU and HKLM
            if (IsEnabledInHKCU(registryKey, out keyEnabled))
            {
                SetAddInLoadBehavior(value, false, registryKey);
            }
            //Only set if exists
            if (GetAddInLoadBehavior(registryKey, true, out keyEnabled))
            {
                SetAddInLoadBehavior(value, true, registryKey);
            }
            //Only set if exists
            if (GetAddInLoadBehavior(wowNodeRegistryKey, true, out keyEnabled))
            {
                SetAddInLoadBehavior(value, true, wowNodeRegistryKey);
            }
        }

        /// <summary>
        /// Reads a named value as text from HKLM or HKCU at the given path; a null or empty result
        /// counts as absent and returns false with value left empty.
        /// </summary>
        private bool GetValueAsString(string addinRegKey, bool checkLocalMachineHive, string valueName, out string value)
        {
            value = string.Empty;
            string val = string.Empty;
            if (checkLocalMachineHive)
            {
                val = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(addinRegKey).GetValueAsString(valueName);
            }
            else
            {
                val = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(addinRegKey).GetValueAsString(valueName);
            }
            if (string.IsNullOrEmpty(val)) { return false; }
            value = val;
            return true;
        }

        /// <summary>
        /// HKCU is always read at the native path.
        /// </summary>
        private bool IsEnabledInHKCU(string registryKey, out bool value)
        {
            return GetAddInLoadBehavior(registryKey, false, out value);
        }
        /// <summary>
        /// Reads the Wow6432Node path when IsUsingWowNode is true and the native path otherwise,
        /// never both.
        /// </summary>
        private bool IsEnabledInHKLM(string registryKey, string wowNodeRegistryKey, out bool value)
        {
            if (IsUsingWowNode())
            {
                return GetAddInLoadBehavior(wowNodeRegistryKey, true, out value);
            }
            return GetAddInLoadBehavior(registryKey, true, out value);
        }

        /// <summary>
        /// True only on x64 Windows with at least one 32-bit Office install, and a mix of 32-bit
        /// and 64-bit installs counts as true. Example: x64 Windows with Office installs [x64, x86]
        /// gives true; x86 Windows gives false whatever is installed.
        /// </summary>
        private bool IsUsingWowNode()
        {
            bool isOS64Bit = (OSInformation.GetArchitecture() == CpuArchitecture.X64);
            bool isMSO32Bit = false;

            var officeInstallationsList = InfoManager.Default.InstalledOfficeVersions;
            // An empty list skips the loop and leaves isMSO32Bit false.
            if (officeInstallationsList.Count >= 1)
            {
                foreach (var install in officeInstallationsList)
                {
                    isMSO32Bit = isMSO32Bit || (install.Bitness == CpuArchitecture.X86);
                }
            }
            return isOS64Bit && isMSO32Bit;
        }

        /// <summary>
        /// Returns the HKCU state if a value exists there. Otherwise it copies the HKLM state into
        /// HKCU, so the next read for this user finds it in HKCU. It returns false, with enabled
        /// false, when neither hive has a value.
        /// </summary>
        private bool GetOrCreateHKCULoadBehavior(string registryKey, string wowNodeRegistryKey, out bool enabled)
        {
            enabled = false;
            if (IsEnabledInHKCU(registryKey, out enabled))
            {
                return true;
            }
            if (IsEnabledInHKLM(registryKey, wowNodeRegistryKey, out enabled))
            {
                CreateAndPopulateLoadBehavior(registryKey, enabled);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes HKCU only when the key is missing or its LoadBehavior reads -1; any other
        /// existing LoadBehavior is left as it is.
        /// </summary>
        private void CreateAndPopulateLoadBehavior(string addinRegKey, bool enabled)
        {
            RegistryKeyWrapper key = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(addinRegKey);
            if (key.Exists())
            {
                if (key.GetValueAsInt("LoadBehavior") == -1)
                {
                    CreateAndPopulateLoadBehavior(key, enabled);
                    return;
                }
            }
            else
            {
                CreateAndPopulateLoadBehavior(key, enabled);
            }
        }


        /// <summary>
        /// Creates the key when missing, then writes LoadBehavior as 3 for enabled or 2 for
        /// disabled, the same encoding GetAddInLoadBehavior reads.
        /// </summary>
        private void CreateAndPopulateLoadBehavior(RegistryKeyWrapper key, bool enabled)
        {
            if (!key.Exists())
            {
                key.Create();
            }
            key.SetValue("LoadBehavior", enabled ? 3 : 2);
        }

        /// <summary>
        /// A negative result counts as no value and returns false; any non-negative value returns
        /// true, with value true only for exactly 3. Examples: 3 gives true with value true; 2 or 0
        /// gives true with value false; -1 gives false with value false.
        /// </summary>
        private bool GetAddInLoadBehavior(string addinRegKey, bool checkLocalMachineHive, out bool value)
        {
            value = false;
            int val = -1;
            if (checkLocalMachineHive)
            {
                val = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(addinRegKey).GetValueAsInt("LoadBehavior");
            }
            else
            {
                val = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(addinRegKey).GetValueAsInt("LoadBehavior");
            }
            if (val < 0) { return false; }
            if (val == 3) { value = true; }
            return true;
        }

        /// <summary>
        /// Returns whether LoadBehavior was written. In HKLM it writes only when the key and the
        /// value already exist; in HKCU it also creates a missing key or value.
        /// </summary>
        public bool SetAddInLoadBehavior(bool isEnabled, bool localMachine, string addinRegistryKey)
        {
            bool isKeySet = false;

            // The number is 3 for enabled and 2 for disabled, matching the encoding the read
            // methods expect.
            object value = isEnabled ? 3 : 2;
            // Despite its name, hkcu holds whichever hive localMachine selects.
            RegistryKeyWrapper hkcu = localMachine ? RegistryKeyWrapper.LocalMachine : RegistryKeyWrapper.CurrentUser;
            RegistryKeyWrapper key = hkcu.GetSubKeyWrapper(addinRegistryKey);
            // An existing key without a LoadBehavior value is treated like a missing one.
            if (key.Exists() && key.GetValueNames().Contains("LoadBehavior"))
            {
                key.SetValue("LoadBehavior", value);
                isKeySet = true;
            }

            // If the addin was installed using C& IQ Pro installer, but currently the user
            // does not have admin rights, HKLM key of addin ould be present but not HKCU key.
            // for this case, we need to create a HKCU key and set the load behavior value
            if (!isKeySet && (hkcu.Hive.ToString() == RegistryKeyWrapper.CurrentUser.Hive.ToString()))
            {
                Logger.Default.Info("Addin key is missing in HKCU, attempting to create it");
                key.Create();
                key.SetValue("LoadBehavior", value);
                Logger.Default.Info("Addin key is successfully created");
                isKeySet = true;
            }
            return isKeySet;
        }
    }
}
