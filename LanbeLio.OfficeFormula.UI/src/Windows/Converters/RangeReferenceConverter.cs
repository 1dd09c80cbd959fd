/*
 * Works like CellReferenceConverter but for ranges. Convert shows the reference through
 * RelativeAddressToString(false), and ConvertBack parses with the IRangeReferenceProvider taken
 * from the service locator. When RelativeToReference is set, it is assigned onto the reference
 * before display or return.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using FENDALIO.OfficeWrappers;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormula.UI.Windows.Converters {
    public class RangeReferenceConverter : FrameworkElement, IValueConverter {

        /// <summary>
        /// Identifies the <see cref="RelativeToReference"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RelativeToReferenceProperty =
            DependencyProperty.Register("RelativeToReference", typeof(ICellReference), typeof(RangeReferenceConverter));

        public ICellReference RelativeToReference {
            get { return (ICellReference) GetValue(RelativeToReferenceProperty); }
            set { SetValue(RelativeToReferenceProperty, value); }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value == null) {
                return string.Empty;
            }

            var r = (ICellReference)value;
            if (RelativeToReference != null) {
                r.RelativeToReference = RelativeToReference;
            }
            return r.RelativeAddressToString(false);
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
            var s = (string) value;
            ICellReference r = null;
            var provider = ServiceLocator.Current.GetInstance<IRangeReferenceProvider>();
            if (provider.TryParse(s, out r)) {
                if (RelativeToReference != null) {
                    r.RelativeToReference = RelativeToReference;
                }
                return r;
            }
            // If parsing fails on null or empty text, the converter returns r as TryParse left it.
            // Any other text that cannot be parsed, including whitespace-only text, returns
            // Binding.DoNothing, so the source keeps its old value.
            return string.IsNullOrEmpty(s) ? r : Binding.DoNothing;
        }

        #endregion
    }
}
