using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace MITEZA.ExcelFormatting
{
    /// <summary>
    /// Checks a custom number format a user types against the rules Excel applies to the code.
    /// </summary>
    public class CustomNumberFormatValidator
    {
        private static readonly Lazy<CustomNumberFormatValidator> _instance =
            new Lazy<CustomNumberFormatValidator>(() => new CustomNumberFormatValidator());

        private static readonly string[] ColorNames = { "black", "blue", "cyan", "green", "magenta", "red", "white", "yellow" };

        /// <summary>
        /// Index 1 to 56, as 1-9, 10-49 and 50-56: "Color56" passes, "color0" and "color57" fail.
        /// </summary>
        private static readonly Regex ColorNumber = new Regex(@"^color([1-9]|[1-4][0-9]|5[0-6])$", RegexOptions.IgnoreCase);
        /// <summary>
        /// An operator and a number with an optional minus and decimals: "&lt;=-1.5" passes,
        /// "&gt;1e3" and "&lt; 5" fail.
        /// </summary>
        private static readonly Regex Condition = new Regex(@"^(<|>|=|<=|>=|<>)-?[0-9]+(\.[0-9]+)?$");
        /// <summary>
        /// One letter repeated: "hh" and "sss" pass, "hm" fails.
        /// </summary>
        private static readonly Regex ElapsedTime = new Regex(@"^(h+|m+|s+)$", RegexOptions.IgnoreCase);
        private static readonly Regex DbNum = new Regex(@"^dbnum[1-4]$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Letters that stand for themselves only quoted or escaped; these are codes.
        /// </summary>
        private const string CodeLetters = "yYmMdDhHsSeEbBgG";

        public static CustomNumberFormatValidator Instance
        {
            get { return _instance.Value; }
        }

        private CustomNumberFormatValidator()
        {
        }

        /// <summary>
        /// True when Excel would take the format: up to four sections, quotes and brackets
        /// closed, known bracket codes, escapes and fills followed by a character, and letters
        /// other than codes quoted or escaped.
        /// </summary>
        public bool ValidateNumberFormat(string numberFormat)
        {
            // Null, empty and all-whitespace formats are rejected.
            if (string.IsNullOrWhiteSpace(numberFormat))
            {
                return false;
            }
            var sections = NumberFormat.SplitSections(numberFormat);
            // At most four sections, split by the same rules NumberFormat uses. Empty sections, as
            // in "0;;@", pass.
            if (sections.Count > 4)
            {
                return false;
            }
            return sections.All(ValidateSection);
        }

        private static bool ValidateSection(string section)
        {
            bool hasDigitPlaceholder = false;
            bool hasText = false;
            for (int i = 0; i < section.Length; i++)
            {
                char c = section[i];
                if (c == '"')
                {
                    // Quoted text is skipped whole; an unclosed quote fails.
                    int end = section.IndexOf('"', i + 1);
                    if (end < 0)
                    {
                        return false;
                    }
                    i = end;
                    continue;
                }
                if (c == '\\' || c == '*' || c == '_')
                {
                    // Escape, fill and padding must be followed by one character, which is taken
                    // literally: "0_" fails.
                    if (i + 1 >= section.Length)
                    {
                        return false;
                    }
                    i++;
                    continue;
                }
                if (c == '[')
                {
                    int end = section.IndexOf(']', i + 1);
                    if (end < 0 || !ValidateBracket(section.Substring(i + 1, end - i - 1)))
                    {
                        return false;
                    }
                    i = end;
                    continue;
                }
                if (c == ']')
                {
                    return false;
                }
                // Matched before the letter check, since letters of General such as 'n' are not
                // code letters.
                if (string.Compare(section, i, "General", 0, 7, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    i += 6;
                    continue;
                }
                if (string.Compare(section, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    i += 4;
                    continue;
                }
                // A and P are not code letters, so without these matches "AM/PM" and "A/P" would
                // fail.
                if (string.Compare(section, i, "A/P", 0, 3, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    i += 2;
                    continue;
                }
                if (c == '0' || c == '#' || c == '?')
                {
                    hasDigitPlaceholder = true;
                }
                else if (c == '@')
                {
                    hasText = true;
                }
                else if (char.IsLetter(c) && CodeLetters.IndexOf(c) < 0)
                {
                    return false;
                }
            }
            // A section shows either text or a number, not both.
            return !(hasText && hasDigitPlaceholder);
        }

        private static bool ValidateBracket(string content)
        {
            // "[]" is rejected.
            if (content.Length == 0)
            {
                return false;
            }
            // Anything after "$" is accepted.
            return content.StartsWith("$")
                || ColorNames.Contains(content.ToLowerInvariant())
                || ColorNumber.IsMatch(content)
                || Condition.IsMatch(content)
                || ElapsedTime.IsMatch(content)
                || DbNum.IsMatch(content);
        }
    }
}
