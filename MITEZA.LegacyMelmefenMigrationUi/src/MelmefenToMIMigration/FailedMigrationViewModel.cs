/*
 * Holds the key bindings that failed to migrate and lets the user export them. The constructor
 * parses the incoming JSON into LegacyKeyBindingViewModel items once. ExportCommand serializes
 * that same list back to JSON, passes it to the adapter, and then closes the window given as the
 * command parameter.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.LegacyMelmefenMigrationUi.Designer;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System.Collections.Generic;
using System.Windows.Input;

namespace MITEZA.LegacyMelmefenMigrationUi.MelmefenToMIMigration
{
    internal class FailedMigrationViewModel
    {
        #region Constructors

        /// <summary>
        /// The parameterless form uses the mock adapter and sample JSON, so a designer instance
        /// shows two rows and exports nowhere.
        /// </summary>
        public FailedMigrationViewModel() : this(new MockLegacySettingsMigrationAdapter(), MockFailedMigrationInvoker.GetFailedMigrationJson()) { }

        public FailedMigrationViewModel(ILegacySettingsMigrationAdapter adapter, string unsupportedMigrationJson)
        {
            Adapter = adapter;
            // Export serializes this same list instance, so it is the source of truth for both
            // display and export.
            AllFailedMigrations = JsonUtilities.ParseJson<List<LegacyKeyBindingViewModel>>(unsupportedMigrationJson);

            // The command parameter is expected to be the hosting window, which Export closes
            // afterwards.
            ExportCommand = new RelayCommand<BaseOfficeWPFHost>(Export);
        }

        #endregion Constructors

        #region Properties

        public ILegacySettingsMigrationAdapter Adapter { get; protected set; }
        public List<LegacyKeyBindingViewModel> AllFailedMigrations { get; protected set; }
        public ICommand ExportCommand { get; protected set; }

        #endregion Properties

        #region Private Methods

        private void Export(BaseOfficeWPFHost window)
        {
            string unsupportedQuickKeysJson = JsonUtilities.ToJson(AllFailedMigrations, true, false);
            Adapter.ExportUnsupportedQuickKeys(unsupportedQuickKeysJson);

            // The window closes only after the adapter call returns, so an exception thrown during
            // export leaves it open.
            CloseWindow(window);
        }

        private void CloseWindow(BaseOfficeWPFHost window)
        {
            // With a null parameter the export still happens and the window simply stays open.
            if (window != null)
            {
                window.Close();
            }
        }

        #endregion Private Methods
    }
}
