/*
 * Shared view model for a trace task pane. It holds the trace root and its displayed content, the
 * commands for refresh, navigation and close, the auto-trace and auto-refresh subscriptions, and
 * resizable column widths stored as fractions of the grid width. The constructor follows a fixed
 * order: the subclass's Initialize installs Helper, the header setting picks the starting ratios,
 * pub-sub handlers and commands are wired, the first RefreshTrace runs, and then auto features are
 * enabled from Helper's saved settings. Clicked elements become CurrentActive, which keyboard keys
 * and the goto commands act on. Dispose undoes the subscriptions made by the constructor and by
 * the auto features.
 */
using System;
using System.Windows.Input;
using System.Windows;

using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using MITEZA.Trace;
using MITEZA.OfficeToolsTaskPane;
using FENDALIO.Interfaces;
using FENDALIO.Logging;

namespace MITEZA.TraceUi
{
    public abstract class TraceViewModelBase : NotifyPropertyChanged, ITraceViewModel, IDisposable
    {
        #region Constants

        /// <summary>
        /// Smallest width, in the units of TreeGridWidth, that the address and header setters leave
        /// on either side of a moved column border. A drag that would go below it is ignored.
        /// </summary>
        const double MIN_COL_WIDTH = 20;

        #endregion

        #region Private Members

        /// <summary>
        /// Scopes every TraceEventManager range-selection subscription, so only selection changes
        /// in this workbook window reach the handlers.
        /// </summary>
        public readonly string _workbookWindowHandle;

        /// <summary>
        /// Created per view model; subclasses reach it through TraceUIPerformanceLoggingManager to
        /// time their refreshes.
        /// </summary>
        private Utilities.TraceUIPerformanceLoggingManager _traceUIPerformanceLoggingManager = new Utilities.TraceUIPerformanceLoggingManager();

        /// <summary>
        /// The element that keyboard navigation and GotoActive act on. It is changed only through
        /// CurrentActive, so the previous element gets deactivated.
        /// </summary>
        private ISheetElementViewModel _currentActive;

        /// <summary>
        /// Width of the tree grid, pushed in by the view; every column width is derived from it.
        /// </summary>
        private double _treeGridWidth;
        /// <summary>
        /// Columns are stored as fractions of _treeGridWidth rather than as widths, so resizing the
        /// grid rescales all columns through the getters alone.
        /// </summary>
        private double _addressColRatio;
        private double _headerColRatio;
        private double _valueColRatio;

        private ISheetElementViewModel _rootCellViewModel;

        /// <summary>
        /// Holds either the root element view model or an ErrorMessageViewModel; HasTraceContent
        /// tells the two apart.
        /// </summary>
        private object _traceContent;

        private bool _haskbfocus;

        /// <summary>
        /// Type of the trace. e.g. precedents or dependents
        /// </summary>
        public abstract TraceType Type { get; }

        /// <summary>
        /// Value of Goto Active button... GotoPrecedent or GotoDependent
        /// </summary>
        public abstract string GotoActiveButtonText { get; }      

        /// <summary>
        /// Title of the task pane.. Trace Precedents or Trace Dependents
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Initialize all properties that depends on sub classes.
        /// Calls to IsTraceOptionGenerateHeaders must occur after this
        /// </summary>
        protected abstract void Initialize();

        public abstract string RefreshTooltip { get; }

        public abstract string AutoTraceSettingText { get; }

        public abstract void RefreshTrace();

        internal abstract void RecalculateColor();

        #endregion


        #region Public Members


        public  Utilities.TraceUIPerformanceLoggingManager TraceUIPerformanceLoggingManager
        {
            get
            {
                return this._traceUIPerformanceLoggingManager ;
            }
        }

        /// <summary>
        /// Per-pane message bus supplied by TraceView. This class subscribes to recolor, click and
        /// refresh messages on it, and views use it to forward scrolling.
        /// </summary>
        public PubSubManager PubSub { get; private set; }

        /// <summary>
        /// Set by the subclass's Initialize. Most members read settings and run trace operations
        /// through it, so it must be non-null before anything else in the constructor runs.
        /// </summary>
        public ITraceHelper Helper { get; protected set; }

        public PlainHeaderRow HeaderRow { get; private set; }

