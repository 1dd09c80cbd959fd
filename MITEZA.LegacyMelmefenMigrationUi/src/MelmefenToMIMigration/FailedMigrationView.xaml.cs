/*
 * Hosts the window that lists key bindings which failed to migrate. Show builds a fixed 600x450
 * view, binds a FailedMigrationViewModel built from the adapter and JSON, and opens it through
 * ShowOfficeForm. Exporting and closing are driven by the view model's command, not by this class.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using System.Windows;

namespace MITEZA.LegacyMelmefenMigrationUi.MelmefenToMIMigration
{
    public partial class FailedMigrationView : BaseOfficeWPFHost
    {
        #region Fields

        private static readonly double _width = 600;
        private static readonly double _height = 450;

        #endregion Fields

        #region Constructors

        public FailedMigrationView() : base(ResourceStrings.MelmefenToMIMigration_FailedMigration_Title)
        {
            InitializeComponent();
            FormSize = new Size(_width, _height);
        }

        #endregion Constructors

        #region Methods

        public static void Show(ILegacySettingsMigrationAdapter adapter, string failedMigrationJson)
        {
            FailedMigrationView failedMigrationWindow = new FailedMigrationView();
            // The data context is assigned before the window is shown, so bindings resolve against
            // the parsed list when it appears.
            failedMigrationWindow.DataContext = new FailedMigrationViewModel(adapter, failedMigrationJson);
            failedMigrationWindow.ShowOfficeForm(null, false);
        }

        #endregion Methods
    }
}
