/*
 * Holds a setting whose value is a list of strings. A change accepts either a whole list or a
 * single string. Loading from text wraps that text as a one-item list and then passes the list to
 * the base class through SetInitialValues.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Strongly typed class to wrap up string values stored in the Excel
    /// Add-In settings database.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Value}", Name = "{SettingId}")]
    public class ListOfStringSetting : BaseOfficeListSettingValue
    {
        public List<string> Value { get; set; }

        /// <summary>
        /// Returns the live list rather than a copy. It is null until ChangeValue or
        /// SetInitialValue assigns one.
        /// </summary>
        protected override List<string> GetStringValues()
        {
            return Value;
        }

        public override object GetValue()
        {
            return Value;
        }

        protected override void ChangeValue(object newValue)
        {
            if (newValue is List<string>)
            {
                // Stores the caller's list instance itself, so later edits to that list also
                // change this setting.
                this.Value = newValue as List<string>;
            }
            else if (newValue is string)
            {
                this.Value = GetListFromString(newValue as string);
            }
            else
            {
                throw new ArgumentException(@"Argument must be a string or a List<string>", "newValue");
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
           Value = GetListFromString(initialValue);
           SetInitialValues(Value);
        }

        /// <summary>
        /// Does not split the text: "a;b" becomes the single element "a;b". Null or "" gives an
        /// empty list, not null.
        /// </summary>
        private List<string> GetListFromString(string newValue)
        {
            List<string> returnValue = new List<string>();
            string val = newValue;
            if (!string.IsNullOrEmpty(val))
            {
                returnValue.Add(val);
            }

            return returnValue;
        }
    }
}
