/*
 * Code-behind for the dependents pane. When a TraceDependentsViewModel arrives as DataContext, the
 * view subscribes to that view model's MouseScroll message and re-raises each forwarded wheel
 * event on the tree scroller. It keeps the view model's TreeGridWidth in step with the grid's
 * width. Dispose removes the subscription and then disposes the view model it received.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for TraceDependentsView.xaml
    /// </summary>
    public partial class TraceDependentsView : UserControl, IDisposable    
    {
        TraceDependentsViewModel _viewModel;

        public TraceDependentsView()
        {
            InitializeComponent();
        }

        public void Dispose()
        {
            if (_viewModel != null)
            {
                _viewModel.PubSub.Unsubscribe("TraceUI:MouseScroll", this.ScrollTraceTree);
                _viewModel.Dispose();
            }
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_viewModel != null)
            {
                // Zero widths are skipped because the column width setters divide by
                // TreeGridWidth.
                if (e.NewSize.Width > 0)
                    _viewModel.TreeGridWidth = e.NewSize.Width;
            }
        }

        private void ViewModelAttached(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = this.DataContext as TraceDependentsViewModel;
            if (_viewModel != null)
            {
                _viewModel.PubSub.Subscribe("TraceUI:MouseScroll", this.ScrollTraceTree);
            }
        }

        private void ScrollTraceTree(object sender, MITEZA.PubSub.Message e)
        {
            // TraceView.Scroll publishes a MouseWheelEventArgs whose RoutedEvent is already set,
            // which RaiseEvent needs.
            traceTreeScroller.RaiseEvent(e.Content as MouseEventArgs);
        }
    }
}
