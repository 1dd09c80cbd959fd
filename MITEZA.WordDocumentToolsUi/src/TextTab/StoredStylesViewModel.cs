/*
 * Drives the stored-styles panel. It keeps a list of saved text formats, read from the adapter and
 * sorted by name, and rebuilds that list when the format manager reports a new save, when the
 * adapter reports imported settings, and after a confirmed delete. The apply settings are parsed
 * from the adapter's JSON at construction and written back in full whenever any flag changes.
 * Commands open the capture and edit dialogs and a delete confirmation, dimming the host control
 * while each is open, and apply the selected format by name. Dispose detaches the event
 * subscriptions made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;

using FENDALIO.Interfaces;
using FENDALIO.Utilities;

using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.WordDocumentTools;
using MITEZA.Utilities;
using MITEZA.OfficeUi.Core;
using MITEZA.WordDocumentToolsUi.TextTab.StoredStyles;
using MITEZA.WordDocumentToolsUi.Shared;
using MITEZA.Localization;
using UserControl = System.Windows.Controls.UserControl;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class StoredStylesViewModel : ExpanderContentViewModel, IDisposable
    {
        /// <summary>
        /// Worked case: with 14 stored formats CanCapture is true, and with 15 or more it is false.
        /// </summary>
        const int MAX_STORED_FORMATS = 15;

        private List<TextFormatViewModel> _storedTextFormats;

        private TextFormatViewModel _currentlySelectedStoredTextFormat;

        /// <summary>
        /// Private auto-property that serves only as backing storage. The public ApplySettings
        /// setter does the event wiring.
        /// </summary>
        private ApplySettingsViewModel _applySettings { get; set; }

        public StoredStylesViewModel() : this(new Designer.MockDocumentToolsAdapter())
        {

        }

        public StoredStylesViewModel(IDocumentToolsAdapter adapter) : base(adapter)
        {
            // UpdateStoredTextFormats must run before anything reads CanCapture, because
            // CanCapture dereferences the list.
            IsExpanded = true;
            UpdateStoredTextFormats();
            // The singleton's event holds a reference to this instance, so Dispose has to
            // unsubscribe or the view model stays reachable.
            TextFormatManager.Instance.NewFormatSaved += UpdateStoredTextFormats;
            ApplyStoredTextFormatCommand = new RelayCommand<object>(ApplyStoredTextFormat);
            // Assigning through the property, not the field, attaches the handler that saves every
            // later flag change.
            ApplySettings = LoadApplySettings();

            
            OpenCaptureDialogCommand = new RelayCommand<UserControl>(LaunchCaptureModalDialog);
            EditFormatCommand = new RelayCommand<object[]>(EditFormat);
            DeleteFormatCommand = new RelayCommand<object[]>(DeleteFormat);
            // Imported settings replace the saved formats, so the list is rebuilt and the
            // selection cleared.
            adapter.SettingsImportedEventHandler += UpdateStoredTextFormats;
        }

        public ApplySettingsViewModel ApplySettings
        {
            get
            {
                return _applySettings;
            }
            set
            {
                // The handler is detached from the old object before the swap, so a discarded
                // settings object no longer triggers saves. Null is accepted on either side, and
                // Dispose relies on that.
                if (_applySettings != value)
                {
                    if (_applySettings != null)
                        _applySettings.PropertyChanged -= _applySettings_PropertyChanged;
                    _applySettings = value;
                    if (_applySettings != null)
                        _applySettings.PropertyChanged += _applySettings_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }

        private void _applySettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Serializes the whole settings object on every change, whichever flag fired, and
            // hands the string to the adapter.
            string settings = JsonUtilities.ToJson(ApplySettings, true);
            Adapter.SetApplySettings(settings);
        }

        private ApplySettingsViewModel LoadApplySettings()
        {
            string storedSettings = Adapter.GetApplySettings();
            // Whatever ParseJson returns, including null, becomes ApplySettings; the setter skips
            // attaching the handler for null.
            return JsonUtilities.ParseJson<ApplySettingsViewModel>(storedSettings);
        }

        private void UpdateStoredTextFormats()
        {
            // Reads the adapter's saved formats on every call; nothing is cached between rebuilds.
            List<TextFormat> savedFormats = Adapter.SavedStoredTextFormats;
            List<TextFormatViewModel> updatedFormats = new List<TextFormatViewModel>();
            foreach (TextFormat format in savedFormats)
            {
                updatedFormats.Add(new TextFormatViewModel(format));
            }

            // If we're importing new stored text formats, reset the 
            // CurrentlySelectedStoredTextFormat so the value isn't set 
            // to the format settings when it shouldn't be.
            updatedFormats.Sort(CompareTextFormats);
            // A new list instance is assigned rather than the old one mutated, because List raises
            // no change events of its own. The setter also re-announces CanCapture.
            StoredTextFormats = updatedFormats;
            CurrentlySelectedStoredTextFormat = null;
        }

        #region Commands

        public ICommand DeleteFormatCommand { get; private set; }
        /// <summary>
        /// param is a two-element array from the view: [0] is the owning UserControl and [1] is the
        /// format to delete. The casts throw if the binding supplies other types.
        /// </summary>
        private void DeleteFormat(object[] param)
        {
            UserControl owner = (UserControl)param[0];
            TextFormatViewModel ToDelete = (TextFormatViewModel)param[1];

            // The host is dimmed before the modal opens, and the finally block restores it even if
            // the dialog or the delete throws.
            BaseOfficeWinHostUserControl hostUserControl = UIHelper.GetParentHostUserControl(owner);
            try
            {
                UIHelper.SetParentStyle(hostUserControl, false);
                if (LaunchDeleteConfirmationModal(owner, ToDelete) == DialogResult.Yes)
                {
                    // After the delete the list is rebuilt from the adapter rather than edited
                    // locally, which also clears the selection.
                    Adapter.DeleteStoredFormat(ToDelete.Name);
                    UpdateStoredTextFormats();
                }
            }
            finally
            {
                UIHelper.SetParentStyle(hostUserControl, true);
            }
        }

        private DialogResult LaunchDeleteConfirmationModal(
           UserControl owner,
           TextFormatViewModel ToDelete)
        {

            DialogResult dialogResult;
            // The localized confirmation text is formatted with the format's name.
            string caption = string.Format(ResourceStrings.Word_DocumentTools_DeleteFormatConfirmation,
                ToDelete.Name);
            var hostUserControl = UIHelper.GetParentHostUserControl(owner);
            // The dialog is disposable; the using block disposes it after ShowOfficeDialog
            // returns, and the result has already been copied out by then.
            using (OfficeUi.ConfirmationDialog.ConfirmationDialogView customDialog = new OfficeUi.ConfirmationDialog.ConfirmationDialogView(""))
            {
                customDialog.FormStyle = FormBorderStyle.None;
                customDialog.FormSize = new System.Windows.Size(300, 175);
                customDialog.DataContext = new OfficeUi.ConfirmationDialog.ConfirmationDialogViewModel(caption);
                dialogResult = customDialog.ShowOfficeDialog(null, hostUserControl);
            }
            return dialogResult;
        }

        public ICommand EditFormatCommand { get; private set; }
        /// <summary>
        /// Expects the same [owner, format] array as DeleteFormat. The host is dimmed before
        /// showing the editor and restored by WindowClosing. The catch restores it if showing
        /// throws and swallows the exception.
        /// </summary>
        private void EditFormat(object[] param)
        {
            Visual owner = (Visual)param[0];
            var parentHost = UIHelper.GetParentHostUserControl(owner);
            TextFormatViewModel ToEdit = (TextFormatViewModel)param[1];
            EditFormatView editFormatView = new EditFormatView(Adapter, ToEdit.Model);

            UIHelper.SetParentStyle(parentHost, false);
            editFormatView.WindowClosing += (s, e) => UIHelper.SetParentStyle(parentHost, true);
            try
            {
                editFormatView.ShowOfficeForm(parentHost);
            }
            catch
            {
                UIHelper.SetParentStyle(parentHost, true);
            }
        }

        public ICommand OpenCaptureDialogCommand { get; private set; }
        /// <summary>
        /// Same dimming pattern as EditFormat. Here the command parameter is the owning control
        /// itself, not an array.
        /// </summary>
        private void LaunchCaptureModalDialog(UserControl owner)
        {
            var parentHost = UIHelper.GetParentHostUserControl(owner);
            CaptureDialogView captureDialog = new CaptureDialogView(Adapter);

            UIHelper.SetParentStyle(parentHost, false);
            captureDialog.WindowClosing += (s, e) => UIHelper.SetParentStyle(parentHost, true);
            try
            {
                captureDialog.ShowOfficeForm(parentHost);
            }
            catch
            {
                UIHelper.SetParentStyle(parentHost, true);
            }
        }
        #endregion
        private int CompareTextFormats(TextFormatViewModel a, TextFormatViewModel b)
        {
            // String.CompareTo is culture-sensitive, so with these names "apple" sorts before
            // "Banana", as in an ordinary alphabetical list, unlike an ordinal comparison.
            return a.Name.CompareTo(b.Name);
        }

        public ICommand ApplyStoredTextFormatCommand { get; set; }

        /// <summary>
        /// The command argument is ignored. Nothing happens when there is no selection, which is
        /// the state after every list rebuild.
        /// </summary>
        public void ApplyStoredTextFormat(object obj)
        {
            if (CurrentlySelectedStoredTextFormat != null)
            {
                Adapter.ApplyTextFormatByName(CurrentlySelectedStoredTextFormat.Name);
            }
        }

        public void Dispose()
        {
            // Setting null detaches the save handler. Removing a handler that was never added is a
            // no-op, so calling Dispose twice does no harm.
            ApplySettings = null;
            if(TextFormatManager.Instance != null)
                TextFormatManager.Instance.NewFormatSaved -= UpdateStoredTextFormats;
            if(Adapter != null)
                Adapter.SettingsImportedEventHandler -= UpdateStoredTextFormats;
        }

        // Binding Properties
        public List<TextFormatViewModel> StoredTextFormats
        {
            get { return _storedTextFormats; }
            set
            {
                // There is no equality guard, so every assignment notifies, even for the same
                // list.
                _storedTextFormats = value;
                OnPropertyChanged();
                OnPropertyChanged("CanCapture");
            }
        }

        public bool CanCapture
        {
            // Throws if read before the list is assigned; the constructor fills the list first.
            get { return _storedTextFormats.Count < MAX_STORED_FORMATS; }
        }



        public TextFormatViewModel CurrentlySelectedStoredTextFormat
        {
            get { return _currentlySelectedStoredTextFormat; }
            set
            {
                if (_currentlySelectedStoredTextFormat != value)
                {
                    _currentlySelectedStoredTextFormat = value;
                    // Notifies with an explicit string, so renaming the property means updating
                    // this literal as well.
                    OnPropertyChanged("CurrentlySelectedStoredTextFormat");
                }
            }
        }
    }
}
