/*
 * Code-behind for the WPF view of a range node, bound to a RangeViewModel through its DataContext.
 * Like the formula cell view, it gives the view model a bring-into-view callback on each data
 * context change. On layout updates of the last displayed child, it finishes the performance
 * timing at ApplicationIdle priority. It also turns on formula edit mode from a mouse button
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MITEZA.TraceUi.Utilities;
using WpfInteractivity = System.Windows.Interactivity;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for RangeTreeView.xaml
    /// </summary>
    public partial class RangeTreeView : System.Windows.Controls.UserControl
    {
        public RangeTreeView()
        {
            InitializeComponent();
            this.DataContextChanged += PassFocusAction;
            this.LayoutUpdated += LayoutUpdatedHandler;
        }

        private void LayoutUpdatedHandler(object sender, EventArgs e)
        {
            // Timing is finished only for the last displayed child, only while
            // IslayoutUpdatedCalled is unset, and not while PrecedentsInitial is the tracked
            // feature.
            if (ViewModel != null && !ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.IslayoutUpdatedCalled
                && ViewModel.IsLastDisplayChild
                && ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.FeatureBeingTracked != TraceUIPerformanceLoggingManager.FeatureIdEnum.PrecedentsInitial)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.LogWithoutResetting();
                    ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.StopTimerAndClearTracking();
                    ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.IslayoutUpdatedCalled = true;
                }), DispatcherPriority.ApplicationIdle);
            }
        }

        private RangeViewModel ViewModel
        {
            get
            {
                return this.DataContext as RangeViewModel;
            }
        }

        private void PassFocusAction(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.BringIntoView = this.BringIntoViewHandler;
            }
        }

        //Ensures that when the root cell is highlighted it is brought into view.
        private void BringIntoViewHandler()
        {
            this.BringIntoView();
            // The timing stop is deferred to ApplicationIdle, so it runs after the layout and
            // render work caused by scrolling into view has been processed.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.LogWithoutResetting();
                ViewModel.TraceViewModel.TraceUIPerformanceLoggingManager.StopTimerAndClearTracking();
            }), DispatcherPriority.ApplicationIdle);
        }

        private void EditFormula(object sender, MouseButtonEventArgs e)
		{
			// This only requests edit mode. RangeViewModel may refuse and show a warning toast
			// instead.
			ViewModel.SetFormulaEditMode(true);
		}
    }
}
