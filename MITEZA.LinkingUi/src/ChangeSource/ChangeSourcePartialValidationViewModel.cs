/*
 * Backs the dialog shown when a source change validated only in part. It exposes the link errors
 * from the earlier result and a message counting the links that can still be updated. Update asks
 * the adapter for ChangeSourceUpdate and parses the JSON reply. With no error it closes the host
 * with Yes; otherwise it broadcasts the validation result and closes with No. Cancel clears the
 * adapter's new-valid-link cache before closing with No. Both commands take the host window as
 * their parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using Message = MITEZA.PubSub.Message;

namespace MITEZA.LinkingUi.ChangeSource
{
    public class ChangeSourcePartialValidationViewModel : NotifyPropertyChanged, IDisposable
    {
        private ApiChangeSourceInitializeModel _model;
        private ApiChangeSourceResult _resultModel;
        private ILinkingAdapter _adapter;

        public ChangeSourcePartialValidationViewModel(ApiChangeSourceInitializeModel model, ApiChangeSourceResult resultModel, ILinkingAdapter adapter)
        {
            _model = model;
            _resultModel = resultModel;
            _adapter = adapter;
            CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
            UpdateCommand = new RelayCommand<BaseOfficeWPFHost>(UpdateChangeSource);
        }

        public ICommand UpdateCommand { get; private set; }
        private void UpdateChangeSource(BaseOfficeWPFHost wpfView)
        {
            var resultsJson = _adapter.ChangeSourceUpdate();
            var apiResult = JsonUtilities.ParseJson<ApiChangeSourceResult>(resultsJson);

            switch (apiResult.ErrorSeverity)
            {
                case ErrorSeverity.None:
                    wpfView.Close(DialogResult.Yes);
                    break;
                // Every severity other than None, Partial and FatalError included, leads to the
                // validation view.
                default:
                    var valMessage = new Message(JsonUtilities.ToJson(apiResult.ValidationResult, true, false));
                    // The validation result travels as indented JSON in the message so the
                    // LaunchValidation subscriber can rebuild it.
                    PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, this, valMessage);
                    wpfView.Close(DialogResult.No);
                    break;
            }
        }

        public List<ApiLimValidateLinkRow> ErrorResultsToDisplay
        {
            get
            {
                return _resultModel.ValidationResult.LinkErrors;
            }
        }

        public string PartialUpdateMessageWithLinkCount
        {
            get
            {
                // The count is IdExistsInFile.Count minus LinkErrorCount. For example, 10 links
                // with 3 errors shows 7.
                return string.Format(CultureInfo.CurrentCulture, ResourceStrings.LIM_ChangeSource_PartialUpdateMessageWithLinkCount, (_model.IdExistsInFile.Count - _resultModel.ValidationResult.LinkErrorCount).ToString());
            }
        }

        public ICommand CancelCommand { get; private set; }

        private void Cancel(BaseOfficeWPFHost wpfView)
        {
            // Runs before closing so the cached links are dropped when the partial update is
            // refused.
            _adapter.CleanNewValidLinkCache();
            wpfView.Close(DialogResult.No);
        }

        /// <summary>
        /// Releases nothing; the adapter passed in is not cleaned up by this class.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