        /// <summary>
        /// Initialize and RefreshTrace are called here, before any derived constructor body runs,
        /// so a subclass override can rely only on what Initialize set. Initialize must come first
        /// because GenerateHeadersEnabled and RefreshTrace both read Helper. The first trace is
        /// built before auto refresh and auto trace subscribe, so the pane has content before
        /// selection changes start refreshing it.
        /// </summary>
        public TraceViewModelBase(string workbookWinHandle, PubSubManager pubsub)
        {
            this.PubSub = pubsub;
            _workbookWindowHandle = workbookWinHandle;            
            Initialize();

            // The starting column fractions depend on whether the header column is shown.
            if (GenerateHeadersEnabled)
            {
                _addressColRatio = 0.4; _headerColRatio = 0.3; _valueColRatio = 0.3;
            }
            else
            {
                _addressColRatio = 0.55; _headerColRatio = 0.3; _valueColRatio = 0.45;
            }         

            this.PubSub.Subscribe("TraceUI:RecalculateColor", RecalculateColor);
            this.PubSub.Subscribe("TraceUI:SheetElementClicked", this.SheetElementClicked);
            this.PubSub.Subscribe("TraceUI:RefreshTrace", RefreshTrace);
            // The commands wrap private methods so buttons can bind to them; only CloseWindow
            // receives the command parameter.
            RefreshCommand = new RelayCommand<object>(param => RefreshTrace());
            GotoOriginCommand = new RelayCommand<object>(param => GotoOrigin());            
            GotoActiveCommand = new RelayCommand<object>(param => GotoActive());
            CloseWindowCommand = new RelayCommand<object>(CloseWindow);

            HeaderRow = new PlainHeaderRow(this);
            RefreshTrace();
            
            // Auto features are restored from the settings stored in Helper. This path bypasses
            // the AutoTraceEnabled setter, so its warning dialog is not shown.
            if (AutoRefreshEnabled)
                EnableAutoRefresh();
            if (AutoTraceEnabled)
                EnableAutoTrace();

            // Removed again in Dispose.
            Helper.QuickKeyUpdated += InvalidateKeyBindings;
        }

        #endregion

        #region Message Handlers

        /// <summary>
        /// Adapts the parameterless methods into pub-sub handlers; the message itself is ignored.
        /// </summary>
        private void RefreshTrace(object sender, MITEZA.PubSub.Message message)
        { 
            RefreshTrace(); 
        }

        private void RecalculateColor(object sender, PubSub.Message message)
        {
            RecalculateColor();
        }

        /// <summary>
        /// Raised when Helper reports a changed quick key, so bindings re-read the key text and the
        /// refresh tooltip built from it.
        /// </summary>
        void InvalidateKeyBindings()
        {
            OnPropertyChanged("FocusOnTraceUiKeyBinding");
            OnPropertyChanged("RefreshTooltip");
        }

        #endregion

        #region Core View Logic

        /// <summary>
        /// Every assignment deactivates the outgoing element. The new element is only stored; this
        /// setter does not activate it.
        /// </summary>
        protected ISheetElementViewModel CurrentActive
        {
            get { return _currentActive; }
            set
            {
                if (_currentActive != null)
                {
                    _currentActive.Deactivate();
                }
                _currentActive = value;
            }
        }

        public string FocusOnTraceUiKeyBinding
        { get { return Helper.FocusOnTraceUiKeyBindingString; } }

        public ICommand RefreshCommand { get; private set; }
        public ICommand SettingsChangedCommand { get; private set; }
        public ICommand GotoOriginCommand { get; private set; }
        public ICommand GotoActiveCommand { get; private set; }
        public ICommand CloseWindowCommand { get; private set; }

        /// <summary>
        /// Elements publish this message with themselves as sender. Any other sender is ignored and
        /// CurrentActive stays unchanged.
        /// </summary>
        private void SheetElementClicked(object sender, PubSub.Message e)
        {
            ISheetElementViewModel vm = sender as ISheetElementViewModel;
            if (vm != null) CurrentActive = vm;
        }

        /// <summary>
        /// Auto-refresh handler for selection changes, which expects the message content to be a
        /// TraceEventParams. Selection changes flagged as triggered by the UI, and changes while
        /// Excel is in edit mode, do not rebuild the trace.
        /// </summary>
        protected void RefreshTraceIfNotTriggeredByUI(object sender,MITEZA.PubSub.Message msg)
        {
            if (!((msg.Content as TraceEventParams).IsTriggerredByUi) && !Helper.IsExcelEditMode)
            {
                RefreshTrace();
            }
        }

        private void GotoActive()
        {
            
            if(CurrentActive!=null)
                CurrentActive.ActivateAndGoto();

             TraceEventManager.ShouldFixPrecedentsFocus = false;
        }

        public void GotoOrigin()
        {
            if (RootCellViewModel != null)
            RootCellViewModel.ActivateAndGoto();

             TraceEventManager.ShouldFixPrecedentsFocus = false;
        }

