using System.Windows;
using System.Windows.Controls;

namespace MITEZA.UIHelper
{
    /// <summary>
    /// Attached behaviors for single elements. ToolTipFocusedElement shows the element's tool tip while it
    /// has keyboard focus, so that keyboard users see it as mouse users do.
    /// </summary>
    public static class ElementBehavior
    {
        public static readonly DependencyProperty ToolTipFocusedElementProperty =
            DependencyProperty.RegisterAttached("ToolTipFocusedElement", typeof(bool), typeof(ElementBehavior), new UIPropertyMetadata(false, OnToolTipFocusedElementChanged));

        public static bool GetToolTipFocusedElement(UIElement element)
        {
            return (bool)element.GetValue(ToolTipFocusedElementProperty);
        }

        public static void SetToolTipFocusedElement(UIElement element, bool value)
        {
            element.SetValue(ToolTipFocusedElementProperty, value);
        }

        private static void OnToolTipFocusedElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null)
                return;

            if ((bool)e.NewValue)
            {
                element.GotKeyboardFocus += element_GotKeyboardFocus;
                element.LostKeyboardFocus += element_LostKeyboardFocus;
            }
            else
            {
                element.GotKeyboardFocus -= element_GotKeyboardFocus;
                element.LostKeyboardFocus -= element_LostKeyboardFocus;
            }
        }

        private static void element_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            SetToolTipOpen((FrameworkElement)sender, true);
        }

        private static void element_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            SetToolTipOpen((FrameworkElement)sender, false);
        }

        private static void SetToolTipOpen(FrameworkElement element, bool isOpen)
        {
            ToolTip toolTip = element.ToolTip as ToolTip;
            if (toolTip == null)
            {
                if (element.ToolTip == null || !isOpen)
                    return;

                // A plain tool tip value (text) is wrapped once so that it can be opened here.
                toolTip = new ToolTip { Content = element.ToolTip };
                element.ToolTip = toolTip;
            }

            toolTip.PlacementTarget = element;
            toolTip.IsOpen = isOpen;
        }
    }
}
