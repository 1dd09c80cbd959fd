/*
 * Maps the three choices on the migration prompt to dialog results: accept closes the window with
 * Yes, decline with No, and remind-me-later with Retry. The caller of
 * MigrationDialogView.ShowOfficeDialog acts on that result, and the stored adapter is never called
 * in this class.
 */
using FENDALIO.Interfaces;
using MITEZA.LegacyMelmefenMigrationUi.Designer;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System.Windows.Forms;
using System.Windows.Input;

namespace MITEZA.LegacyMelmefenMigrationUi.MigrationDialog
{
    internal class MigrationDialogViewModel
    {
        #region Constructors

        /// <summary>
        /// The designer instance gets the mock adapter, so it can be built without a real migration
        /// backend.
        /// </summary>
        public MigrationDialogViewModel() : this(new MockLegacySettingsMigrationAdapter()) { }

        public MigrationDialogViewModel(ILegacySettingsMigrationAdapter adapter)
        {
            Adapter = adapter;

            // Each command receives the hosting window as its parameter and closes it with its own
            // result.
            AcceptSettingsMigrationCommand = new RelayCommand<BaseOfficeWPFHost>(AcceptSettingsMigration);
            DeclineSettingsMigrationCommand = new RelayCommand<BaseOfficeWPFHost>(DeclineSettingsMigration);
            RemindMeLaterMigrationCommand = new RelayCommand<BaseOfficeWPFHost>(RemindMeLaterMigration);
        }

        #endregion Constructors

        #region Properties

        public ILegacySettingsMigrationAdapter Adapter { get; private set; }
        public ICommand AcceptSettingsMigrationCommand { get; private set; }
        public ICommand DeclineSettingsMigrationCommand { get; private set; }
        public ICommand RemindMeLaterMigrationCommand { get; private set; }

        #endregion Properties

        #region Private Methods

        private void AcceptSettingsMigration(BaseOfficeWPFHost window)
        {
            CloseWindow(window, DialogResult.Yes);
        }

        private void DeclineSettingsMigration(BaseOfficeWPFHost window)
        {
            CloseWindow(window, DialogResult.No);
        }

        private void RemindMeLaterMigration(BaseOfficeWPFHost window)
        {
            // Retry stands for "remind me later", so the caller can tell postponing apart from
            // declining.
            CloseWindow(window, DialogResult.Retry);
        }

        private void CloseWindow(BaseOfficeWPFHost window, DialogResult result)
        {
            // A null window makes the command do nothing, so no dialog result is set.
            if (window != null)
            {
                window.Close(result);
            }
        }

        #endregion Private Methods
    }
}
