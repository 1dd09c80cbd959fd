/*
 * Checks that the registry adapter handed to pages reads and writes values under the add-in's own
 * key in HKEY_CURRENT_USER, and throws ArgumentException for a key outside it while leaving that
 * key's value as it was. Both keys get a fresh name and are deleted afterwards.
 */
using System;
using Microsoft.Win32;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Registry;
using Xunit;

namespace Suite.Tests.Welrinix
{
    public class RegistryTests
    {
        [Fact]
        public void APageReadsAndWritesOnlyTheAddInsOwnRegistryKey()
        {
            // A new GUID suffix per run keeps this run's keys apart from any other run's.
            string name = "SuiteTests" + Guid.NewGuid().ToString("N");
            string ownSubKey = CommonUtilities.GetOfficeRegistryKeyName() + @"\" + name;
            // The adapter takes full key paths that start with the hive name, the form
            // Registry.GetValue uses.
            string ownKey = Registry.CurrentUser.Name + @"\" + ownSubKey;
            string otherKey = Registry.CurrentUser.Name + @"\Software\" + name;
            var page = new RegistryProviderWebviewAdapter(new RegistryProvider(), null);
            try
            {
                page.SetValue(ownKey, "EnableRefreshProgressBar", 1, (int)RegistryValueKind.DWord);
                // The DWord 1 comes back from the adapter as the string "1".
                Assert.Equal("1", page.GetValue(ownKey, "EnableRefreshProgressBar", null));

                Registry.SetValue(otherKey, "Owner", "someone else");
                Assert.Throws<ArgumentException>(() => page.GetValue(otherKey, "Owner", null));
                Assert.Throws<ArgumentException>(() => page.SetValue(otherKey, "Owner", "the page", (int)RegistryValueKind.String));
                Assert.Equal("someone else", Registry.GetValue(otherKey, "Owner", null));
            }
            finally
            {
                // Passing false lets cleanup go on when a key was never created, for example when
                // an earlier step threw.
                Registry.CurrentUser.DeleteSubKeyTree(ownSubKey, false);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + name, false);
            }
        }
    }
}
