/*
 * Backs the Set Scale dialog: on construction it creates an adapter, reads the selected shape's
 * scale settings as JSON and parses them into a SetScaleShapeViewModel with a
 * SetScaleShapeValidator attached. The height and width commands send a new scale only when it is
 * above zero and write the value the adapter returns into the other dimension. Dispose saves the
 * current height and width through the same adapter, then disposes the adapter if it is
 * disposable.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Validation;
using MITEZA.Utilities;
using MITEZA.WordDocumentTools;
using System;
using System.Windows.Input;

namespace MITEZA.WordDocumentToolsUi.PictureTab.Sizing.SetScale
{
    public class SetScaleViewModel : NotifyPropertyChanged, IDisposable
    {
        private IDocumentToolsAdapter _adapter;
        private static readonly double _invalidHeightWidthDimension = 0.0;

        public SetScaleViewModel(IAdapterFactory<IDocumentToolsAdapter> adapterFactory)
        {
            // This view model owns the adapter: it is created here and disposed in Dispose.
            _adapter = adapterFactory.CreateAdapter();
            // If no shape was parsed (null), every command below becomes a no-op.
            CurrentlySelectedShape = GetCurrentlySelectedShape();

            SetHeightCommand = new RelayCommand<object>(SetHeight);
            SetWidthCommand = new RelayCommand<object>(SetWidth);
            SetLockAspectRatioCommand = new RelayCommand<object>(SetLockAspectRatio);
        }

        private SetScaleShapeViewModel _currentlySelectedShape;
        public SetScaleShapeViewModel CurrentlySelectedShape
        {
            get
            {
                return _currentlySelectedShape;
            }
            set
            {
                if (_currentlySelectedShape != value)
                {
                    _currentlySelectedShape = value;
                    // The validator is attached on every assignment, so the ScaleHeight and
                    // ScaleWidth checks also cover the shape parsed in the constructor.
                    if (_currentlySelectedShape != null)
                    {
                        _currentlySelectedShape.Validator = new SetScaleShapeValidator();
                    }
                    OnPropertyChanged(nameof(CurrentlySelectedShape));
                }
            }
        }

        public ICommand SetHeightCommand { get; set; }
        public ICommand SetWidthCommand { get; set; }
        public ICommand SetLockAspectRatioCommand { get; set; }

        private void SetHeight(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                // Rejects zero and negative values, the same bound the validator reports, so the
                // error shown and the skipped call agree.
                if (IsValueValid(CurrentlySelectedShape.ScaleHeight))
                {
                    // A null LockAspectRatio is sent as unlocked, unlike SetLockAspectRatio, which
                    // skips it.
                    float ratioWidth = _adapter.SetScaleHeight(CurrentlySelectedShape.ScaleHeight, CurrentlySelectedShape.ScaleWidth, CurrentlySelectedShape.LockAspectRatio ?? false);
                    // Writes the width returned by the adapter back to the shape, so the dialog
                    // shows what the adapter computed for the new height.
                    CurrentlySelectedShape.ScaleWidth = ratioWidth;
                }
            }
        }

        private void SetWidth(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                if (IsValueValid(CurrentlySelectedShape.ScaleWidth))
                {
                    // Mirror of SetHeight: both current values and the lock flag are sent, and the
                    // returned height replaces ScaleHeight.
                    float ratioHeight = _adapter.SetScaleWidth(CurrentlySelectedShape.ScaleHeight, CurrentlySelectedShape.ScaleWidth, CurrentlySelectedShape.LockAspectRatio ?? false);
                    CurrentlySelectedShape.ScaleHeight = ratioHeight;
                }
            }
        }

        private void SetLockAspectRatio(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                if (CurrentlySelectedShape.LockAspectRatio != null)
                {
                    bool lockRatio = (bool)CurrentlySelectedShape.LockAspectRatio;
                    _adapter.SetLockAspectRatio(lockRatio);
                }
            }
        }

        private SetScaleShapeViewModel GetCurrentlySelectedShape()
        {
            string json = _adapter.GetSetScaleInfo();
            return JsonUtilities.ParseJson<SetScaleShapeViewModel>(json);
        }

        private bool IsValueValid(float heightWidthDimension)
        {
            return heightWidthDimension > _invalidHeightWidthDimension;
        }

        public void Dispose()
        {
            if (CurrentlySelectedShape != null)
            {
                // Only height and width are saved; the lock flag is not part of this call.
                _adapter.SaveSetScaleInfo(CurrentlySelectedShape.ScaleHeight, CurrentlySelectedShape.ScaleWidth);
            }
            var disposable = _adapter as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
                _adapter = null;
            }
        }
    }
}
