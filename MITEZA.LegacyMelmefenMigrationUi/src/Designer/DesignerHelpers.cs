/*
 * Supplies placeholder data for design-time views and for the parameterless view-model
 * constructors: a fixed JSON array describing two failed key bindings, and an adapter whose
 * migrate and export methods do nothing.
 */
using FENDALIO.Interfaces;

namespace MITEZA.LegacyMelmefenMigrationUi.Designer
{
    internal static class MockFailedMigrationInvoker
    {
        #region Methods

        public static string GetFailedMigrationJson()
        {
            return "[ { name: \"Mock Name That is Longer Than Other Names\", type: \"1\", keyMask: \"CAS-Back\" }," +
                    " { name: \"Mock Name\", type: \"1\", keyMask: \"CAS-Back\" } ]";
        }

        #endregion Methods
    }

    internal class MockLegacySettingsMigrationAdapter : ILegacySettingsMigrationAdapter
    {
        #region Methods

        /// <summary>
        /// The empty bodies let view models built with this adapter run their commands without side
        /// effects.
        /// </summary>
        public void MigrateLegacySettings(MigrateSettingsEnum acceptSettingsMigration) { }

        public void ExportUnsupportedQuickKeys(string unsupportedQuickKeysJson) { }

        #endregion Methods
    }
}
