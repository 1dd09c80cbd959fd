/*
 * Shows a ListViewItem's 1-based row number as text, taken from its owning ListView's
 * ItemContainerGenerator.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace MITEZA.StylesAndCyclesUi.Resources.Converters
{
    public class ListViewItemIndexConverter : IValueConverter
    {
        public object Convert(object value, Type TargetType, object parameter, CultureInfo culture)
        {
            var item = (ListViewItem)value;
            var calculatedIndex = ItemsControl.ItemsControlFromItemContainer(item) as ListView;
            // Adding 1 turns the 0-based index into a display number, so the third row shows "3".
            // An item with no owning ListView leaves calculatedIndex null, and this line throws.
            var calculatedIndexOne = calculatedIndex.ItemContainerGenerator.IndexFromContainer(item) + 1;
            return calculatedIndexOne.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
