/*
 * Backs the big-range warning dialog with bindable title, message and checkbox text, plus the
 * checkbox state. Each setter raises a change notification only when the value really changes.
 * Three commands take the hosting window as their parameter and close it with Yes, Cancel or No,
 * so whoever shows the dialog reads the user's choice from its result. The parameterless
 * constructor fills in the default Trace Precedents wording and leaves the checkbox unchecked.
 */
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System.Windows.Forms;
using System.Windows.Input;

namespace MITEZA.Trace.ConfirmationDialog
{
    public class BigRangeWarningViewModel : BaseViewModel
    {
        public BigRangeWarningViewModel() : this("Proceed without making any changes?",
                                         "You are attempting to Trace Precedents to an Excel range with an unusually large number of " +
                                         "hidden rows or columns. " +
                                         "This may cause Trace Precedents to perform slowly. We recommend you cancel this action and " +
                                         "unhide any large ranges of hidden rows/columns prior to continuing to Trace Precedents. " + 
                                         "Do you want to proceed without making any changes?", "Do not show this message again until I restart Excel")
        {
            //Parameterless constructor added to satisfy the compiler requirements for abstract xaml view
        }

        /// <summary>
        /// defaultChecked sets the starting checkbox state. Each command is typed to receive a
        /// BaseOfficeWPFHost as its parameter, and that is the window it closes.
        /// </summary>
        public BigRangeWarningViewModel(string title, string message, string checkboxMessage, bool defaultChecked = false)
        {
            Title = title;
            Message = message;
            CheckboxMessage = checkboxMessage;
            CheckboxValue = defaultChecked;
            ConfirmCommand = new RelayCommand<BaseOfficeWPFHost>(Confirm);
            CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
            DenyCommand = new RelayCommand<BaseOfficeWPFHost>(Deny);
        }

        private string _title;
        private string _checkboxMessage;
        private string _message;
        private bool _checkboxValue;

        #region Properties

        public string Title
        {
            get => _title;
            set
            {
                // Strings are compared by value here, so assigning equal text again raises no
                // PropertyChanged.
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public string CheckboxMessage
        {
            get => _checkboxMessage;
            set
            {
                if (_checkboxMessage != value)
                {
                    _checkboxMessage = value;
                    OnPropertyChanged("CheckboxMessage");
                }
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged("Message");
                }
            }
        }

        /// <summary>
        /// Nothing in this class acts on the checkbox state; it is only stored and announced for
        /// bindings to read.
        /// </summary>
        public bool CheckboxValue
        {
            get => _checkboxValue;
            set
            {
                if (_checkboxValue != value)
                {
                    _checkboxValue = value;
                    OnPropertyChanged("CheckboxValue");
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The setters are public, so a caller can replace a command after construction.
        /// </summary>
        public ICommand CancelCommand { get; set; }
        public ICommand ConfirmCommand { get; set; }
        public ICommand DenyCommand { get; set; }

        private void Confirm(BaseOfficeWPFHost owner)
        {
            // Declare that user gave confirmation by clicking the confirm button
            owner.Close(DialogResult.Yes);
        }

        private void Cancel(BaseOfficeWPFHost owner)
        {
            //dialog was cancelled, close it
            owner.Close(DialogResult.Cancel);
        }

        /// <summary>
        /// Closing with No rather than Cancel lets a caller tell a declined prompt apart from a
        /// dismissed one.
        /// </summary>
        private void Deny(BaseOfficeWPFHost owner)
        {
            //dialog was cancelled because of denial, close it
            owner.Close(DialogResult.No);
        }

        #endregion


    }
}
