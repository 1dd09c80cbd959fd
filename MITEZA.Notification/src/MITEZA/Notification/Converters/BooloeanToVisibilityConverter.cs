using System;
using System.Windows;
using System.Windows.Data;

namespace MITEZA.Notification.Converters
{
    /// <summary>
    /// Converter for converting Boolean field to visibility
    /// </summary>
    public class BooloeanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// A public parameterless constructor lets XAML create the converter as a resource and set
        /// Collapse on it.
        /// </summary>
        public BooloeanToVisibilityConverter()
        {

        }
        /// <summary>
        /// Chooses what false maps to: Collapsed frees the layout space, while Hidden keeps the
        /// space reserved.
        /// </summary>
        public bool Collapse { get; set; } //true to collapse it

        #region IValueConverter Members

        /// <summary>
        /// Convert method
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast assumes a bool; a null or non-bool value throws instead of falling back to
            // a visibility.
            if ((bool)value == true) return Visibility.Visible;
            else if (Collapse == true) return Visibility.Collapsed;
            else return Visibility.Hidden;
        }

        /// <summary>
        /// convert back method
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType,
                    object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visible maps back to true, so both Hidden and Collapsed read back as false
            // whatever Collapse is set to.
            if ((Visibility)value == Visibility.Visible) return true;
            else return false;

        }
        #endregion
    }

}
