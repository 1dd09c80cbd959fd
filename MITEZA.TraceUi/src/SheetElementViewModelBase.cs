using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using MITEZA.Trace.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace MITEZA.TraceUi
{
    #region ViewModels

    /// <summary>
    /// This class provides the interface for sheet elements to be active/inactive, and to navigate to the previous/next
    /// sheet element. It also deals with providing Color info for sheet elements, translating the model's address
    /// into a color in the Trace UI.
    /// </summary>
    public abstract class SheetElementViewModelBase<TModel> : TreeElementViewModelBase<TModel>, ISheetElementViewModel
        where TModel : ExcelSheetObject
    {
        #region Data Members

        /// <summary>
        /// Set once in the constructor and changed through Color; for elements under a range it
        /// becomes the range's colour in UpdateColorAndNavPointers.
        /// </summary>
        private Brush _color;
        public Brush _ptColor;

        #endregion

        #region Initializers

        public SheetElementViewModelBase() { }
        public SheetElementViewModelBase(TModel model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
            : base(model,dp,indent,traceUiVm)
        {
            // Black is only the starting colour; UpdateColorAndNavPointers replaces it once the
            // tree has been walked.
            _color = new SolidColorBrush(Colors.Black);

            // A click selects the range in the workbook without scrolling to it; ActivateAndGoto
            // is the variant that navigates.
            ClickCommand = new RelayCommand<object>(e => ActivateWithoutGoto());
            _isActive = false;
        }

        #endregion

        public override bool ContainsDisplayElement { get { return true; } }
        #region IThreeColRowProvider Implementation Properties

        /// <summary>
        /// Gets the Most arbitrary (parent) elements have black color, but child elements (eg. ranges, references, functions) have a different color.
        /// </summary>
        public Brush Color { get { return _color; } set { _color = value; OnPropertyChanged("Color"); } }

        /// <summary>
        /// Worked out lazily and cached, so IsRoot is read on first access only; a later change of
        /// DirectParent does not alter the cached brush.
        /// </summary>
        public Brush PlainTextColor
        {
            get
            {
                if (_ptColor == null)
                {
                    _ptColor = (IsRoot ? Brushes.Black : ColorManager.AlmostBlack_525252);
                }
                return _ptColor;
            }
        }

        /// <summary> The model for this object is always derived from ExcelSheetObject, so it has DisplayAddress </summary>
        public string DisplayAddress { get { return Model.DisplayAddress; } }

        /// <summary> Comes from the model, representing the shell or subject or title of this element. </summary>
        public string Header { get { return Model.DisplayHeader; } }

        /// <summary> Comes from model, representing Value element of this object.</summary>
        public string Value { get { return Model.Value; } }

        public string FullAddress { get { return Model.FullAddress; } }
        
        public bool HasHeader { get { return !string.IsNullOrWhiteSpace(Header); } }

        #endregion

        #region Tree element implementation

        /// <summary>
        /// Only the element built with a null parent is the root; TracePrecedentsViewModel builds
        /// the traced cell that way.
        /// </summary>
        public override bool IsRoot { get { return (DirectParent == null); } }

        public virtual FontWeight FontWeight { get { return (!IsRoot) ? FontWeights.Normal : FontWeights.Bold; } }

        /// <summary>
        /// Called in display order over the whole tree. prevObject must be non-null on entry,
        /// because it gets this element as its NextSheetObject.
        /// </summary>
        public override void UpdateColorAndNavPointers(ColorManager manager, ref ISheetElementViewModel prevObject, ref TreeElementViewModelBase prevElement)
        {
            // The base call records the previous visual element first, so the line styling is
            // linked before the colour is chosen.
            base.UpdateColorAndNavPointers(manager, ref prevObject, ref prevElement);
            // these next 3 lines carry forward our black movement through the tree, linking "Active" derived sheet element view models together
            PrevSheetObject = prevObject;
            prevObject.NextSheetObject = this;
            // Passing this element back through the ref makes it the predecessor of the next sheet
            // element visited.
            prevObject = this;

            // If this is a range or non-root sheet element, the parent will be a RangeViewModel and we take that color.
            // Otherwise, the parent is the RootFormulaObject so we dynamically generate our distinct color.
            RangeViewModel parentAsRange = DirectParent as RangeViewModel;
            // An element under a range takes the range's colour, so a range and all its cells show
            // one colour.
            if (parentAsRange != null)
            {
                Color = parentAsRange.Color;
            }
            else
            {
                // Other elements get a colour keyed by their full address, so the same address
                // should get the same colour again within one ColorManager.
                Color = manager.GetColor(FullAddress);
            }
        }

        public override bool _boldTopLine
        {
            get { return false; } // sheet elements don't participate in line boldness responsibilities
        }

        public override bool BoldEndLine
        {
            get { return false; } // sheet elements don't participate in line boldness responsibilities
        }
        public override IList<object> InlineViewComponents { get { return new List<object> { this }; } }
        #endregion


        #region Linking with Ui above/below

        public ISheetElementViewModel   PrevSheetObject     { get; set; }
        public ISheetElementViewModel   NextSheetObject     { get; set; }

        #endregion

        #region ui activation

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Setting the same value does nothing, so no repeated notification and no repeated
                // BringIntoView.
                if (value != _isActive)
                {
                    _isActive = value;
                    // Only activation publishes the click and scrolls into view; deactivating just
                    // refreshes the highlight.
                    if (value)
                    {
                        PubSub.Notify("TraceUI:SheetElementClicked", this);
                        if (BringIntoView != null)
                            BringIntoView();
                    }
                    OnPropertyChanged("IsActive");
                    // BackgroundColor is derived from _isActive, so its binding has to be
                    // refreshed with IsActive.
                    OnPropertyChanged("BackgroundColor");
                }

            }
        }

        public virtual Brush BackgroundColor
        {
            get { return _isActive ? ColorManager.ActiveItemHighlight : Brushes.Transparent; }
        }
        public Action BringIntoView { get; set; }

        #endregion

        #region ICommandable Implementation

        public ICommand ClickCommand { get; private set; }

        /// <summary>
        /// Activate sheet objects (ranges, cells) and highlights.  Whatever that might be in the derived class
        /// </summary>
        public void ActivateWithoutGoto()
        {
            // The timer is started before SelectRange so that the workbook selection is included
            // in the measurement.
            this.TraceViewModel.TraceUIPerformanceLoggingManager.RegisterAndStartTimer(Utilities.TraceUIPerformanceLoggingManager.FeatureIdEnum.ActivateWithoutGoto);
            Helper.SelectRange(Model.AddressData, false, this.TraceViewModel.TraceUIPerformanceLoggingManager);
            IsActive = true;
            PubSub.Notify("TraceUI:EnsureFocus", this);

            // Log the getting the excel application  for external workbooks
            if (Helper.SelectRangeOpenedExternalWorkbook)
            {
                this.TraceViewModel.TraceUIPerformanceLoggingManager.LogWithoutResetting();
                this.TraceViewModel.TraceUIPerformanceLoggingManager.StopTimerAndClearTracking();
            }
        }

        public void ActivateAndGoto()
        {
            this.TraceViewModel.TraceUIPerformanceLoggingManager.RegisterAndStartTimer(Utilities.TraceUIPerformanceLoggingManager.FeatureIdEnum.ActivateAndGoto);
            Helper.SelectRange(Model.AddressData, true, this.TraceViewModel.TraceUIPerformanceLoggingManager);
            IsActive = true;

            // With goto, the timing is always logged and stopped after navigation, unlike
            // ActivateWithoutGoto.
            this.TraceViewModel.TraceUIPerformanceLoggingManager.LogWithoutResetting();
            this.TraceViewModel.TraceUIPerformanceLoggingManager.StopTimerAndClearTracking();
        }

        public void Deactivate()
        {
            IsActive = false;
        }

        #endregion
        
        public string InlineDisplay
        {
            get
            {
                // Only the precedents trace has a view mode; under any other trace view model this
                // gives null.
                var traceMode = this.TraceViewModel as TracePrecedentsViewModel;
                if (traceMode != null)
                {
                    return this.GetInlineDisplay(traceMode.ViewMode);
                }
                else
                    return null;
            }
        }


        public bool ShowColumnDividers
        {
            get
            {
                return false;
            }
        }

        #region Util Methods

        /// <summary>
        /// In header mode, the display value is the Header when there is one.
        /// Otherwise it is the display address.
        /// </summary>
        public string GetInlineDisplay(ViewModes mode)
        {
            // An empty header falls back to the address even in header mode, e.g. a cell with no
            // header shows its DisplayAddress.
            return (mode == ViewModes.Headers && !String.IsNullOrEmpty(Header)) ? Header : DisplayAddress;
        }

        #endregion
    }

    #endregion

}
