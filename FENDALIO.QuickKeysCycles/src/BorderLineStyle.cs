/*
 * Defines one Excel border line, a pairing of line style and weight, and a shared fixed catalogue
 * of fourteen such pairings that is built lazily on first access. Instances raise PropertyChanged
 * when either part is set through its property. Equality compares style and weight, except that
 * any two lines whose style is xlLineStyleNone count as equal whatever their weight. The == and !=
 * operators route through object.Equals, so null handling and the typed comparison both end up in
 * the Equals overloads below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.QuickKeysCycles
{
    public class BorderLineStyle : INotifyPropertyChanged, IEquatable<BorderLineStyle>
    {
        /// <summary>
        /// Null until BorderStylesList is first read.
        /// </summary>
        private static List<BorderLineStyle> _borderStylesList;
        private ExcelLineStyle _lineStyle;
        private ExcelBorderWeight _lineWeight;

        private static List<BorderLineStyle> FormViewModels()
        {
            // The order here is the order callers see when they read the list by index.
            var result = new List<BorderLineStyle>
            {
                Create(ExcelLineStyle.xlLineStyleNone, ExcelBorderWeight.xlMedium),
                Create(ExcelLineStyle.xlContinuous, ExcelBorderWeight.xlHairline),
                Create(ExcelLineStyle.xlDot, ExcelBorderWeight.xlThin),
                Create(ExcelLineStyle.xlDashDotDot, ExcelBorderWeight.xlThin),
                Create(ExcelLineStyle.xlDashDot, ExcelBorderWeight.xlThin),
                Create(ExcelLineStyle.xlDash, ExcelBorderWeight.xlThin),
                Create(ExcelLineStyle.xlContinuous, ExcelBorderWeight.xlThin),
                Create(ExcelLineStyle.xlDashDotDot, ExcelBorderWeight.xlMedium),
                Create(ExcelLineStyle.xlSlantDashDot, ExcelBorderWeight.xlMedium),
                Create(ExcelLineStyle.xlDashDot, ExcelBorderWeight.xlMedium),
                Create(ExcelLineStyle.xlDash, ExcelBorderWeight.xlMedium),
                Create(ExcelLineStyle.xlContinuous, ExcelBorderWeight.xlMedium),
                Create(ExcelLineStyle.xlContinuous, ExcelBorderWeight.xlThick),
                Create(ExcelLineStyle.xlDouble, ExcelBorderWeight.xlThick),
            };
            return result;
        }

        public static List<BorderLineStyle> BorderStylesList
        {
            // The first read builds the list, and every later read returns that same list with the
            // same instances.
            get { return _borderStylesList ?? (_borderStylesList = FormViewModels()); }
        }
        public ExcelLineStyle LineStyle
        {
            get { return _lineStyle; }
            set
            {
                _lineStyle = value;
                // Raised on every assignment, even when the new value matches the old one.
                OnPropertyChanged(nameof(LineStyle));
            }
        }

        public ExcelBorderWeight LineWeight
        {
            get { return _lineWeight; }
            set
            {
                _lineWeight = value;
                OnPropertyChanged(nameof(LineWeight));
            }
        }


        public static BorderLineStyle Create(ExcelLineStyle style, ExcelBorderWeight weight)
        {
            // Create sets the backing fields directly, so building an instance raises no
            // PropertyChanged.
            return new BorderLineStyle
            {
                _lineStyle = style,
                _lineWeight = weight
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot make the call fail.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a base instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((BorderLineStyle)obj);
        }

        public bool Equals(BorderLineStyle other)
        {
            // This uses the overloaded ==, which goes through static object.Equals; a null other
            // hits the reference check there and does not recurse back into this method.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // For example, (xlLineStyleNone, xlMedium) equals (xlLineStyleNone, xlThin), because
            // weight is ignored when both sides have no line.
            if (_lineStyle == ExcelLineStyle.xlLineStyleNone && other.LineStyle == ExcelLineStyle.xlLineStyleNone)
                return true;
            return
                _lineStyle.Equals(other._lineStyle) &&
                _lineWeight.Equals(other._lineWeight);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap on overflow instead of throwing.
            unchecked
            {
                var hash = (int) _lineStyle;
                return (hash * 397) ^ (int) _lineWeight;
            }
        }

        public static bool operator ==(BorderLineStyle left, BorderLineStyle right)
        {
            // Static object.Equals returns true when both sides are null and false when only one
            // is; otherwise it calls the virtual Equals(object) above.
            return Equals(left, right);
        }

        public static bool operator !=(BorderLineStyle left, BorderLineStyle right)
        {
            return !Equals(left, right);
        }
    }
}
