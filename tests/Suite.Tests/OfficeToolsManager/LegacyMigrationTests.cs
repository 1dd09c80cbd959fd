/*
 * Checks that the legacy add-in's saved settings, QuickKey files and style and cycle definitions
 * are carried into the suite's settings. Each test builds the legacy input, either as the XML
 * constants below or as JSON from LegacyUserSettings. It then runs a
 * LegacySettingsMigrationAdapter, or constructs a LegacyQuickKeySettingsImportManager, which does
 * its import in its constructor. Finally it reads the result back through the process-wide
 * settings, QuickKey, style and cycle singletons. Because those singletons outlive a test, Dispose
 * returns each one it touches to a known state so the next test starts from defaults.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.ExcelOfficeToolsManagerApi;
using MITEZA.LegacyMelmefenMigration;
using MITEZA.LegacyMelmefenMigrationApi;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.StylesAndCyclesApi;
using Newtonsoft.Json;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.OfficeToolsManager
{
    // Settings kept by the legacy MELMEFEN add-in (its general settings and its Excel and
    // PowerPoint QuickKey files) are moved into the suite's settings when the user accepts.
    [Collection("Settings")]
    public class LegacyMigrationTests : IDisposable
    {
        /// <summary>
        /// Excel QuickKey file in the legacy layout: a Settings block carrying the zoom step, and
        /// one binding whose KeysString lists the key first and the modifiers after it. The tests
        /// expect 35 to reach CoreSettings.IncreaseZoomPercentage and "Z, Shift, Control" to become
        /// "CS-Z".
        /// </summary>
        private const string ExcelQuickKeys =
            "<ArrayOfKeyBindingData xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">" +
            "<Settings><ZoomIncreasePercentage>35</ZoomIncreasePercentage></Settings>" +
            "<Excel>" +
            "<KeyBindingData i:type=\"ProprietaryKeyBindingData\"><CommandID>74B14C9B-2180-498F-AAE3-E1F87A5D3F7E</CommandID><KeysString>Z, Shift, Control</KeysString><Name>Increase Zoom</Name></KeyBindingData>" +
            "</Excel></ArrayOfKeyBindingData>";

        /// <summary>
        /// PowerPoint QuickKey file with one binding and no Settings block; "U, Alt, Control" is
        /// expected to become "CA-U".
        /// </summary>
        private const string PowerPointQuickKeys =
            "<ArrayOfKeyBindingData xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><PowerPoint>" +
            "<KeyBindingData i:type=\"ProprietaryKeyBindingData\"><CommandID>1D433A0D-C1BE-4E75-AB1B-1132078D386C</CommandID><KeysString>U, Alt, Control</KeysString><Name>Update Selection</Name></KeyBindingData>" +
            "</PowerPoint></ArrayOfKeyBindingData>";

        private readonly Application _app;
        /// <summary>
        /// Zoom step read before any test runs, so Dispose can put back whatever the import
        /// overwrote.
        /// </summary>
        private readonly int _zoomBefore;

        /// <summary>
        /// Connects the Excel adapter factory to a fresh application wrapper before any migration
        /// adapter is built from _app.
        /// </summary>
        public LegacyMigrationTests()
        {
            SettingsHost.Start();
            _app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application());
            ExcelOfficeToolsManagerAdapterFactory.Instance.Initialize(_app);
            _zoomBefore = CoreSettings.Instance.IncreaseZoomPercentage;
        }

        /// <summary>
        /// Runs after every test in the shared "Settings" collection. Later tests compare against
        /// default key masks, for example "CA-Oemplus" for IncreaseZoom, so each manager saves its
        /// defaults to isolated storage first and then invalidates its cached bindings. That order
        /// makes the next read load the defaults. linkRangeAs goes back to "Picture" because the
        /// accept test writes "Table" and the remind-me-later test expects "Picture" to be
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            foreach (QuickKeyManager manager in new QuickKeyManager[] { ExcelQuickKeyManager.Instance, PowerPointQuickKeyManager.Instance })
            {
                manager.SaveKeyBindingListToIsolatedStorage(manager.GetDefaultKeyBindings().BindingsList);
                manager.InvalidateBindings();
            }
            CoreSettings.Instance.IncreaseZoomPercentage = _zoomBefore;
            StorageFolderWrapper.SetStorageItem("linkRangeAs", "Picture");
            TemporaryMigrationFileManager.DeleteTheTempUserOfficeSettings();
            _app.Dispose();
        }

        /// <summary>
        /// Builds the legacy general-settings JSON as a flat string-to-string object. Every listed
        /// key gets the value currently stored under linkingCopyType. Only linkRangeAs is given a
        /// value, "Table", that the tests then look for in storage.
        /// </summary>
        private static string LegacyUserSettings()
        {
            var settings = new Dictionary<string, string>();
            foreach (string key in new[] { "dataRefreshScope", "nullValue", "melmefenPromptForOverwrite", "linkingExcelGridlinesEnabled", "linkingExcelGridlinesOn",
                "linkingForceUsersToAcceptQuickLinkSettings", "linkingPowerPointRangePasteButtonScope", "linkingPowerPointSingleCellPasteButtonScope",
                "linkingWordRangePasteButtonScope", "linkingWordPathDetectionExcludedPaths", "linkingPowerPointUpdateButtonScope", "linkingPowerPointMaintainAspectRatio2",
                "linkingWordMaintainAspectRatio2", "linkingWordSingleCellPasteButtonScope", "linkingWordUpdateButtonScope", "linkingIsTableTextFormattingEnabled",
                "linkingIsTableTextExceptionColorEnabled", "linkingCopyType", "linkingUndoWarningAdjustRowColumnDisabled", "linkingPowerPointPathDetectionExcludedPaths",
                "linkingPromptWhenLoadingScenarios", "linkingUndoWarningDisabled", "linkingNamedRangeExpirationDays", "linkingHighNamedRangesNumberWarning",
                "linkingWordDefaultTemplateEnabled", "linkSingleCellAs", "linkingChartSizeMode", "linkingTableSizeMode" })
            {
                settings[key] = StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingCopyType");
            }
            settings["linkRangeAs"] = "Table";
            settings["linkingReColorFontColorsData"] = StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingReColorFontColorsData");
            return JsonConvert.SerializeObject(settings);
        }

        [Fact]
        public void AcceptingTheMigrationMovesTheLegacySettingsIntoTheSuiteAndDropsTheLegacyFiles()
        {
            // Temporary migration files are written first so the test can check that accepting
            // deletes them. LoadUserSettings returning null afterwards shows the user settings
            // file is gone.
            TemporaryMigrationFileManager.CreateTemporaryFilesForRemindMeLater("{}", ExcelQuickKeys, PowerPointQuickKeys);

            // Accepting applies the JSON passed to the adapter, not the "{}" held in the temporary
            // file, which is why linkRangeAs ends up as "Table".
            new LegacySettingsMigrationAdapter(_app, LegacyUserSettings()).MigrateLegacySettings(MigrateSettingsEnum.AcceptSettingsMigration);

            Assert.Equal("Table", StorageFolderWrapper.GetStorageItemOrDefault<string>("linkRangeAs"));
            Assert.Null(TemporaryMigrationFileManager.LoadUserSettings());
        }

        // The legacy QuickKey files (what MigrateLegacyQuickKeysAutomationAction hands on; its task
        // also names the WPF failure view, which Mono can't load, so it is followed from here).
        [Fact]
        public void LegacyQuickKeyFilesGiveBothHostsTheirKeysAndTheAdvancedSettings()
        {
            // The constructor performs the whole import; FailedQuickKey then holds any binding it
            // could not place.
            var import = new LegacyQuickKeySettingsImportManager(ExcelQuickKeys, PowerPointQuickKeys);

            Assert.Empty(import.FailedQuickKey);
            Assert.Equal(35, CoreSettings.Instance.IncreaseZoomPercentage);
            // Both managers cache their bindings, so they are invalidated before reading to pick
            // up what the import saved.
            ExcelQuickKeyManager.Instance.InvalidateBindings();
            PowerPointQuickKeyManager.Instance.InvalidateBindings();
            Assert.Equal("CS-Z", ExcelQuickKeyManager.Instance.KeyBindingsByCommandId[ExcelCommandIds.IncreaseZoom].KeyMask);
            Assert.Equal("CA-U", PowerPointQuickKeyManager.Instance.KeyBindingsByCommandId[PowerPointCommandIds.UpdateSelection].KeyMask);
        }

        [Fact]
        public void RemindMeLaterKeepsTheLegacyFilesForTheNextSessionAndDecliningDropsThem()
        {
            string userSettings = LegacyUserSettings();

            // Remind-me-later must store all three inputs unchanged for the next session and apply
            // nothing yet, so linkRangeAs still reads "Picture".
            new LegacySettingsMigrationAdapter(_app, userSettings, ExcelQuickKeys, PowerPointQuickKeys).MigrateLegacySettings(MigrateSettingsEnum.RemindmeInTheFuture);

            Assert.Equal(userSettings, TemporaryMigrationFileManager.LoadUserSettings());
            Assert.Equal(ExcelQuickKeys, TemporaryMigrationFileManager.LoadExcelQuickKeys());
            Assert.Equal(PowerPointQuickKeys, TemporaryMigrationFileManager.LoadPptQuickKeys());
            Assert.Equal("Picture", StorageFolderWrapper.GetStorageItemOrDefault<string>("linkRangeAs"));

            // The second pass starts from the stored user settings with
            // entryPointIsFromRemindMeLater set. Declining is expected to delete the stored files
            // rather than apply them.
            new LegacySettingsMigrationAdapter(_app, TemporaryMigrationFileManager.LoadUserSettings(), entryPointIsFromRemindMeLater: true).MigrateLegacySettings(MigrateSettingsEnum.DeclineSettingsMigration);

            Assert.Null(TemporaryMigrationFileManager.LoadUserSettings());
            Assert.Null(TemporaryMigrationFileManager.LoadExcelQuickKeys());
        }

        [Fact]
        public void ALegacyCommandWithNoSuiteCounterpartIsReportedAndLeavesTheBindingsAlone()
        {
            // Swaps in a command id and name that the suite has no mapping for, leaving the key
            // string as is.
            string unknown = ExcelQuickKeys.Replace("74B14C9B-2180-498F-AAE3-E1F87A5D3F7E", "00000000-0000-0000-0000-000000000001").Replace("Increase Zoom", "Old Tool");

            var import = new LegacyQuickKeySettingsImportManager(unknown, null);

            // The unmapped binding is reported with its name and its converted mask, "CS-Z". The
            // Excel IncreaseZoom binding keeps its default, because Dispose restored the defaults
            // before this test.
            LegacyKeyBindingUiModel failed = Assert.Single(import.FailedQuickKey);
            Assert.Equal("Old Tool", failed.Name);
            Assert.Equal("CS-Z", failed.KeyMask);
            ExcelQuickKeyManager.Instance.InvalidateBindings();
            Assert.Equal("CA-Oemplus", ExcelQuickKeyManager.Instance.KeyBindingsByCommandId[ExcelCommandIds.IncreaseZoom].KeyMask);
        }

        [Fact]
        public void ALegacyStyleThatIsItalicButNotBoldIsImportedWithoutBold()
        {
            // Legacy style with Bold explicitly set to xlNo and Italics set to xlYes. The expected
            // result is separate Bold "False" and Italic "True" changes, with no combined
            // BoldItalic change.
            const string styles =
                "<ArrayOfKeyBindingData xmlns:d3p1=\"http://schemas.datacontract.org/2004/07/FENDALIO.QuickKeysCycles\">" +
                "<CellStyleData><Id>User-Style-Italic</Id><Name>Legacy Italic</Name>" +
                "<Bold><d3p1:IsSet>true</d3p1:IsSet><d3p1:Value>xlNo</d3p1:Value></Bold>" +
                "<Italics><d3p1:IsSet>true</d3p1:IsSet><d3p1:Value>xlYes</d3p1:Value></Italics>" +
                "</CellStyleData></ArrayOfKeyBindingData>";
            try
            {
                new LegacyQuickKeySettingsImportManager(styles, null);

                var changes = StylesManager.Instance.ExcelCellStylesMap["User-Style-Italic"].FormatChanges.FormatChanges;
                Assert.DoesNotContain(changes, c => c.Property == "BoldItalic");
                Assert.Contains(changes, c => c.Property == "Bold" && c.Value == "False");
                Assert.Contains(changes, c => c.Property == "Italic" && c.Value == "True");
            }
            finally
            {
                // The imported style lives in the process-wide StylesManager, so it is removed
                // even when an assertion fails.
                StylesManager.Instance.RemoveCustomStyle("User-Style-Italic");
            }
        }

        [Fact]
        public void ALegacyCycleOfTheCashFlowItemStyleIsImportedWithItsSuiteStyle()
        {
            // The file defines a style under this id, while the cycle lists a different legacy
            // style id. The assertion expects the imported cycle to refer to this style id
            // instead.
            const string miStyle = "2280f91b-0e67-4c70-9414-1c78df9752c3";
            const string cycleId = "5F2C0B7A-1C3D-4E5F-8A9B-0C1D2E3F4A5B";
            const string settings =
                "<ArrayOfKeyBindingData xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:d3p1=\"http://schemas.datacontract.org/2004/07/FENDALIO.QuickKeysCycles\">" +
                "<CellStyleData><Id>" + miStyle + "</Id><Name>Cash-Flow Item</Name><Bold><d3p1:IsSet>true</d3p1:IsSet><d3p1:Value>xlYes</d3p1:Value></Bold></CellStyleData>" +
                "<Excel><KeyBindingData i:type=\"CustomCycleData\"><CommandID>" + cycleId + "</CommandID><KeysString>None</KeysString><Name>Cash Flows</Name>" +
                "<StyleIds><string>C3E73855-5CEC-48A8-8180-D06110CE77AB</string></StyleIds></KeyBindingData></Excel></ArrayOfKeyBindingData>";
            // as the Excel shell does at start-up
            StylesAndCyclesAdapterFactory.Instance.Initialize(_app);
            try
            {
                var import = new LegacyQuickKeySettingsImportManager(settings, null);

                Assert.Empty(import.FailedQuickKey);
                Assert.Equal(new[] { miStyle }, CustomCycleLookup.Instance[cycleId].StyleIds);
            }
            finally
            {
                // Both the cycle and the style are process-wide, so each is removed even if the
                // test fails.
                CustomCycleLookup.Instance.Remove(cycleId);
                StylesManager.Instance.RemoveCustomStyle(miStyle);
            }
        }

        [Theory]
        [InlineData("D, Shift, Control", "CS-D")]
        [InlineData("F5, Alt", "A-F5")]
        [InlineData("None", "")]
        public void LegacyKeyStringsBecomeSuiteKeyMasks(string legacy, string mask)
        {
            // Converted masks put the modifier letters before a dash and the key after it, so "F5,
            // Alt" gives "A-F5". An empty expected mask is compared against
            // KeyCombination.EmptyKeyMask, which is what "None" converts to.
            Assert.Equal(mask == "" ? KeyCombination.EmptyKeyMask : mask, LegacyQuickKeySettingsHelper.ConvertMELMEFENKeyMaskToMI(legacy, "tool"));
        }

        [Theory]
        [InlineData("Shift, Control")]
        [InlineData("Banana")]
        public void AKeyStringWithoutAKeyCannotBeMigrated(string legacy)
        {
            // A string with modifiers but no key, or with a key name that is not recognised, is
            // expected to throw LegacyQuickKeyParseException.
            Assert.Throws<LegacyQuickKeyParseException>(() => LegacyQuickKeySettingsHelper.ConvertMELMEFENKeyMaskToMI(legacy, "tool"));
        }
    }
}
