/*
 * Exercises the shared settings stores from one process: each test's constructor calls
 * SettingsHost.Start, which builds the container, storage folders and Office API settings once and
 * reuses them afterwards. The tests cover QuickKey bindings and format cycles read through the
 * manager singletons, export and import of settings files, the synchronizer that tells other
 * add-ins about an import, and the converter for files from a newer release. Most tests put back
 * the stored values they change in a finally block, because later tests read the same process-wide
 * singletons and storage items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.Settings;
using MITEZA.Settings.QuickKeySettings;
using Newtonsoft.Json;
using Xunit;

namespace Suite.Tests.Settings
{
    /// <summary>
    /// Being in the "Settings" collection keeps this class from running in parallel with other
    /// classes that change the same settings store and managers.
    /// </summary>
    [Collection("Settings")]
    public class SettingsTests
    {
        /// <summary>
        /// xunit makes a new instance for every test, so this runs before each one; only the first
        /// call builds anything.
        /// </summary>
        public SettingsTests()
        {
            SettingsHost.Start();
        }

        /// <summary>
        /// Stands in for another host's synchronizer: it catches whatever the base import handler
        /// throws and records it in Faulted, so the test can see a failure that would otherwise be
        /// lost on the pool thread.
        /// </summary>
        private class HostSynchronizer : SettingsSynchronizer
        {
            // the handler runs on a pool thread, where an exception ends a host's process (the test
            // host lets it pass): it is kept here for the test to see
            public readonly ManualResetEventSlim Faulted = new ManualResetEventSlim();

            /// <summary>
            /// Only this subclass calls Initialize; the plain importing synchronizer in the reload
            /// test does not.
            /// </summary>
            public HostSynchronizer()
            {
                // as each host's synchronizer does when its add-in starts
                Initialize();
            }

            public override void OnSettingsHaveImported()
            {
                try
                {
                    base.OnSettingsHaveImported();
                }
                catch (Exception)
                {
                    // This is set only when the base handler throws, so a test that waits on
                    // Faulted and finds it unset shows the handler ran without error or did not
                    // run.
                    Faulted.Set();
                }
            }
        }

        /// <summary>
        /// One row per host: that host's QuickKey manager singleton and its native Bold command id,
        /// so the binding theory runs three times.
        /// </summary>
        public static IEnumerable<object[]> BoldOfEachHost()
        {
            yield return new object[] { ExcelQuickKeyManager.Instance, ExcelCommandIds.NativeExcelBold };
            yield return new object[] { PowerPointQuickKeyManager.Instance, PowerPointCommandIds.NativePowerPointBold };
            yield return new object[] { WordQuickKeyManager.Instance, WordCommandIds.NativeBold };
        }

        [Theory]
        [MemberData(nameof(BoldOfEachHost))]
        public void QuickKeyBindingsLoadFromTheDefaultsAndTheUsersStoredBindingsWin(QuickKeyManager manager, int boldId)
        {
            // Invalidating first makes the dictionaries below come from the stored bindings and
            // defaults, not from whatever an earlier test left cached.
            manager.InvalidateBindings();
            // A copy of the current bindings; editing one entry and saving this list plays a
            // user's stored bindings.
            List<QuickKeyBinding> bindings = manager.KeyBindingsByCommandId.Values.ToList();
            // The default mask for Bold is "C-B" in each of the three hosts.
            Assert.Equal("C-B", manager.KeyBindingsByCommandId[boldId].KeyMask);
            try
            {
                // The list holds the same binding objects as the dictionary, so this edits Bold's
                // entry before it is saved.
                bindings.First(b => b.CommandId == boldId).KeyMask = "CS-B";
                manager.SaveKeyBindingListToIsolatedStorage(bindings);
                manager.InvalidateBindings();
                Assert.Equal("CS-B", manager.KeyBindingsByCommandId[boldId].KeyMask);
                // After the reload, the by-name dictionary must point back to the same command id,
                // so both lookups are rebuilt from one list.
                Assert.Equal(boldId, manager.KeyBindingsByCommandName[manager.KeyBindingsByCommandId[boldId].CommandName].CommandId);
            }
            finally
            {
                // Saving the defaults back and invalidating leaves the next test with default
                // bindings.
                manager.SaveKeyBindingListToIsolatedStorage(manager.GetDefaultKeyBindings().BindingsList);
                manager.InvalidateBindings();
            }
        }

        [Fact]
        public void BindingsAddedToTheDefaultsJoinTheStoredOnesWithoutTakingAKeyInUse()
        {
            var manager = PowerPointQuickKeyManager.Instance;
            QuickKeyBindings defaults = manager.GetDefaultKeyBindings();
            // Both bindings are objects in the defaults list, so the edits below change the list
            // that is saved.
            QuickKeyBinding bold = defaults.BindingsList.First(b => b.CommandId == PowerPointCommandIds.NativePowerPointBold);
            QuickKeyBinding swap = defaults.BindingsList.First(b => b.CommandId == PowerPointCommandIds.SwapPositions);
            try
            {
                // stored by an older release: no SwapPositions yet, and its key taken by Bold
                defaults.BindingsList.Remove(swap);
                // swap still holds its default key after its removal from the list, so Bold now
                // holds SwapPositions' default key.
                bold.KeyMask = swap.KeyMask;
                manager.SaveKeyBindingListToIsolatedStorage(defaults.BindingsList);
                manager.InvalidateBindings();

                // The stored binding wins over the default: Bold keeps the key the older list gave
                // it.
                Assert.Equal(swap.KeyMask, manager.KeyBindingsByCommandId[PowerPointCommandIds.NativePowerPointBold].KeyMask);
                // SwapPositions is added back from the defaults but gets the empty mask, because
                // its default key is already taken by Bold.
                Assert.Equal(KeyCombination.EmptyKeyMask, manager.KeyBindingsByCommandId[PowerPointCommandIds.SwapPositions].KeyMask);
            }
            finally
            {
                manager.SaveKeyBindingListToIsolatedStorage(manager.GetDefaultKeyBindings().BindingsList);
                manager.InvalidateBindings();
            }
        }

        [Fact]
        public void FormatCycleStepsLoadFromTheDefaultsAndAMissingCycleIsAddedBack()
        {
            var cycles = ExcelMiCycleManager.Instance;
            FormatCycle numberCycle = cycles.CycleSettings.FormatCycles["NumberCycle"];
            Assert.Equal(ExcelCommandIds.NumberCycle, numberCycle.ExcelCommandId);
            // Assert.Single fails if the first NumberCycle step has more than one change.
            FormatChange first = Assert.Single(numberCycle.FormatCycleSteps[0].FormatChanges.FormatChanges);
            Assert.Equal("NumberFormat", first.Property);
            Assert.Equal("#,##0_);(#,##0)", first.Value);

            // settings saved before the zoom cycle existed
            var stored = new QuickKeySettings { Enabled = true };
            // The stored settings hold only NumberCycle; ZoomCycle is missing, as in settings from
            // before it existed.
            stored.FormatCycles["NumberCycle"] = numberCycle;
            StorageFolderWrapper.SetStorageItem("excelQuickKeyCycleSettings", JsonConvert.SerializeObject(stored));
            // Reading CycleSettings again loads the stored item and adds the default ZoomCycle,
            // steps 85, 100 and 125.
            QuickKeySettings loaded = cycles.CycleSettings;
            Assert.Equal(new[] { "85", "100", "125" }, loaded.FormatCycles["ZoomCycle"].FormatCycleSteps.Select(s => s.FormatChanges.FormatChanges[0].Value));
            // The merged settings are written back to storage, so the stored string now names
            // ZoomCycle.
            Assert.Contains("ZoomCycle", StorageFolderWrapper.GetStorageItemOrDefault<string>("excelQuickKeyCycleSettings"));
        }

        [Fact]
        public void ACycleChangeSavedByAnotherAddInReachesTheHandlersOfTheUpdate()
        {
            var cycles = ExcelMiCycleManager.Instance;
            QuickKeySettings changed = cycles.CycleSettings;
            // The raw stored string, kept so the finally block can restore exactly what was
            // stored.
            string original = StorageFolderWrapper.GetStorageItemOrDefault<string>("excelQuickKeyCycleSettings");
            string seen = null;
            // The handler reads CycleSettings itself, so seen shows the value the manager held
            // when the update event fired.
            VoidEventHandler onUpdated = () => seen = cycles.CycleSettings.FormatCycles["ZoomCycle"].FormatCycleSteps[0].FormatChanges.FormatChanges[0].Value;
            cycles.MiCycleUpdated += onUpdated;
            try
            {
                // another add-in saves the zoom cycle with a new first step
                changed.FormatCycles["ZoomCycle"].FormatCycleSteps[0].FormatChanges.FormatChanges[0].Value = "90";
                // Writing the storage item directly plays a save by another add-in, without going
                // through this manager.
                StorageFolderWrapper.SetStorageItem("excelQuickKeyCycleSettings", JsonConvert.SerializeObject(changed));

                Assert.Equal("90", cycles.CycleSettings.FormatCycles["ZoomCycle"].FormatCycleSteps[0].FormatChanges.FormatChanges[0].Value);
                Assert.Equal("90", seen);
            }
            finally
            {
                // Unsubscribing before the restore keeps this test's handler out of the restoring
                // save.
                cycles.MiCycleUpdated -= onUpdated;
                StorageFolderWrapper.SetStorageItem("excelQuickKeyCycleSettings", original);
            }
        }

        [Fact]
        public void SettingsExportedToAFileAndImportedBackGiveTheSameSettings()
        {
            CoreSettings core = CoreSettings.Instance;
            string path = Path.Combine(Path.GetTempPath(), "suite-settings-" + Guid.NewGuid().ToString("N"));
            core.IncreaseZoomPercentage = 25;
            core.CorporateFontColors = "[{\"A\":255,\"R\":1,\"G\":2,\"B\":3}]";
            // Export appends ".mi" to the path it is given; the next line points the path at the
            // file actually written.
            Assert.True(new Export(path).ExportFile());
            path += ".mi";
            try
            {
                // Changing both values after the export means only the import can bring back 25
                // and the colour list.
                core.IncreaseZoomPercentage = 40;
                core.CorporateFontColors = "[]";
                var import = new ImportingJsonInformation
                {
                    Name = "Team defaults",
                    ImportFilePath = path,
                    ImportConfigurations = Categories.Items,
                    OfficeApplications = new List<string> { "Excel", "PowerPoint", "Word" }
                };
                // Importing all categories for all three hosts restores the values and records the
                // import's Name as the last active configuration.
                OfficeSettingsHelper.ImportSettings(import, null);

                Assert.Equal(25, core.IncreaseZoomPercentage);
                Assert.Equal("[{\"A\":255,\"R\":1,\"G\":2,\"B\":3}]", core.CorporateFontColors);
                Assert.Equal("Team defaults", core.LastActiveConfiguration);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AFileWithoutOneOfTheCategoriesImportsTheOthers()
        {
            CoreSettings core = CoreSettings.Instance;
            // The ".mi" extension is in the path here, because this file is written directly
            // instead of through Export.
            string path = Path.Combine(Path.GetTempPath(), "suite-settings-" + Guid.NewGuid().ToString("N") + ".mi");
            core.IncreaseZoomPercentage = 25;
            // exported by a release without favourite tools
            var file = new SettingsInformation(ExportSettingsBuilderHelper.CreateSettingsValues().Where(v => v.Key != "FavoriteToolsSettings").ToList());
            File.WriteAllText(path, JsonConvert.SerializeObject(file));
            try
            {
                core.IncreaseZoomPercentage = 40;
                var import = new ImportingJsonInformation
                {
                    Name = "Older release",
                    ImportFilePath = path,
                    ImportConfigurations = Categories.Items,
                    OfficeApplications = new List<string> { "Excel", "PowerPoint", "Word" }
                };
                OfficeSettingsHelper.ImportSettings(import, null);

                // 25 coming back shows that the missing category did not stop the other categories
                // from importing.
                Assert.Equal(25, core.IncreaseZoomPercentage);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AnImportInOneAddInMakesTheOthersReloadTheirSettings()
        {
            using (var importing = new SettingsSynchronizer())
            using (var other = new HostSynchronizer())
            using (var reloaded = new ManualResetEventSlim())
            {
                VoidEventHandler onImported = () => reloaded.Set();
                CoreSettings.Instance.SettingsImported += onImported;
                // Reset first, so a true value afterwards can only come from the import.
                CoreSettings.Instance.IsQuickKeySettingsCacheOutdated = false;
                try
                {
                    // The CoreSettings event is raised off the test thread, so the test waits up
                    // to ten seconds rather than asserting at once.
                    importing.SettingsImported();
                    Assert.True(reloaded.Wait(TimeSpan.FromSeconds(10)));
                    Assert.True(CoreSettings.Instance.IsQuickKeySettingsCacheOutdated);
                }
                finally
                {
                    CoreSettings.Instance.SettingsImported -= onImported;
                }
            }
        }

        [Fact]
        public void AnImportAfterAnAddInsSynchronizerIsDisposedDoesNotReachIt()
        {
            var disposed = new HostSynchronizer();
            disposed.Dispose();
            using (var other = new HostSynchronizer())
            {
                // Disposing other ends the using block right after the import, so both the import
                // and that Dispose have had their chance to reach the disposed synchronizer.
                other.SettingsImported();
            }

            // signalled by the import or the other's Dispose, its handler would read its disposed flag
            Assert.False(disposed.Faulted.Wait(TimeSpan.FromSeconds(2)));
        }

        [Fact]
        public void AFileFromANewerReleaseKeepsOnlyTheCategoriesItemsAndKeysThisReleaseKnows()
        {
            // The current stored value, whose keys the converted value is expected to match.
            string stored = StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingReColorFontColorsData");
            var file = new SettingsInformation(new List<SettingsJsonObject>
            {
                new SettingsJsonObject("LinkingSettings", new Dictionary<string, string>
                {
                    { "linkingReColorFontColorsData", "{\"FontColor\":\"#FF0000\",\"NewerOption\":true}" },
                    { "linkingSomethingNewer", "{}" }
                }),
                new SettingsJsonObject("NewerCategory", new Dictionary<string, string> { { "x", "1" } })
            });
            // One version above this release makes the converter treat the file as coming from a
            // newer release.
            file.ImportExportVersion = CoreSettings.Instance.ImportExportVersion + 1;

            SettingsInformation converted = new VersionConverter(JsonConvert.SerializeObject(file)).Convert();

            // Only the known category survives; the unknown category is dropped entirely.
            SettingsJsonObject linking = Assert.Single(converted.Values);
            Assert.Equal("LinkingSettings", linking.Key);
            // The unknown key "linkingSomethingNewer" is dropped, leaving one key in the category.
            string merged = Assert.Single(linking.Value).Value;
            var mergedValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(merged);
            Assert.Equal("#FF0000", mergedValues["FontColor"]);
            Assert.False(mergedValues.ContainsKey("NewerOption"));
            // The merged value takes the known option's value from the file but keeps the stored
            // value's set of keys, so "NewerOption" is left out.
            Assert.Equal(JsonConvert.DeserializeObject<Dictionary<string, object>>(stored).Keys, mergedValues.Keys);
        }

        [Fact]
        public void ImportOfAMissingOrEmptyFileFails()
        {
            var import = new ImportingJsonInformation { ImportConfigurations = Categories.Items, OfficeApplications = new List<string> { "Excel" } };
            import.ImportFilePath = Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N") + ".mi");
            // A path that does not exist fails with ImportFileNotFoundException.
            Assert.Throws<ImportFileNotFoundException>(() => new Import(import, null).ImportFile());

            // GetTempFileName creates an empty file, so this path exists but has no content to
            // parse.
            string empty = Path.GetTempFileName();
            try
            {
                import.ImportFilePath = empty;
                // The same import object is reused with only the path changed, so the empty file
                // alone causes ImportFileInvalidException.
                Assert.Throws<ImportFileInvalidException>(() => new Import(import, null).ImportFile());
            }
            finally
            {
                File.Delete(empty);
            }
        }

        [Fact]
        public void RemovingTheLocalAutoBackupsAtStartLeavesTheOtherFilesOfTheSettingsFolder()
        {
            AutoBackupSettingsInformation backups = AutoBackupSettingsInformation.Instance;
            // The backup folder may not exist yet in a fresh run, so it is created before the
            // files are written.
            Directory.CreateDirectory(backups.StorageLocation);
            string backup = Path.Combine(backups.StorageLocation, "AutoBackup-" + Guid.NewGuid().ToString("N") + ".mi");
            string other = Path.Combine(backups.StorageLocation, "suite-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(backup, "{}");
            File.WriteAllText(other, "{}");
            try
            {
                // as each add-in does when it starts
                backups.DeleteAllLocalAutobackupFiles();

                Assert.False(File.Exists(backup));
                // Only the "AutoBackup-" ".mi" file is removed; the other file in the same folder
                // is kept.
                Assert.True(File.Exists(other));
            }
            finally
            {
                // File.Delete does not throw for a file that is already gone, so this cleanup
                // holds whether or not the deletion above worked.
                File.Delete(backup);
                File.Delete(other);
            }
        }

        [Fact]
        public void JoiningKeepsTheElementsAfterAnEmptyFirstOne()
        {
            // The empty first element still counts, so the result begins with the separator: ",
            // Budgets".
            Assert.Equal(", Budgets", new List<string> { "", "Budgets" }.Join(", "));
        }

        [Fact]
        public void AnExcelTemplateOnANetworkShareKeepsItsLeadingDoubleBackslash()
        {
            var settings = new OfficeSettings();
            settings.Add(SettingId.ExcelDefaultTemplatePath, BaseOfficeSettingValue.CreateSetting(
                new UnparsedSetting { SettingId = SettingId.ExcelDefaultTemplatePath, RawValue = @"\\fileserver\templates\Report.xltx" }, OfficeSettingTypeId.FilePathSetting));

            // The raw UNC path goes through the file path setting type and is read back with both
            // leading backslashes.
            Assert.Equal(@"\\fileserver\templates\Report.xltx", settings.ExcelDefaultTemplatePath);
        }

        [Fact]
        public void ASettingWithoutADefaultCannotBeRead()
        {
            // A setting that is neither stored nor has a default throws ArgumentNullException
            // instead of returning null.
            Assert.Throws<ArgumentNullException>(() => StorageFolderWrapper.GetStorageItemOrDefault<string>("noSuchSetting"));
        }
    }
}
