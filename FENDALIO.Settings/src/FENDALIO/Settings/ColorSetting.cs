/*
 * Holds a color setting as the text in HexValue, which is what gets stored; Value turns that text
 * into a Color and back with ColorTranslator. A Color passed in is stored in ColorTranslator's
 * HTML form, while a string passed in is kept exactly as given.
 */
using System;
using System.Drawing;
using System.Linq;

namespace FENDALIO.Settings
{
    [Serializable]
    public class ColorSetting : BaseOfficeSettingValue
    {
        #region Public Properties
        /// <summary>
        /// The stored text can be "#RRGGBB", six bare hex digits or a color name, since ToHtml
        /// gives names such as "Red" for known colors.
        /// </summary>
        public string HexValue { get; set; }
        public Color Value
        {
            get
            {
                try
                {
                    // Six bare hex digits get a leading "#" straight away, so "000000" is not read
                    // as a decimal number. Other text that does not parse as it stands is tried
                    // again with a leading "#", which covers bare hex like "FF0000".
                    if (this.HexValue != null && this.HexValue.Length == 6 && this.HexValue.All(Uri.IsHexDigit))
                    {
                        return ColorTranslator.FromHtml("#" + this.HexValue);
                    }
                    return ColorTranslator.FromHtml(this.HexValue);
                }
                catch
                {
                    return ColorTranslator.FromHtml("#" + this.HexValue);
                }
            }
            // ToHtml returns an empty string for Color.Empty, and in that case HexValue keeps its
            // previous text.
            set
            {
                if (!String.IsNullOrEmpty(ColorTranslator.ToHtml(value)))
                {
                    this.HexValue = ColorTranslator.ToHtml(value);
                }
            }
        }
        #endregion Public Properties

        #region Methods

        #region Helpers
        protected override string GetStringValue()
        {
            return this.HexValue;
        }

        public override object GetValue()
        {
            return this.Value;
        }
        #endregion Helpers

        #region Abstract Methods
        protected override void ChangeValue(object newValue)
        {
            if(newValue is Color)
            {
                Color colorValue = (Color)newValue;
                this.Value = colorValue;
            }
            else if(newValue is string)
            {
                // Strings are not checked here; text that FromHtml cannot read only fails later,
                // when Value is read and both tries in the getter throw.
                string hexValue = (string)newValue;
                this.HexValue = hexValue;
            }
            else
            {
                throw new ArgumentException(MITEZA.Localization.ResourceStrings.Settings_ArgumentMustBeHex, MITEZA.Localization.ResourceStrings.Settings_NewValue);
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
            this.ChangeValue(initialValue);            
        }
        #endregion Abstract Methods
        #endregion Methods
    }
}
