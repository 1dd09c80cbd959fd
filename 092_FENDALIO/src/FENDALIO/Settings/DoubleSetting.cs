using System;

namespace FENDALIO.Settings
{
    /// <summary>
    /// This type has no case in the CreateSetting switch, so it is only created directly.
    /// </summary>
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
            // ToString and Double.Parse both use the current culture, so "1,5" and "1.5" are read
            // differently depending on the machine.
            return this.Value.ToString();
        }

        public override object GetValue()
        {
            return this.Value;
        }
        #endregion Helpers

        #region Abstract Methods

        protected override void ChangeValue(object newValue)
        {
            if (newValue is double)
            {
                double doubleValue = (double)newValue;
                Value = doubleValue;
            }
            else if (newValue is string)
            {
                this.Value = Double.Parse(newValue.ToString());
            }
            else
            {
                throw new Exception(MITEZA.Localization.ResourceStrings.Settings_CantParseAsDouble);
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
            this.Value = Double.Parse(initialValue);
        }
        #endregion Abstract Methods
        protected override string GetDescriptionValue()
        {
            return this.Value.ToString();
        }

        #endregion Methods
    }
}
