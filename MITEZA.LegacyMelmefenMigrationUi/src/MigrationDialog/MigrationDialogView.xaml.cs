/*
 * Shows the settings-migration prompt and returns the user's choice. ShowOfficeDialog creates a
 * fixed 500x250 view, binds a MigrationDialogViewModel for the adapter, and returns the
 * DialogResult the view model closes the window with.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using System.Windows;
using System.Windows.Forms;

namespace MITEZA.LegacyMelmefenMigrationUi.MigrationDialog
{
    public partial class MigrationDialogView : BaseOfficeWPFHost
    {
        #region Fields

        private static readonly double _height = 250;
        private static readonly double _width = 500;

        #endregion Fields

        #region Constructors

        public MigrationDialogView() : base(ResourceStrings.MigrationDialog_Title)
        {
            InitializeComponent();
            FormSize = new Size(_width, _height);
        }

        #endregion Constructors

        #region Methods

        public static DialogResult ShowOfficeDialog(ILegacySettingsMigrationAdapter adapter)
        {
            // The using block disposes the view once the dialog returns, so each call builds and
            // shows a fresh window.
            using (var migrationDialog = new MigrationDialogView())
            {
                migrationDialog.DataContext = new MigrationDialogViewModel(adapter);
                // The view model's commands close the dialog with Yes, No or Retry; closing it any
                // other way yields whatever ShowOfficeDialog reports for that case.
                return migrationDialog.ShowOfficeDialog(null, null);
            }
        }

        #endregion Methods
    }
}
