/*
 * Converters for line-style previews in XAML bindings. All of them are one-way, since each
 * ConvertBack throws NotSupportedException. SlantnessConverter returns a new SkewTransform on
 * every call: it tilts only the slanted dash-dot style and gives an identity transform for
 * anything else. LineDashConverter passes a caption string to LineStyleParser.GetLineDash to get
 * the dash pattern.
 */
using MITEZA.StylesAndCyclesUi.Shared;
using System;
using System.Globalization;
using System.Windows.Data;

namespace MITEZA.StylesAndCyclesUi.Resources.Converters
{
    internal class SlantnessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The input may be a caption string or a LineStyle value; any other type, including
            // null, falls to the default case.
            switch (value)
            {
                case string lineStyleCaption:
                    switch (lineStyleCaption)
                    {
                        case "SlantDashDot":
                            var param = false;
                            var stringParam = parameter as string;
                            if (stringParam != null)
                            {
                                // Only the exact string "True" selects the horizontal skew;
                                // "true", a non-string parameter or no parameter all give the
                                // vertical skew.
                                param = stringParam == "True";
                            }
                            if (param == false)
                            {
                                // SkewTransform takes (angleX, angleY), so this tilts the dashes
                                // along Y by -45 degrees.
                                return new System.Windows.Media.SkewTransform(0, -45);
                            }
                            else
                            {
                                return new System.Windows.Media.SkewTransform(-45, 0);
                            }
                        default:
                            return new System.Windows.Media.SkewTransform();
                    }
                case LineStyle lineStyle:
                    switch (lineStyle)
                    {
                        case LineStyle.SlantDashDotMedium:
                            // The enum path has no parameter switch and always uses the horizontal
                            // skew.
                            return new System.Windows.Media.SkewTransform(-45, 0);
                        default:
                            return new System.Windows.Media.SkewTransform();
                    }
                default:
                    return new System.Windows.Media.SkewTransform();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    internal class LineDashConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a string or null; any other type makes the cast throw
            // InvalidCastException.
            return LineStyleParser.GetLineDash((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
