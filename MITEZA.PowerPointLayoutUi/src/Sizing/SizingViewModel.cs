/*
 * Backs the sizing panel with two kinds of command. Each tool that has a command makes one
 * argument-free adapter call. The height, width and aspect-lock commands serialize a single value
 * from CurrentlySelectedShape to JSON and send it to the adapter. That shape object is replaced,
 * not edited, at four points: construction, after a height or width edit, and on each selection or
 * resize event from the adapter. Dispose removes the two event subscriptions that the constructor
 * adds.
 */
using System;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PowerPointLayoutUi.Shared;
using MITEZA.PowerPointLayoutUi.Sizing.SetScale;

namespace MITEZA.PowerPointLayoutUi.Sizing
{
    /// <summary>
    /// View model for the sizing panel: match, resize, scale, swap and ordering tools, and direct
    /// height, width and aspect-lock edits on the selected shape.
    /// </summary>
    public class SizingViewModel : AbstractCategoryViewModel, IDisposable
    {
        /// <summary>
        /// Builds the view model over a MockPresentationToolsAdapter, for use where no host adapter
        /// is passed in.
        /// </summary>
        public SizingViewModel()
            : this(new MockPresentationToolsAdapter())
        {
        }

        /// <summary>
        /// Every call below goes through Adapter, including GetPreselectedShape during
        /// construction, so the adapter must already answer queries before this constructor
        /// returns.
        /// </summary>
        public SizingViewModel(IPresentationToolsAdapter adapter)
            : base(adapter)
        {
            // The sizing category starts shown, as the alignment category does.
            IsDisplayed = true;
            // Loaded before the event handlers are attached, so the panel has a shape to show
            // before the first selection change.
            CurrentlySelectedShape = GetPreselectedShape();

            MatchWidthTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_MatchWidth,
                ImageSourceUrl = ImageSourceUrls.SizingMatchWidth32x32,
                Command = new RelayCommand<object>(MatchWidth)
            };

            MatchHeightTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_MatchHeight,
                ImageSourceUrl = ImageSourceUrls.SizingMatchHeight32x32,
                Command = new RelayCommand<object>(MatchHeight)
            };

            MatchSizeTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_MatchSize,
                ImageSourceUrl = ImageSourceUrls.SizingMatchSize32x32,
                Command = new RelayCommand<object>(MatchSize)
            };

            IncreaseSizeTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_IncreaseSize,
                ImageSourceUrl = ImageSourceUrls.SizingIncreaseSize32x32,
                Command = new RelayCommand<object>(IncreaseSize)
            };

            DecreaseSizeTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_DecreaseSize,
                ImageSourceUrl = ImageSourceUrls.SizingDescreaseSize32x32,
                Command = new RelayCommand<object>(DecreaseSize)
            };

            ScaleSizeTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_SetScaleCaption,
                ImageSourceUrl = ImageSourceUrls.SizingScale32x32,
                Command = new RelayCommand<object>(Scale)
            };

            // This is the only tool with a tooltip; QuickKeyHelper builds it from the adapter and
            // the swap-positions command id.
            SwapPositionsTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_SwapPositionCaption,
                ImageSourceUrl = ImageSourceUrls.SwapRedBlack32x32,
                Command = new RelayCommand<object>(SwapPositions),
                Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(this.Adapter, PowerPointCommandIds.SwapPositions),
            };
            
            // This tool has no command; it only groups the four ordering tools below.
            OrderTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_OrderCaption,
                ImageSourceUrl = ImageSourceUrls.Order32x32
            };
            // The four ordering tools use 16x16 images, while the tools above use 32x32 images.
            BringToFrontTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_BringToFrontCaption,
                ImageSourceUrl = ImageSourceUrls.OrderBringToFront16x16,
                Command = new RelayCommand<object>(BringToFront)
            };
            BringForwardTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_BringForwardCaption,
                ImageSourceUrl = ImageSourceUrls.OrderBringForward16x16,
                Command = new RelayCommand<object>(BringForward)
            };
            SendBackwardTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_SendBackwardCaption,
                ImageSourceUrl = ImageSourceUrls.OrderSendBackward16x16,
                Command = new RelayCommand<object>(SendBackward)
            };
            SendToBackTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_SendToBackCaption,
                ImageSourceUrl = ImageSourceUrls.OrderSendToBack16x16,
                Command = new RelayCommand<object>(SendToBack)
            };
            
            // Unlike every other tool this one sets no image, only a caption and a command.
            ResetAspectRatioTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_Sizing_ResetAspectRatioCaption,
                Command = new RelayCommand<object>(ResetAspectRatio)
            };

            // These three commands are not wrapped in tools; each reads a value from
            // CurrentlySelectedShape before calling the adapter, and each does nothing while that
            // shape is null.
            SetHeightCommand = new RelayCommand<object>(SetHeight);
            SetWidthCommand = new RelayCommand<object>(SetWidth);
            SetLockAspectRatioCommand = new RelayCommand<object>(SetLockAspectRatio);

            // Both events carry the shape as JSON in JsonEventArgs; the handlers cast to that type
            // and throw on any other EventArgs.
            Adapter.ShapeSelectionChanged += Adapter_ShapeSelectionChanged;
            Adapter.SelectedShapesResized += Adapter_SelectedShapesResized;
        }

        public ToolViewModel MatchWidthTool { get; set; }

        public ToolViewModel MatchHeightTool { get; set; }

        public ToolViewModel MatchSizeTool { get; set; }

        public ToolViewModel IncreaseSizeTool { get; set; }

        public ToolViewModel DecreaseSizeTool { get; set; }

        public ToolViewModel ScaleSizeTool { get; set; }

        public ToolViewModel SwapPositionsTool { get; set; }

        public ToolViewModel OrderTool { get; set; }

        public ToolViewModel BringToFrontTool { get; set; }

        public ToolViewModel BringForwardTool { get; set; }

        public ToolViewModel SendBackwardTool { get; set; }

        public ToolViewModel SendToBackTool { get; set; }

        public ToolViewModel ResetAspectRatioTool { get; set; }

        /// <summary>
        /// This class never edits the shape in place; each update swaps in a newly parsed
        /// ShapeViewModel, so bindings see a new object rather than changed fields.
        /// </summary>
        private ShapeViewModel _currentlySelectedShape;
        public ShapeViewModel CurrentlySelectedShape
        {
            get
            {
                return _currentlySelectedShape;
            }

            set
            {
                // The check compares references, not values. A parsed shape with the same numbers
                // as the old one still counts as a change when it is a different object, while
                // assigning null over null raises nothing.
                if (_currentlySelectedShape != value)
                {
                    _currentlySelectedShape = value;
                    this.OnPropertyChanged("CurrentlySelectedShape");
                }
            }
        }

        public System.Windows.Input.ICommand SetHeightCommand { get; set; }

        public System.Windows.Input.ICommand SetWidthCommand { get; set; }

        public System.Windows.Input.ICommand SetLockAspectRatioCommand { get; set; }


        /// <summary>
        /// The tool handlers ignore their parameter and pass no selection data, so what they act on
        /// is decided entirely by the adapter.
        /// </summary>
        private void MatchWidth(object obj)
        {
            Adapter.RunMatchWidth();
        }

        private void MatchHeight(object obj)
        {
            Adapter.RunMatchHeight();
        }

        private void MatchSize(object obj)
        {
            Adapter.RunMatchSize();
        }

        private void IncreaseSize(object obj)
        {
            Adapter.RunIncreaseSize();
        }

        private void DecreaseSize(object obj)
        {
            Adapter.RunDecreaseSize();
        }

        /// <summary>
        /// Nothing is resized here; the adapter's set-scale path is opened, and this method sends
        /// no size values.
        /// </summary>
        private void Scale(object obj)
        {
            Adapter.OpenSetScale();
        }

        private void SwapPositions(object obj)
        {
            Adapter.RunSwapPositions();
        }

        private void BringToFront(object obj)
        {
            Adapter.BringToFront();
        }

        private void BringForward(object obj)
        {
            Adapter.BringForward();
        }

        private void SendBackward(object obj)
        {
            Adapter.SendBackward();
        }

        private void SendToBack(object obj)
        {
            Adapter.SendToBack();
        }

        /// <summary>
        /// The bound Height is sent as JSON, and the shape the adapter returns replaces
        /// CurrentlySelectedShape, so the panel shows the size that was actually applied. Null or
        /// NaN sends nothing.
        /// </summary>
        private void SetHeight(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                if (CurrentlySelectedShape.Height != null)
                {
                    // A double too large for float becomes infinity, which passes the NaN check.
                    float value = (float)CurrentlySelectedShape.Height;

                    if (!float.IsNaN(value))
                    {
                        // Only the float is serialized, not the shape, so for a Height of 120.5
                        // the adapter receives the JSON for 120.5 alone and no width or lock
                        // state.
                        string serializedShape = JsonUtilities.ToJson(value);
                        string result = Adapter.SetHeight(serializedShape);
                        // The reply, not the value that was sent, becomes the shape. Width and
                        // LockAspectRatio are therefore refreshed from the adapter along with
                        // Height, because the whole object is replaced.
                        CurrentlySelectedShape = JsonUtilities.ParseJson<ShapeViewModel>(result);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as SetHeight, for the width.
        /// </summary>
        private void SetWidth(object obj)
        {
            if (CurrentlySelectedShape != null)
            {
                if (CurrentlySelectedShape.Width != null)
                {
                    float value = (float)CurrentlySelectedShape.Width;

                    // As in SetHeight, an oversized Width reaches the adapter as infinity, because
                    // only NaN is filtered.
                    if (!float.IsNaN(value))
                    {
                        string serializedShape = JsonUtilities.ToJson(value);
                        string result = Adapter.SetWidth(serializedShape);
                        // After this assignment the panel shows the adapter's view of both
                        // dimensions, not the width the user typed, in case the two differ.
                        CurrentlySelectedShape = JsonUtilities.ParseJson<ShapeViewModel>(result);
                    }
                }
            }
        }

        /// <summary>
        /// Only a definite true or false is sent; null, the indeterminate state, is skipped. The
        /// adapter's reply is not read back.
        /// </summary>
        private void SetLockAspectRatio(object obj)
        {
            // Unlike SetHeight and SetWidth, this keeps the old shape object afterwards. Any size
            // change the adapter makes in response reaches the panel only through the next
            // selection or resize event.
            if (CurrentlySelectedShape != null)
            {
                if (CurrentlySelectedShape.LockAspectRatio != null)
                {
                    // The nullable bool is serialized on its own, so the adapter receives a bare
                    // true or false and no dimensions.
                    string serializedShape = JsonUtilities.ToJson(CurrentlySelectedShape.LockAspectRatio);

                    Adapter.SetLockAspectRatio(serializedShape);
                }
            }
        }

        /// <summary>
        /// If the adapter's initial JSON parses to null, the panel starts with no shape. The
        /// height, width and lock commands then do nothing until a selection or resize event
        /// supplies one.
        /// </summary>
        private ShapeViewModel GetPreselectedShape()
        {
            string json = Adapter.GetInitialHeightWidthAndLockAspectRatioWpf();
            return JsonUtilities.ParseJson<ShapeViewModel>(json);
        }

        private void ResetAspectRatio(object obj)
        {
            Adapter.ResetAspectRatio();
        }

        /// <summary>
        /// A selection change and a resize are handled the same way: the event's JSON becomes the
        /// new CurrentlySelectedShape, replacing any value the user had typed but not yet applied.
        /// </summary>
        private void Adapter_ShapeSelectionChanged(object sender, System.EventArgs e)
        {
            JsonEventArgs args = (JsonEventArgs)e;
            CurrentlySelectedShape = JsonUtilities.ParseJson<ShapeViewModel>(args.Json);
        }

        /// <summary>
        /// Resizes done outside this panel arrive here and overwrite the shape, so the spin boxes
        /// follow the slide.
        /// </summary>
        private void Adapter_SelectedShapesResized(object sender, EventArgs e)
        {
            JsonEventArgs args = (JsonEventArgs)e;
            CurrentlySelectedShape = JsonUtilities.ParseJson<ShapeViewModel>(args.Json);
        }

        /// <summary>
        /// Both subscriptions are removed, since each one keeps this view model reachable from the
        /// adapter.
        /// </summary>
        public void Dispose()
        {
            // Dispose only detaches the two handlers. Unlike SetScaleViewModel, it neither
            // disposes nor clears the adapter, which stays usable afterwards.
            if (Adapter != null)
            {
                Adapter.ShapeSelectionChanged -= Adapter_ShapeSelectionChanged;
                Adapter.SelectedShapesResized -= Adapter_SelectedShapesResized;
            }
        }
    }
}
