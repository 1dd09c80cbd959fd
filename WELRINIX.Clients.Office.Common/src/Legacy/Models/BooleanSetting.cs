/*
 * Holds one true/false setting and converts it between a bool and the stored text "1" or "0". The
 * overrides supply BaseOfficeSettingValue with the type-specific steps: reading the value,
 * accepting a change, producing the stored text and loading it.
 */
using System;
using System.Diagnostics;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Class to wrap up bools stored in the Excel database to be used for our
    /// Add-In settings.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Value}", Name = "{SettingId}")]
    public class BooleanSetting : BaseOfficeSettingValue
    {
        public bool Value { get; set; }

        public override object GetValue()
        {
            return Value;
        }

        protected override void ChangeValue(object newValue)
        {
            int val;

            // A boxed int maps 1 to true and every other int, such as 0 or 2, to false. A bool is
            // taken as it is. Anything else, including null, throws.
            if (newValue is int)
            {
                val = (int)newValue;
                Value = ((val == 1) ? true : false);
            }
            else if (newValue is bool)
            {
                Value = (bool)newValue;
            }
            else
            {
                throw new ArgumentException(@"Argument must be a zero or one", "newValue");
            }
            
        }

        protected override string GetStringValue()
        {
            // Writes only "1" or "0", never "true" or "false", and SetInitialValue accepts both
            // forms back.
            return (Value) ? "1" : "0";
        }

        protected override void SetInitialValue(string initialValue)
        {
            // Matching is exact and case-sensitive. "True", " 1" and null all reach the default
            // branch and throw.
            switch (initialValue)
            {
                case "1":
                case "true":
                    Value = true;
                    break;
                case "0":
                case "false":
                    Value = false;
                    break;
                default:
                    throw new ArgumentException(@"Initial value argument must be a 1 or 0 (or true or false)");
            }
        }
    }
}
