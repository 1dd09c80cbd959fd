using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MITEZA.OfficeUi;
using MITEZA.StylesAndCyclesUi.Shared;

namespace MITEZA.StylesAndCyclesUi.Behaviors
{
    /// <summary>
    /// Attached to each row's element; starts a drag carrying the row's view model under its full
    /// type name.
    /// </summary>
    internal class StylesListItemDragDropBehavior : DragDropBehavior<ExtendedStyleViewModel>
    {

    }

    /// <summary>
    /// Attached to the list itself; reorders its items while a matching drag passes over them.
    /// </summary>
    internal class StylesListDragDropBehavior : DragDropBehaviorForListParent<ExtendedStyleViewModel>
    {
    }

    /// <summary>
    /// Source and drop target must agree on the format string, so both derive it from
    /// typeof(T).FullName.
    /// </summary>
    internal abstract class DragDropBehaviorForListParent<T> : System.Windows.Interactivity.Behavior<ListView>
    {
        private readonly string _itemVMTypeName;
        /// <summary>
        /// Index of the dragged item in ItemsSource, or -1 once a drop ends the gesture.
        /// </summary>
        private int _dragTargetIndex;

        protected DragDropBehaviorForListParent()
        {
            _itemVMTypeName = typeof(T).FullName;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.AllowDrop = true;
            AssociatedObject.DragEnter += DoDrag;
            AssociatedObject.Drop += DoDrop;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.DragEnter -= DoDrag;
            AssociatedObject.Drop -= DoDrop;
        }

        /// <summary>
        /// Null unless the list is bound to an ObservableCollection&lt;T&gt;; the move logic relies
        /// on that binding.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<T> ItemsSource =>
            AssociatedObject.ItemsSource as System.Collections.ObjectModel.ObservableCollection<T>;

        private void DoDrag(object sender, DragEventArgs e) { HandleDrag(sender, e, false); }
        private void DoDrop(object sender, DragEventArgs e) { HandleDrag(sender, e, true); }

        /// <summary>
        /// Only DragEnter and Drop are hooked, so reordering happens as the pointer enters each
        /// row, not on every move.
        /// </summary>
        private void HandleDrag(object sender, DragEventArgs e, bool isDrop)
        {
            // Check if this is the item type we want to process
            if (e.Data.GetDataPresent(_itemVMTypeName) && sender == e.Source)
            {
                // We CANNOT work on e.OriginalSource, because DataContext will always
                // be the item VM itself, not the owning container
                // Since our ListView contains a bunch of GridViewRowPresenters (which have no
                // templates and only show their DataContext), we can safely get the first ancestor
                // (whose DataContext is also the item VM) which is an actual ListViewItem (the
                // object displayed in each row when we're using a DataTemplate)
                var targetItemContainer = UIHelper.GetVisualAncestor<ListViewItem>((System.Windows.DependencyObject)e.OriginalSource);

                // Not over any item
                if (targetItemContainer == null)
                {
                    e.Effects = DragDropEffects.None;
                    return;
                }

                // Just say it's allowed
                T targetItemVM = (T)targetItemContainer.DataContext;
                e.Effects = DragDropEffects.Move;

                int overIndex = ItemsSource.IndexOf(targetItemVM);
                // The dragged item's current index is read from the drag data, so each row entered
                // moves that item.
                _dragTargetIndex = ItemsSource.IndexOf((T)e.Data.GetData(_itemVMTypeName));
                if (_dragTargetIndex >= 0 && overIndex >= 0 && _dragTargetIndex != overIndex)
                {
                    // Move the dragged item to the hovered position
                    ItemsSource.Move(_dragTargetIndex, overIndex);
                }
                // Resetting to -1 on drop keeps the next drag from moving an item with a stale
                // index.
                _dragTargetIndex = isDrop ? -1 : overIndex;
            }
            // Set even for foreign data so the event stops bubbling past this list.
            e.Handled = true;
        }
    }

    internal abstract class DragDropBehavior<T> : System.Windows.Interactivity.Behavior<FrameworkElement>
    {
        /// <summary>
        /// In window coordinates (GetPosition(null)), matching the move handler, so both points
        /// share one origin.
        /// </summary>
        private Point _mouseDownPoint;
        private readonly string _itemVMTypeName;

        protected DragDropBehavior()
        {
            _itemVMTypeName = typeof(T).FullName;
        }


        /// <summary>
        /// Looked up on each access from the visual tree.
        /// </summary>
        private ListView ParentList => UIHelper.GetVisualAncestor<ListView>(AssociatedObject);


        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Cursor = Cursors.Hand;
            // Preview runs before child controls can handle the press, so the start point is
            // always recorded.
            AssociatedObject.PreviewMouseLeftButtonDown += RegisterMouseDown;
            AssociatedObject.MouseMove += StartDragging;
        }


        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewMouseLeftButtonDown -= RegisterMouseDown;
            AssociatedObject.MouseMove -= StartDragging;
        }

        private void RegisterMouseDown(object sender, MouseButtonEventArgs e)
        { _mouseDownPoint = e.GetPosition(null); }

        private void StartDragging(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(null);
            // Compared per axis: e.g. a 2-pixel horizontal shift against a 4-pixel minimum starts
            // no drag.
            Vector diff = _mouseDownPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Drag after the system's minimum drag distance
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Get the dragged ListViewItem
                    // This is the single object displayed in each row
                    ListViewItem container = UIHelper.GetVisualAncestor<ListViewItem>((System.Windows.DependencyObject)e.OriginalSource);
                    object itemVM = container.DataContext;
                    if (itemVM != null)
                    {
                        // Initialize the drag & drop operation
                        var dragData = new DataObject(_itemVMTypeName, itemVM);
                        // Blocks until the drop completes or is cancelled.
                        DragDrop.DoDragDrop(container, dragData, DragDropEffects.Copy | DragDropEffects.Move);
                    }
                }
            }
        }
    }
}
