/*
 * View model for the unassign-quick-keys dialog with three commands: export the settings file and
 * then unassign, unassign only, or cancel. Both unassign paths store the adapter's result in
 * IsSuccess, which raises a change notification for the view.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace MITEZA.OfficeToolsManagerUi.UnassignQuickKeys
{
    public class UnassignQuickKeysViewModel : BaseViewModel, IDisposable
    {
        private IOfficeToolsManagerAdapter _adapter;
        private bool _isSuccess;

        /// <summary>
        /// Leaves the adapter and all three commands null.
        /// </summary>
        public UnassignQuickKeysViewModel()
        {
        }

        public UnassignQuickKeysViewModel(IOfficeToolsManagerAdapter adapter)
        {
            _adapter = adapter;
            BackupandUnassignCommand = new RelayCommand<object>(BackupandUnassign);
            UnassignCommand = new RelayCommand<object>(this.Unassign);
            // CancelCommand is typed on BaseOfficeWPFHost, so its command parameter must be the
            // hosting window.
            CancelCommand = new RelayCommand<BaseOfficeWPFHost>(this.Cancel); 
        }
        public bool IsSuccess
        {
            get { return _isSuccess; }
            set
            {
                _isSuccess = value;
                this.OnPropertyChanged(nameof(IsSuccess));
            }
        }
        /// <summary>
        /// Does nothing; the adapter is passed in and is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }
        #region Commands
        #region BackupandUnassign

        public ICommand BackupandUnassignCommand
        {
            get; private set;
        }

        private void BackupandUnassign(object parameter)
        {
            // When the export returns false, no keys are unassigned and IsSuccess keeps its
            // previous value.
            if (_adapter.ExportSettingsFile())
            {
                IsSuccess=_adapter.UnAssignQuickKeys();
            }
        }
        #endregion
        #region Unassign

        public ICommand UnassignCommand
        {
            get; private set;
        }

        private void Unassign(object parameter)
        {
            IsSuccess=_adapter.UnAssignQuickKeys(); 
        }
        #endregion

        #region Cancel
        public ICommand CancelCommand
        {
            get; private set;
        }

        private void Cancel(BaseOfficeWPFHost wpfView)
        {
            // Closes the dialog with a No result and leaves the quick keys unchanged.
            wpfView.Close(DialogResult.No);
        }
        #endregion
        #endregion
    }
}
