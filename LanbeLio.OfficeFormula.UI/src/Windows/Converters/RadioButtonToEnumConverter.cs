/*
 * Binds a radio button's IsChecked to a shared value. The button is checked when the value equals
 * its parameter. Unchecking writes nothing back, so only the newly checked button sets the value.
 * The value passed to Convert must not be null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LanbeLio.OfficeFormula.UI.Windows.Converters
{
    public class RadioButtonToEnumConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value.Equals(false)) {
                return Binding.DoNothing;
            } else {
                return parameter;
            }
        }

        #endregion               
    }
}
