/*
 * Displays one basic cell row in the trace tree and connects it to performance timing. On each
 * DataContext change it passes its BringIntoView routine to the view model. On layout updates it
 * logs and stops the timer once, when the last display child has been laid out. Both logging paths
 * are queued at ApplicationIdle priority so they run after pending layout and rendering work.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MITEZA.TraceUi.Utilities;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for BasicCellTreeView.xaml
    /// </summary>
    public partial class BasicCellTreeView : UserControl
    {
        public BasicCellTreeView()
        {
            InitializeComponent();
            // The view model receives a callback so it can scroll this control into view without
            // holding a reference to the control.
            DataContextChanged += PassFocusAction;
            this.LayoutUpdated += LayoutUpdatedHandler;
        }

        private ISheetElementViewModel ViewModel
        {
            get { return DataContext as ISheetElementViewModel; }
        }

        private void PassFocusAction(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.BringIntoView = BringIntoViewHandler;
            }
        }

        /// <summary>
        /// calls handler if the layout to be updated the last time is the last displayed childviewmodel.
        /// This way, the final callback will be logged. Else, this hook will not be able to log the arithmetic expression time
        /// </summary>
        private void LayoutUpdatedHandler(object sender, EventArgs e)
        {
            // LayoutUpdated fires many times. The IslayoutUpdatedCalled flag, set inside the
            // queued action, limits logging to one time per tracking run, and it only happens for
            // the row flagged IsLastDisplayChild. Cell selection timing is left to
            // BringIntoViewHandler instead.
            if (ViewModel != null && ViewModel is BasicCellViewModel)
            {
                BasicCellViewModel basicCellVm = ViewModel as BasicCellViewModel;
                if (basicCellVm != null &&
                    !ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.IslayoutUpdatedCalled &&
                    basicCellVm.IsLastDisplayChild && ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.FeatureBeingTracked != 
                        TraceUIPerformanceLoggingManager.FeatureIdEnum.CellSelectionPerfTest)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.LogWithoutResetting();
                        ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.StopTimerAndClearTracking();
                        ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.IslayoutUpdatedCalled = true;
                    }), DispatcherPriority.ApplicationIdle);
                }
            }
        }

        private void EditFormula(object sender, MouseButtonEventArgs e)
        {
            (ViewModel as BasicCellViewModel).SetFormulaEditMode(true);
        }

        /// <summary>
        /// Scrolls this row into view, then logs and stops the performance timer once the
        /// dispatcher is idle, so the recorded time includes the scroll's layout work.
        /// </summary>
        private void BringIntoViewHandler()
        {
            this.BringIntoView();

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
              ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.LogWithoutResetting();
              ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.StopTimerAndClearTracking();  
            }), DispatcherPriority.ApplicationIdle); 
        }
    }
}
