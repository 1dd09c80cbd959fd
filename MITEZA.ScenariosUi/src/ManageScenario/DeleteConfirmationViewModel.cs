/*
 * Backs the delete-confirmation dialog. It keeps the scenario name, formats it into a localized
 * confirmation message, and exposes Yes and No commands. Each command closes the host window
 * passed as its parameter with the matching DialogResult, which
 * ManageScenarioViewModel.DeleteScenario reads as the return value of ShowOfficeDialog.
 */
using System;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;


namespace MITEZA.ScenariosUi.ManageScenario
{
    public class DeleteConfirmationViewModel : NotifyPropertyChanged, IDisposable
    {
        #region Private Properties

        private string _messageText;
        #endregion



        public DeleteConfirmationViewModel(string text)
        {
            this._messageText = text;
            this.YesCommand = new RelayCommand<BaseOfficeWPFHost>(this.Yes);
            this.NoCommand = new RelayCommand<BaseOfficeWPFHost>(this.No);
        }

        public string Message
        {
            get
            {
                // Formatted again on every read: String.Format inserts the stored name into the
                // localized template.
                return String.Format(ResourceStrings.ScenarioManager_DeleteScenario_Confirmation, this._messageText);
            }
        }

        #region Commands

        public System.Windows.Input.ICommand NoCommand { get; set; }

        protected void No(BaseOfficeWPFHost wpfView)
        {
            // The command parameter must be the hosting window, because a null parameter throws
            // here.
            wpfView.Close(System.Windows.Forms.DialogResult.No);
        }

        public System.Windows.Input.ICommand YesCommand { get; set; }

        protected void Yes(BaseOfficeWPFHost wpfView)
        {
            wpfView.Close(System.Windows.Forms.DialogResult.Yes);
        }
        
        #endregion

        #region Dispose Methods

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion

    }
}
