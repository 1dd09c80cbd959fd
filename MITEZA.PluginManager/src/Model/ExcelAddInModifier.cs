/*
 * Reads and rewrites Excel's per-version add-in registry entries: numbered OPEN values under
 * Excel\Options, which Excel loads at start, and entries under Excel\Add-in Manager. For each
 * installed Office version, IsExcelAddinEnabled scans the OPEN values to find a named add-in and
 * to count them. The public get, set and cleanup methods build on that scan and on two key lookups
 * that try HKCU first and fall back to HKLM. A separate path checks and repairs formula-refresh
 * registry keys, choosing between two key sets by what HKCR holds. For the legacy set, it also
 * resolves an install path into each value that names the XLL file.
 */
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities.Helper;
using Microsoft.Win32;
using MITEZA.Localization;
using MITEZA.Utilities.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// Identifies an add-in entry by its OPEN value and Office version, with an occurrence counter
    /// that starts at 1.
    /// </summary>
    class ExcelAddin
    {
        public String openKey { get; private set; }
        public String officeVersion { get; private set; }
        public int numberOfOccurences { get; private set; }

        public ExcelAddin(string _openKey, string _version)
        {
            openKey = _openKey;
            officeVersion = _version;
            numberOfOccurences = 1;
        }

        public void increaseOccurences()
        {
            numberOfOccurences++;
        }

        /// <summary>
        /// Equality uses only openKey and officeVersion, compared ordinally; the counter is
        /// ignored, so two entries with different counts are still equal and collapse to one in a
        /// hash-based collection.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ExcelAddin addinObj = obj as ExcelAddin;
            if (addinObj == null)
            {
                return false;
            }
            else
            {
                return openKey == addinObj.openKey && officeVersion == addinObj.officeVersion;
            }
        }

        public bool Equals(ExcelAddin ea)
        {
            if (ea == null)
            {
                return false;
            }
            else
            {
                return openKey == ea.openKey && officeVersion == ea.officeVersion;
            }
        }

        /// <summary>
        /// Consistent with Equals: equal pairs give equal hashes. When either field is null the
        /// hash stays 17, so all such entries share one bucket; Equals still separates them by
        /// comparing the fields.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            if (openKey != null && officeVersion != null)
            {
                hash = hash * 23 + openKey.GetHashCode();
                hash = hash * 23 + officeVersion.GetHashCode();
            }
            return hash;
        }
    }

    public static class ExcelAddinRegistryValueModifier
    {
        private const string OfficeRegPath = @"Software\Microsoft\Office";
        private const string OpenKeyName = "OPEN";
        private const string ExcelOptionsPath = @"Excel\Options\";
        private const string ExcelAddinManagerPath = @"Excel\Add-in Manager\";

        private const string CompatibilityAddinName = "SNLXLAddin.xla";
        private const string AutomationAddinName = "/A \"WELRINIX.Clients.Office.Excel.Functions\"";
        private const string AutomationAddinProgId = "WELRINIX.Clients.Office.Excel.Functions";
        private const string PrescenterAddinName = "PresCenterAPI.xlam";
        private const string MelmefenAddinName = "/A \"ciqfunctions.udf\"";

        /// <summary>
        /// Each pass overwrites the result, so the value returned is the state found for the last
        /// installation enumerated; with no installations listed it returns false.
        /// </summary>
        public static bool GetExcelAddinEnabledState(string addinName)
        {
            bool isAddinEnabled = false;
            int openKeyCount;
            string xlAddinKeyName;
            foreach (var msoInstall in InfoManager.Default.InstalledOfficeVersions)
            {
                isAddinEnabled = IsExcelAddinEnabled(msoInstall, addinName, out openKeyCount, out xlAddinKeyName);
            }
            return isAddinEnabled;
        }

        /// <summary>
        /// Only one branch acts per installation: enabling writes a new OPEN value, and disabling
        /// removes the value found by the scan. Each branch runs only the helper whose constant
        /// matches addinName exactly, so any other name changes nothing.
        /// </summary>
        public static void SetExcelAddinEnabledState(bool isEnabled, string addinName)
        {
            foreach (var msoInstall in InfoManager.Default.InstalledOfficeVersions)
            {
                string excelRegPath = Path.Combine(OfficeRegPath, ((int)msoInstall.Version).ToString() + ".0");
                int openKeyCount;
                string xlAddinKeyName;
                // Called here only for its out values: the count of OPEN-like names and the name
                // of the value that already holds the add-in.
                IsExcelAddinEnabled(msoInstall, addinName, out openKeyCount, out xlAddinKeyName);

                // The skip test reruns the check across all installations rather than this one, so
                // every version is written or skipped together.
                if (isEnabled && !GetExcelAddinEnabledState(addinName))
                {
                    // Excel reads OPEN, OPEN1, OPEN2 and so on; with n existing entries the next
                    // name is OPENn. For example, OPEN and OPEN1 give a count of 2, so the new
                    // value is OPEN2, and a count of 0 gives plain OPEN.
                    string newXlAddinKeyName = (openKeyCount == 0) ? OpenKeyName : OpenKeyName + openKeyCount;

                    if (addinName.Equals(CompatibilityAddinName))
                    {
                        EnableObleViaCompatibilityAddin(msoInstall, excelRegPath, newXlAddinKeyName);
                    }
                    if (addinName.Equals(AutomationAddinName))
                    {
                        EnableObleViaAutomationAddin(msoInstall, excelRegPath, newXlAddinKeyName);
                    }
                    if (addinName.Equals(PrescenterAddinName))
                    {
                        EnablePrescenterAddin(msoInstall, excelRegPath, newXlAddinKeyName);
                    }
                    if (addinName.Equals(MelmefenAddinName))
                    {
                        EnableMELMEFENAddin(msoInstall, excelRegPath, newXlAddinKeyName);
                    }
                }
                else if (!isEnabled && !string.IsNullOrWhiteSpace(xlAddinKeyName))
                {
                    if (addinName.Equals(CompatibilityAddinName))
                    {
                        DisableObleviaCompatibilityAddin(msoInstall, excelRegPath, xlAddinKeyName);
                    }
                    if (addinName.Equals(AutomationAddinName))
                    {
                        DisableObleViaAutomationAddin(msoInstall, excelRegPath, xlAddinKeyName);
                    }
                    if (addinName.Equals(PrescenterAddinName))
                    {
                        DisablePrescenterAddin(msoInstall, excelRegPath, xlAddinKeyName);
                    }
                    if (addinName.Equals(MelmefenAddinName))
                    {
                        DisableMELMEFENAddin(msoInstall, excelRegPath, xlAddinKeyName);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the add-in by writing its quoted file path to the new OPEN value, then deletes the
        /// same path from the Add-in Manager list.
        /// </summary>
        private static void EnableObleViaCompatibilityAddin(MsoInstallation msoInstall, string excelRegPath, string newXlAddinKeyName)
        {
            if (msoInstall.Bitness.Equals(CpuArchitecture.x86))
            {
                GetExcelAddinOptionsRegistry(excelRegPath).SetValue(newXlAddinKeyName, $"\"{PluginUtilities.GetCompatibilityAddinLocation()}\"");
                GetExcelAddinAddinsManagerRegistry(excelRegPath).DeleteValue(PluginUtilities.GetCompatibilityAddinLocation());
            }
            else
            {
                GetExcelAddinOptionsRegistry(excelRegPath).SetValue(newXlAddinKeyName, $"\"{PluginUtilities.GetCompatibilityAddinLocation()}\"");
                GetExcelAddinAddinsManagerRegistry(excelRegPath).DeleteValue(PluginUtilities.GetCompatibilityAddinLocation());
            }
            Logger.Default.Info($"{CompatibilityAddinName} add-in is enabled from PIM");
        }

        /// <summary>
        /// Reverses the enable path: drops the OPEN value and lists the file in Add-in Manager with
        /// empty data.
        /// </summary>
        private static void DisableObleviaCompatibilityAddin(MsoInstallation msoInstall, string excelRegPath, string xlAddinKeyName)
        {
            GetExcelAddinOptionsRegistry(excelRegPath).DeleteValue(xlAddinKeyName);
            if (msoInstall.Bitness.Equals(CpuArchitecture.x86))
            {
                GetExcelAddinAddinsManagerRegistry(excelRegPath).SetValue(@"C:\Program Files (x86)\WELRINIX Financial\SNLxl\SNLXLAddin.xla", "");
            }
            else
            {
                GetExcelAddinAddinsManagerRegistry(excelRegPath).SetValue(PluginUtilities.GetCompatibilityAddinLocation(), "");
            }
            Logger.Default.Info($"{CompatibilityAddinName} add-in is disabled from PIM");
        }

        /// <summary>
        /// The OPEN value holds the /A form that Excel uses for automation add-ins, while Add-in
        /// Manager is keyed by the bare ProgId, so the two writes use different strings.
        /// </summary>
        private static void EnableObleViaAutomationAddin(MsoInstallation msoInstall, string excelRegPath, string newXlAddinKeyName)
        {
            GetExcelAddinOptionsRegistry(excelRegPath).SetValue(newXlAddinKeyName, AutomationAddinName);
            GetExcelAddinAddinsManagerRegistry(excelRegPath).DeleteValue(AutomationAddinProgId);
            Logger.Default.Info($"{AutomationAddinName} add-in is enabled from PIM");
        }

        /// <summary>
        /// Removes the OPEN entry and records the ProgId in Add-in Manager with empty data.
        /// </summary>
        private static void DisableObleViaAutomationAddin(MsoInstallation msoInstall, string excelRegPath, string xlAddinKeyName)
        {
            GetExcelAddinOptionsRegistry(excelRegPath).DeleteValue(xlAddinKeyName);
            GetExcelAddinAddinsManagerRegistry(excelRegPath).SetValue(AutomationAddinProgId, "");
            Logger.Default.Info($"{AutomationAddinName} add-in is disabled from PIM");
        }

        /// <summary>
        /// Unlike the other add-ins, only the OPEN value is written here; Add-in Manager is not
        /// touched.
        /// </summary>
        private static void EnablePrescenterAddin(MsoInstallation msoInstall, string excelRegPath, string newXlAddinKeyName)
        {
            string prescenterPath = $"\"{PluginUtilities.GetPrescenterAddinLocation()}\"";
            if (prescenterPath != null)
            {
                if (msoInstall.Bitness.Equals(CpuArchitecture.x86))
                {
                    GetExcelAddinOptionsRegistry(excelRegPath).SetValue(newXlAddinKeyName,
                        prescenterPath);
                }
                else
                {
                    GetExcelAddinOptionsRegistry(excelRegPath).SetValue(newXlAddinKeyName,
                        prescenterPath);
                }
            }
            Logger.Default.Info($"{PrescenterAddinName} add-in is enabled from PIM");
        }

        private static void DisablePrescenterAddin(MsoInstallation msoInstall, string excelRegPath, string xlAddinKeyName)
        {
            GetExcelAddinOptionsRegistry(excelRegPath).DeleteValue(xlAddinKeyName);
            Logger.Default.Info($"{PrescenterAddinName} add-in is disabled from PIM");
        }

        /// <summary>
        /// Writes the /A udf form into the OPEN value; disabling it depends on which refresh mode
        /// is active.
        /// </summary>
        private static void EnableMELMEFENAddin(MsoInstallation msoInstall, string excelRegPath, string newXlAddinKeyName)
        {
            GetExcelAddinOptionsRegistry(excelRegPath).SetValue(newXlAddinKeyName, MelmefenAddinName);
            Logger.Default.Info($"{MelmefenAddinName} add-in is enabled from PIM");
        }

        private static void DisableMELMEFENAddin(MsoInstallation msoInstall, string excelRegPath, string xlAddinKeyName)
        {
            // The OPEN entry is kept only when legacy MELMEFEN refresh is active and MELMEFEN Pro is not,
            // because the legacy add-in still needs ciqfunctions.udf.
            if (IsMELMEFENProRefreshEnabled())
            {
                GetExcelAddinOptionsRegistry(excelRegPath).DeleteValue(xlAddinKeyName);
            }
            else if (!IsLegacyMelmefenEnabled())
            {
                GetExcelAddinOptionsRegistry(excelRegPath).DeleteValue(xlAddinKeyName);
            }
            Logger.Default.Info($"{MelmefenAddinName} add-in is disabled from PIM");
        }

        /// <summary>
        /// Returns true when any Options value's data contains addinName as a case-sensitive
        /// substring; if several match, the last one scanned becomes xlAddinKeyName. For example,
        /// values OPEN with a quoted .xla path and OPEN1 holding /A "ciqfunctions.udf", searched
        /// for that /A string, give a count of 2, the name OPEN1 and true.
        /// </summary>
        private static bool IsExcelAddinEnabled(MsoInstallation msoInstall, string addinName, out int openKeyCount, out string xlAddinKeyName)
        {
            bool isKeyEnabled = false;
            xlAddinKeyName = string.Empty;
            openKeyCount = 0;

            string toolsPath = Path.Combine(OfficeRegPath, ((int)msoInstall.Version).ToString() + ".0");
            RegistryKeyWrapper xlEngineRegistry = GetExcelAddinOptionsRegistry(toolsPath);

            // Both out values keep their defaults of 0 and empty when the key or its value list is
            // absent.
            if (xlEngineRegistry != null)
            {
                string[] xlAddinKeyNames = xlEngineRegistry.GetValueNames();
                if (xlAddinKeyNames != null)
                {
                    foreach (string keyName in xlAddinKeyNames)
                    {
                        // Counts names containing OPEN anywhere and in upper case only; this count
                        // decides the next free OPEN name.
                        if (keyName.Contains(OpenKeyName))
                        {
                            openKeyCount++;
                        }
                        if (xlEngineRegistry.GetValue(keyName).ToString().Contains(addinName))
                        {
                            xlAddinKeyName = keyName;
                            isKeyEnabled = true;
                        }
                    }
                }
            }

            return isKeyEnabled;
        }

        /// <summary>
        /// Path.Combine joins, for example, Software\Microsoft\Office\16.0 with Excel\Options\. The
        /// HKLM key is used only when the HKCU one is missing, so later writes land in HKLM in that
        /// case.
        /// </summary>
        private static RegistryKeyWrapper GetExcelAddinOptionsRegistry(string excelRegPath)
        {
            RegistryKeyWrapper regset = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(Path.Combine(excelRegPath, ExcelOptionsPath));
            if (!regset.Exists())
            {
                regset = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(Path.Combine(excelRegPath, ExcelOptionsPath));
            }

            return regset;
        }

        /// <summary>
        /// Looks up the Add-in Manager key with the same HKCU-first, HKLM-fallback rule as the
        /// Options key.
        /// </summary>
        private static RegistryKeyWrapper GetExcelAddinAddinsManagerRegistry(string excelRegPath)
        {
            RegistryKeyWrapper regset = RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(Path.Combine(excelRegPath, ExcelAddinManagerPath));
            if (!regset.Exists())
            {
                regset = RegistryKeyWrapper.LocalMachine.GetSubKeyWrapper(Path.Combine(excelRegPath, ExcelAddinManagerPath));
            }
            return regset;
        }

        /// <summary>
        /// Runs the Pro check first, because that check may create the HKCR key for admin users.
        /// The legacy check is tried only when Pro is not active, and when neither is active
        /// nothing is written.
        /// </summary>
        public static void CheckFormulaRefreshKeys()
        {
            // MELMEFEN Pro and legacy MELMEFEN use separate key sets. HKCR is only written for admins, while
            // HKCU is always repaired.
            if (IsMELMEFENProRefreshEnabled())
            {
                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    ValidateFormulaRefreshRegistryKeys(RegistryKeyWrapper.ClassesRoot, PIMConstants.HKCR_CIQPRO_REFRESH_KEYS);
                }
                ValidateFormulaRefreshRegistryKeys(RegistryKeyWrapper.CurrentUser, PIMConstants.HKCU_CIQPRO_REFRESH_KEYS);

            }
            else if (IsLegacyMelmefenEnabled())
            {
                if (InfoManager.Default.RunningUserHasAdminRights)
                {
                    // Only legacy MELMEFEN values carry the XLL path placeholder that must be resolved
                    // for this machine.
                    ValidateFormulaRefreshRegistryKeys(RegistryKeyWrapper.ClassesRoot, PIMConstants.HKCR_MELMEFEN_REFRESH_KEYS, true);
                }
                ValidateFormulaRefreshRegistryKeys(RegistryKeyWrapper.CurrentUser, PIMConstants.HKCU_MELMEFEN_REFRESH_KEYS);
            }
        }

        /// <summary>
        /// Will check if the given Registry key and its subkeys and their values exist. If they don't exist it will create the subkeys and add new values to the subkeys
        /// </summary>
        private static void ValidateFormulaRefreshRegistryKeys(RegistryKeyWrapper regHive, List<FormulaRefreshRegistryData> registriesToCheck, bool checkMELMEFENFunctionPath=false)
        {
            // Each entry holds a key path and a list of name and value pairs; the key is looked up
            // again for every pair.
            foreach (var refreshKey in registriesToCheck)
            {
                string path = refreshKey.Path;
                
                foreach (var subkey in refreshKey.RegistryKeyAndValues)
                {
                    string regName = subkey.Item1;
                    object regValue = subkey.Item2;
                    //Added this because MELMEFENFunctions.udf changes depending on what machine you are working on, we now need to check the registry key if MELMEFEN is found
                    if(regValue != null && regValue is string && checkMELMEFENFunctionPath)
                    {
                        regValue = CheckLegacyMelmefenPath((string)regValue);
                    }
                    RegistryKeyWrapper registryToChange = regHive.GetSubKeyWrapper(path);

                    // If the key is missing, or the name or value is null, control goes to
                    // CreateRegKeyAndValues. That creates the key and writes a value only when
                    // both name and value are non-null, so a null pair just ensures the key
                    // exists.
                    if(registryToChange != null && registryToChange.Exists() && (regName != null) && (regValue != null))
                    {
                        //Check if registry value equals passed value
                        object existingValue = registryToChange.GetValue(regName);

                        if (existingValue == null)
                        {
                            registryToChange.SetValue(regName, regValue);
                        }
                        else if (existingValue is string)
                        {
                            // String data is compared ignoring case. If the wanted value is not a
                            // string, the as cast yields null, the comparison fails and the value
                            // is overwritten.
                            if (!((string)existingValue).Equals((regValue as string), StringComparison.OrdinalIgnoreCase))
                            {
                                registryToChange.SetValue(regName, regValue);
                            }
                        }
                        else
                        {
                            // Non-string data is compared with object.Equals, so the value is
                            // rewritten only when the two boxed values differ.
                            if (!existingValue.Equals(regValue))
                            {
                                registryToChange.SetValue(regName, regValue);
                            }
                        }
                    }
                    else
                    {
                        CreateRegKeyAndValues(regHive, path, regName, regValue);
                    }
                }
            }
        }
        /// <summary>
        /// False if HKCR key ciqfunctions.Udf holds the legacy LanbeLio worksheet functions value, else True.
        /// If the key does not exist, it is created for admin users.
        /// </summary>
        /// <returns></returns>
        private static bool IsMELMEFENProRefreshEnabled()
        {
            // Defaults to true, so a missing key, or any default value other than the legacy one,
            // counts as MELMEFEN Pro.
            bool MELMEFENProEnabled = true;
            // Only the HKCR default value decides the mode: an exact case-insensitive match with
            // the legacy description means legacy, and a key with any other default means Pro.
            RegistryKeyWrapper melmefenKey = RegistryKeyWrapper.ClassesRoot.GetSubKeyWrapper("ciqfunctions.Udf");
            if (melmefenKey != null && melmefenKey.Exists())
            {
                string melmefenDefaultValue = melmefenKey.GetDefaultValueAsString();
                if (melmefenDefaultValue != null && melmefenDefaultValue.Equals("S&P LanbeLio Worksheet Functions", StringComparison.OrdinalIgnoreCase))
                {
                    MELMEFENProEnabled = false;
                }
            }
            /*It can't be concluded that MELMEFEN Pro is not being used, it will need to be verified with 
             *the client if not MELMEFEN Pro they can have both legacy MELMEFEN and MELMEFENPro refresh addins 
             *and although this case is unlikely it could happen therefore requiring doing this 
             *check first*/
            else if (InfoManager.Default.RunningUserHasAdminRights)
            {
                // Writes a default value for the missing key, so later calls find the key with a
                // non-legacy default and keep answering Pro. Users without admin rights get true
                // and no write.
                CreateRegKeyAndValues(RegistryKeyWrapper.ClassesRoot, "ciqfunctions.Udf", "", "MITEZA Compatibility Functions");
            }
            
            return MELMEFENProEnabled;
        }

        /// <summary>
        /// Creates the key when absent; the value is written only when both name and data are
        /// non-null, and an empty name sets the key's default value.
        /// </summary>
        private static void CreateRegKeyAndValues(RegistryKeyWrapper regHive, string registryPath, string registryValueName, object registryValueData)
        {
            RegistryKeyWrapper registryToChange = regHive.GetSubKeyWrapper(registryPath);
            
            if(!registryToChange.Exists())
            {
                registryToChange.Create();
            }

            if((registryValueName != null) && (registryValueData != null))
            {
                registryToChange.SetValue(registryValueName, registryValueData);
            }
        }

        /// <summary>
        /// Rebuilds every installation's OPEN list: reads and deletes all existing OPEN values,
        /// merges in the required entries, then writes them back with no gaps in the numbering.
        /// </summary>
        public static void CleanupAndAddMissingOpenKeys(bool officeToolsInstalled, bool obleViaInstalled)
        {
            foreach (var msoInstall in InfoManager.Default.InstalledOfficeVersions)
            {
                string excelRegPath = Path.Combine(OfficeRegPath, ((int)msoInstall.Version).ToString() + ".0");
                RegistryKeyWrapper regset = GetExcelAddinOptionsRegistry(excelRegPath);
                HashSet<string> openKeyValues = new HashSet<string>();
                // Installations without an Options key under HKCU or HKLM are skipped entirely.
                if (regset != null && regset.Exists())
                {
                    // collect and remove the existing addin entries in registry
                    foreach (string keyName in regset.GetValueNames())
                    {
                        // Matching ignores case here, unlike the count in IsExcelAddinEnabled.
                        // Blank data is dropped, but its value name is still deleted.
                        if (keyName.ToUpper().StartsWith(OpenKeyName))
                        {
                            string keyValue = regset.GetValueAsString(keyName);
                            if (!string.IsNullOrWhiteSpace(keyValue))
                            {
                                // The set removes exact duplicates only; entries that differ in
                                // case or quoting are kept side by side.
                                openKeyValues.Add(keyValue);
                            }
                            regset.DeleteValue(keyName);
                        }
                    }

                    // Added after the existing entries, so an entry already present is not written
                    // twice.
                    if (obleViaInstalled)
                    {
                        openKeyValues.Add(AutomationAddinName);
                        openKeyValues.Add(MelmefenAddinName);
                        if (msoInstall.Bitness.Equals(CpuArchitecture.x86))
                        {
                            openKeyValues.Add($"\"{PluginUtilities.GetCompatibilityAddinLocation()}\"");
                        }
                        else
                        {
                            openKeyValues.Add($"\"{PluginUtilities.GetCompatibilityAddinLocation()}\"");
                        }
                    }

                    if (officeToolsInstalled)
                    {
                        if (msoInstall.Bitness.Equals(CpuArchitecture.x86))
                        {
                            openKeyValues.Add($"\"{PluginUtilities.GetPrescenterAddinLocation()}\"");
                        }
                        else
                        {
                            openKeyValues.Add($"\"{PluginUtilities.GetPrescenterAddinLocation()}\"");
                        }
                    }

                    // write the entries back as OPEN, OPEN1, OPEN2, ...
                    int registryKeys = 0;
                    // Names follow the set's enumeration order: three values become OPEN, OPEN1
                    // and OPEN2. Deleting every OPEN value first means an earlier list like OPEN
                    // and OPEN3 comes back numbered without gaps.
                    foreach (string keyValue in openKeyValues)
                    {
                        string keyName = OpenKeyName;
                        if (registryKeys != 0)
                        {
                            keyName += registryKeys.ToString();
                        }
                        regset.SetValue(keyName, keyValue);
                        registryKeys++;
                    }
                }
            }
        }

        /// <summary>
        /// Legacy mode is detected only by whether the add-in's registration key exists under HKCU;
        /// its values are not read.
        /// </summary>
        private static bool IsLegacyMelmefenEnabled()
        {
            if (RegistryKeyWrapper.CurrentUser.GetSubKeyWrapper(@"SOFTWARE\Microsoft\Office\Excel\Addins\MELMEFENAddin.Connect").Exists())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// For MELMEFENFunctions.udf the path depends on the installer and version. First check if the location passed has "CIQFUNCTIONS.XLL"
        /// Then we get the correct path by check registry, looking for HKEY_CLASSES_ROOT\CLSID\{51876A2C-1E3E-4B3D-A193-F1472042BE39}\InprocServer32.
        /// Last resort, check for default places it can be installed.
        /// </summary>
        /// <param name="registryValueData"></param>
        /// <returns>The correct path of "CIQFUNCTIONS.XLL"</returns>
        private static string CheckLegacyMelmefenPath(string registryValueData)
        {
            // Only values naming the XLL file, matched in any case, are treated as format strings;
            // any other value comes back unchanged.
            if (registryValueData.ToUpper().Contains("CIQFUNCTIONS.XLL"))
            {                
                // The operating system's architecture is used here, not the Office installation's
                // bitness.
                bool is32Bit = OSInformation.GetArchitecture() == CpuArchitecture.x86;
                registryValueData = GetLegacyMELMEFENFunctionLocation(registryValueData, is32Bit);
            }
            return registryValueData;
        }

        /// <summary>
        /// basePath is a format string whose {0} receives a directory. The 64-bit Program Files
        /// location is the default, the COM registration's directory takes priority, and the x86
        /// location applies only when the CLSID key is absent on a 32-bit system.
        /// </summary>
        private static string GetLegacyMELMEFENFunctionLocation(string basePath, bool isCPUx86)
        {
            string melmefenPath = string.Format(basePath, @"C:\Program Files\LanbeLio\Office Plug-in");
            
            RegistryKeyWrapper comRegistry = RegistryKeyWrapper.ClassesRoot.GetSubKeyWrapper(@"CLSID\{51876A2C-1E3E-4B3D-A193-F1472042BE39}\InprocServer32");
            if(comRegistry.Exists())//See if the HKEY_CLASSES_ROOT\CLSID\{51876A2C-1E3E-4B3D-A193-F1472042BE39}\InprocServer32 exists, if it does set it to the path there.
            {
                
                string comPath = comRegistry.GetDefaultValueAsString();
                if (!string.IsNullOrEmpty(comPath))
                {
                    // For example, a registered path of C:\A\B\lib.dll gives the directory C:\A\B,
                    // so {0}\CIQFUNCTIONS.XLL becomes C:\A\B\CIQFUNCTIONS.XLL.
                    FileInfo fi = new FileInfo(comPath);
                    melmefenPath = string.Format(basePath, fi.Directory.ToString());
                    return melmefenPath;
                }
            }
            else if(isCPUx86)
            {
                melmefenPath = string.Format(basePath, @"C:\Program Files (x86)\LanbeLio\Office Plug-in");
            }

            return melmefenPath;
        }

    }
}
