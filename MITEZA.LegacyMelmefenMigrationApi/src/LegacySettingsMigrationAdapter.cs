using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using MITEZA.LegacyMelmefenMigration;
using MITEZA.LegacyMelmefenMigrationUi.MelmefenToMIMigration;
using System.Collections.Generic;

namespace MITEZA.LegacyMelmefenMigrationApi
{
    /// <summary>
    /// This public adapter is to avoid exposing specific internal implementation of the Legacy settings migration
    /// </summary>
    public class LegacySettingsMigrationAdapter : ILegacySettingsMigrationAdapter
    {
        private Application _application;
        private bool _entryPointIsFromRemindMeLater;
        private string _userOfficeSettings;
        private string _excelQuickKeySettings;
        private string _pptQuickKeySettings;

        /// <summary>
        /// This public adapter is to avoid exposing specific internal implementation of the Legacy settings migration
        /// </summary>
        /// <param name="application">Excel Version of Application</param>
        /// <param name="userOfficeSettings">User settings</param>
        /// <param name="excelQuickKeySettings">Excel Quick Key Settings</param>
        /// <param name="pptQuickKeySettings">Powerpoint Quick Key Settings</param>
        /// <param name="entryPointIsFromRemindMeLater">flag to indicate if settings migration is called from RemindMeLater</param>
        public LegacySettingsMigrationAdapter(Application application, string userOfficeSettings = null, string excelQuickKeySettings = null, string pptQuickKeySettings = null, bool entryPointIsFromRemindMeLater = false)
        {
            // The settings strings stay null when not supplied, and MigrateLegacySettings treats a
            // null user settings string as nothing to migrate.
            _application = application;
            _entryPointIsFromRemindMeLater = entryPointIsFromRemindMeLater;
            if (userOfficeSettings != null)
            {
                _userOfficeSettings = userOfficeSettings;
            }
            if (excelQuickKeySettings != null)
            {
                _excelQuickKeySettings = excelQuickKeySettings;
            }
            if (pptQuickKeySettings != null)
            {
                _pptQuickKeySettings = pptQuickKeySettings;
            }
        }

        /// <summary>
        /// This public adapter method is for calling MigrateSettingsAutomationAction with or without QuickKey Settings
        /// </summary>
        /// <param name="acceptSettingsMigration">MigrateSettingsEnum as mandatory parameter to indicate options to accept migration or remind in the future</param>
        public void MigrateLegacySettings(MigrateSettingsEnum acceptSettingsMigration)
        {
            // Accepting migrates the general settings first, then the quick keys, but only when
            // both the Excel and the PowerPoint quick key payloads are present; the temp files are
            // then removed so no reminder is left.
            if (acceptSettingsMigration == MigrateSettingsEnum.AcceptSettingsMigration && _userOfficeSettings != null)
            {
                var action = new MigrateMelmefenSettingsAutomationAction(_userOfficeSettings, _application);
                action.Execute();

                if (_excelQuickKeySettings != null && _pptQuickKeySettings != null)
                {
                    var quickKeyAction = new MigrateLegacyQuickKeysAutomationAction(_excelQuickKeySettings, _pptQuickKeySettings, _application);
                    quickKeyAction.Execute();
                }
                TemporaryMigrationFileManager.DeleteTheTempUserOfficeSettings();
            }
            else if (acceptSettingsMigration == MigrateSettingsEnum.RemindmeInTheFuture && _userOfficeSettings != null)
            {
                // if remind me is triggered from manuel execution then we create temp File
                // if replaced the the RemindMeLater with the Accept button on the MigrationDialog we don't show prompt again
                if (_entryPointIsFromRemindMeLater is false)
                {
                    TemporaryMigrationFileManager.DeleteTheTempUserOfficeSettings();
                    // Old temp files are deleted before new ones are written, so a reminder always
                    // holds the latest payload.
                    TemporaryMigrationFileManager.CreateTemporaryFilesForRemindMeLater(_userOfficeSettings, _excelQuickKeySettings, _pptQuickKeySettings);
                }
            }
            else
            {
                // Declining, or any call without user settings, removes the temp files so no later
                // reminder is shown.
                TemporaryMigrationFileManager.DeleteTheTempUserOfficeSettings();
            }
        }

        public void ExportUnsupportedQuickKeys(string unsupportedQuickKeysJson)
        {
            // The JSON is the list produced by the quick key migration and shown in the failure
            // view; it is turned back into models for the export.
            var unsupportedQuickKeys = JsonUtilities.ParseJson<List<LegacyKeyBindingUiModel>>(unsupportedQuickKeysJson);

            var action = new ExportUnsupportedQuickKeysAutomationAction(_application, unsupportedQuickKeys);
            action.Execute();
        }
    }
}
