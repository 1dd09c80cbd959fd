/*
 * Holds a whole-number setting, parsed from stored text with int.Parse and written back with
 * ToString.
 */
using System;

namespace FENDALIO.Settings
{
    [Serializable]
    public class IntegerSetting : BaseOfficeSettingValue
    {
        #region Public Properties
        public int Value { get; set; }
        #endregion Public Properties

        #region Methods

        #region Helpers

        public override object GetValue()
        {
            return this.Value;
        }
        #endregion Helpers

        #region Abstract Methods

        /// <summary>
        /// Only a boxed int is accepted, so text, a long or a double passed to SetValue throws
        /// ArgumentException; stored text goes through SetInitialValue instead.
        /// </summary>
        protected override void ChangeValue(object newValue)
        {
            if (newValue is int)
            {
                int intValue = (int)newValue;
                this.Value = intValue;
            }
            else
            {
                throw new ArgumentException(MITEZA.Localization.ResourceStrings.Settings_ArgumentMustBeInteger, MITEZA.Localization.ResourceStrings.Settings_NewValue);
            }
        }

        protected override string GetStringValue()
        {
            return this.Value.ToString();
        }

        /// <summary>
        /// Empty text throws FormatException, and a number beyond the int range, such as
        /// "3000000000", throws OverflowException.
        /// </summary>
        protected override void SetInitialValue(string initialValue)
        {
            this.Value = int.Parse(initialValue);
        }
        #endregion Abstract Methods
        #endregion Methods
    }
}
