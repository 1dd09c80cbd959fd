/*
 * Backs the warning dialog's checkbox as the inverse of the helper's ShowMelmefenAutoTraceWarning,
 * and writes it back only when the close command runs.
 */
using System.Windows.Input;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.Trace;

namespace MITEZA.TraceUi
{
    public class MELMEFENAutoTraceWarningDialogViewModel: BaseViewModel
    {
        ITraceHelper _adapter;
        bool _doNotShowAgain;

        /// <summary>
        /// Leaves the helper and CloseCommand unset, so only the helper constructor yields a
        /// working close action.
        /// </summary>
        public MELMEFENAutoTraceWarningDialogViewModel()
        { }

        public MELMEFENAutoTraceWarningDialogViewModel(ITraceHelper adapter)
        {
            this._adapter = adapter;
            DoNotShowAgain = !_adapter.ShowMelmefenAutoTraceWarning;
            CloseCommand = new RelayCommand<BaseOfficeWPFHost>(Close);
        }
        public ICommand CloseCommand { get; set; }

        private void Close(BaseOfficeWPFHost owner)
        {
            // The setting is stored first, and closing then always reports DialogResult.Yes.
            _adapter.ShowMelmefenAutoTraceWarning = !DoNotShowAgain;
            owner.Close(System.Windows.Forms.DialogResult.Yes);
        }

        public bool DoNotShowAgain
        {
            get { return _doNotShowAgain; }
            set
            {
                _doNotShowAgain = value;
                OnPropertyChanged("DoNotShowAgain");
            }
        }
    }
}
