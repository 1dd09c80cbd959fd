/*
 * Wraps one int setting, which is stored as its decimal text and parsed back on load.
 */
using System;
using System.Diagnostics;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Strongly typed class to wrap up integer values stored in the Excel
    /// Add-In settings database.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Value}", Name="{SettingId}")]
    public class IntegerSetting : BaseOfficeSettingValue
    {
        public int Value { get; set; }

        public override object GetValue()
        {
            return Value;
        }

        protected override void ChangeValue(object newValue)
        {
            // Only a boxed int passes. A long, a short or a numeric string throws, even for a
            // value such as 5L.
            if (newValue is int)
            {
                Value = (int)newValue;
            }
            else
            {
                throw new ArgumentException(@"Argument must be an integer.", "newValue");
            }
        }

        protected override string GetStringValue()
        {
            return Value.ToString();
        }

        protected override void SetInitialValue(string initialValue)
        {
            // int.Parse throws on null, empty or non-numeric text and on overflow, for example
            // "3000000000".
            Value = int.Parse(initialValue);
        }
    }
}
