using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using MITEZA.OfficeUi;
using MITEZA.PowerPointLayoutUi.Shared;
using System.Windows.Input;
using MITEZA.OfficeUi.Commands;
using System.Windows.Controls;
using MITEZA.PowerPointLayoutUi.SizeAndPosition.CaptureDialog;
using System.Windows.Forms;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.ConfirmationDialog;
using UserControl = System.Windows.Controls.UserControl;

namespace MITEZA.PowerPointLayoutUi.SizeAndPosition
{
    /// <summary>
    /// Panel for stored size and position entries: captures, edits, deletes and applies them
    /// through the adapter.
    /// </summary>
    public class SizeAndPositionViewModel : AbstractCategoryViewModel, IDisposable
    {
        /// <summary>
        /// At most 15 entries; capture is turned off once 15 are stored.
        /// </summary>
        private static readonly int _maxStoredShapes = 15; // The maximum number of saved shapes to keep in collection


        private CaptureDialogView cDialog; // The capture dialog

        #region Members

        private List<SizeAndPositionShapeViewModel> _storedShapes;
        private SizeAndPositionShapeViewModel _currentlySelectedStoredShape;
        private CaptureDialogViewModel _captureDialogViewModel;
        private ApplySettingsViewModel _applySettings;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor builds a mock adapter so the panel can be created without a
        /// live presentation.
        /// </summary>
        public SizeAndPositionViewModel() : this(new MockPresentationToolsAdapter())
        {
        }

