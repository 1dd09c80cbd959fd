/*
 * Code-behind for a tree view that turns mouse gestures and selection changes into calls on its
 * MetricTreeViewModel data context. A left double-click on a selected item runs
 * AddFormulasCommand, or AddMetricsCommand when Shift is held. A left press records a start point,
 * and a later move past the system drag distance runs DoDragDropCommand with the tree control.
 * Selection changes go into a throttle, and its callback sets SelectedItem to the last queued
 * item. Every handler casts DataContext to MetricTreeViewModel.
 */
using LanbeLio.OfficeFormula.UI.Windows.Threading;
using LanbeLio.OfficeFormulas.Builder.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LanbeLio.OfficeFormulas.Builder.Views
{
    public partial class MetricTreeView
    {
        /// <summary>
        /// Pointer position at the last left-button press, taken relative to the window root by
        /// GetPosition(null) so it compares with later move positions.
        /// </summary>
        Point _dragStartPoint;
	    /// <summary>
	    /// True while DoDragDropCommand runs, so mouse moves raised during that call don't start a
	    /// second drag.
	    /// </summary>
	    bool _startingDrag;
        /// <summary>
        /// Created on the first real selection change with a value of 50 and
        /// OnSelectedItemsDoneChanging as its callback.
        /// </summary>
        EventHandlerThrottle<IMetricTreeItemViewModel> _selectionChangedThrottle;

        public MetricTreeView()
        {
            InitializeComponent();
        }

        void treeItemDoubleClick(object sender, MouseButtonEventArgs args)
        {
            if (args.ChangedButton == MouseButton.Left)
            {
                var treeViewItem = (TreeViewItem)sender;
                // Either Shift key counts; the item must already be selected, so a double-click on
                // an unselected item does nothing.
                if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && treeViewItem.IsSelected)
                {
                    var commmand = ((MetricTreeViewModel)DataContext).AddMetricsCommand;
                    if (commmand.CanExecute(null))
                    {
                        args.Handled = true;
                        commmand.Execute(null);
                    }
                }
                else if (treeViewItem.IsSelected)
                {
                    var command = ((MetricTreeViewModel)DataContext).AddFormulasCommand;
                    if (command.CanExecute(null))
                    {
                        args.Handled = true;
                        command.Execute(null);
                    }
                }
            }
        }

        void treeItemPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            if (args.ChangedButton == MouseButton.Left)
            {
                _dragStartPoint = args.GetPosition(null);
            }
        }

        void treeItemPreviewMouseMove(object sender, MouseEventArgs args)
        {
            if (args.LeftButton == MouseButtonState.Pressed && !_startingDrag)
            {
                Point position = args.GetPosition(null);

                // Either axis alone is enough: if the minimum horizontal distance is 4 and the
                // pointer moved 5 across and 0 down, the drag starts.
                if (System.Math.Abs(position.X - _dragStartPoint.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                    System.Math.Abs(position.Y - _dragStartPoint.Y) >= SystemParameters.MinimumVerticalDragDistance)
                {
                    _startingDrag = true;
                    var command = ((MetricTreeViewModel)DataContext).DoDragDropCommand;
                    if (command.CanExecute(metricTreeView))
                    {
                        command.Execute(metricTreeView);
                    }
                    _startingDrag = false;
                }
            }
        }

        void metricTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != e.OldValue)
            {
                // Marked handled so the routed event stops here rather than reaching enclosing
                // elements.
                e.Handled = true;

                if (_selectionChangedThrottle == null)
                {
                    _selectionChangedThrottle = new EventHandlerThrottle<IMetricTreeItemViewModel>(50, OnSelectedItemsDoneChanging);
                }
                // Items that are not IMetricTreeItemViewModel arrive as null through the as cast.
                _selectionChangedThrottle.AddArgument(e.NewValue as IMetricTreeItemViewModel);
            }
        }

        void OnSelectedItemsDoneChanging(Queue<IMetricTreeItemViewModel> changes)
        {
            // Enumerable.Last throws on an empty queue, so the throttle must pass at least one
            // queued change.
            var mostRecentNonNullChange = changes.Last();
            ((MetricTreeViewModel)DataContext).SelectedItem = mostRecentNonNullChange;
        }

    }
}
