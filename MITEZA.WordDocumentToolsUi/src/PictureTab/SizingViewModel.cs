/*
 * Drives the sizing panel for the selected shape: it loads height, width and lock-aspect-ratio
 * from the adapter as JSON into a ShapeViewModel, offers increase, decrease, set-scale and
 * reset-ratio tools, and sends edited height, width or lock state back through the adapter. It
 * subscribes to the adapter's SelectionChanged and UpdateDocumentToolsShapeInfo events, so the
 * shown shape is replaced whenever the selection changes or new shape info arrives. Dispose
 * removes both handlers but does not dispose the adapter, which the caller passes in.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.WordDocumentToolsUi.Designer;
using MITEZA.WordDocumentToolsUi.PictureTab.Sizing.SetScale;
using MITEZA.WordDocumentToolsUi.Shared;
using System;
using System.Windows.Input;

namespace MITEZA.WordDocumentToolsUi.PictureTab
{
    public class SizingViewModel : ExpanderContentViewModel, IDisposable
    {
        /// <summary>
        /// Uses MockDocumentToolsAdapter, so the view can be created without a document.
        /// </summary>
        public SizingViewModel()
            : this(new MockDocumentToolsAdapter())
        {
        }

        public SizingViewModel(IDocumentToolsAdapter adapter)
            : base(adapter)
        {
            IsExpanded = true;
            // Loaded before the event subscriptions below, so the panel shows the current shape at
            // once.
            CurrentlySelectedShape = GetPreselectedShape();
            IncreaseSizeTool = new WordToolViewModel { Caption = MITEZA.Localization.ResourceStrings.Word_DocumentTools_IncreaseSize, ImageSourceUrl = WordImageSourceUrls.IncreaseSize, Command = new RelayCommand<object>(IncreaseSize) };
            DecreaseSizeTool = new WordToolViewModel { Caption = MITEZA.Localization.ResourceStrings.Word_DocumentTools_DecreaseSize, ImageSourceUrl = WordImageSourceUrls.DecreaseSize, Command = new RelayCommand<object>(DecreaseSize) };
            SetScaleTool = new WordToolViewModel { Caption = MITEZA.Localization.ResourceStrings.Word_DocumentTools_Scale, ImageSourceUrl = WordImageSourceUrls.SetScale, Command = new RelayCommand<object>(SetScale) };
            // Unlike the other tools, this one has no icon URL.
            ResetAspectRatioTool = new WordToolViewModel { Caption = MITEZA.Localization.ResourceStrings.Word_DocumentTools_ResetAspectRatioCaption, Command = new RelayCommand<object>(ResetAspectRatio) };

            SetHeightCommand = new RelayCommand<object>(SetHeight);
            SetWidthCommand = new RelayCommand<object>(SetWidth);
            SetLockAspectRatioCommand = new RelayCommand<object>(SetLockAspectRatio);

            // These subscriptions let the adapter hold a reference to this view model until
            // Dispose removes them.
            Adapter.SelectionChanged += Adapter_ShapeSelectionChanged;
            Adapter.UpdateDocumentToolsShapeInfo += Adapter_UpdateShapeInfo;
        }

        public WordToolViewModel IncreaseSizeTool { get; set; }
        public WordToolViewModel DecreaseSizeTool { get; set; }
        public WordToolViewModel SetScaleTool { get; set; }
        public WordToolViewModel ResetAspectRatioTool { get; set; }

        public ICommand SetHeightCommand { get; set; }
        public ICommand SetWidthCommand { get; set; }
        public ICommand SetLockAspectRatioCommand { get; set; }

        private ShapeViewModel _currentlySelectedShape;

        /// <summary>
        /// Replaced as a whole on each selection or update event rather than edited, so bindings
        /// get one change notification per event.
        /// </summary>
        public ShapeViewModel CurrentlySelectedShape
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
                    OnPropertyChanged(nameof(CurrentlySelectedShape));
                }
            }
        }

        private ShapeViewModel GetPreselectedShape()
        {
            string json = Adapter.GetInitialHeightWidthAndLockAspectRatioWpf();
            return JsonUtilities.ParseJson<ShapeViewModel>(json);
        }

        void IncreaseSize(object param)
        {
            Adapter.IncreaseShapeSize();
        }

        void DecreaseSize(object param)
        {
            Adapter.DecreaseShapeSize();
        }

        void SetScale(object param)
        {
            Adapter.OpenSetScale();
        }

        private void SetHeight(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                // Height is nullable and may also be NaN; in either case nothing is sent to the
                // adapter.
                if (CurrentlySelectedShape.Height != null)
                {
                    float height = (float)CurrentlySelectedShape.Height;
                    if (!float.IsNaN(height))
                    {
                        // The adapter returns the width that results from the new height, and it
                        // is written back so the width field stays in step.
                        float ratioWidth = Adapter.SetHeight(height);
                        CurrentlySelectedShape.Width = ratioWidth;
                    }
                }
            }
        }

        private void SetWidth(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                if (CurrentlySelectedShape.Width != null)
                {
                    float width = (float)CurrentlySelectedShape.Width;
                    if (!float.IsNaN(width))
                    {
                        // Mirror of SetHeight, writing the returned height back.
                        float ratioHeight = Adapter.SetWidth(width);
                        CurrentlySelectedShape.Height = ratioHeight;
                    }
                }
            }
        }

        private void SetLockAspectRatio(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                // An indeterminate (null) lock state is not sent.
                if (CurrentlySelectedShape.LockAspectRatio != null)
                {
                    bool lockAspectRatio = (bool)CurrentlySelectedShape.LockAspectRatio;
                    Adapter.SetLockAspectRatio(lockAspectRatio);
                }
            }
        }

        void ResetAspectRatio(object obj)
        {
            Adapter.ResetAspectRatio();
        }

        /// <summary>
        /// Fetches the shape afresh from the adapter with the same call the constructor uses.
        /// </summary>
        private void Adapter_ShapeSelectionChanged(object sender, EventArgs e)
        {
            JsonEventArgs args = (JsonEventArgs)e;
            CurrentlySelectedShape = GetPreselectedShape();
        }

        /// <summary>
        /// Uses the JSON carried by the event itself, with no call back to the adapter; an argument
        /// that is not JsonEventArgs throws InvalidCastException at the cast.
        /// </summary>
        private void Adapter_UpdateShapeInfo(object sender, EventArgs e)
        {
            JsonEventArgs args = (JsonEventArgs)e;
            CurrentlySelectedShape = JsonUtilities.ParseJson<ShapeViewModel>(args.Json);
        }

        public void Dispose()
        {
            // Both handlers must be removed, or the adapter's events keep this view model alive
            // and keep replacing its shape.
            if (Adapter != null)
            {
                Adapter.SelectionChanged -= Adapter_ShapeSelectionChanged;
                Adapter.UpdateDocumentToolsShapeInfo -= Adapter_UpdateShapeInfo;
            }
        }
    }
}
