/*
 * Decides from a registry option whether to ask the user about migrating legacy settings, then
 * hands the answer to LegacySettingsMigrationAdapter. One constructor takes the settings and
 * quick-key strings directly and first clears any leftover temporary files; the other reloads them
 * from those temporary files for a remind-me-later run. Execute runs the base action, builds the
 * adapter, picks a dialog result, and RunLegacyMigration turns that result into accept, decline or
 * remind. A static flag stops a second run from starting while one is in progress.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.Utilities.Helper;
using MITEZA.LegacyMelmefenMigration;
using MITEZA.LegacyMelmefenMigrationUi.MigrationDialog;
using System;
using System.Windows.Forms;
using Application = FENDALIO.ExcelWrappers.Application;

namespace MITEZA.LegacyMelmefenMigrationApi
{
    public class PromptToMigrateMelmefenSettingsAutomationAction : OfficeAutomationAction
    {
        #region Protected Members 
        protected Application _app = null;
        protected string _userOfficeSettings = null;
        protected string _excelQuickKeys = null;
        protected string _pptQuickKeys = null;
        protected bool _entryPointIsFromRemindMeLater = false;
        /// <summary>
        /// Shared by all instances, separate from the flag in
        /// MigrateLegacyQuickKeysAutomationAction, and cleared in Execute's finally.
        /// </summary>
        protected static bool _migrationInProgress = false;
        #endregion

        #region Constructor

        /// <summary>
        /// Read from the registry on every access and cast straight to the enum; any value with no
        /// matching case in Execute counts as decline.
        /// </summary>
        private LegacyMigrationOption MigrationOption => (LegacyMigrationOption)RegistryOfficeSettings.Default.EnableMigration;

        /// <summary>
        /// Constructor
        /// </summary>
        public PromptToMigrateMelmefenSettingsAutomationAction(
            Application app,
            string userOfficeSettings,
            string excelQuickKeys,
            string pptQuickKeys)
            : base(
                "PromptLegacySettingsMigration",
                "SETTINGS",
                true,
                true,
                false,
                true,
                true,
                OfficeAutomationActionType.SingleApplicationInstance)
        {
            // if there is a remaining temp file from previous remind me later
            // which is not settings migration entry point
            TemporaryMigrationFileManager.DeleteTheTempUserOfficeSettings();

            _app = app;
            try
            {
                _userOfficeSettings = userOfficeSettings;
                _excelQuickKeys = excelQuickKeys;
                _pptQuickKeys = pptQuickKeys;
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Error Casting userOfficeSettings object to OfficeSettings from MI : " + ex.ToString());
            }
            // Marks a first-time run, so a later remind choice makes the adapter delete and then
            // recreate the temporary files.
            _entryPointIsFromRemindMeLater = false;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public PromptToMigrateMelmefenSettingsAutomationAction(
            Application app)
            : base(
                "PromptLegacySettingsMigration",
                "SETTINGS",
                true,
                true,
                false,
                true,
                true,
                OfficeAutomationActionType.SingleApplicationInstance)
        {
            _app = app;

            // The adapter migrates settings only when this value is non-null, and quick keys only
            // when both quick-key strings are non-null.
            _userOfficeSettings = TemporaryMigrationFileManager.LoadUserSettings();
            _excelQuickKeys = TemporaryMigrationFileManager.LoadExcelQuickKeys();
            _pptQuickKeys = TemporaryMigrationFileManager.LoadPptQuickKeys();
            // With this flag set, choosing remind again leaves the existing temporary files
            // untouched.
            _entryPointIsFromRemindMeLater = true;
        }

        public override void Execute()
        {
            if (_migrationInProgress is false)
            {
                try
                {
                    _migrationInProgress = true;
                    base.Execute();
                    var adapter = new LegacySettingsMigrationAdapter(
                        _app,
                        _userOfficeSettings,
                        _excelQuickKeys,
                        _pptQuickKeys,
                        _entryPointIsFromRemindMeLater);

                    DialogResult result;
                    // Always shows the dialog and Accept answers Yes without it. Every other
                    // option answers No, which the adapter treats as decline by deleting the
                    // temporary files.
                    switch (MigrationOption)
                    {
                        case LegacyMigrationOption.Always:
                            result = MigrationDialogView.ShowOfficeDialog(adapter);
                            break;
                        case LegacyMigrationOption.Accept:
                            result = DialogResult.Yes;
                            break;
                        default:
                            result = DialogResult.No;
                            break;
                    }

                    RunLegacyMigration(adapter, result);
                }
                finally
                {
                    _migrationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Yes accepts and No declines; any other DialogResult, such as Cancel, becomes
        /// remind-me-later.
        /// </summary>
        private void RunLegacyMigration(LegacySettingsMigrationAdapter adapter, DialogResult result)
        {
            if (result == DialogResult.Yes)
            {
                adapter.MigrateLegacySettings(MigrateSettingsEnum.AcceptSettingsMigration);
            }
            else if (result == DialogResult.No)
            {
                adapter.MigrateLegacySettings(MigrateSettingsEnum.DeclineSettingsMigration);
            }
            else
            {
                adapter.MigrateLegacySettings(MigrateSettingsEnum.RemindmeInTheFuture);
            }
        }
    }
}
#endregion
