/*
 * Code-behind for a borderless confirmation dialog hosted in a WinForms form. The constructor
 * loads the XAML, then sizes the host form to 300 by 190 before DPI scaling.
 */
using MITEZA.OfficeUi.Core;

using System.Windows;

namespace MITEZA.OfficeUi.ConfirmationDialog {
    /// <summary>
    /// Interaction logic for ConfirmationDialogView.xaml
    /// </summary>
    public partial class ConfirmationDialogView : BaseOfficeWPFHost {
        double formWidth = 300;
        double formHeight = 190;

        public ConfirmationDialogView(string windowTitle = "") : base(windowTitle) {
            InitializeComponent();
            // FormSize applies the DPI factor, so 300 by 190 at factor 1.5 becomes a 450 by 285
            // form.
            FormSize = new Size(formWidth, formHeight);
            FormStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        public override void Dispose() {
        }
    }
}
