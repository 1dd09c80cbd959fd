/*
 * Holds a text setting whose value may contain "[[key]]" tokens; the stored text keeps the tokens,
 * and GetValue replaces each one with the named registry value under the current user.
 */
using System;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using Microsoft.Win32;

namespace FENDALIO.Settings
{
    [Serializable]
    public class StringSetting : BaseOfficeSettingValue
    {
        protected static string START_TOKEN = "[[";
        protected static string END_TOKEN = "]]";
        protected static string REGISTRY_KEY_PREFIX = "ZALLAREN_TOKEN_";
        public string Value { get; set; }

        protected override string GetStringValue()
        {
            return this.Value;
        }

        /// <summary>
        /// Null becomes an empty string, so the stored value is empty rather than null.
        /// </summary>
        protected override void ChangeValue(object newValue)
        {
            if (newValue != null)
            {
                this.Value = newValue.ToString();
            }
            else
            {
                this.Value = string.Empty;
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
            Value = initialValue;
        }

        protected override string GetDescriptionValue()
        {
            return Value;
        }

        /// <summary>
        /// True only when a "[[" comes before the first "]]", so "a]]b[[c" gives false; a null
        /// input throws.
        /// </summary>
        public static bool HasToken(string inputString)
        {
            var startTokenIndex = inputString.IndexOf(StringSetting.START_TOKEN);
            var endTokenIndex = inputString.IndexOf(StringSetting.END_TOKEN);
            if (startTokenIndex > -1 && startTokenIndex < endTokenIndex)
            {
                return true;
            }
            return false;
        }

        public override object GetValue()
        {
            try
            {
                var adjustedValue = string.Copy(this.Value);
                var startTokenIndex = adjustedValue.IndexOf(StringSetting.START_TOKEN);
                var endTokenIndex = adjustedValue.IndexOf(StringSetting.END_TOKEN);
                // For "[[KEY]]\f.txt", start is 0 and end is 5, so the token spans 5 - 0 + 2 = 7
                // characters, "[[KEY]]", and the key is the 3 characters after "[[", "KEY". Every
                // copy of the token is replaced, then the search starts over on the new text.
                while (startTokenIndex > -1 && startTokenIndex < endTokenIndex)
                {
                    var token = adjustedValue.Substring(startTokenIndex, (endTokenIndex - startTokenIndex) + StringSetting.START_TOKEN.Length);
                    var registryKey = token.Substring(StringSetting.START_TOKEN.Length, token.Length - (StringSetting.START_TOKEN.Length + StringSetting.END_TOKEN.Length));
                    // If any key is missing, the unexpanded stored value is returned, even when
                    // earlier tokens were already expanded.
                    if (!RegistryOfficeSettings.Default.RegValueExists(registryKey))
                    {
                        Logger.Default.ErrorWithNoDebugMessage($"Token {token} does not exists in the registry.");
                        return this.Value;
                    }

                    adjustedValue = adjustedValue.Replace(token, RegistryOfficeSettings.Default.GetOrDefaultString(registryKey, string.Empty, Registry.CurrentUser));
                    startTokenIndex = adjustedValue.IndexOf(StringSetting.START_TOKEN);
                    endTokenIndex = adjustedValue.IndexOf(StringSetting.END_TOKEN);
                }
                return adjustedValue;
            }
            catch (Exception ex)
            {
                // Any failure, such as a null Value, is logged, and the raw stored text is
                // returned.
                Logger.Default.ErrorWithNoDebugMessage(ex);
                return this.Value;
            }
        }

    }
}
