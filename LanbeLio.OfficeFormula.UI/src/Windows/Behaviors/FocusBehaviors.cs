/*
 * Attached properties that move keyboard focus. GetsFocusOnLoad focuses an element when it loads;
 * if it loads disabled, focus waits until it becomes enabled. IsFocused calls Focus each time its
 * value changes to true.
 */
using System.Windows;

namespace LanbeLio.OfficeFormula.UI.Windows.Behaviors
{
    public static class FocusBehaviors
    {
        public static readonly DependencyProperty GetsFocusOnLoadProperty =
            DependencyProperty.RegisterAttached("GetsFocusOnLoad", typeof(bool), typeof(FocusBehaviors), new UIPropertyMetadata(false, OnGetsFocusOnLoadChanged));

        public static bool GetGetsFocusOnLoad(UIElement element)
        {
            return (bool)element.GetValue(GetsFocusOnLoadProperty);
        }

        public static void SetGetsFocusOnLoad(UIElement element, bool value)
        {
            element.SetValue(GetsFocusOnLoadProperty, value);
        }

        private static void OnGetsFocusOnLoadChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = depObj as FrameworkElement;
            // Only FrameworkElements are handled, since Loaded exists there; other objects are
            // ignored silently.
            if (element != null && e.OldValue != e.NewValue)
            {
                // Setting false before load detaches the handler, so no focus is taken.
                if ((bool)e.NewValue)
                    element.Loaded += element_Loaded;
                else
                    element.Loaded -= element_Loaded;
            }
        }

        private static void element_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            if (element.IsEnabled)
            {
                element.Focus();
            }
            else
            {
                // A disabled element cannot take focus, so the attempt is deferred until it
                // becomes enabled.
                element.IsEnabledChanged += element_IsEnabledChanged;
            }
        }

        private static void element_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                FrameworkElement element = (FrameworkElement)sender;
                // The handler removes itself so that focus is taken only once after enabling.
                element.IsEnabledChanged -= element_IsEnabledChanged;
                element.Focus();
            }
        }

        #region IsFocused

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusBehaviors), new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));


        public static bool GetIsFocused(UIElement element)
        {
            return (bool)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(UIElement element, bool value)
        {
            element.SetValue(IsFocusedProperty, value);
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement uie = (UIElement)d;
            // Setting false does nothing, and because the callback fires only on a change, a
            // second focus needs the value reset to false first.
            if ((bool)e.NewValue)
            {
                uie.Focus();
            }
        }

        #endregion
    }
}
