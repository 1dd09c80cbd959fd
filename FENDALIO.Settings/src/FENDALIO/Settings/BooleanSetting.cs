/*
 * Holds an on/off setting as a bool, read from stored text with Boolean.Parse and written back as
 * "True" or "False"; the description shows a localized yes or no instead.
 */
using System;

namespace FENDALIO.Settings
{
    [Serializable]
    public class BooleanSetting : BaseOfficeSettingValue
    {
        #region Public Properties
        public bool Value { get; set; }
        #endregion Public Properties

        #region Methods

        #region Helpers
        /// <summary>
        /// The base dirty check ignores case, so an original "true" against this "True" does not
        /// count as a change.
        /// </summary>
        protected override string GetStringValue()
        {
            return this.Value.ToString();
        }

        public override object GetValue()
        {
            return this.Value;
        }
        #endregion Helpers

        #region Abstract Methods
        /// <summary>
        /// Accepts a bool or its text, and Boolean.Parse ignores case, so "true" and "FALSE" both
        /// work; an empty raw value, such as the one CreateSetting makes from a null initial value,
        /// throws FormatException.
        /// </summary>
        protected override void ChangeValue(object newValue)
        {
            if(newValue is bool)
            {
                this.Value = (bool)newValue;
            }
            else if(newValue is string)
            {
                this.Value = Boolean.Parse(newValue.ToString());
            }
            else
            {
                throw new ArgumentException(MITEZA.Localization.ResourceStrings.Settings_ArgumentMustBeBoolean, MITEZA.Localization.ResourceStrings.Settings_NewValue);
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
            this.ChangeValue(initialValue);
        }
        #endregion Abstract Methods
        
        protected override string GetDescriptionValue()
        {
            return this.Value ? MITEZA.Localization.ResourceStrings.Excel_ShortCutKeys_YesButtonText : MITEZA.Localization.ResourceStrings.Excel_ShortCutKeys_NoButtonText;
        }

        #endregion Methods
    }
}
