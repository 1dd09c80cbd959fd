using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PowerPointLayoutUi.SizeAndPosition;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace MITEZA.PowerPointLayoutUi.SizeAndPosition.CaptureDialog
{
    /// <summary>
    /// Backs the capture/edit dialog; in edit mode a save is allowed only after a property of the
    /// shape has changed.
    /// </summary>
    public class CaptureDialogViewModel : NotifyPropertyChanged, IDisposable
    {
        #region Members

        private bool _isEditMode;
        private SizeAndPositionShapeViewModel _shape;
        private bool _showValidationErrors;
        private bool _hasEdits;
        #endregion

        private IPresentationToolsAdapter Adapter { get; set; }

        #region Constructors

        /// <summary>
        /// Parameterless constructor uses no adapter and an empty shape.
        /// </summary>
        public CaptureDialogViewModel() : this(null, new SizeAndPositionShapeViewModel(), false)
        {
        }

        public CaptureDialogViewModel(IPresentationToolsAdapter adapter, SizeAndPositionShapeViewModel shape, bool isEditMode)
        {
            this.Adapter = adapter;
            this.Shape = shape;
            this.IsEditMode = isEditMode;

            this.CloseDialogCommand = new RelayCommand<BaseOfficeWPFHost>(this.CloseDialog);
            this.SaveShapeCommand = new RelayCommand<BaseOfficeWPFHost>(this.SaveShape, this.CanSaveShape);
            this.CaptureSelectedShapeCommand = new RelayCommand<object>(this.CaptureSelectedShape);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Determines if the user is in edit mode or create mode
        /// </summary>
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                if (_isEditMode != value)
                {
                    _isEditMode = value;
                    OnPropertyChanged("IsEdit");
                }
            }
        }

        /// <summary>
        /// View model bound to the current state of the Shape
        /// </summary>
        public SizeAndPositionShapeViewModel Shape
        {
            get { return _shape; }
            set
            {
                if (_shape != value)
                {
                    if (_shape != null)
                    {
                        _shape.PropertyChanged -= this.Shape_PropertyChanged;
                    }

                    _shape = value;
                    if (_shape != null)
                    {
                        // The validator gets the adapter so name validation can check for
                        // duplicates.
                        _shape.Validator = new SizeAndPositionShapeValidator(this.Adapter);
                        // Every change to the shape marks the dialog as edited.
                        _shape.PropertyChanged += this.Shape_PropertyChanged;
                    }

                    OnPropertyChanged("Shape");
                }
            }
        }

        /// <summary>
        /// Property for whether or not to show the validation errors
        /// </summary>
        public bool ShowValidationErrors
        {
            get { return _showValidationErrors; }
            set
            {
                if (_showValidationErrors != value)
                {
                    _showValidationErrors = value;
                    OnPropertyChanged("ShowValidationErrors");
                }
            }
        }

        /// <summary>
        /// Property that determines if changes were made in edit mode
        /// </summary>
        public bool HasEdits
        {
            get { return _hasEdits; }
            set
            {
                if (_hasEdits != value)
                {
                    _hasEdits = value;
                    OnPropertyChanged("HasEdits");
                }
            }
        }

        /// <summary>
        /// Command called when user wants to close the capture dialog
        /// </summary>
        public ICommand CloseDialogCommand { get; set; }

        /// <summary>
        /// Command called when the user wants to save the shape
        /// </summary>
        public ICommand SaveShapeCommand { get; set; }

        public ICommand CaptureSelectedShapeCommand { get; set; }
        #endregion

        #region Capture Dialog

        /// <summary>
        /// Closes the dialog
        /// </summary>
        /// <param name="wpfHost"></param>
        private void CloseDialog(BaseOfficeWPFHost wpfHost)
        {
            wpfHost.Close();
        }

        /// <summary>
        /// Saves the shape that the user wanted to capture/edit
        /// </summary>
        /// <param name="wpfHost"></param>
        private void SaveShape(BaseOfficeWPFHost wpfHost)
        {
            this.ShowValidationErrors = true;
            // Errors are made visible before the check, so a failed save shows why it failed.
            if (!this.Shape.HasErrors)
            {
                string shape = JsonUtilities.ToJson(this.Shape);
                // Edit mode updates the existing entry; create mode stores a new one.
                if (IsEditMode)
                {
                    this.Adapter.UpdateSizeAndPositionInfoInSettings(shape);
                }
                else
                {
                    this.Adapter.SaveSizeAndPositionOfSelectedShape(shape);
                }
                wpfHost.Close();
            }
        }

        /// <summary>
        /// Checks to see if it's okay to save the shape
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        private bool CanSaveShape(BaseOfficeWPFHost owner)
        {
            bool canSave = false;

            // Create mode can always save; edit mode needs at least one change.
            if (!this.IsEditMode || this.HasChangesInEditMode())
            {
                canSave = true;
            }

            return canSave;
        }

        /// <summary>
        /// Checks if we are in edit mode with edits.
        /// </summary>
        /// <returns></returns>
        private bool HasChangesInEditMode()
        {
            return this.IsEditMode && this.HasEdits;
        }

        /// <summary>
        /// Tries to capture the currently selected shape when called
        /// </summary>
        /// <param name="obj"></param>
        private void CaptureSelectedShape(object obj)
        {
            // Id and name are kept across a recapture so an edited entry keeps its identity and
            // the user's name.
            string shapeId = "";
            string shapeName = "";
            if (this.Shape != null)
            {
                shapeId = Shape.Id;
                shapeName = Shape.Name;
            }
            string shapeJson = this.Adapter.GetSizeAndPositionOfSelectedShape();

            // Replacing Shape unhooks the old one and attaches a validator and change handler to
            // the new one.
            this.Shape = JsonUtilities.ParseJson<SizeAndPositionShapeViewModel>(shapeJson);

            // These assignments raise change events, so a recapture in edit mode counts as an
            // edit.
            this.Shape.Id = shapeId;
            this.Shape.Name = shapeName;
        }

        private void Shape_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.HasEdits = true;
        }
        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {
            // Setting null unhooks the shape's change handler.
            this.Shape = null;
        }
        #endregion
    }
}
