using System;
using System.Globalization;
using System.Windows.Data;

namespace MITEZA.ScenariosUi
{
    /// <summary>
    /// Passes the bound values on as one object array, in binding order (the delete command takes
    /// the owning view, then the scenario).
    /// </summary>
    public class ValuesToArrayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
