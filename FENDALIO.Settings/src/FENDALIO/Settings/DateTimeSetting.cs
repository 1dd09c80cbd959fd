/*
 * Keeps a date and time as a tick count in LongValue and stores the ticks as decimal text; Value
 * rebuilds a DateTime from the ticks, so its Kind is not kept.
 */
using System;

namespace FENDALIO.Settings
{
    [Serializable]
    public class DateTimeSetting : BaseOfficeSettingValue
    {
        #region Public Properties
        public DateTime Value
        {
            get => new DateTime(this.LongValue);
            set => this.LongValue = value.Ticks;
        }

        public long LongValue { get; set; }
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
        /// Only a DateTime or a boxed long is accepted, and any other type, a string included,
        /// throws ArgumentException; the stored tick text is read by SetInitialValue instead.
        /// </summary>
        protected override void ChangeValue(object newValue)
        {
            if (newValue is DateTime)
            {
                DateTime dateTimeValue = (DateTime)newValue;
                this.Value = dateTimeValue;
            }
            else if (newValue is long)
            {
                long ticks = (long)newValue;
                this.LongValue = ticks;
            }
            else
            {
                throw new ArgumentException(MITEZA.Localization.ResourceStrings.Settings_ArgumentMustBeDateTime, MITEZA.Localization.ResourceStrings.Settings_NewValue);
            }
        }

        protected override string GetStringValue()
        {
            return this.LongValue.ToString();
        }

        /// <summary>
        /// long.Parse throws FormatException on empty text, so a raw value of "" fails here.
        /// </summary>
        protected override void SetInitialValue(string initialValue)
        {
            this.LongValue = long.Parse(initialValue);
        }
        #endregion Abstract Methods
        #endregion Methods
    }
}
