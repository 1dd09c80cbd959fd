/*
 * Wraps one DateTime setting. A change accepts only a DateTime, and the value is stored as fixed
 * "yyyy-MM-dd HH:mm:ss" text and parsed back on load.
 */
using System;
using System.Diagnostics;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Strongly typed class to wrap up DateTime values stored in the Excel
    /// Add-In settings database.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Value}", Name="{SettingId}")]
    public class DateTimeSetting : BaseOfficeSettingValue
    {
        public DateTime Value { get; set; }

        public override object GetValue()
        {
            return Value;
        }

        protected override void ChangeValue(object newValue)
        {
            if (newValue is DateTime)
            {
                Value = (DateTime)newValue;
            }
            else
            {
                throw new ArgumentException(@"Argument must be a DateTime", "newValue");
            }
        }

        protected override string GetStringValue()
        {
            // Seconds are the finest unit written, so a time of 12:00:00.750 reloads as 12:00:00.
            return Value.ToString("yyyy-MM-dd HH:mm:ss");
        }

        protected override void SetInitialValue(string initialValue)
        {
            // DateTime.Parse follows the current culture and throws on null or unrecognised text.
            Value = DateTime.Parse(initialValue);
        }
    }
}
