/*
 * Attached WPF properties let XAML mark an element with a sort direction, the property path it
 * sorts on, and the path that is currently sorted. Each property is read and written through a
 * static Get/Set pair on UIElement. The metadata holds only a default value and no change
 * callback, so setting a value just stores it, and whoever reads the values does the sorting.
 * SortAscending defaults to true, and both paths default to an empty string.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Commands;
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.OfficeToolsManagerUi.Behaviors
{
    internal class SortBehavior
    {
        /// <summary>
        /// Registered as attached, so any element can carry it. XAML finds it through the
        /// GetSortAscending/SetSortAscending pair, whose names must match the registered name
        /// "SortAscending".
        /// </summary>
        public static readonly DependencyProperty SortAscendingProperty =
            DependencyProperty.RegisterAttached("SortAscending", typeof(bool), typeof(SortBehavior),
                new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty SortedPropertyPathProperty =
            DependencyProperty.RegisterAttached("SortedPropertyPath", typeof(string), typeof(SortBehavior),
                new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty CurrentSortedPropertyPathProperty =
            DependencyProperty.RegisterAttached("CurrentSortedPropertyPath", typeof(string), typeof(SortBehavior),
                new FrameworkPropertyMetadata(""));

        public static void SetSortAscending(UIElement element, bool value)
        {
            element.SetValue(SortAscendingProperty, value);
        }

        public static bool GetSortAscending(UIElement element)
        {
            return (bool)element.GetValue(SortAscendingProperty);
        }

        public static void SetSortedPropertyPath(UIElement element, string value)
        {
            element.SetValue(SortedPropertyPathProperty, value);
        }

        public static string GetSortedPropertyPath(UIElement element)
        {
            return (string)element.GetValue(SortedPropertyPathProperty);
        }

        public static void SetCurrentSortedPropertyPath(UIElement element, string value)
        {
            element.SetValue(CurrentSortedPropertyPathProperty, value);
        }

        public static string GetCurrentSortedPropertyPath(UIElement element)
        {
            return (string)element.GetValue(CurrentSortedPropertyPathProperty);
        }
    }
}
