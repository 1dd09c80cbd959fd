/*
 * Scales a font size string by 4/3 and rounds it, so "12" gives 16 and "10" gives 13 (13.33
 * rounded).
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MITEZA.StylesAndCyclesUi.Resources.Converters
{
    public class TextHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double fontSize;
            if (double.TryParse((string)value, out fontSize))
            {
                return Math.Round(fontSize / 3 * 4);
            }

            // Text that doesn't parse, such as "Auto", comes back unchanged as the original
            // object.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
