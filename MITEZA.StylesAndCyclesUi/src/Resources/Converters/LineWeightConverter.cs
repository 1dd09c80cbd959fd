/*
 * Maps a border weight caption to a preview stroke thickness: Hairline 1, Thin 2, Medium 3, Thick
 * 4.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace MITEZA.StylesAndCyclesUi.Resources.Converters
{
    public class LineWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and unknown captions reach the default case and get 2.0, the same as Thin; a
            // non-string value makes the cast throw.
            switch ((string)value)
            {
                case "Hairline":
                    return 1.0;
                case "Thin":
                    return 2.0;
                case "Medium":
                    return 3.0;
                case "Thick":
                    return 4.0;
                default:
                    return 2.0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
