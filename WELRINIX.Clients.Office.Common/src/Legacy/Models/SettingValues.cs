/*
 * Typed setting values that share one abstract base, which carries the setting id, a dirty flag
 * and the DatabaseValue string. The shown subclasses keep the value in a typed form. ChangeValue
 * takes any accepted object, SetInitialValue takes the stored string, and GetValue and
 * GetStringValue report the value back. List settings replace the single string form with a list
 * and reject GetStringValue. ColorPalette stands apart from the settings as an index-checked list
 * of hex color strings with Color conversions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [Serializable]
    public abstract class BaseOfficeListSettingValue : BaseOfficeSettingValue
    {
        /// <summary>
        /// Subclasses supply the string forms of a list value here; this takes the place of
        /// GetStringValue, which throws for list settings.
        /// </summary>
        protected abstract List<string> GetStringValues();

        [System.Xml.Serialization.XmlElement("ListOriginalValue")]
        protected List<string> OriginalValueList { get; set; }

        [System.Xml.Serialization.XmlElement("ListDatabaseValue")]
        public List<string> DatabaseValueList { get; set; }

        protected override string GetStringValue()
        {
            throw new InvalidOperationException("Don't call this on List Setting. Call GetStringValues instead.");
        }

        /// <summary>
        /// OriginalValueList and DatabaseValueList receive the same list object, not copies, so a
        /// later Add or Remove through either list is seen through the other. The list is then
        /// handed to the subclass's ChangeValue as the current value. A null list passes through
        /// unchanged to all three.
        /// </summary>
        public virtual void SetInitialValues(List<string> initialValues)
        {
            OriginalValueList = initialValues;
            DatabaseValueList = initialValues;
            ChangeValue(initialValues);
        } 
    }

    /// <summary>
    /// XmlSerializer accepts a derived type where a BaseOfficeSettingValue is declared only if that
    /// type is listed in these XmlInclude attributes. A new subclass serialized through the base
    /// type must be added here.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{DatabaseValue}", Name = "{SettingId}")]
    [System.Xml.Serialization.XmlInclude(typeof(IntegerSetting))]
    [System.Xml.Serialization.XmlInclude(typeof(BooleanSetting))]
    [System.Xml.Serialization.XmlInclude(typeof(StringSetting))]
    [System.Xml.Serialization.XmlInclude(typeof(DateTimeSetting))]
    [System.Xml.Serialization.XmlInclude(typeof(ListOfStringSetting))]
    [System.Xml.Serialization.XmlInclude(typeof(ColorSetting))]
    [System.Xml.Serialization.XmlInclude(typeof(FilePathStringSetting))]
    [System.Xml.Serialization.XmlInclude(typeof(BaseOfficeListSettingValue))]
    public abstract class BaseOfficeSettingValue
    {
        #region ISettingValue Members

        public SettingId SettingId
        {
            get;
            set;
        }

        public bool IsDirty
        {
            get;
            set;
        }
        #endregion

        [System.Xml.Serialization.XmlElement("DatabaseValue")]
        public string DatabaseValue
        {
            get;
            set;
        }

        /// <summary>
        /// In the shown subclasses, ChangeValue throws ArgumentException for an object of an
        /// unsupported type, and SetInitialValue converts the stored string form.
        /// </summary>
        protected abstract string GetStringValue();
        protected abstract void ChangeValue(object newValue);
        protected abstract void SetInitialValue(string initialValue);

        public abstract object GetValue();
    }

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{Value}", Name = "{SettingId}")]    
    public class BooleanSetting : BaseOfficeSettingValue
    {
        public bool Value
        {
            get;
            set;
        }

        protected override string GetStringValue()
        {
            return Value.ToString();
        }

        public override object GetValue()
        {
            return Value;
        }

        protected override void ChangeValue(object newValue)
        {
            // bool.Parse ignores case and surrounding whitespace, so "true" and " False " work,
            // while "1" or "yes" throw FormatException. A null fails both type tests and takes the
            // ArgumentException branch.
            if (newValue is bool)
            {
                Value = (bool)newValue;
            }
            else if (newValue is string)
            {
                Value = bool.Parse(newValue.ToString());
            }
            else
            {
                throw new ArgumentException("Argument must be a boolean.", "newValue");
            }
        }

        /// <summary>
        /// The stored string goes through the string branch of ChangeValue, so it is parsed with
        /// the same rules.
        /// </summary>
        protected override void SetInitialValue(string initialValue)
        {
            ChangeValue(initialValue);
        }
    }

    [Serializable]
    public class ColorPalette
    {
        public List<string> ColorsHex
        {
            get;
            set;
        }

        /// <summary>
        /// Indexes are zero-based: with five colors, 0 to 4 are valid and 5 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string GetColorHex(int index)
        {
            if (ColorsHex == null)
            {
                throw new InvalidOperationException("Must set ColorsHex property before calling this method.");
            }
            if (index < 0 || index >= ColorsHex.Count)
            {
                throw new IndexOutOfRangeException();
            }

            return ColorsHex[index];
        }

        public Color GetColor(int index)
        {
            // FromHtml reads both "#RRGGBB" strings and color names, so either form stored in
            // ColorsHex converts.
            return System.Drawing.ColorTranslator.FromHtml(GetColorHex(index));
        }

        public void SetColor(int index, string hexColor)
        {
            if (ColorsHex == null)
            {
                throw new InvalidOperationException("Must set ColorsHex property before calling this method.");
            }
            if (index < 0 || index >= ColorsHex.Count)
            {
                throw new IndexOutOfRangeException();
            }
            // Replaces an entry in place and never grows the list, so ColorsHex must already hold
            // that index. The string is not checked here; a bad value fails later in GetColor.
            ColorsHex[index] = hexColor;
        }

        public void SetColor(int index, Color color)
        {
            // ToHtml gives a name for named colors (Color.Red gives "Red") and "#RRGGBB" for
            // others. GetColor reads both forms back.
            SetColor(index, System.Drawing.ColorTranslator.ToHtml(color));
        }
    }

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{Value}", Name = "{SettingId}")]    
    public class ColorSetting : BaseOfficeSettingValue
    {
        //hex string
        public string HexValue
        {
            get;
            set;
        }

        public Color Value
        {
            get
            {
                try
                {
                    // Six bare hex digits get a leading "#" straight away, so "000000" is not read
                    // as a decimal number. Other values saved without "#", such as "FF0000", fail
                    // the first parse and are retried with the prefix; if the retry also fails,
                    // the exception propagates.
                    if (HexValue != null && HexValue.Length == 6 && HexValue.All(Uri.IsHexDigit))
                    {
                        return System.Drawing.ColorTranslator.FromHtml("#" + HexValue);
                    }
                    return System.Drawing.ColorTranslator.FromHtml(HexValue);
                }
                catch
                {
                    return System.Drawing.ColorTranslator.FromHtml("#" + HexValue);
                }
            }
            set
            {
                // ToHtml returns an empty string for Color.Empty, so assigning Color.Empty keeps
                // the previous HexValue instead of clearing it.
                if (!string.IsNullOrEmpty(System.Drawing.ColorTranslator.ToHtml(value)))
                {
                    HexValue = System.Drawing.ColorTranslator.ToHtml(value);
                }
            }
        }

        protected override string GetStringValue()
        {
            return HexValue;
        }

        public override object GetValue()
        {
            return Value;
        }

        protected override void ChangeValue(object newValue)
        {
            if (newValue is Color)
            {
                Value = (Color)newValue;
            }
            else if (newValue is string)
            {
                // The string is stored without parsing, so a value that is not a color only fails
                // when Value or GetValue reads it.
                HexValue = (string)newValue;
            }
            else
            {
                throw new ArgumentException("Argument must be a hex string or Color.", "newValue");
            }
        }

        protected override void SetInitialValue(string initialValue)
        {
            ChangeValue(initialValue);
        }
    }

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{Value}", Name = "{SettingId}")]
    public class DateTimeSetting : BaseOfficeSettingValue
    {
        /// <summary>
        /// The value is stored as a tick count, so the DateTime Kind is not kept and values read
        /// back are Unspecified. DateTime.MinValue maps to 0.
        /// </summary>
        public DateTime Value
        {
            get
            {
                // Negative or too large tick counts make this throw ArgumentOutOfRangeException.
                return new DateTime(LongValue);
            }
            set
            {
                LongValue = value.Ticks;
            }
        }

        public long LongValue
        {
            get;
            set;
        }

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
            else if (newValue is long)
            {
                // Only a boxed long matches. A boxed int fails the test and throws
                // ArgumentException.
                LongValue = (long)newValue;
            }
            else
            {
                throw new ArgumentException("Argument must be a DateTime or a long.", "newValue");
            }
        }

        protected override string GetStringValue()
        {
            // The tick count, written as decimal text, is the form that SetInitialValue parses
            // back.
            return LongValue.ToString();
        }

        protected override void SetInitialValue(string initialValue)
        {
            // long.Parse throws on null, empty or non-numeric text; unlike the other shown
            // settings, this does not go through ChangeValue.
            LongValue = long.Parse(initialValue);
        }
    }

    /// <summary>
    /// Adds no members. Because it is a separate type listed in the base class's XmlInclude
    /// attributes, XmlSerializer can tell it apart from a plain StringSetting.
    /// </summary>
    [Serializable]
    public class FilePathStringSetting : StringSetting
    {
        
    }
}
