/*
 * Converts between a cell reference bound in WPF and its text. Convert shows an ICellReference
 * through its ToString, and ConvertBack parses text with the ICellReferenceProvider taken from the
 * service locator. When RelativeToReference is set, it is assigned onto the reference in both
 * directions before it is shown or returned.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using FENDALIO.OfficeWrappers;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormula.UI.Windows.Converters
{
    /// <summary>
    /// FrameworkElement supplies the DependencyObject base that RelativeToReference needs to be a
    /// dependency property and accept its own binding.
    /// </summary>
    public class CellReferenceConverter : FrameworkElement, IValueConverter
    {
        /// <summary>
        /// Identifies the <see cref="RelativeToReference"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RelativeToReferenceProperty =
            DependencyProperty.Register("RelativeToReference", typeof(ICellReference), typeof (CellReferenceConverter));

        public ICellReference RelativeToReference {
            get { return (ICellReference) GetValue(RelativeToReferenceProperty); }
            set { SetValue(RelativeToReferenceProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value == null) {
                return string.Empty;
            }

            var r = (ICellReference) value;
            if (RelativeToReference != null) {
                r.RelativeToReference = RelativeToReference;
            }
            return r.ToString();
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
            var s = (string) value;
            ICellReference r = null;
            var provider = ServiceLocator.Current.GetInstance<ICellReferenceProvider>();
            if (provider.TryParse(s, out r)) {
                if (RelativeToReference != null) {
                    r.RelativeToReference = RelativeToReference;
                }
                return r;
            }
            // If parsing fails on blank or whitespace-only text, null is written to the source.
            // Any other text that cannot be parsed returns Binding.DoNothing, so the source keeps
            // its old value.
            return string.IsNullOrWhiteSpace(s) ? null : Binding.DoNothing;
        }
    }
}
