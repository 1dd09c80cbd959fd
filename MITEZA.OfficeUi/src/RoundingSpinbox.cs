using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Spinbox that displays a null-substitute-value when Value is null
    /// and performs rounding of Value prior to incrementing/decrementing
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncreaseButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DecreaseButton", Type = typeof(ButtonBase))]
    [StyleTypedProperty(Property = "InputControlStyle", StyleTargetType = typeof(Control))]
    [StyleTypedProperty(Property = "IncreaseControlStyle", StyleTargetType = typeof(Control))]
    public class RoundingSpinbox : NullableSpinbox
    {
        /// <summary>
        /// Registered without metadata, so the default is 0.0 and there is no coercion or change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty NullSubstituteValueProperty = DependencyProperty.Register("NullSubstituteValue", typeof(Double), typeof(RoundingSpinbox));

        #region Properties

        /// <summary>
        /// User definable null substitute (defaults to 0.0)
        /// In the event that Value is null, the increment/decrement
        /// calculation relies upon NullSubstituteValue to get an initial
        /// Value to work with before applying Delta.
        /// </summary>
        public double NullSubstituteValue
        {
            get { return (Double)GetValue(NullSubstituteValueProperty); }
            set { SetValue(NullSubstituteValueProperty, value); }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Rounds Value to nearest multiple of Delta and then adds Delta
        /// </summary>
        protected override void Increment()
        {
            // A null or NaN Value is replaced by NullSubstituteValue without adding Delta, so the
            // first step only shows the substitute.
            if (Value == null || double.IsNaN((Double)Value))
            {
                Value = NullSubstituteValue;
            }
            else
            {
                // Round down to a multiple of Delta before stepping. With Delta 0.5 and Value 1.3,
                // 1.3/0.5 = 2.6, floor gives 2, so 1.0 and then 1.5.
                Value = RoundToTheNearestMultipleOfDelta((Double)Value);
                Value += Delta;
            }
        }

        /// <summary>
        /// Tests whether Value falls on a multiple of Delta and
        /// rounds if not, otherwise performs subtraction
        /// </summary>
        protected override void Decrement()
        {
            if (Value == null || double.IsNaN((Double)Value))
            {
                Value = NullSubstituteValue;
            }
            else
            {
                // An off-grid value snaps down to the grid and does not subtract, so with Delta
                // 0.5, 1.3 becomes 1.0 and a second press gives 0.5.
                if (NeedsToBeRounded((Double)Value))
                {
                    Value = RoundToTheNearestMultipleOfDelta((Double)Value);
                }
                else
                {
                    Value -= Delta;
                }
            }
        }

        /// <summary>
        /// Rounds specified value to nearest multiple of Delta
        /// Note:  3 decimal places of resolution during calculation
        /// </summary>
        /// <param name="value">Value to be rounded up/down</param>
        /// <returns>Rounded value</returns>
        private double RoundToTheNearestMultipleOfDelta(double value)
        {
            const int digitsOfPrecision = 3;    // 3 decimal places of resolution
            // Rounding the quotient to 3 decimals before Floor absorbs float error. 0.3/0.1 is
            // 2.9999999999999996, which rounds to 3.0 and stays at 3 instead of dropping to 2.
            return Math.Floor(Math.Round(value / Delta, digitsOfPrecision)) * Delta;
        }

        /// <summary>
        /// Determines whether specified value needs rounding
        /// </summary>
        /// <param name="value">Value to test</param>
        /// <returns>True if roundnig needed; otherwise false</returns>
        private bool NeedsToBeRounded(double value)
        {
            // False if within .0001 vicinity of multiple of Delta, true otherwise
            return (Math.Abs(Math.IEEERemainder(value, Delta)) > 0.0001f);
        }
        #endregion // Methods
    }
}
