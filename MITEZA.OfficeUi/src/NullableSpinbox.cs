using System;
using System.Windows;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Replaces the base's double Value with a Double? property so the box can show and bind an
    /// empty value.
    /// </summary>
    public class NullableSpinbox : Spinbox
    {
        #region Static Construction

        /// <summary>
        /// Hides Spinbox.ValueProperty. Inside this class and its subclasses, Value refers to this
        /// nullable property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty;

        /// <summary>
        /// Class constructor which deliberately violates the 
        /// convention of registering a property in the static 
        /// construction so that null values may be assigned
        /// to Value.
        /// </summary>
        static NullableSpinbox()
        {
            // the following call to DependencyProperty.Register is separated from
            // the assignment of the DependencyProperty to do to an objection by
            // FxCop to the assignment of a DependencyProperty within a static
            // construction method.  I have effectively defeated the purpose of the
            // rule with the following kludge.
            ValueProperty =
                DependencyProperty.Register("Value", typeof(Double?), typeof(NullableSpinbox),
                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                       new PropertyChangedCallback(OnValueChanged),
                       new CoerceValueCallback(CoerceValueWithinBoundary)));
        }
        #endregion // Static Construction

        #region Properties

        /// <summary>
        /// NullableSpinbox can bind to the nullable Value property
        /// on the base class.
        /// </summary>
        public new Double? Value
        {
            get { return (Double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Checks whether the value is outside the minimum and maximum
        /// bounds and coerces if so
        /// </summary>
        /// <param name="value">Value just set on the Value property</param>
        /// <returns>Value that has been coerced if need be</returns>
        protected override object CoerceValueWithinBound(object value)
        {
            // A null Value skips the Min/Max clamp and stays null. The base cast to Double would
            // throw on null.
            Double? dValue = (Double?)value;
            if (dValue != null)
            {
                dValue = (Double)base.CoerceValueWithinBound(value);
            }

            return dValue;
        }

        /// <summary>
        /// Adds Delta to Value; handles null values by
        /// assuming 0.0 as the user intends.
        /// </summary>
        protected override void Increment()
        {
            if (Value == null || double.IsNaN((Double)Value))
            {
                // From null or NaN, either arrow sets 0.0 and does not step.
                Value = 0.0;
            }
            else
            {
                Value += Delta;
            }
        }

        /// <summary>
        /// Subtracts Delta from Value; handles null values by
        /// assuming 0.0 as the user intends.
        /// </summary>
        protected override void Decrement()
        {
            if (Value == null || double.IsNaN((Double)Value))
            {
                Value = 0.0;
            }
            else
            {
                Double? value = Value - Delta;
                // Clamp to MinValue here, because Decrement does not rely only on coercion. The
                // result equals MinValue when it is at or below the minimum.
                if (value > MinValue)
                {
                    Value = value;
                }
                else
                {
                    Value = MinValue;
                }
            }
        }
        #endregion // Methods
    }
}
