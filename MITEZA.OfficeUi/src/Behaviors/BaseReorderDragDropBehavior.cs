/*
 * Lets the user reorder an ItemsControl's items by dragging with the left mouse button. When the
 * control loads, handlers are attached to each item container that exists at that moment. A left
 * press on a container starts a move drag that carries the item's DataContext under a format named
 * after T. Each later drag-over moves the dragged item to the index of the item under the pointer
 * in the bound ObservableCollection<T>. The DisableDrag attached property on an element or any of
 * its visual ancestors stops a drag from starting there, and the handlers are removed on unload
 * and on detaching.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace MITEZA.OfficeUi.Behaviors
{
    public abstract class BaseReorderDragDropBehavior<T> : Behavior<ItemsControl>
    {
        /// <summary>
        /// Attached flag, false by default. When it is true on an element or on any of its visual
        /// ancestors, IsDragEnabled returns false for drags that start there.
        /// </summary>
        public static readonly DependencyProperty DisableDragProperty =
                DependencyProperty.RegisterAttached("DisableDrag", typeof(bool), typeof(BaseReorderDragDropBehavior<T>), new PropertyMetadata(false));

        public BaseReorderDragDropBehavior()
        {
            // The full name of T is the data format, so dragged data is recognised only by
            // behaviors whose T has the same full name.
            Format = typeof(T).FullName;
        }

        protected string Format
        {
            get; private set;
        }

        public static bool GetDisableDrag(DependencyObject obj)
        {
            return (bool)obj.GetValue(DisableDragProperty);
        }

        public static void SetDisableDrag(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableDragProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // AllowDrop here covers only the control itself; RegisterEvents sets it on each
            // container. The per-item hookup waits for Loaded, and RegisterEvents skips containers
            // that ContainerFromItem does not return.
            this.AssociatedObject.AllowDrop = true;
            this.AssociatedObject.Loaded += AssociatedObject_Loaded;
            this.AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }

        protected override void OnDetaching()
        {
            // Item handlers are removed before Loaded and Unloaded are unsubscribed, so containers
            // stop referring to this behavior.
            DeregisterEventsOnItems();
            this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
            this.AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            base.OnDetaching();
        }

        protected virtual void OnDragStarted(object sender, MouseButtonEventArgs e)
        {
            // Only a FrameworkElement source has a DataContext to carry, so any other source, or a
            // press while the left button is not reported as pressed, starts no drag.
            FrameworkElement dragSource = e.Source as FrameworkElement;
            if (dragSource != null && e.LeftButton == MouseButtonState.Pressed &&
                            IsDragEnabled(dragSource))
            {
                InitiateDrag(dragSource, e);
            }
        }
        
        protected virtual void InitiateDrag(FrameworkElement dragSource, MouseButtonEventArgs e)
        {
            DataObject data = new DataObject(Format, dragSource.DataContext);
            if (data != null)
            {
                // DoDragDrop blocks until the drop completes or is cancelled, and it offers only
                // the Move effect.
                DragDrop.DoDragDrop(dragSource, data, DragDropEffects.Move);
            }
        }

        protected virtual void OnDragOver(object sender, DragEventArgs e)
        {
            // OriginalSource is the element under the pointer, and its DataContext is taken as the
            // drop target. The dragged data and that DataContext must both be T, and ItemsSource
            // must be an ObservableCollection<T>, or the casts below throw.
            FrameworkElement dragSource = e.OriginalSource as FrameworkElement;
            if (dragSource != null && e.Data.GetDataPresent(Format))
            {
                var dataDrag = (T)e.Data.GetData(Format);
                var dataDrop = (T)dragSource.DataContext;

                var collection = (ObservableCollection<T>)this.AssociatedObject.ItemsSource;
                // Reordering happens on every DragOver, not on Drop. For example, dragging index 0
                // over the item at index 3 calls Move(0, 3); further DragOver events over that
                // same item find both indexes equal and call Move(3, 3).
                MoveSourceToTargetLocation(collection, dataDrag, dataDrop);
            }
        }

        protected virtual void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            RegisterEventsOnItems();
        }

        protected virtual void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            DeregisterEventsOnItems();
        }

        /// <summary>
        /// Empty virtual hooks for derived classes. Each one is still subscribed on every
        /// container.
        /// </summary>
        protected virtual void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {            
        }

        protected virtual void OnDragDropped(object sender, DragEventArgs e)
        {            
        }

        /// <summary>
        /// Walks from dragSource up the visual tree and stops at the first element whose
        /// DisableDrag is true. The local holds whether such a flag was found, so the result is its
        /// negation. For example, a button inside a container marked DisableDrag=true gives false.
        /// </summary>
        protected bool IsDragEnabled(DependencyObject dragSource)
        {
            bool dragEnabled = false;
            while (dragSource != null && !dragEnabled)
            {
                dragEnabled = GetDisableDrag(dragSource);
                // GetParent returns null at the root, which ends the loop when no flag is found.
                dragSource = VisualTreeHelper.GetParent(dragSource);
            }

            return !dragEnabled;
        }

        private void RegisterEventsOnItems()
        {
            // Only items whose containers already exist get handlers. A null from
            // ContainerFromItem is skipped by RegisterEvents.
            foreach (var item in this.AssociatedObject.ItemContainerGenerator.Items)
            {
                UIElement element = this.AssociatedObject.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
                this.RegisterEvents(element);
            }
        }

        private void DeregisterEventsOnItems()
        {
            foreach (var item in this.AssociatedObject.ItemContainerGenerator.Items)
            {
                UIElement element = this.AssociatedObject.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
                this.DeregisterEvents(element);
            }
        }

        private void RegisterEvents(UIElement element)
        {
            if (element != null)
            {
                element.AllowDrop = true;
                element.MouseLeftButtonDown += OnDragStarted;                
                element.DragOver += OnDragOver;
                element.QueryContinueDrag += OnQueryContinueDrag;
                element.Drop += OnDragDropped;
            }
        }

        private void DeregisterEvents(UIElement element)
        {
            if (element != null)
            {
                element.MouseLeftButtonDown -= OnDragStarted;
                element.DragOver -= OnDragOver;
                element.QueryContinueDrag -= OnQueryContinueDrag;
                element.Drop -= OnDragDropped;
            }
        }

        private void MoveSourceToTargetLocation(ObservableCollection<T> itemSource, T sourceData, T targetData)
        {
            // Null arguments, and items that IndexOf does not find (it returns -1), leave the
            // collection unchanged. Move raises a Move change notification so bound views reorder.
            if (sourceData != null && targetData != null && itemSource != null)
            {
                int indexTarget = itemSource.IndexOf(targetData);
                int indexSource = itemSource.IndexOf(sourceData);
                
                if (indexSource >= 0 && indexTarget >= 0)
                {
                    itemSource.Move(indexSource, indexTarget);
                }
            }
        }
    }
}
