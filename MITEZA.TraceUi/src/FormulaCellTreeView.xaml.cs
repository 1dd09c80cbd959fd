/*
 * Code-behind for the WPF view of a formula cell, bound to a FormulaCellViewModel through its
 * DataContext. When the data context changes, it hands the view model a callback that scrolls this
 * control into view. On layout updates, it finishes the trace performance timing once the last
 * displayed child has been laid out. Both paths defer the logging to ApplicationIdle dispatcher
 * priority, so it runs after pending higher-priority work such as layout and rendering.
 */
using MITEZA.PubSub;
using MITEZA.TraceUi.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WpfInteractivity = System.Windows.Interactivity;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for FormulaCellTreeView.xaml
    /// </summary>
    public partial class FormulaCellTreeView : System.Windows.Controls.UserControl
    {

        public FormulaCellTreeView()
        {
            InitializeComponent();
            this.DataContextChanged += PassFocusAction;
            this.LayoutUpdated += LayoutUpdatedHandler;
        }

        private FormulaCellViewModel ViewModel
        {
            get
            {
                return this.DataContext as FormulaCellViewModel;
            }
        }

        private void LayoutUpdatedHandler(object sender, EventArgs e)
        {
            // Once IslayoutUpdatedCalled is set, later LayoutUpdated events do nothing until
            // something clears it. Timing is not finished here while PrecedentsInitial is the
            // tracked feature.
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
        private void PassFocusAction(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                // This runs on every DataContext change, so the callback follows whichever view
                // model this control currently displays.
                ViewModel.BringIntoView = this.BringIntoViewHandler;
            }
        }

        //Ensures that when the root cell is highlighted it is brought into view.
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
