/*
 * Imports legacy quick keys from the Excel and PowerPoint settings XML and, when some cannot be
 * migrated, logs them and shows them in FailedMigrationView. Execute wraps the base run in a
 * static flag shared by all instances, so a call made while another is running does nothing. The
 * view receives the failed keys as JSON plus an adapter over the same Application, whose
 * ExportUnsupportedQuickKeys parses that JSON back and runs the Excel export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.Utilities;
using MITEZA.LegacyMelmefenMigration;
using MITEZA.LegacyMelmefenMigrationUi.MelmefenToMIMigration;

namespace MITEZA.LegacyMelmefenMigrationApi
{
    /// <summary>
    /// MigrateLegacyQuickKeysAutomationAction
    /// </summary>
    public class MigrateLegacyQuickKeysAutomationAction : OfficeAutomationAction
    {
        private string excelSettingsXml;
        private string powerpointSettingXml;
        /// <summary>
        /// Static, so a single flag guards every instance of this class; Execute resets it in
        /// finally even if the run throws.
        /// </summary>
        protected static bool _migrationInProgress = false;
        protected Application app = null;

        public MigrateLegacyQuickKeysAutomationAction(
            string excelSettingsXml,
            string powerpointSettingXml,
            Application application)
            : base(
                "LegacyQuickKeyMigration",
                "SETTINGS",
                true,
                true,
                false,
                true,
                true,
                OfficeAutomationActionType.SingleApplicationInstance)
        {
            this.excelSettingsXml = excelSettingsXml;
            this.powerpointSettingXml = powerpointSettingXml;
            this.app = application;
        }

        /// <summary>
        /// Overlapping calls are skipped silently, not queued or retried.
        /// </summary>
        public override void Execute()
        {
            if (_migrationInProgress == false)
            {
                try
                {
                    _migrationInProgress = true;
                    base.Execute();
                }
                finally
                {
                    _migrationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Task to execute
        /// </summary>
        protected override void AutomationTask()
        {
            var importManager = new LegacyQuickKeySettingsImportManager(excelSettingsXml, powerpointSettingXml);

            // Only a non-empty FailedQuickKey list leads to logging and the view; otherwise the
            // task ends with nothing shown.
            if (importManager.FailedQuickKey.Any())
            {
                try
                {
                    // Serialized with only visible properties, which is the JSON the adapter later
                    // parses back into LegacyKeyBindingUiModel items.
                    var failedQuickKeysJson = JsonUtilities.ToJson(importManager.FailedQuickKey, onlyVisibleProperties: true);

                    AddFailedQuickKeysToLog(importManager.FailedQuickKey);
                    FailedMigrationView.Show(new LegacySettingsMigrationAdapter(app), failedQuickKeysJson);
                }
                catch (Exception ex)
                {
                    // Errors from serializing, logging or showing the view are logged and not
                    // rethrown.
                    Logger.Default.Error(ex);
                }
            }
        }

        /// <summary>
        /// Builds a single error entry: a heading line, then each key's ToString appended directly
        /// after the previous one with no separator.
        /// </summary>
        private void AddFailedQuickKeysToLog(List<LegacyKeyBindingUiModel> failedQuickKeys)
        {
            StringBuilder errorMessage = new StringBuilder();
            errorMessage.Append("Unsupported Migration Quick Keys");
            errorMessage.Append(Environment.NewLine);

            foreach(var failedQuickKey in failedQuickKeys)
            {
                errorMessage.Append(failedQuickKey.ToString());
            }

            Logger.Default.Error(errorMessage.ToString());
        }
    }
}
