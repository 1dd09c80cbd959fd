/*
 * Turns a CorporateColorViewModel bound in XAML into a WPF SolidColorBrush from its A, R, G and B
 * channels; conversion runs one way only.
 */
using System;
using System.Drawing;
using System.Windows.Data;
using System.Windows.Media;
using FENDALIO.Utilities;
using MITEZA.WordDocumentToolsUi.TextTab;

namespace MITEZA.WordDocumentToolsUi.Converters
{
    public class ColorToSolidColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush result = null;
            // Any other value type, or null, leaves result null, so the binding gets no brush.
            CorporateColorViewModel color = value as CorporateColorViewModel;
            if (color != null)
            {
                // System.Windows.Media.Color is spelled out because System.Drawing, also imported,
                // has its own Color type.
                result = new SolidColorBrush(new System.Windows.Media.Color { A = (byte)color.A, R = (byte)color.R, G = (byte)color.G, B = (byte)color.B });
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
