/*
 * Hosts a borderless 400 by 200 dialog showing one validation message. The constructor passes the
 * error flag and text to a view model, which becomes the data context and supplies the command
 * that closes the dialog.
 */
using MITEZA.Linking;
using MITEZA.Notification;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using System.Windows;
using System.Windows.Forms;

namespace MITEZA.LinkingUi.Validation.ValidationDialog
{
    /// <summary>
    /// Interaction logic for ValidationDialog.xaml
    /// </summary>

    public partial class ValidationDialog : BaseOfficeWPFHost
    {
        private ValidationDialogViewModel _viewModel;

        public ValidationDialog(bool isError, string message)
        {
            InitializeComponent();
            FormSize = new System.Windows.Size(_formWidth, _formHeight);
            FormStyle = FormBorderStyle.None;
            _viewModel = new ValidationDialogViewModel(isError, message);
            this.DataContext = _viewModel;
        }


        private double _formWidth = 400;
        private double _formHeight = 200;
    }
}
