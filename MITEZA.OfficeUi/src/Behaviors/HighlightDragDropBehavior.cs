/*
 * Paints a temporary background on the element being dragged and restores its earlier background
 * once the drag ends. When a drag starts, InitiateDrag walks up the visual tree from the drag
 * source to find an ancestor marked with the IsHighlightTarget attached property. Highlight saves
 * that element's current background and applies HighlightBrush. OnQueryContinueDrag undoes this
 * once the left mouse button is released. Backgrounds are read and written by reflection, so any
 * type with a public Background property can be highlighted.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MITEZA.OfficeUi.Behaviors
{
    public class HighlightDragDropBehavior<T> : BaseReorderDragDropBehavior<T>
    {
        /// <summary>
        /// This is resolved once for each closed generic type, because static fields are per T. It
        /// is the default value of HighlightBrushProperty.
        /// </summary>
        public static readonly Brush DefaultHighlightBrush = GetSelectedBrush();

        /// <summary>
        /// Attached flag that marks the element the tree walk should stop at and highlight.
        /// </summary>
        public static readonly DependencyProperty IsHighlightTargetProperty = DependencyProperty.RegisterAttached(
            "IsHighlightTarget",
            typeof(bool),
            typeof(HighlightDragDropBehavior<T>),
            new PropertyMetadata(false));

        public static readonly DependencyProperty HighlightBrushProperty = DependencyProperty.Register(
            "HighlightBrush",
            typeof(Brush),
            typeof(HighlightDragDropBehavior<T>),
            new PropertyMetadata(DefaultHighlightBrush));

        static HighlightDragDropBehavior()
        {
            // Changes the inherited default of DisableDragProperty to false for this type only, so
            // dragging is on unless it is turned off.
            DisableDragProperty.OverrideMetadata(typeof(HighlightDragDropBehavior<T>), new PropertyMetadata(false));
        }

        public Brush HighlightBrush
        {
            get { return (Brush)GetValue(HighlightBrushProperty); }
            set { SetValue(HighlightBrushProperty, value); }
        }

        // The element in the highlight area
        protected DependencyObject HighlightTarget { get; private set; }

        // Track the elements background at the start of the drag for restoring at the end
        protected Brush OriginalHighlightTargetBackground { get; private set; }

        public static bool GetIsHighlightTarget(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsHighlightTargetProperty);
        }

        public static void SetIsHighlightTarget(DependencyObject obj, bool value)
        {
            obj.SetValue(IsHighlightTargetProperty, value);
        }

        protected override void InitiateDrag(FrameworkElement dragSource, MouseButtonEventArgs e)
        {
            // The target is found and highlighted before the base drag logic runs, so the
            // highlight is in place during the drag.
            HighlightTarget = GetFirstDragSourceHighlightTarget(dragSource);
            Highlight();

            base.InitiateDrag(dragSource, e);
        }

        protected override void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(sender, e);

            // A missing left-button flag means the user released the mouse, by dropping or
            // cancelling, so the highlight is undone then.
            if (!e.KeyStates.HasFlag(DragDropKeyStates.LeftMouseButton))
            {
                RevertHighlight();
            }
        }

        protected virtual void Highlight()
        {
            if (HighlightTarget != null)
            {
                Brush background;
                // The result is not checked. If no readable Background exists, the saved original
                // stays null.
                TryGetBackground(HighlightTarget, out background);
                OriginalHighlightTargetBackground = background;
                TrySetBackground(HighlightTarget, HighlightBrush);
            }
        }

        protected virtual void RevertHighlight()
        {
            if (HighlightTarget != null)
            {
                TrySetBackground(HighlightTarget, OriginalHighlightTargetBackground);
            }
        }

        private static Brush GetSelectedBrush()
        {
            // Looks up the SelectedBrush key in the library's resource dictionary. A missing key
            // or a non-Brush value yields null.
            var brush = new ResourceDictionary() { Source = new Uri("pack://application:,,,/MITEZA.OfficeUi;component/OfficeResources.xaml", UriKind.RelativeOrAbsolute) }["SelectedBrush"] as Brush;
            if (brush == null)
            {
                brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C3E4FD"));
            }

            return brush;
        }

        private DependencyObject GetFirstDragSourceHighlightTarget(DependencyObject element)
        {
            // If neither the element nor any ancestor is marked, the drag source itself is
            // returned.
            DependencyObject firstGridRow = element;

            // climb the visual tree looking for an object designated as the highlight target
            while (element != null)
            {
                // The starting element is checked first, so a marked drag source is returned
                // unchanged.
                if (GetIsHighlightTarget(element))
                {
                    // once found, return the highlight target
                    firstGridRow = element;
                    break;
                }

                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }

            return firstGridRow;
        }

        private bool TrySetBackground(DependencyObject target, Brush background)
        {
            bool result = false;
            try
            {
                var prop = GetBackGroundProperty(target);
                if (prop != null && prop.CanWrite)
                {
                    // Any exception from the property setter is swallowed, and false is returned.
                    prop.SetValue(target, background, null);
                    result = true;
                }
            }
            catch { }

            return result;
        }

        private bool TryGetBackground(DependencyObject target, out Brush background)
        {
            bool result = false;
            background = null;
            try
            {
                var prop = GetBackGroundProperty(target);

                if (prop != null && prop.CanRead)
                {
                    background = prop.GetValue(target) as Brush;
                    result = true;
                }
            }
            catch { }

            return result;
        }

        private PropertyInfo GetBackGroundProperty(DependencyObject target)
        {
            // Only public instance properties are found. If the lookup throws, for example on an
            // ambiguous match, the try blocks in the callers absorb it.
            return target.GetType().GetProperty("Background", BindingFlags.Public | BindingFlags.Instance);
        }
    }
}
