/*
 * Checks the TypeLib registrations under HKEY_LOCAL_MACHINE and offers to disable any version
 * entry whose registered executable paths no longer exist on disk. Test first reads the CurVer
 * value for Excel.Application, then walks the version subkeys of each TypeLib key through
 * ScanVersions. A suspect version key triggers a Yes/No/Cancel dialog, and a Yes answer renames it
 * with a leading underscore. The rename copies the whole tree with CopyKey and RecurseCopyKey and
 * then deletes the original. Underscore-prefixed keys are skipped on later runs, so each key is
 * offered at most once until it is restored by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using MITEZA.PluginManager.ViewModel;
using System.Windows.Forms;

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// This health test checks to see if the EOP TypeLibs really point to legit excel.exes.
    /// </summary>
    class OfficeTypeLibTest : HealthTest
    {
        /// <summary>
        /// The default value of this key's CurVer subkey is what ScanForExcelVersion parses.
        /// </summary>
        private const string ExcelAppRegistryKey = @"SOFTWARE\Classes\Excel.Application";
        private const string ExcelTypeLibRegistryKey =
            @"SOFTWARE\Classes\TypeLib\{00020813-0000-0000-C000-000000000046}";
        private const string OfficeObjectsTypeLibRegistryKey =
            @"SOFTWARE\Classes\TypeLib\{2DF8D04C-5BFA-101B-BDE5-00AA0044DE52}";
        /// <summary>
        /// The Wow6432Node variants go through ScanForType32LibKeys, which logs and skips a missing
        /// key instead of throwing.
        /// </summary>
        private const string ExcelType32LibRegistryKey =
            @"SOFTWARE\Classes\Wow6432Node\TypeLib\{00020813-0000-0000-C000-000000000046}";
        private const string OfficeObjects32TypeLibRegistryKey =
            @"SOFTWARE\Classes\Wow6432Node\TypeLib\{2DF8D04C-5BFA-101B-BDE5-00AA0044DE52}";

        List<BrokenTypeLib> _brokenKeys;
        /// <summary>
        /// Pairs a registry key with the name of one of its TypeLib version subkeys.
        /// </summary>
        class BrokenTypeLib
        {
            public RegistryKey RegistryKey { get; set; }
            public string TypeLibVersion { get; set; }

            public BrokenTypeLib(RegistryKey regKey, string typeLibVersion)
            {
                this.RegistryKey = regKey;
                this.TypeLibVersion = typeLibVersion;
            }
        }

        public OfficeTypeLibTest()
        {
            Name = "Office TypeLib Test";
            // Marked as fixable only by an administrator, because the renames write under
            // HKEY_LOCAL_MACHINE.
            Fixable = HealthTestFixable.FIXABLE_BY_ADMIN;
            ErrorMessage = "Office TypeLib Test Failed.";
        }

        /// <summary>
        /// Returns true whenever all four scans run to the end, even if invalid entries were found
        /// or the user declined to rename them. Any exception, such as a malformed CurVer value, is
        /// logged and sets TestNotCompleted, and the method returns false.
        /// </summary>
        public override bool Test(bool disableErrorMessages = false)
        {
            _brokenKeys = new List<BrokenTypeLib>();
            bool result = false;
            try
            {
                // Runs before any TypeLib key is opened, so a CurVer failure aborts the test
                // before any dialog can appear.
                ScanForExcelVersion();

                LoggingViewModel.Instance.UpdateLogFile("\nScanning Excel TypeLib keys...", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                ScanForTypeLibKeys(ExcelTypeLibRegistryKey);
                LoggingViewModel.Instance.UpdateLogFile("Finished scanning Excel TypeLib keys.\n", LoggingViewModel.LogFileType.DIAGNOSTICS, true);

                LoggingViewModel.Instance.UpdateLogFile("Scanning Office TypeLib keys...", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                ScanForTypeLibKeys(OfficeObjectsTypeLibRegistryKey);
                LoggingViewModel.Instance.UpdateLogFile("Finished scanning Office TypeLib keys.\n", LoggingViewModel.LogFileType.DIAGNOSTICS, true);

                LoggingViewModel.Instance.UpdateLogFile("Scanning 32-bit Excel TypeLib keys...", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                ScanForType32LibKeys(ExcelType32LibRegistryKey);
                LoggingViewModel.Instance.UpdateLogFile("Finished scanning 32-bit Excel TypeLib keys.\n", LoggingViewModel.LogFileType.DIAGNOSTICS, true);

                LoggingViewModel.Instance.UpdateLogFile("Scanning 32-bit Office TypeLib keys...", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                ScanForType32LibKeys(OfficeObjects32TypeLibRegistryKey);
                LoggingViewModel.Instance.UpdateLogFile("Finished scanning 32-bit Office TypeLib keys.\n", LoggingViewModel.LogFileType.DIAGNOSTICS, true);

                result = true;
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex.ToString());
                LoggingViewModel.Instance.UpdateLogFile("Test could not be completed, see error log for more details", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                this.TestNotCompleted = true;
            }

            return result;
        }

        /// <summary>
        /// Test() offers the rename of each broken key itself and fails only when it could not
        /// complete, so there is nothing left for a separate fix.
        /// </summary>
        public override bool Fix()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only logs the parsed version number; nothing is stored or returned, so its effect on
        /// Test is to throw when the value cannot be parsed.
        /// </summary>
        private void ScanForExcelVersion()
        {
            // Open the excel CurVer key to determine the latest installed excel version.
            int excelVersionNumber = 0;
            using (RegistryKey excelAppKey = Registry.LocalMachine.OpenSubKey(ExcelAppRegistryKey))
            {
                using (RegistryKey excelAppVersionKey = excelAppKey.OpenSubKey("CurVer"))
                {
                    // The third dot-separated part is taken as the version. "Excel.Application.16"
                    // splits into Excel, Application and 16, giving 16. "Excel.Application.12.0"
                    // also yields 12, because the trailing ".0" falls in a fourth part. A value
                    // with fewer than three parts throws from the index and is caught in Test.
                    string excelVersion = Convert.ToString(excelAppVersionKey.GetValue(null));

                    // Early versions of Excel were of the format Excel.Application.8 and Excel.Application.11
                    // Later versions were of the format Excel.Application.12.0 due to versioning in ActiveX
                    // and we need to ensure we still detect this
                    if (!Int32.TryParse(excelVersion.Split('.')[2],
                                        out excelVersionNumber))
                    {
                        // A non-numeric third part, such as in "Excel.Application.X", ends the
                        // test as not completed.
                        throw new ApplicationException("CurVer registry key is malformed: '" + excelVersion + "'");
                    }
                    LoggingViewModel.Instance.UpdateLogFile("Detected Excel version: " + excelVersionNumber.ToString(), LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                }
            }
        }

        /// <summary>
        /// The key is opened writable because ScanVersions may create and delete subkeys beneath it
        /// during a rename.
        /// </summary>
        private void ScanForTypeLibKeys(string typeLibRegistryKey)
        {
            /*
             * The registry keys we are dealing with look like this:
             * [HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{00020813-0000-0000-C000-000000000046}]
             * [HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{00020813-0000-0000-C000-000000000046}\1.9]
             * [HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{00020813-0000-0000-C000-000000000046}\1.9\win64]
             * [@="C:\\PROGRA~1\\MICROS~2\\Office12\\EXCEL.EXE" or not there]
             * [HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{00020813-0000-0000-C000-000000000046}\1.9\win32]
             * [@="C:\\PROGRA~1\\MICROS~2\\Office12\\EXCEL.EXE" or not there]
             * [@="C:\\Program Files\\Microsoft Office\\Office12\\EXCEL.EXE"]
             */

            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(typeLibRegistryKey, true))
            {
                ScanVersions(regKey);
            }
        }

        private void ScanForType32LibKeys(string type32LibRegistryKey)
        {
            /*
             *  The x32 registry keys we are dealing with look like this:
             * [HKEY_LOCAL_MACHINE\Software\Classes\Wow6432Node\TypeLib\{00020813-0000-0000-C000-000000000046}]
             * [HKEY_LOCAL_MACHINE\Software\Classes\Wow6432Node\TypeLib\{00020813-0000-0000-C000-000000000046}\1.9]
             * [HKEY_LOCAL_MACHINE\Software\Classes\Wow6432Node\TypeLib\{00020813-0000-0000-C000-000000000046}\1.9\win32]
             * [@="C:\\PROGRA~1\\MICROS~2\\Office12\\EXCEL.EXE"]
             * [HKEY_LOCAL_MACHINE\Software\Classes\Wow6432Node\TypeLib\{00020813-0000-0000-C000-000000000046}\1.9\win64]
             * [@="C:\\PROGRA~1\\MICROS~2\\Office12\\EXCEL.EXE"]}]
             */

            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(type32LibRegistryKey, true))
            {
                // A missing 32-bit TypeLib key is normal on some machines, so it is only logged.
                if (regKey != null)
                {
                    ScanVersions(regKey);
                    return;
                }

                LoggingViewModel.Instance.UpdateLogFile("\t32-bit TypeLib not found.", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
            }
        }

        /// <summary>
        /// Decides per version subkey whether it is invalid. Only numeric child names are examined,
        /// and for each one the default values of its win32 and win64 children are checked against
        /// the file system.
        /// </summary>
        private void ScanVersions(RegistryKey typeLibRegKey)
        {
            foreach (string typeLibVersion in typeLibRegKey.GetSubKeyNames())
            {
                LoggingViewModel.Instance.UpdateLogFile("\tTypeLib version found: " + typeLibVersion, LoggingViewModel.LogFileType.DIAGNOSTICS, true);

                // Keys already renamed by this test start with "_". Skipping them stops a renamed
                // key from being offered again and renamed to "__1.9".
                if (typeLibVersion.StartsWith("_"))
                {
                    LoggingViewModel.Instance.UpdateLogFile("\tSkipping version: " + typeLibVersion, LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                    continue;
                }

                // Opened writable so the version key stays usable alongside the writable parent
                // during the rename.
                using (RegistryKey typeLibVersionKey = typeLibRegKey.OpenSubKey(typeLibVersion, true))
                {
                    string[] subKeyNames = typeLibVersionKey.GetSubKeyNames();
                    bool foundBroken = false;
                    bool shouldHaveFixed = false;

                    foreach (string subKeyName in subKeyNames)
                    {
                        int potentialLCIDKey;
                        // Non-numeric child names are ignored. shouldHaveFixed records that at
                        // least one numeric child was present.
                        if (Int32.TryParse(subKeyName, out potentialLCIDKey))
                        {
                            shouldHaveFixed = true;
                            // Path.Combine builds a relative path such as "0\win32" for a nested
                            // open. OpenSubKey returns null when that child is absent, which the
                            // following null checks handle.
                            using (RegistryKey win32Key = typeLibVersionKey.OpenSubKey(Path.Combine(subKeyName, "win32")))
                            {
                                using (RegistryKey win64Key = typeLibVersionKey.OpenSubKey(Path.Combine(subKeyName, "win64")))
                                {
                                    if (win32Key != null)
                                    {
                                        string path = Convert.ToString(win32Key.GetValue(null));
                                        // An empty or absent default value does not count as
                                        // broken. Only a non-empty path that does not exist on
                                        // disk sets foundBroken.
                                        if (!String.IsNullOrEmpty(path) && !File.Exists(path))
                                        {
                                            LoggingViewModel.Instance.UpdateLogFile("\t\t32-bit Excel NOT found: " + path, LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                                            foundBroken = true;
                                        }
                                        else
                                        {
                                            LoggingViewModel.Instance.UpdateLogFile("\t\t32-bit Excel found: " + path, LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                                        }
                                    }
                                    
                                    if (win64Key != null)
                                    {
                                        string path = Convert.ToString(win64Key.GetValue(null));

                                        if (!String.IsNullOrEmpty(path) && !File.Exists(path))
                                        {
                                            LoggingViewModel.Instance.UpdateLogFile("\t\t64-bit Excel NOT found: " + path, LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                                            foundBroken = true;
                                        }
                                        else
                                        {
                                            LoggingViewModel.Instance.UpdateLogFile("\t\t64-bit Excel found: " + path, LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A key is flagged when any checked path is missing, or when it has no numeric
                    // child at all. For example, "1.9" with a child "0\win64" pointing to a
                    // deleted EXCEL.EXE is flagged. A "1.9" whose children are all non-numeric is
                    // flagged as well.
                    if (foundBroken || !shouldHaveFixed)
                    {
                        string sMessage = "Detected an invalid registry entry:\r\n" +typeLibVersionKey.ToString();
                        string sQuestion = sMessage+"\r\nWould you like to rename it?\r\n";
                        string sFail = "Problem could not be fixed";
                        LoggingViewModel.Instance.UpdateLogFile(sMessage, LoggingViewModel.LogFileType.DIAGNOSTICS, true); 
                        // The modal dialog blocks the scan until answered. Only Yes renames the
                        // key, while No and Cancel both take the else branch and are logged as
                        // declined.
                        DialogResult result = MessageBox.Show(
                                                    sQuestion, "Office Add-in Health Check",
                                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                        if (result == DialogResult.Yes)
                        {
                            try
                            {
                                // The "_" prefix is what makes the skip rule above apply on later
                                // runs. A failed rename is caught here, so the remaining versions
                                // are still scanned and Test still returns true.
                                RenameSubKey(typeLibRegKey, typeLibVersion, "_" + typeLibVersion);
                                LoggingViewModel.Instance.UpdateLogFile("Renamed the key successfully to _"+ typeLibVersion, LoggingViewModel.LogFileType.DIAGNOSTICS, true); 
                            }
                            catch (Exception e)
                            {
                                FENDALIO.Logging.Logger.Default.Error(e.ToString());
                                MessageBox.Show(sFail,"Office Add-in Health Check",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                                LoggingViewModel.Instance.UpdateLogFile(sFail, LoggingViewModel.LogFileType.DIAGNOSTICS, true); 
                            }
                        }
                        else
                        {
                            LoggingViewModel.Instance.UpdateLogFile("Problem found but user opted not to fix.\n", LoggingViewModel.LogFileType.DIAGNOSTICS, true); 
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// The registry API has no rename operation, so the tree is copied and then the original is
        /// deleted. Because the copy comes first, a failure during the copy throws before the
        /// delete and leaves the original key in place. The method always returns true; failures
        /// surface only as exceptions.
        /// </summary>
        private bool RenameSubKey(RegistryKey parentKey,
                                  string subKeyName,
                                  string newSubKeyName)
        {
            CopyKey(parentKey, subKeyName, newSubKeyName);
            parentKey.DeleteSubKeyTree(subKeyName);
            return true;
        }

        /// <summary>
        /// Copies depth-first, writing values before descending into child keys. GetValueNames
        /// includes the unnamed default value when it is set, so the path values checked by
        /// ScanVersions are carried over.
        /// </summary>
        private void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            //copy all the values
            foreach (string valueName in sourceKey.GetValueNames())
            {
                object objValue = sourceKey.GetValue(valueName);
                // Passing the source kind keeps the stored registry type, rather than letting
                // SetValue infer one from the .NET type of the value.
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            //For Each Sub Key 
            //Create a new Key using Key Name 
            //Call requiresive function using new Source Key and new Destination Key 
            foreach (string sourceSubKeyName in sourceKey.GetSubKeyNames())
            {
                // The source children are opened read-only because they are only read from.
                RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourceSubKeyName);
                RegistryKey destSubKey = destinationKey.CreateSubKey(sourceSubKeyName);
                RecurseCopyKey(sourceSubKey, destSubKey);
            }
        }   

        private bool CopyKey(RegistryKey parentKey,
                             string keyNameToCopy,
                             string newKeyName)
        {

            // CreateSubKey opens the destination if it already exists, so copying onto an existing
            // "_1.9" merges into it and overwrites values with the same name.
            RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName);
            RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy);

            RecurseCopyKey(sourceKey, destinationKey);
            return true;
        }
    }
}
