/*
 * Holds the message and error flag shown by the validation dialog and raises a change notification
 * for each. The parameterless constructor fills placeholder values for the designer and creates no
 * close command. The real constructor wires CloseCommand to close the host.
 */
using MITEZA.Linking;
using MITEZA.Notification;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace MITEZA.LinkingUi.Validation.ValidationDialog
{
    public class ValidationDialogViewModel : NotifyPropertyChanged
    {
        private string _message;
        private bool _isError;

        // Fake constructor for view
        public ValidationDialogViewModel()
        {
            Message = "Test 123 123 123 123 123 12 321 3";
            IsError = true;
        
        }

        public ValidationDialogViewModel(bool isError, string message)
        {
            Message = message;
            IsError = isError;
            CloseCommand = new RelayCommand<BaseOfficeWPFHost>(Close);
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public bool IsError
        {
            get { return _isError; }
            set
            {
                _isError = value;
                OnPropertyChanged("IsError");
            }
        }

        public ICommand CloseCommand { get; set; }
        /// <summary>
        /// Always closes with DialogResult.No, so the dialog result carries no choice regardless of
        /// the message shown.
        /// </summary>
        protected void Close(BaseOfficeWPFHost wpfView)
        {
            wpfView.Close(System.Windows.Forms.DialogResult.No);
        }
    }
}
