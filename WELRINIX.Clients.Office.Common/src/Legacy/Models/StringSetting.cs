using System;
using System.Diagnostics;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Model class that represents a "free-text" setting.
    /// That is, this setting could (at least in theory) be
    /// equal to any string value, as opposed to one of a
    /// limited number of "choices".
    /// </summary>
    [DebuggerDisplay("{Value}", Name = "{SettingId}")]
    [Serializable]
    public class StringSetting: BaseOfficeSettingValue
    {
        public string Value { get; set; }

        /// <summary>
        /// Tokens look like "[[name]]"; the prefix below is combined with token names for registry
        /// lookups.
        /// </summary>
        protected static string START_TOKEN = "[[";
        protected static string END_TOKEN = "]]";

        protected static string REGISTRY_KEY_PREFIX = "ZALLAREN_TOKEN_";

        protected override string GetStringValue()
        {
            return this.Value;
        }

        /// <summary>
        /// A null value is stored as an empty string, so Value stays non-null after a change.
        /// </summary>
        protected override void ChangeValue(object newValue)
        {
            if (newValue != null)
            {
                this.Value = newValue.ToString();
            }
            else
            {
                this.Value = String.Empty;
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
            this.Value = initialValue;
        }

        /// <summary>
        /// Returns a separate string instance; if copying fails, such as when Value is null, the
        /// exception is handled and the raw Value is returned.
        /// </summary>
        public override object GetValue()
        {
            try
            {
                string result =
                    string.Copy(this.Value);
                return result;
            }
            catch (Exception e)
            {
                e.HandleException(false, false);
                return this.Value;
            }
        }

        /// <summary>
        /// Check to see if the input string is a token (to be replaced with a registry value)
        /// or a registry value
        /// </summary>
        /// <param name="inputString">string value</param>
        /// <returns>True if this is a token or a registry value, false otherwise.</returns>
        public static bool HasToken(string inputString)
        {
            // Only the first occurrence of each marker counts: "]] [[x]]" yields false because the
            // first "]]" precedes "[[". A null input throws.
            int start = inputString.IndexOf(START_TOKEN);
            int end = inputString.IndexOf(END_TOKEN);
            if (start > -1 && start < end)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