        /// <summary>
        /// With the close-to-origin option on, the selection returns to the root cell before the
        /// pane closes. The pane key is the one TraceView opens with and checks in its
        /// TaskpaneClosed handler.
        /// </summary>
        private void CloseWindow(object param)
        {
            if (Helper.TraceOptionCloseToOrigin)
            {
                GotoOrigin();
            }           
            MITEZA.OfficeToolsTaskPane.TaskPaneManager.Instance.CloseTaskPane("LaunchTracePrecedents");

            TraceEventManager.ShouldFixPrecedentsFocus = false;
        }
        #endregion

        #region Auto Trace Logic

        /// <summary>
        /// Order in the setter: the warning dialog, when Helper asks for it, is shown before the
        /// setting is stored. The dialog's outcome is not read, so the value is stored either way.
        /// Then arrows are shown and selection changes subscribed, or the subscription is removed
        /// and all arrows are cleared.
        /// </summary>
        public bool AutoTraceEnabled
        {
            get { return Helper.AutoTraceEnabled; }
            set
            {
                if(value && Helper.ShowMelmefenAutoTraceWarning)
                {
                    new MELMEFENAutoTraceWarningDialogView(Helper).ShowOfficeDialog();
                }

                Helper.AutoTraceEnabled = value;

                if (value) EnableAutoTrace();
                else DisableAutoTrace();
                OnPropertyChanged("AutoTraceEnabled");   
            }
        }

        /// <summary>
        /// Draws arrows for the current selection first, then follows selection changes so the
        /// arrows move with the active cell.
        /// </summary>
        public void EnableAutoTrace()
        {    
            Helper.ShowArrows();         
            SubscribeAutoTrace();
        }

        public void DisableAutoTrace()
        {   
            UnsubscribeAutoTrace();            
            Helper.RemoveAllArrows();
        }

        private void UnsubscribeAutoTrace()
        {
            TraceEventManager.UnsubscribeFromRangeSelectionChange(_workbookWindowHandle, RefreshTraceArrows);
        }

        /// <summary>
        /// Unsubscribes first so that enabling again does not add the same handler a second time.
        /// </summary>
        private void SubscribeAutoTrace()
        {
            UnsubscribeAutoTrace();

            TraceEventManager.SubscribeToRangeSelectionChange(_workbookWindowHandle, RefreshTraceArrows);
        }
        private void RefreshTraceArrows(object sender, PubSub.Message msg)
        {
            Helper.RefreshTraceArrowsOnActiveCell();
        }

        /// <summary>
        /// Same pattern as SubscribeAutoTrace. Both features listen to the same selection-change
        /// source through different handlers, so either one can be on alone.
        /// </summary>
        public void EnableAutoRefresh()
        {
            DisableAutoRefresh();
            TraceEventManager.SubscribeToRangeSelectionChange(_workbookWindowHandle, RefreshTraceIfNotTriggeredByUI);
        }

        public void DisableAutoRefresh()
        {
            TraceEventManager.UnsubscribeFromRangeSelectionChange(_workbookWindowHandle, RefreshTraceIfNotTriggeredByUI);
        }

        public bool AutoRefreshEnabled
        {
            get { return Helper.AutoRefreshEnabled; }
            set 
            {
                Helper.AutoRefreshEnabled = value;
                if (value) EnableAutoRefresh();
                else DisableAutoRefresh();                
                OnPropertyChanged("AutoRefreshEnabled");
            }
        }

        public bool CloseToOriginEnabled
        {
            get { return Helper.TraceOptionCloseToOrigin; }
            set
            {
                Helper.TraceOptionCloseToOrigin = value;
                OnPropertyChanged("CloseToOriginEnabled");
            }
        }

        #endregion

        #region Settings Logic

        /// <summary>
        /// Toggling the header column rescales the other two fractions by the header's share and
        /// leaves _headerColRatio untouched, so toggling back restores the layout. Example: with
        /// ratios 0.4/0.3/0.3, turning headers off gives ratio 0.7, address 0.4/0.7 ≈ 0.571 and
        /// value 0.3/0.7 ≈ 0.429, which together fill the width. Turning headers on multiplies by
        /// 0.7 and returns them to 0.4 and 0.3. Setting the current value does nothing.
        /// </summary>
        public bool GenerateHeadersEnabled
        {
            get { return Helper.TraceOptionGenerateHeaders; }
            set
            {
                if (Helper.TraceOptionGenerateHeaders != value)
                {                    
                    Helper.TraceOptionGenerateHeaders = value;
                    if (!value)
                    {
                        double ratio = 1 - _headerColRatio;
                        _addressColRatio /= ratio;
                        _valueColRatio /= ratio;
                    }
                    else
                    {
                        double ratio = 1 - _headerColRatio;
                        _addressColRatio *= ratio;
                        _valueColRatio *= ratio;
                    }
                    OnPropertyChanged("GenerateHeadersEnabled");
                }
            }
        }

