/*
 * Declares two string attached properties, each defaulting to an empty string, for the symbols an
 * expander shows when collapsed and when expanded. This class only stores and returns those
 * values; nothing here reads them to change any display.
 */
using System.Windows;

namespace MITEZA.OfficeUi.Behaviors
{
    public static class ExpanderBehavior
    {
        /// <summary>
        /// Registered as attached properties on a static class, so any DependencyObject can carry
        /// them. The getters cast to string, which matches the registered type.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedSymbolProperty =
            DependencyProperty.RegisterAttached("IsCollapsedSymbol", typeof(string), typeof(ExpanderBehavior), new PropertyMetadata(""));

        public static readonly DependencyProperty IsExpandedSymbolProperty =
                 DependencyProperty.RegisterAttached("IsExpandedSymbol", typeof(string), typeof(ExpanderBehavior), new PropertyMetadata(""));

        public static string GetIsCollapsedSymbol(DependencyObject obj)
        {
            return (string)obj.GetValue(IsCollapsedSymbolProperty);
        }

        public static void SetIsCollapsedSymbol(DependencyObject obj, string value)
        {
            obj.SetValue(IsCollapsedSymbolProperty, value);
        }

        public static string GetIsExpandedSymbol(DependencyObject obj)
        {
            return (string)obj.GetValue(IsExpandedSymbolProperty);
        }

        public static void SetIsExpandedSymbol(DependencyObject obj, string value)
        {
            obj.SetValue(IsExpandedSymbolProperty, value);
        }
    }
}
