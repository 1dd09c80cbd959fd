/*
 * Holds a list of strings: a single raw string becomes a one-item list, while several raw rows
 * given to CreateSetting together reach SetInitialValues as one list.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    [Serializable]
    public class ListOfStringSetting : BaseOfficeListSettingValue
    {
        #region Public Properties
        public List<string> Value { get; set; }
        #endregion Public Properties

        #region Methods

        #region Helpers

        protected override List<string> GetStringValues()
        {
            return this.Value;
        }

        public override object GetValue()
        {
            return this.Value;
        }
        #endregion Helpers

        #region Abstract Methods

        /// <summary>
        /// A list passed in is stored as the same instance, so later changes to the caller's list
        /// show in this setting.
        /// </summary>
        protected override void ChangeValue(object newValue)
        {
            if (newValue is List<string>)
            {
                this.Value = newValue as List<string>;
            }
            else if (newValue is string)
            {
                this.Value = this.GetListFromString(newValue as string);
            }
            else
            {
                throw new ArgumentException(MITEZA.Localization.ResourceStrings.Settings_ArgumentMustBeList, MITEZA.Localization.ResourceStrings.Settings_NewValue);
            }
        }

        /// <summary>
        /// Value is set first so that SetInitialValues receives the one-item list built from the
        /// raw text.
        /// </summary>
        protected override void SetInitialValue(string initialValue)
        {
            this.Value = this.GetListFromString(initialValue);
            SetInitialValues(Value);
        }

        /// <summary>
        /// Null or empty text gives an empty list, not a list holding one empty string.
        /// </summary>
        private List<string> GetListFromString(string newValue)
        {
            List<string> returnValue = new List<string>();
            string value = newValue;
            if (!String.IsNullOrEmpty(value))
            {
                returnValue.Add(value);
            }

            return returnValue;
        }
        #endregion Abstract Methods
        #endregion Methods
    }
}
