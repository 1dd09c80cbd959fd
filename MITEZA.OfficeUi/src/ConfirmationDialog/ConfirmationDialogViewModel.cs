/*
 * View model for a yes/no prompt. It exposes a change-notifying Message and two commands that take
 * the hosting BaseOfficeWPFHost as their parameter and close its form with DialogResult.Yes or No;
 * ShowOfficeDialog then returns that result.
 */
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;

using System.Windows.Input;

namespace MITEZA.OfficeUi.ConfirmationDialog {
    public class ConfirmationDialogViewModel : BaseViewModel {
        private string _message;

        public ConfirmationDialogViewModel() : this("Would you like to continue?") {
        }

        public ConfirmationDialogViewModel(string message) {
            Message = message;
            // The view must pass its BaseOfficeWPFHost as the command parameter, because Confirm
            // and Deny call Close on it.
            ConfirmCommand = new RelayCommand<BaseOfficeWPFHost>(Confirm);
            DenyCommand = new RelayCommand<BaseOfficeWPFHost>(Deny);
        }

        public string Message {
            get { return _message; }
            set {
                // PropertyChanged is raised only when the text actually changes.
                if (_message != value) {
                    _message = value;
                    OnPropertyChanged(nameof(Message));
                }
            }
        }

        public ICommand ConfirmCommand { get; set; }
        public ICommand DenyCommand { get; set; }

        private void Confirm(BaseOfficeWPFHost owner) {
            owner.Close(System.Windows.Forms.DialogResult.Yes);
        }

        private void Deny(BaseOfficeWPFHost owner) {
            owner.Close(System.Windows.Forms.DialogResult.No);
        }
    }
}
