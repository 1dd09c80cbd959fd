using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MITEZA.ExcelFormatting
{
    /// <summary>
    /// An Excel number format split into its sections (positive;negative;zero;text), with the
    /// kind of value it shows and its leader dots (the "*." fill after the value).
    /// </summary>
    public class NumberFormat
    {
        private const string LeaderDots = "*.";

        private readonly List<string> _sections;
        private readonly string _value;

        public NumberFormat(string format)
            : this(format, null)
        {
        }

        /// <param name="format">The cell's number format.</param>
        /// <param name="value">The cell's value; picks the section that shows it.</param>
        public NumberFormat(string format, string value)
        {
            // A null or empty format is read as "General", and SplitSections always returns at
            // least one section.
            _sections = SplitSections(string.IsNullOrEmpty(format) ? "General" : format);
            _value = value;
        }

        /// <summary>
        /// The kind of value the section that shows the value displays.
        /// </summary>
        public NumberType Type
        {
            get { return GetSectionType(_sections[SectionIndexForValue()]); }
        }

        /// <summary>
        /// True when the format fills the cell with dots after the value.
        /// </summary>
        public bool IsLeaderDots
        {
            // Counts only "*." outside quotes and brackets, in any section.
            get { return _sections.Any(section => IndexOfUnquoted(section, LeaderDots) >= 0); }
            set
            {
                // A no-op when unchanged, so setting true twice does not append the dots twice.
                if (value == IsLeaderDots)
                {
                    return;
                }
                if (value)
                {
                    // Text gets its own section and the numeric sections are written out, so the
                    // dots show for every value.
                    if (_sections.Count < 4 && !_sections.Any(section => IndexOfUnquoted(section, "@") >= 0))
                    {
                        if (_sections.Count == 1)
                        {
                            // A second section shows no minus sign of its own, so one is added.
                            // "0.00" becomes "0.00;-0.00;0.00;@" and then
                            // "0.00*.;-0.00*.;0.00*.;@*.".
                            _sections.Add("-" + _sections[0]);
                        }
                        if (_sections.Count == 2)
                        {
                            // The zero section copies the positive one: "0;(0)" becomes
                            // "0;(0);0;@".
                            _sections.Add(_sections[0]);
                        }
                        _sections.Add("@");
                    }
                    for (int i = 0; i < _sections.Count; i++)
                    {
                        _sections[i] = _sections[i] + LeaderDots;
                    }
                }
                else
                {
                    for (int i = 0; i < _sections.Count; i++)
                    {
                        int index;
                        // Rescans after each removal because the indexes shift; quoted "*." is
                        // kept.
                        while ((index = IndexOfUnquoted(_sections[i], LeaderDots)) >= 0)
                        {
                            _sections[i] = _sections[i].Remove(index, LeaderDots.Length);
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            return string.Join(";", _sections);
        }

        private int SectionIndexForValue()
        {
            double number;
            // Parsed in the invariant culture, so "1,5" is not a number and is treated as text.
            if (_value == null || !double.TryParse(_value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                // Text goes to the fourth section only when there are four: with "0;-0;0;@", "abc"
                // gives 3 and null gives 0.
                return (_value != null && _sections.Count == 4) ? 3 : 0;
            }
            // "-5" gives 1 with two or more sections and 0 with one.
            if (number < 0 && _sections.Count > 1)
            {
                return 1;
            }
            // "0" gives 2 with three or more sections and 0 with fewer.
            if (number == 0 && _sections.Count > 2)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Splits at the semicolons that are not quoted, escaped or inside brackets.
        /// </summary>
        internal static List<string> SplitSections(string format)
        {
            var sections = new List<string>();
            var current = new StringBuilder();
            bool inQuotes = false;
            bool inBrackets = false;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                // Copies the character and the one after it together, so "0\;0" stays one section.
                // A trailing one is copied alone.
                if (!inQuotes && !inBrackets && (c == '\\' || c == '*' || c == '_') && i + 1 < format.Length)
                {
                    current.Append(c).Append(format[++i]);
                    continue;
                }
                if (c == '"' && !inBrackets)
                {
                    inQuotes = !inQuotes;
                }
                else if (c == '[' && !inQuotes)
                {
                    inBrackets = true;
                }
                else if (c == ']' && !inQuotes)
                {
                    inBrackets = false;
                }
                else if (c == ';' && !inQuotes && !inBrackets)
                {
                    // "0;;@" gives three sections, the middle one empty.
                    sections.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            // The last section is added even when empty: "0;" gives "0" and "".
            sections.Add(current.ToString());
            return sections;
        }

        /// <summary>
        /// Index of text in the section outside quotes and brackets, or -1.
        /// </summary>
        private static int IndexOfUnquoted(string section, string text)
        {
            bool inQuotes = false;
            bool inBrackets = false;
            for (int i = 0; i < section.Length; i++)
            {
                char c = section[i];
                // Checked before the character is handled, so an escaped star is skipped below and
                // "\*." is not found.
                if (!inQuotes && !inBrackets && string.CompareOrdinal(section, i, text, 0, text.Length) == 0)
                {
                    return i;
                }
                if (!inQuotes && !inBrackets && (c == '\\' || c == '*' || c == '_'))
                {
                    i++;
                }
                else if (c == '"' && !inBrackets)
                {
                    inQuotes = !inQuotes;
                }
                else if (c == '[' && !inQuotes)
                {
                    inBrackets = true;
                }
                else if (c == ']' && !inQuotes)
                {
                    inBrackets = false;
                }
            }
            return -1;
        }

        private static NumberType GetSectionType(string section)
        {
            bool hasDate = false;
            bool hasYearOrDay = false;
            bool hasTime = false;
            bool hasPercent = false;
            bool hasText = false;
            bool inQuotes = false;
            for (int i = 0; i < section.Length; i++)
            {
                char c = section[i];
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                    continue;
                }
                if (inQuotes)
                {
                    continue;
                }
                if (c == '\\' || c == '*' || c == '_')
                {
                    i++;
                    continue;
                }
                if (c == '[')
                {
                    // An unclosed bracket takes the rest of the section as its content and ends
                    // the scan.
                    int end = section.IndexOf(']', i);
                    string content = (end < 0 ? section.Substring(i + 1) : section.Substring(i + 1, end - i - 1)).ToLowerInvariant();
                    // Elapsed time: [h], [mm], [ss].
                    if (content.Length > 0 && content.All(ch => ch == 'h' || ch == 'm' || ch == 's'))
                    {
                        hasTime = true;
                    }
                    i = end < 0 ? section.Length : end;
                    continue;
                }
                if (string.Compare(section, i, "General", 0, 7, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    i += 6;
                    continue;
                }
                // Matched first so its 'M' is not counted as a month.
                if (string.Compare(section, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hasTime = true;
                    i += 4;
                    continue;
                }
                switch (char.ToLowerInvariant(c))
                {
                    case 'y':
                    case 'd':
                        hasYearOrDay = true;
                        hasDate = true;
                        break;
                    // Resolved below: m with h or s but no y or d means minutes.
                    case 'm':
                        hasDate = true;
                        break;
                    case 'h':
                    case 's':
                        hasTime = true;
                        break;
                    case '%':
                        hasPercent = true;
                        break;
                    case '@':
                        hasText = true;
                        break;
                }
            }
            // "h:mm" and "mm:ss" give TIME_TYPE; "mm/dd/yy h:mm" gives DATE_TIME_TYPE.
            if (hasDate && hasTime && !hasYearOrDay)
            {
                // m next to h or s is minutes, not a month.
                hasDate = false;
            }
            // Precedence: date, then time, percent, text and number. "0%" is a percentage and "@"
            // is text.
            if (hasDate)
            {
                return NumberType.DATE_TIME_TYPE;
            }
            if (hasTime)
            {
                return NumberType.TIME_TYPE;
            }
            if (hasPercent)
            {
                return NumberType.PERCENTAGE_TYPE;
            }
            if (hasText)
            {
                return NumberType.TEXT_TYPE;
            }
            return NumberType.NUMBER_TYPE;
        }
    }
}