        public SizeAndPositionViewModel(IPresentationToolsAdapter adapter) : base(adapter)
        {
            this.IsDisplayed = true;
            this.CaptureTool = new ToolViewModel
            {
                Caption = Localization.ResourceStrings.PresentationTools_SizeAndPosition_CaptureToolCaption,
                Command = new RelayCommand<UserControl>(this.Capture, this.CanCapture)
            };
            this.EditStoredShapeTool = new ToolViewModel
            {
                Caption = Localization.ResourceStrings.PresentationTools_StoredSizeAndPosition_EditShapeCaption,
                Command = new RelayCommand<object[]>(this.EditStoredShape)
            };
            this.DeleteStoredShapeTool = new ToolViewModel
            {
                Caption = Localization.ResourceStrings.PresentationTools_StoredSizeAndPosition_DeleteShapeCaption,
                Command = new RelayCommand<object[]>(this.DeleteStoredShape)
            };
            // The list has to be loaded before the capture tool is queried, because CanCapture
            // reads StoredShapes.Count.
            this.StoredShapes = this.LoadStoredShapes();
            this.ApplySettings = this.LoadApplySettings();

            this.ApplyStoredShapeCommand = new RelayCommand<object>(ApplyStoredShape);

            // The list is reloaded whenever the adapter reports a change, so saves and deletes
            // made elsewhere show up here.
            this.Adapter.StoredShapeCollectionChanged += Adapter_StoredShapeCollectionChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The Tool for executing the capture
        /// </summary>
        public ToolViewModel CaptureTool { get; set; }

        /// <summary>
        /// The Tool for editing a saved shape
        /// </summary>
        public ToolViewModel EditStoredShapeTool { get; set; }

        /// <summary>
        /// The Tool for deleting a saved shape
        /// </summary>
        public ToolViewModel DeleteStoredShapeTool { get; set; }

        /// <summary>
        /// Collection bound to the ListBox that stores user saved shapes
        /// </summary>
        public List<SizeAndPositionShapeViewModel> StoredShapes
        {
            get { return this._storedShapes; }
            set
            {
                // Reloading always gives a new list instance, so every reload raises a change
                // notification.
                if (this._storedShapes != value)
                {
                    this._storedShapes = value;
                    OnPropertyChanged("StoredShapes");
                }
            }
        }

        /// <summary>
        /// Property that keeps track of what is currently selected in the list box of stored shapes
        /// </summary>
        public SizeAndPositionShapeViewModel CurrentlySelectedStoredShape
        {
            get { return this._currentlySelectedStoredShape; }
            set
            {
                if (this._currentlySelectedStoredShape != value)
                {
                    this._currentlySelectedStoredShape = value;
                    OnPropertyChanged("CurrentlySelectedStoredShape");
                }
            }
        }

        /// <summary>
        /// The view model responsible for the capture dialog
        /// </summary>
        public CaptureDialogViewModel CaptureDialogViewModel
        {
            get { return _captureDialogViewModel; }
            set
            {
                // Replacing the dialog view model disposes the old one, which detaches it from its
                // shape.
                if (_captureDialogViewModel != null)
                {
                    _captureDialogViewModel.Dispose();
                }
                this._captureDialogViewModel = value;
            }
        }

        /// <summary>
        /// The view model for the checkboxes that determine the modification size/position when applying a stored shape
        /// </summary>
        public ApplySettingsViewModel ApplySettings
        {
            get { return _applySettings; }
            set
            {
                if (_applySettings != value)
                {
                    // The handler is moved from the old settings object to the new one so only the
                    // current one is persisted.
                    if (_applySettings != null)
                    {
                        _applySettings.PropertyChanged -= this._applySettings_PropertyChanged;
                    }
                    _applySettings = value;
                    if (_applySettings != null)
                    {
                        _applySettings.PropertyChanged += this._applySettings_PropertyChanged;
                    }
                    OnPropertyChanged("ApplySettings");
                }
            }
        }

        /// <summary>
        /// The command called when a stored shape's size and position are to be applied to another shape
        /// </summary>
        public ICommand ApplyStoredShapeCommand { get; set; }

        #endregion  

        #region Capture

        /// <summary>
        /// Capture the information about the active shape
        /// </summary>
        /// <param name="owner"></param>
        private void Capture(UserControl owner)
        {
            SizeAndPositionShapeViewModel shape = this.GetSelectedShape();
            bool isEdit = false;

            this.LaunchCaptureModalDialog(owner, shape, isEdit);
        }

        /// <summary>
        /// Retrieve the shape information from the currently selected shape in the active window
        /// </summary>
        /// <returns></returns>
        private SizeAndPositionShapeViewModel GetSelectedShape()
        {
            return JsonUtilities.ParseJson<SizeAndPositionShapeViewModel>(this.Adapter.GetSizeAndPositionOfSelectedShape());
        }

        /// <summary>
        /// Determines if you can capture the current shape
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>False if the StoredShapes collection size is greater than 14. True, otherwise.</returns>
        private bool CanCapture(object obj)
        {
            // Stops capture at 15 entries: a count of 14 still allows it.
            return this.StoredShapes.Count < _maxStoredShapes;
        }

        /// <summary>
        /// Launch the modal dialog for the user 
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="shape"></param>
        /// <param name="isEdit"></param>
        private void LaunchCaptureModalDialog(UserControl owner, SizeAndPositionShapeViewModel shape, bool isEdit)
        {
            BaseOfficeWinHost wpfHost = UIHelper.GetParentHostForm(owner);

            // The parent host style is turned off while the dialog is open and turned back on in
            // CDialog_WindowClosing.
            UIHelper.SetParentStyle(wpfHost, false);

            cDialog = new CaptureDialogView();
            CaptureDialogViewModel = new CaptureDialogViewModel(this.Adapter, shape, isEdit);
            cDialog.DataContext = this.CaptureDialogViewModel;
            // The handler is attached before the form is shown so the close can never be missed.
            cDialog.WindowClosing += CDialog_WindowClosing;

            cDialog.ShowOfficeForm(wpfHost, false);
        }

        /// <summary>
        /// Callback when the Capture Dialog has closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CDialog_WindowClosing(object sender, FormClosingEventArgs e)
        {
            // Detached first so closing the same dialog again does not restore the parent style
            // twice.
            cDialog.WindowClosing -= this.CDialog_WindowClosing;

            // The sender is the dialog host, and its owner is the panel host whose style was
            // turned off.
            var owner = (sender as BaseOfficeWinHost).Owner as BaseOfficeWinHost;
            UIHelper.SetParentStyle(owner, true);
        }

        #endregion

        #region Copy and Paste Size and Position

        /// <summary>
        /// Loads the shapes already stored in the PowerPoint settings
        /// </summary>
        /// <returns></returns>
        private List<SizeAndPositionShapeViewModel> LoadStoredShapes()
        {
            var results = JsonUtilities.ParseJson<List<SizeAndPositionShapeViewModel>>(this.Adapter.GetStoredSizeAndPositionObjects());
            // Sorted by name, case-aware through string.CompareTo; a null Name on the left-hand
            // entry throws.
            results.Sort(this.AlphabeticalSort);

            return results;
        }

        private int AlphabeticalSort(SizeAndPositionShapeViewModel x, SizeAndPositionShapeViewModel y)
        {
            return x.Name.CompareTo(y.Name);
        }

        /// <summary>
        /// Begins the logic to edit a stored shape
        /// </summary>
        /// <param name="param"></param>
        private void EditStoredShape(object[] param)
        {
            // The command parameter must be the owner control at index 0 and the shape at index 1.
            UserControl owner = (UserControl)param[0];
            SizeAndPositionShapeViewModel shape = (SizeAndPositionShapeViewModel)param[1];
            bool isEdit = true;

            this.LaunchCaptureModalDialog(owner, shape, isEdit);
        }

        /// <summary>
        /// Deletes the currently selected shape
        /// </summary>
        /// <param name="param"></param>
        private void DeleteStoredShape(object[] param)
        {
            UserControl owner = (UserControl)param[0];
            SizeAndPositionShapeViewModel shapeToDelete = (SizeAndPositionShapeViewModel)param[1];
            var wpfHost = UIHelper.GetParentHostForm(owner);

            // The finally block restores the parent style even if the confirmation dialog or the
            // delete throws.
            try
            {
                UIHelper.SetParentStyle(wpfHost, false);

                if (this.LaunchDeleteConfirmationModal(owner, shapeToDelete) == DialogResult.Yes)
                {
                    // The list is not changed here; it refreshes when the adapter raises
                    // StoredShapeCollectionChanged.
                    this.DeleteShape(shapeToDelete);
                }
            }
            finally
            {
                UIHelper.SetParentStyle(wpfHost, true);
            }
        }

        /// <summary>
        /// Launches modal dialog and asks user if they really want to delete the shape
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="shapeToDelete"></param>
        /// <returns></returns>
        private DialogResult LaunchDeleteConfirmationModal(UserControl owner, SizeAndPositionShapeViewModel shapeToDelete)
        {
            DialogResult dialogResult;
            string format = MITEZA.Localization.ResourceStrings.PresentationTools_StoredSizeAndPosition_DeleteShapePrompt;
            // The prompt format receives the shape name as {0}.
            string message = string.Format(format, shapeToDelete.Name);
            var wpfHost = UIHelper.GetParentHostForm(owner);

            using (var dialog = new ConfirmationDialogView(MITEZA.Localization.ResourceStrings.PresentationTools_SizeAndPosition_DeleteDialogWindowTitle))
            {
                dialog.FormStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                dialog.FormSize = new System.Windows.Size(300d, 175);
                dialog.DataContext = new ConfirmationDialogViewModel(message);
                dialogResult = dialog.ShowOfficeDialog(wpfHost);
            }

            return dialogResult;
        }

        /// <summary>
        /// Call the presentationTools' DeleteSavedShape method, which deletes the shape from settings
        /// </summary>
        /// <param name="shapeToDelete"></param>
        private void DeleteShape(SizeAndPositionShapeViewModel shapeToDelete)
        {
            string shape = JsonUtilities.ToJson(shapeToDelete);
            this.Adapter.DeleteSavedShape(shape);
        }

        /// <summary>
        /// Callback for when the saved shapes are updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Adapter_StoredShapeCollectionChanged(object sender, EventArgs e)
        {
            this.StoredShapes = this.LoadStoredShapes();
        }

        #endregion

        #region Apply Settings

        /// <summary>
        /// Gets the previous settings of the checkboxes for whether they were selected
        /// </summary>
        private ApplySettingsViewModel LoadApplySettings()
        {
            var result = this.Adapter.GetApplySettings();
            return JsonUtilities.ParseJson<ApplySettingsViewModel>(result);
        }

        /// <summary>
        /// Event handler for the checkboxes values being changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _applySettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The whole settings object is saved on every checkbox change, not just the property
            // that changed.
            var settings = JsonUtilities.ToJson(this.ApplySettings);
            this.Adapter.SetApplySettings(settings);
        }

        #endregion

        #region ApplyStoredShape

        /// <summary>
        /// Calls the method to apply the size and position of a stored shape onto another shape
        /// </summary>
        /// <param name="obj"></param>
        public void ApplyStoredShape(object obj)
        {
            // Nothing is applied while no stored entry is selected; the entry is identified to the
            // adapter by Id alone.
            if (CurrentlySelectedStoredShape != null)
            {
                this.Adapter.ApplySizeAndPosition(this.CurrentlySelectedStoredShape.Id);
            }
        }

        #endregion

        #region IDisposable Implmentation

        public void Dispose()
        {
            // Setting null disposes the dialog view model and unhooks the settings handler through
            // the property setters.
            this.CaptureDialogViewModel = null;
            this.ApplySettings = null;
            if (this.Adapter != null)
            {
                this.Adapter.StoredShapeCollectionChanged -= Adapter_StoredShapeCollectionChanged;
            }
        }

        #endregion
    }
}
