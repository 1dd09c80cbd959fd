/*
 * View model for a titled yes/no prompt. It exposes change-notifying Title and Message properties
 * and two commands that close the host form passed as their parameter with DialogResult.Yes or No.
 */
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;

using System.Windows.Input;

namespace MITEZA.OfficeUi.ConfirmationDialog {
    public class ConfirmationDialogWithTitleViewModel : BaseViewModel {
        private string _title;
        private string _message;

        /// <summary>
        /// Supplies a placeholder title and a default question when no text is given.
        /// </summary>
        public ConfirmationDialogWithTitleViewModel() : this("Title", "Would you like to continue?") {
        }

        public ConfirmationDialogWithTitleViewModel(string title, string message) {
            Title = title;
            Message = message;
            // The view must bind the command parameter to its BaseOfficeWPFHost, since Confirm and
            // Deny call Close on that parameter.
            ConfirmCommand = new RelayCommand<BaseOfficeWPFHost>(Confirm);
            DenyCommand = new RelayCommand<BaseOfficeWPFHost>(Deny);
        }

        public string Title {
            get { return _title; }
            set {
                // Both setters skip notification when the new string equals the current one,
                // compared by content.
                if (_title != value) {
                    _title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }
        }
        public string Message {
            get { return _message; }
            set {
                if (_message != value) {
                    _message = value;
                    OnPropertyChanged(nameof(Message));
                }
            }
        }

        public ICommand ConfirmCommand { get; set; }
        public ICommand DenyCommand { get; set; }

        /// <summary>
        /// Setting DialogResult.Yes through Close makes a modal ShowOfficeDialog call return Yes;
        /// Deny returns No in the same way.
        /// </summary>
        private void Confirm(BaseOfficeWPFHost owner) {
            owner.Close(System.Windows.Forms.DialogResult.Yes);
        }

        private void Deny(BaseOfficeWPFHost owner) {
            owner.Close(System.Windows.Forms.DialogResult.No);
        }
    }
}
