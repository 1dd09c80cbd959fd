/*
 * Mirrors the text formatting and margins of the selected shape and pushes the user's edits back
 * through the presentation tools adapter. On construction, and again on each ShapeSelectionChanged
 * event, it reads the shape's formatting and margin JSON from the adapter and parses it into two
 * bindable child view models. Each command reads the matching value from those child view models
 * and sends it to the adapter only when the value is usable. Dispose unsubscribes from the adapter
 * event, which is the only teardown this class does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi.Commands;
using MITEZA.PowerPointLayoutUi.Shared;

namespace MITEZA.PowerPointLayoutUi.TextFormatting
{
    public class TextFormattingViewModel : AbstractCategoryViewModel, IDisposable
    {
        /// <summary>
        /// With no adapter supplied, a MockPresentationToolsAdapter is used, so the view model can
        /// be built without a live adapter.
        /// </summary>
        public TextFormattingViewModel()
            : this(new MockPresentationToolsAdapter())
        {
        }

        public TextFormattingViewModel(IPresentationToolsAdapter adapter)
            : base(adapter)
        {
            SetLeftMarginCommand = new RelayCommand<object>(SetLeftMargin);
            SetRightMarginCommand = new RelayCommand<object>(SetRightMargin);
            SetTopMarginCommand = new RelayCommand<object>(SetTopMargin);
            SetBottomMarginCommand = new RelayCommand<object>(SetBottomMargin);

            SetTextOverflowOptionCommand = new RelayCommand<object>(SetTextOverflowOption);
            SetAlignmentOptionCommand = new RelayCommand<object>(SetAlignmentOption);
            SetWrapTextCommand = new RelayCommand<object>(SetWrapText);

            // The initial state is loaded before the event subscription, so the first population
            // happens synchronously here and later ones come only from selection changes.
            InitializeViewModel();

            Adapter.ShapeSelectionChanged += Adapter_ShapeSelectionChanged;
        }

        /// <summary>
        /// Fetches and parses the formatting JSON first, then the margin JSON. Each assignment goes
        /// through a property setter, so bound views are notified.
        /// </summary>
        private void InitializeViewModel()
        {
            var textFormattingInfoJson = Adapter.GetShapeTextFormattingInfo();
            CurrentlySelectedShapeTextFormat = JsonUtilities.ParseJson<ShapeTextFormatViewModel>(textFormattingInfoJson);

            var marginInfoJson = this.Adapter.GetShapeMarginInfo();
            this.Margin = JsonUtilities.ParseJson<TextMarginViewModel>(marginInfoJson);
        }

        public System.Windows.Input.ICommand SetLeftMarginCommand { get; private set; }
        public System.Windows.Input.ICommand SetRightMarginCommand { get; private set; }
        public System.Windows.Input.ICommand SetTopMarginCommand { get; private set; }
        public System.Windows.Input.ICommand SetBottomMarginCommand { get; private set; }

        public System.Windows.Input.ICommand SetTextOverflowOptionCommand { get; private set; }
        public System.Windows.Input.ICommand SetAlignmentOptionCommand { get; private set; }
        public System.Windows.Input.ICommand SetWrapTextCommand { get; private set; }

        /// <summary>
        /// This does the same work as InitializeViewModel. It replaces both child view models
        /// wholesale rather than updating their fields, so bindings to Margin or
        /// CurrentlySelectedShapeTextFormat must re-read them.
        /// </summary>
        private void Adapter_ShapeSelectionChanged(object sender, System.EventArgs e)
        {
            var textFormattingInfoJson = Adapter.GetShapeTextFormattingInfo();
            CurrentlySelectedShapeTextFormat = JsonUtilities.ParseJson<ShapeTextFormatViewModel>(textFormattingInfoJson);

            var marginInfoJson = Adapter.GetShapeMarginInfo();
            Margin = JsonUtilities.ParseJson<TextMarginViewModel>(marginInfoJson);
        }

        private List<PptTextAlignmentOptions> _alignmentOptions;
        /// <summary>
        /// Built lazily on first access from every value of the enum, including Unknown, and
        /// cached. Later calls return the same list instance.
        /// </summary>
        public List<PptTextAlignmentOptions> AlignmentOptions
        {
            get
            {
                if (_alignmentOptions == null)
                {
                    var allOptions = Enum.GetValues(typeof(PptTextAlignmentOptions)).Cast<PptTextAlignmentOptions>();
                    _alignmentOptions = new List<PptTextAlignmentOptions>(allOptions);
                }
                return _alignmentOptions;
            }
        }

        private ShapeTextFormatViewModel _currentlySelectedShapeTextFormat;
        /// <summary>
        /// The setter notifies only when the new value is not equal by != to the current one.
        /// Because selection changes assign a freshly parsed object, this normally raises the
        /// notification.
        /// </summary>
        public ShapeTextFormatViewModel CurrentlySelectedShapeTextFormat
        {
            get
            {
                return _currentlySelectedShapeTextFormat;
            }

            set
            {
                if (_currentlySelectedShapeTextFormat != value)
                {
                    _currentlySelectedShapeTextFormat = value;
                    this.OnPropertyChanged("CurrentlySelectedShapeTextFormat");
                }
            }
        }

        private TextMarginViewModel _margin;
        public TextMarginViewModel Margin
        {
            get
            {
                return _margin;
            }

            set
            {
                if (_margin != value)
                {
                    _margin = value;
                    this.OnPropertyChanged("Margin");
                }
            }
        }

        /// <summary>
        /// Sends the left margin to the adapter only when Margin exists and Left has a value. The
        /// right, top and bottom handlers below follow the same pattern.
        /// </summary>
        private void SetLeftMargin(object notUsed)
        {
            if (Margin != null && Margin.Left != null)
            {
                // The cast is safe because the null check above ensures the nullable has a value.
                double value = (double) Margin.Left;

                // NaN is filtered out, so a NaN margin is never passed to the adapter.
                if (!Double.IsNaN(value))
                {
                    Adapter.SetTextFormatLeftMargin(value);
                }
            }
        }

        private void SetRightMargin(object notUsed)
        {
            if (Margin != null && Margin.Right != null)
            {
                double value = (double) Margin.Right;

                if (!Double.IsNaN(value))
                {
                    Adapter.SetTextFormatRightMargin(value);
                }
            }
        }

        private void SetTopMargin(object notUsed)
        {
            if (Margin != null && Margin.Top != null)
            {
                double value = (double) Margin.Top;

                if (!Double.IsNaN(value))
                {
                    Adapter.SetTextFormatTopMargin(value);
                }
            }
        }

        private void SetBottomMargin(object notUsed)
        {
            if (Margin != null && Margin.Bottom != null)
            {
                double value = (double) Margin.Bottom;

                if (!Double.IsNaN(value))
                {
                    Adapter.SetTextFormatBottomMargin(value);
                }
            }
        }

        private void SetTextOverflowOption(object notUsed)
        {
            // Unknown is treated as "no usable option", so nothing is sent when the parsed
            // overflow value is Unknown.
            if (CurrentlySelectedShapeTextFormat != null && CurrentlySelectedShapeTextFormat.TextOverflowOption != PptTextOverflowOptions.Unknown)
            {
                Adapter.SetTextFormatOverFlow(CurrentlySelectedShapeTextFormat.TextOverflowOption);
            }
        }

        private void SetAlignmentOption(object notUsed)
        {
            // As with overflow, an Unknown alignment is never sent to the adapter.
            if (CurrentlySelectedShapeTextFormat != null && CurrentlySelectedShapeTextFormat.AlignmentOption != PptTextAlignmentOptions.Unknown)
            {
                Adapter.SetTextFormatAlignment(CurrentlySelectedShapeTextFormat.AlignmentOption);
            }
        }

        private void SetWrapText(object notUsed)
        {
            // WrapText has no sentinel value to reject here, so it is sent whenever a format
            // object exists.
            if (CurrentlySelectedShapeTextFormat != null)
            {
                Adapter.SetTextFormatWrapText(CurrentlySelectedShapeTextFormat.WrapText);
            }
        }

        /// <summary>
        /// Detaching the handler lets the adapter stop calling this instance after selection
        /// changes. Nothing else is released here.
        /// </summary>
        public void Dispose()
        {
            if (Adapter != null)
            {
                Adapter.ShapeSelectionChanged -= Adapter_ShapeSelectionChanged;
            }
        }
    }
}