        private void InitiateSettings()
        {
        }

        #endregion


        #region Column Logic
        
        /// <summary>
        /// Widths are derived from the ratios and TreeGridWidth, so any change to either must raise
        /// all three notifications.
        /// </summary>
        private void InvalidateColWidth()
        {
            OnPropertyChanged("AddressColWidth");
            OnPropertyChanged("HeaderColWidth");
            OnPropertyChanged("ValueColWidth");
        }

        /// <summary>
        /// Keeps each fraction of the grid width, so the columns scale with the grid. A zero old
        /// width returns early to avoid dividing by zero.
        /// </summary>
        public void AdjustColWidthOnWindowResize(double oldWidth, double newWidth)
        {
            if (oldWidth == 0)
                return;
            double AddresscurRatio = _addressColRatio / oldWidth; //ratio to original goldwidth.
            double HeadercurRatio = _headerColRatio / oldWidth;
            double ValuecurRatio = _valueColRatio / oldWidth;

            _addressColRatio = AddresscurRatio * oldWidth; //ratio to new gridWidth
            _headerColRatio = HeadercurRatio * oldWidth;
            _valueColRatio = ValuecurRatio * oldWidth;

            InvalidateColWidth();
        }

        /// <summary>
        /// TraceDependentsView sets this only with positive widths; the column setters divide by
        /// it.
        /// </summary>
        public double TreeGridWidth
        {
            get { return _treeGridWidth; }
            set
            {
                _treeGridWidth = value;
                InvalidateColWidth();
                OnPropertyChanged("TreeGridWidth");                 
            }
        }

        /// <summary>
        /// Dragging the address border moves space only between the address column and its right
        /// neighbour. With headers shown, address plus header stays constant: on a 300 grid at
        /// 0.4/0.3, the widths are 120 and 90. Setting 150 leaves a diff of 60, so header becomes
        /// 0.2 and address 0.5. Setting 200 would leave 10, below MIN_COL_WIDTH, so nothing
        /// changes. Without headers, address and value share the whole grid, so setting 100 gives
        /// value 200/300.
        /// </summary>
        public double AddressColWidth
        {
            get { return _addressColRatio * _treeGridWidth; }
            set
            {
                if (GenerateHeadersEnabled)
                {
                    double diff = (AddressColWidth + HeaderColWidth) - value;
                    if (diff >= MIN_COL_WIDTH && value >= MIN_COL_WIDTH)
                    {                        
                        _headerColRatio = diff / _treeGridWidth;
                        _addressColRatio = value / _treeGridWidth;
                        InvalidateColWidth();
                    }
                }
                else
                {
                    double diff = _treeGridWidth - value;
                    if (diff >= MIN_COL_WIDTH && value >= MIN_COL_WIDTH)
                    {                        
                        _valueColRatio = diff / _treeGridWidth;
                        _addressColRatio = value / _treeGridWidth;
                        InvalidateColWidth();                        
                    }
                }
            }
        }

        /// <summary>
        /// Same rule for the header/value border: header plus value stays constant and both keep at
        /// least MIN_COL_WIDTH. For example, with header 90 and value 90, setting header to 60
        /// gives value 120.
        /// </summary>
        public double HeaderColWidth
        {
            get { return _headerColRatio * _treeGridWidth; }
            set
            {
                double diff = (HeaderColWidth + ValueColWidth) - value;
                if (diff >= MIN_COL_WIDTH && value >= MIN_COL_WIDTH)
                {                    
                    _valueColRatio = diff / _treeGridWidth;
                    _headerColRatio = value / _treeGridWidth;
                    InvalidateColWidth();                    
                }
            }
        }

        /// <summary>
        /// Sets the value fraction directly, with no minimum check and no change to a neighbouring
        /// column, and raises only its own change notification.
        /// </summary>
        public double ValueColWidth
        {
            get { return _valueColRatio * _treeGridWidth; }
            set
            {                
                _valueColRatio = value / _treeGridWidth;
                OnPropertyChanged("ValueColWidth");                
            }
        }
        #endregion

