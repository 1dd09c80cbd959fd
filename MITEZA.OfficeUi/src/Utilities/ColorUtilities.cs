using System;
using System.Linq;
using System.Reflection;
using System.Windows.Media;

namespace MITEZA.OfficeUi.Utilities
{
    /// <summary>
    /// Names for colours: the name of a named WPF colour, otherwise its hex string.
    /// </summary>
    public static class ColorUtilities
    {
        /// <summary>
        /// "Red" for pure red; "#FF1F497D" for a colour with no name.
        /// </summary>
        public static string GetColorName(Color color)
        {
            PropertyInfo named = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(p => (Color)p.GetValue(null, null) == color);
            return named != null ? named.Name : color.ToString();
        }

        /// <summary>
        /// Formats a hex colour string such as "#FF1F497D" or "ff1f497d": the alpha byte is kept
        /// only with includeAlpha, and the '#' is put in front only with includeHash. A name that
        /// is not hex is returned unchanged.
        /// </summary>
        public static string FormatColorString(string colorString, bool includeAlpha, bool includeHash)
        {
            string hex = colorString.TrimStart('#');
            if (!hex.All(Uri.IsHexDigit))
            {
                return colorString;
            }

            if (hex.Length == 8 && !includeAlpha)
            {
                hex = hex.Substring(2);
            }

            return includeHash ? "#" + hex : hex;
        }
    }
}
