/*
 * Checks that the registry keys tied to formula refresh hold their expected data and repairs them
 * through OfficeModel.SetRegistryForMELMEFENFormulaRefresh when fixable problems are found.
 * DetermineRefreshState first picks MELMEFENPro or MELMEFEN from the CLSID registered for
 * ciqfunctions.Udf under the user's classes, or else from the DisableCIQUDF setting.
 * ValidateRegistryKeys then compares the HKCU and HKCR key sets for that state. It separates
 * problems this process can repair from HKCR mismatches that need admin rights. All keys are
 * opened read-only, and messages containing key paths pass through EscapeCurlyBraces before
 * reaching the logger.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Win32;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Models
{
    public static class FormulaRefreshRegistryKeyValidator
    {
        /// <summary>
        /// Selects which set of expected keys is checked and which argument pair the repair call
        /// receives.
        /// </summary>
        private enum RefreshState
        {
            MELMEFENPro,
            MELMEFEN
        }

        /// <summary>
        /// Returns false only when an exception escapes detection or repair; finding errors,
        /// repaired or not, still returns true. The branches form one else-if chain. Repair runs
        /// only when fixable errors were reported, and the unfixable message is logged only when
        /// there were no fixable ones.
        /// </summary>
        public static bool ValidateAndFixFormulaRefreshRegistryKeys()
        {
            RefreshState refreshState = RefreshState.MELMEFENPro; // Default value

            try
            {
                refreshState = DetermineRefreshState();
                bool errorsExist = ValidateRegistryKeys(refreshState, out bool unfixableErrorsExist);

                // Each state is repaired with its own fixed argument pair: MELMEFENPro with
                // (false, 0) and MELMEFEN with (true, 1).
                if (errorsExist && refreshState == RefreshState.MELMEFENPro)
                {
                    OfficeModel.SetRegistryForMELMEFENFormulaRefresh(false, 0);
                }
                else if (errorsExist && refreshState == RefreshState.MELMEFEN)
                {
                    OfficeModel.SetRegistryForMELMEFENFormulaRefresh(true, 1);
                }
                else if (unfixableErrorsExist)
                {
                    Logger.Writer.WriteErrorMessage("Error(s) found in formula refresh HKCR registry keys that cannot be fixed due to insufficient permissions.");
                }

            }
            catch (Exception ex)
            {
                Logger.Writer.WriteErrorMessage("Error validating formula refresh registry keys. ", ex);
                return false; // Indicate that validation failed
            }

            // Indicate that validation was successful
            return true;
        }

        /// <summary>
        /// Returns whether any key is missing or wrong in a way this process can repair. Through
        /// unfixableErrorsExist it reports separately whether an HKCR value differs where admin
        /// rights are needed. In both dictionaries the key is the subkey path, Item1 names the
        /// value to read, and Item2 is the expected data.
        /// </summary>
        private static bool ValidateRegistryKeys(RefreshState refreshState, out bool unfixableErrorsExist)
        {
            bool errorsExist = false;

            Dictionary<string, (string, string)> localRefreshKeys = new Dictionary<string, (string, string)>();
            Dictionary<string, (string, string)> globalRefreshKeys = new Dictionary<string, (string, string)>();
            unfixableErrorsExist = false;

            // The CLSID entries added below depend on bitness: a 32-bit process checks the
            // WOW6432Node paths, and a 64-bit process checks the plain CLSID paths.
            var processIs64Bit = Environment.Is64BitProcess;

            switch (refreshState)
            {
                case RefreshState.MELMEFENPro:
                    globalRefreshKeys = CommonUtilities.MELMEFEN_PRO_HKCR_REFRESH_KEYS;
                    if (!processIs64Bit)
                    {
                        globalRefreshKeys.Add(@"WOW6432Node\CLSID\{E2DD067E-3351-4679-962D-A5B8DD6E6F44}", ("", "ciqfunctions.udf"));
                        globalRefreshKeys.Add(@"WOW6432Node\CLSID\{E130D62E-3E3A-4019-8042-212A9F331291}", ("", "ObleVia Excel Functions"));
                    }
                    else
                    {
                        globalRefreshKeys.Add(@"CLSID\{E2DD067E-3351-4679-962D-A5B8DD6E6F44}", ("", "ciqfunctions.udf"));
                        globalRefreshKeys.Add(@"CLSID\{E130D62E-3E3A-4019-8042-212A9F331291}", ("", "ObleVia Excel Functions"));
                    }
                    localRefreshKeys = CommonUtilities.MELMEFEN_PRO_HKCU_REFRESH_KEYS;
                    break;

                case RefreshState.MELMEFEN:
                    globalRefreshKeys = CommonUtilities.MELMEFEN_HKCR_REFRESH_KEYS;
                    if (!processIs64Bit)
                    { 
                        globalRefreshKeys.Add(@"WOW6432Node\CLSID\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}", ("", "S&P LanbeLio Worksheet Functions"));
                        globalRefreshKeys.Add(@"WOW6432Node\CLSID\{E130D62E-3E3A-4019-8042-212A9F331291}", ("", "ObleVia Excel Functions"));
                    } 
                    else
                    {
                        globalRefreshKeys.Add(@"CLSID\{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}", ("", "S&P LanbeLio Worksheet Functions"));
                        globalRefreshKeys.Add(@"CLSID\{E130D62E-3E3A-4019-8042-212A9F331291}", ("", "ObleVia Excel Functions"));
                    }
                    localRefreshKeys = CommonUtilities.MELMEFEN_HKCU_REFRESH_KEYS;
                    break;
            }

            // Validate HKCU keys
            foreach (var key in localRefreshKeys)
            {
                try
                {
                    // OpenSubKey returns null for a missing key. The null-conditional chain turns
                    // a missing key or a missing value into a null actualValue, which is reported
                    // as not existing.
                    using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(key.Key, RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        string expectedValue = key.Value.Item2;
                        string actualValue = subKey?.GetValue(key.Value.Item1)?.ToString();

                        if (actualValue == null)
                        {
                            errorsExist = true;
                            Logger.Writer.WriteErrorMessage(EscapeCurlyBraces($"Registry key in HKCU {key.Key} doesn't Exists"));
                        }
                        else if (actualValue != expectedValue)
                        {
                            // The comparison is ordinal and case-sensitive, so data that differs
                            // only in letter case also counts as an error.
                            errorsExist = true;
                            Logger.Writer.WriteErrorMessage(EscapeCurlyBraces($"Registry key in HKCU {key.Key} is not in the expected state. " +
                                $"Expected: {expectedValue}, Actual: {actualValue}"));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure reading an HKCU key, such as a security exception from
                    // OpenSubKey, is counted as a fixable error so that repair still runs.
                    errorsExist = true; // Consider any error as a sign of an issue
                    Logger.Writer.WriteErrorMessage(
                        EscapeCurlyBraces($"Error validating formula refresh registry key in HKCU - {key.Key} :: \"{key.Value.Item1}\" = {key.Value.Item2}") + ex);
                }
            }

            // Validate HKCR keys
            foreach (var key in globalRefreshKeys)
            {
                try
                {
                    using (RegistryKey subKey = Registry.ClassesRoot.OpenSubKey(key.Key, RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        string expectedValue = key.Value.Item2;
                        string actualValue = subKey?.GetValue(key.Value.Item1)?.ToString();

                        if (actualValue == null)
                        {
                            // A missing HKCR key or value counts as fixable whichever key it is,
                            // unlike a value mismatch, which is split by key path below.
                            errorsExist = true;
                            Logger.Writer.WriteErrorMessage(EscapeCurlyBraces($"Registry key in HKCR {key.Key} doesn't Exists"));
                        }
                        else if (actualValue != expectedValue)
                        {
                            // Admin rights not required to fix errors in HKCR\ciqfunctions.udf as those are made by Office XLA AddIn locally on each user/machine.
                            if (key.Key == "ciqfunctions.udf" || key.Key == @"ciqfunctions.udf\CLSID")
                            {
                                // Only these two exact path strings, matched by case-sensitive
                                // equality on the dictionary key, count as fixable mismatches.
                                errorsExist = true;
                            }
                            else
                            {
                                // Other HKCR keys need Admin rights to be fixed.
                                unfixableErrorsExist = true;
                            }

                            Logger.Writer.WriteErrorMessage(EscapeCurlyBraces($"Registry key in HKCR {key.Key} is not in the expected state. " +
                               $"Expected: {expectedValue}, Actual: {actualValue}"));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike in the HKCU loop, an exception here is only logged and sets neither
                    // flag, so on its own it never triggers repair.
                    Logger.Writer.WriteErrorMessage(
                        EscapeCurlyBraces($"Error validating formula refresh registry key in HKCR - {key.Key} :: {key.Value.Item1} = {key.Value.Item2} ") + ex);
                }
            }

            return errorsExist;
        }

        /// <summary>
        /// The CLSID registered for ciqfunctions.Udf under the user's classes decides the state. An
        /// unrecognised CLSID leaves MELMEFENPro in place.
        /// </summary>
        private static RefreshState DetermineRefreshState()
        {
            RefreshState refreshState = RefreshState.MELMEFENPro;  // default value

            using RegistryKey classesKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes\ciqfunctions.Udf\CLSID", RegistryKeyPermissionCheck.ReadSubTree);
            // A missing key yields null here, which, like an empty value, takes the DisableCIQUDF
            // branch below.
            var classesValue = classesKey?.GetValue("")?.ToString();

            // When no CLSID is registered, the Office DisableCIQUDF setting decides instead. If
            // reading it fails, the state stays MELMEFENPro.
            if (!String.IsNullOrEmpty(classesValue))
            {
                // These two CLSIDs are the same ones ValidateRegistryKeys adds for the MELMEFENPro
                // and MELMEFEN states respectively.
                if (classesValue == "{E2DD067E-3351-4679-962D-A5B8DD6E6F44}")
                {
                    refreshState = RefreshState.MELMEFENPro;
                }
                else if (classesValue == "{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}")
                {
                    refreshState = RefreshState.MELMEFEN;
                }
            }
            else
            {
                // try to determine the refresh state using the DisableCIQUDF registry key
                try
                {
                    // A true setting selects MELMEFEN, and false selects MELMEFENPro.
                    refreshState = CommonUtilities.GetOfficeRegistryValue("DisableCIQUDF", false) ? RefreshState.MELMEFEN : RefreshState.MELMEFENPro;
                } catch
                {
                }
            }
            return refreshState;
        }

        /// <summary>
        /// Doubles every brace so the logger's format-string handling, which other calls rely on
        /// with {0} placeholders, prints key paths literally. For example, CLSID\{AB} becomes
        /// CLSID\{{AB}}. Only strings containing an opening brace are rewritten, so a string with
        /// only closing braces comes back unchanged.
        /// </summary>
        private static string EscapeCurlyBraces(string input)
        {
            // Check if the string contains any format item placeholders
            if (input.Contains("{"))
            {
                // Use a replacement method that escapes all curly braces
                input = input.Replace("{", "{{").Replace("}", "}}"); // Escape curly braces if they exist
            }
            return input;
        }
    }
}
