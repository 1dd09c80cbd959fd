/*
 * Holds a floating-point setting, written as round-trip text in the invariant culture and read
 * back with a fallback to the current culture.
 */
using System;
using System.Globalization;

namespace FENDALIO.Settings
{
    [Serializable]
    public class DoubleSetting : BaseOfficeSettingValue
    {
        #region Public Properties
        public double Value { get; set; }
        #endregion Public Properties

        #region Methods

        #region Helpers
        protected override string GetStringValue()
        {
            // Written with the invariant culture so the stored value reads the same on every machine;
            // values stored earlier in the current culture are still accepted by ParseDouble.
            return this.Value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Tries the invariant culture first and then the current one. Under a German culture,
        /// "1,5" fails the first try because NumberStyles.Float allows no comma, and Double.Parse
        /// then returns 1.5; text that neither reads throws FormatException.
        /// </summary>
        private static double ParseDouble(string text)
        {
            double result;
            if (Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return Double.Parse(text);
        }

        public override object GetValue()
        {
            return this.Value;
        }
        #endregion Helpers

        #region Abstract Methods

        /// <summary>
        /// Accepts a double or text; any other type, an int included, throws a plain Exception
        /// rather than ArgumentException.
        /// </summary>
        protected override void ChangeValue(object newValue)
        {
            if (newValue is double)
            {
                double doubleValue = (double)newValue;
                Value = doubleValue;
            }
            else if (newValue is string)
            {
                this.Value = ParseDouble(newValue.ToString());
            }
            else
            {
                throw new Exception(MITEZA.Localization.ResourceStrings.Settings_CantParseAsDouble);
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
            this.Value = ParseDouble(initialValue);
        }
        #endregion Abstract Methods
        /// <summary>
        /// Uses the current culture, so the shown text can differ from the stored invariant text,
        /// for example "1,5" shown while "1.5" is stored.
        /// </summary>
        protected override string GetDescriptionValue()
        {
            return this.Value.ToString();
        }

        #endregion Methods
    }
}
