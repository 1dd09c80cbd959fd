/*
 * Code-behind for the titled variant of the borderless confirmation dialog. It matches the
 * untitled view except that the host form is 200 high before DPI scaling instead of 190.
 */
using MITEZA.OfficeUi.Core;

using System.Windows;

namespace MITEZA.OfficeUi.ConfirmationDialog {
    /// <summary>
    /// Interaction logic for ConfirmationDialogViewWithTitle.xaml
    /// </summary>
    public partial class ConfirmationDialogViewWithTitle : BaseOfficeWPFHost {
        double formWidth = 300;
        double formHeight = 200;

        public ConfirmationDialogViewWithTitle(string windowTitle = "") : base(windowTitle) {
            InitializeComponent();
            FormSize = new Size(formWidth, formHeight);
            FormStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        /// <summary>
        /// Left empty, so disposal through the element host releases nothing extra here.
        /// </summary>
        public override void Dispose() {
        }
    }
}