        /// <summary>
        /// OriginText is derived from the root, so its change is raised here too.
        /// </summary>
        public ISheetElementViewModel RootCellViewModel
        {
            get { return _rootCellViewModel; }
            set
            {
                _rootCellViewModel = value;
                OnPropertyChanged("RootCellViewModel");
                OnPropertyChanged("OriginText");
            }
        }

        public object TraceContent
        {
            get { return _traceContent; }
            set
            {
                _traceContent = value;
                OnPropertyChanged("TraceContent");
                OnPropertyChanged("HasTraceContent");
            }
        }

        /// <summary>
        /// False only for an error message; a null content counts as having content.
        /// </summary>
        public bool HasTraceContent
        { get { return !(_traceContent is ErrorMessageViewModel); } }
        

        /// <summary>
        /// Reads the root's address, so RootCellViewModel must already be set; the constructor's
        /// RefreshTrace sets it. A blank address yields an empty string.
        /// </summary>
        public string OriginText
        { get { 
            if(!string.IsNullOrWhiteSpace(_rootCellViewModel.DisplayAddress))
             return "ORIGIN: " +_rootCellViewModel.DisplayAddress;
            return "";
            } }

        /// <summary>
        /// TraceView listens for this property and moves keyboard focus to the pane when it becomes
        /// true; setting it to false only raises the notification.
        /// </summary>
        public bool HasKeyboardFocus
        {
            get
            {
                return _haskbfocus;
            }
            set
            {
                _haskbfocus = value;
                OnPropertyChanged("HasKeyboardFocus"); 
            }
        }

        internal void UpdateKeyboardFocus(bool v)
        {
            HasKeyboardFocus = v;
        }



        /// <summary>
        /// Notify current processes to end
        /// </summary>
        public void Dispose() 
        { 
            // Undoes the constructor's subscriptions and both auto features. DisableAutoTrace also
            // clears all arrows through Helper, whether or not auto trace was on.
            this.PubSub.Unsubscribe("TraceUI:RecalculateColor", RecalculateColor);
            this.PubSub.Unsubscribe("TraceUI:SheetElementClicked", this.SheetElementClicked);
            this.PubSub.Unsubscribe("TraceUI:RefreshTrace", RefreshTrace);
            DisableAutoRefresh(); DisableAutoTrace();
            Helper.QuickKeyUpdated -= InvalidateKeyBindings;            
        }

        /// <summary>
        /// Called by TraceView for keys pressed in the pane. Each listed key is marked handled so
        /// it goes no further; any other key stays unhandled and keeps routing. Up and Down without
        /// Ctrl step along the PrevSheetObject and NextSheetObject chain and need a non-null
        /// CurrentActive.
        /// </summary>
        public virtual void KeyPressed(System.Windows.Input.KeyEventArgs e)
        {
            bool isHandled = true;
            switch (e.Key)
            {
                case Key.Up:                    
                    // Ctrl+Up jumps straight to the root element.
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        this.RootCellViewModel.ActivateWithoutGoto();
                    }                        
                    else
                    {
                        CurrentActive.PrevSheetObject.ActivateWithoutGoto();
                    }
                    
                    break;
                case Key.Down:                    
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        this.RootCellViewModel.PrevSheetObject.ActivateWithoutGoto();
                    }
                    else
                    {
                        CurrentActive.NextSheetObject.ActivateWithoutGoto();
                    }
                    break;
                case Key.Left:                    
                    // Left only collapses an expanded element and Right only expands a collapsed
                    // one; elements that cannot expand ignore both keys.
                    var elem = CurrentActive as IExpandableElementViewModel;
                    if (elem != null && elem.Expanded)
                        elem.Expanded = false;
                    break;
                case Key.Right:                    
                    var expandableElement = CurrentActive as IExpandableElementViewModel;
                    if (expandableElement != null && !expandableElement.Expanded)
                        expandableElement.Expanded = true;                    
                    break;

                case Key.Return:
                    {
       
                        GotoActive();
                        break;
                    }

                case Key.Home:
                    GotoOrigin();
                    break;

                case Key.Escape:
                    // Goes through CloseWindowCommand, so the close-to-origin option applies to
                    // Escape as well.
                    CloseWindowCommand.Execute(null);
                    break;

                case Key.F2:
                    // Only tree elements receive SetFormulaEditMode. DependentChildCellViewModel
                    // leaves that method empty, so F2 has no effect on it.
                    var treeElement = CurrentActive as TreeElementViewModelBase;
                    if (treeElement != null) treeElement.SetFormulaEditMode(true);
                    break;
                default:
                    isHandled = false;
                    break;

            }
            e.Handled = isHandled;

        }
    }
   

}
