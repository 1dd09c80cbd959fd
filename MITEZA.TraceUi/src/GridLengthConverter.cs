/*
 * Converts a boxed double to a pixel GridLength for bindings, and converts a GridLength back to
 * its numeric Value.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace MITEZA.TraceUi
{
    public class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var d = (double) value;
            return new GridLength(d);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unit type is dropped, so a star length of 2 converts back to 2.0.
            return ((GridLength) value).Value;
        }
    }
}
