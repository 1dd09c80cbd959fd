/*
 * Hosts the trace pane in an Office task pane and connects it to the trace view model.
 * InitializeTraceView builds and shows the pane. The constructor loads the shared WPF resources
 * and subscribes to task-pane-closed and manual-launch broadcasts, scoped to the workbook window
 * handle. The first Refresh creates the view model, the pane's own PubSubManager and the focus
 * wiring; later refreshes reuse the same view model. CleanupViewModel reverses that wiring when
 * the pane with this pane's key closes or the view is disposed. Mouse wheel input is republished
 * on the pane's PubSub so the trace tree can scroll.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using MITEZA.Localization;
using MITEZA.ExcelWrappers;
using MITEZA.UIHelper;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeToolsTaskPane;
using System.Windows;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for TraceView.xaml
    /// </summary>

    public partial class TraceView : BaseOfficeWPFHostTaskPane
    {
        /// <summary>
        /// Becomes true once InitializeViewModel has run.
        /// </summary>
        public bool IsViewModelInitialized = false;

        /// <summary>
        /// Created in InitializeViewModel and handed to the view model; it is null before the first
        /// Refresh.
        /// </summary>
        public MITEZA.PubSub.PubSubManager PubSub;

        private TraceViewModel _viewModel;

        private string _workbookWindowHandle;

        /// <summary>
        /// Static, so the resource dictionary is merged once for all panes rather than once per
        /// instance.
        /// </summary>
        private static bool _traceResourceDictionaryAdded = false;


        public static void InitializeTraceView(TraceType type, string workbookWinHandle)
        {
            TraceView tv = new TraceView(type, workbookWinHandle);
            tv.ShowOfficeFormInTaskPane();
        }

        /// <summary>
        /// Only InitializeTraceView constructs panes. The type argument is not used here; the trace
        /// type arrives with the first Refresh message.
        /// </summary>
        private TraceView(TraceType type, string workbookWinHandle)
        {
            EnsureApplicationResources();
            this.InitializeComponent();
            _workbookWindowHandle = workbookWinHandle;
            MITEZA.PubSub.PubSubManager.SubscribeToScopedBroadcast(_workbookWindowHandle, "General:TaskpaneClosed", TaskpaneClosed);
            MITEZA.Trace.TraceEventManager.SubscribeToScopedBroadcast(_workbookWindowHandle, "TraceUI:ManualLaunchAndRefreshTrace", Refresh);
        }

        private void EnsureApplicationResources()
        {
            // throws an exception when the excel farm initializes the trace control.
            // It only happens once, so do nothing if it is already there.
            if (Application.Current == null)
            {
                // Constructing an Application makes Application.Current non-null, so the merge
                // below has a target when the pane is hosted outside a WPF application.
                new Application();
            }
            string resourcePath = "MITEZA.TraceUi;component/Resources/TraceResources.xaml";
            try
            {
                if (_traceResourceDictionaryAdded == false)
                {
                    Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(
                    new Uri(resourcePath, UriKind.Relative)) as ResourceDictionary);

                    Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(
                    new Uri(resourcePath, UriKind.Relative)) as ResourceDictionary);
                    // Set only after a successful load, so a failed load is tried again by the
                    // next pane.
                    _traceResourceDictionaryAdded = true;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the pane is still built, only without
                // the trace resources.
                FENDALIO.Logging.Logger.Default.Error(String.Format("Failed to load ResourceDictionary from {0}. Exception: {1}", resourcePath, e));
            }
        }

        /// <summary>
        /// Both focus flags are cleared whenever any pane closes in this window. The view model is
        /// torn down only when the closed pane's key matches the key this pane opens with.
        /// </summary>
        private void TaskpaneClosed(object sender, MITEZA.PubSub.Message e)
        {
            TraceEventManager.ShouldFixPrecedentsFocus = false;
            TraceEventManager.ShouldFixDependentsFocus = false;
            string contentStr = e.Content as string;
            if ((contentStr != null) && (contentStr == "LaunchTracePrecedents"))
            {
                CleanupViewModel();
            }
        }

        /// <summary>
        /// Needs _workbookWindowHandle, which the constructor sets. It expects the view model's
        /// TypeSpecificViewModel to be a TraceViewModelBase.
        /// </summary>
        public void InitializeViewModel(TraceType type)
        {
            this.PubSub = new MITEZA.PubSub.PubSubManager();
            
            TraceEventManager.SubscribeToScopedBroadcast(_workbookWindowHandle, "TraceUI:EnsureFocus", this.FocusThis);
            TraceEventManager.SubscribeToScopedBroadcast(_workbookWindowHandle, "TraceUI:RefreshTrace", Refresh);
            // EnsureFocus can arrive either as a window-scoped broadcast or on the pane's own
            // PubSub; both routes lead to FocusThis.
            PubSub.Subscribe("TraceUI:EnsureFocus",this.FocusThis);

            _viewModel = new TraceViewModel(_workbookWindowHandle, type, this.PubSub);
            this.DataContext = _viewModel;

            (_viewModel.TypeSpecificViewModel as TraceViewModelBase).PropertyChanged+=_viewModel_PropertyChanged;
            IsViewModelInitialized = true;
        }

      /// <summary>
      /// Only a change to true moves keyboard focus to the pane; a change to false is ignored.
      /// </summary>
      void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasKeyboardFocus")
                if ((_viewModel.TypeSpecificViewModel as TraceViewModelBase).HasKeyboardFocus)
                {
                    System.Windows.Input.Keyboard.Focus(this);
                }
        }

        /// <summary>
        /// Undoes InitializeViewModel. DataContext is cleared before disposal, so bindings stop
        /// reading from a disposed view model. A second call finds _viewModel null and skips
        /// disposal.
        /// </summary>
        private void CleanupViewModel()
        {
            TraceEventManager.UnsubscribeFromScopedBroadcast(_workbookWindowHandle, "TraceUI:EnsureFocus", this.FocusThis);
            TraceEventManager.UnsubscribeFromScopedBroadcast(_workbookWindowHandle, "TraceUI:RefreshTrace", Refresh);

            if (this.PubSub != null)
                this.PubSub.Unsubscribe("TraceUI:EnsureFocus", this.FocusThis);
            this.DataContext = null;
            if(_viewModel!=null)
            {
                TraceViewModelBase vmb = _viewModel.TypeSpecificViewModel as TraceViewModelBase;
                if(null!=vmb)
                {
                    vmb.PropertyChanged -= _viewModel_PropertyChanged;

                }
               _viewModel.Dispose();
                _viewModel = null;
            }
        }

        /// <summary>
        /// TraceViewModelBase.CloseWindow closes the pane by this same key, and TaskpaneClosed
        /// checks for it.
        /// </summary>
        public void ShowOfficeFormInTaskPane()
         {
             ShowOfficeFormInTaskPane("LaunchTracePrecedents", false, TraceConstants.TRACEPANE_DEFAULT_WIDTH);
         }

    
        public override void Dispose()
        {
            CleanupViewModel();            
            base.Dispose();
        }

        /// <summary>
        /// Forwards the key to the type-specific view model, so the view model must already exist.
        /// </summary>
        void KeyPressed(object sender, System.Windows.Input.KeyEventArgs e)
        {
            _viewModel.TypeSpecificViewModel.KeyPressed(e);
        }

        /// <summary>
        /// The original wheel event is marked handled so this control does not scroll itself. A
        /// copy with RoutedEvent set is published instead, and TraceDependentsView re-raises it on
        /// its tree scroller.
        /// </summary>
        void Scroll(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            e.Handled = true;
            var eventArg = new System.Windows.Input.MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent
            };
            PubSub.Notify("TraceUI:MouseScroll", this, new MITEZA.PubSub.Message(eventArg));
        }

        /// <summary>
        /// Focuses only when focus is not already inside the pane, so a click does not take focus
        /// away from a child control.
        /// </summary>
        void FocusThis(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!this.IsKeyboardFocusWithin)
            {
                this.Focus();
            }                
        }

        public void AsyncFocus()
        {
            if (!this.IsKeyboardFocusWithin)
            {
                // During a ManualLaunchAndRefreshTrace into an already open trace UI, pubsub will
                // call Refresh and then call AsyncFocus. If the Refresh process does the Excel
                // ShowMelmefenAutoTraceWarning, it would prevent this call (unless we wait till it's
                // done with the interface rather than just let it be called immediately.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                        (Func<bool>)this.Focus);  // Ensure it happens after all other UI tasks are done.
        

            }
        }

        /// <summary>
        /// Pub-sub handler for EnsureFocus; the focus call is deferred through AsyncFocus.
        /// </summary>
        void FocusThis(object sender, MITEZA.PubSub.Message e)
        {
            AsyncFocus();
        }

        /// <summary>
        /// The first message must carry a TraceType, because it creates the view model from
        /// newTraceType.Value. Later messages pass their type, which may be null, to the existing
        /// view model. Focus is requested after either path.
        /// </summary>
        public void Refresh(object sender, MITEZA.PubSub.Message message)
        {
            
            TraceType? newTraceType = message.Content as TraceType?;
            if (_viewModel == null)
            {
                InitializeViewModel(newTraceType.Value);
            }
            else
            {
                _viewModel.Refresh(newTraceType);
            }

            AsyncFocus();
        }

        private void MainTraceView_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
           
        }

        private void MainTraceView_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
           
        }

        private void MainTraceView_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
           
        }
    }
}
