/*
 * Code-behind for the precedents trace view. ViewModelAttached picks up the view model from
 * DataContext and subscribes to mouse-scroll messages. The view then forwards key presses and grid
 * width to that view model and replays scroll events on the tree's scroller. Dispose undoes the
 * subscription and disposes the view model.
 */
using MITEZA.OfficeUi;
using MITEZA.PubSub;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for TracePrecedentsView.xaml
    /// </summary>
    public partial class TracePrecedentsView : UserControl, IDisposable
    {
        #region Members
        private TracePrecedentsViewModel _viewModel;
        #endregion
        
        public TracePrecedentsView()
        {
            InitializeComponent();
        }

        public void Dispose()
        {
            if (_viewModel != null)
            {
                // Unsubscribing before the view model is disposed stops its PubSub from calling
                // ScrollTraceTree on this view afterwards.
                _viewModel.PubSub.Unsubscribe("TraceUI:MouseScroll", ScrollTraceTree);
                _viewModel.Dispose();
            }
        }

        
        #region Window Setup
        
        /// <summary>
        /// Using a code behind method here to pass the tree grid width to the view model,
        /// as it is pretty complex to rectify and bind standard columns to a WPF data grid.
        /// </summary>
        private void Grid_SizeChanged(Object sender, SizeChangedEventArgs e)
        {
            if (_viewModel != null)
            {
                // A zero width is not passed on, so the view model keeps its last positive width.
                if (e.NewSize.Width > 0)
                {
                    _viewModel.TreeGridWidth = e.NewSize.Width;
                }
            }
        }

        #endregion

        #region Key, menu manly vm controlled n input events


        private void MainTraceUi_KeyDown(Object sender, KeyEventArgs e)
        {
            // The view model is used here without a null check, so a TracePrecedentsViewModel must
            // already be set through ViewModelAttached.
            if (_viewModel.InFormulaEditMode)
                _viewModel.FormulaEditBox.KeyPressed(e);
            else
                _viewModel.KeyPressed(e);
        }

        #endregion

        private void ViewModelAttached(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other kind of DataContext leaves _viewModel null, so size changes are ignored
            // and no scroll subscription is made.
            _viewModel = DataContext as TracePrecedentsViewModel;
            if (_viewModel != null)
            {
                _viewModel.PubSub.Subscribe("TraceUI:MouseScroll", ScrollTraceTree);
            }
        }

        private void ScrollTraceTree(object sender, Message e)
        {
            // The event args carried in the message are raised again on traceTreeScroller, so the
            // scroller handles them as its own routed event.
            traceTreeScroller.RaiseEvent(e.Content as MouseEventArgs);
        }
    }
}
