using System;
using System.Collections.Generic;
using System.Drawing;
using static MITEZA.Localization.ResourceStrings;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Represents config options for charting
    /// </summary>
    [Serializable]
    public class ColorPalette
    {
        /// <summary>
        /// List of colors in hexadecimal that the palette uses
        /// </summary>
        public List<string> ColorsHex { get; set; }

        /// <summary>
        /// Gets the color value in hexadecimal at the specified index
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Hexadecimal color value</returns>
        public string GetColorHex(int index)
        {
            // A palette built without a colour list cannot be read or written by index, so this
            // fails before any bounds check.
            if (ColorsHex == null)
            {
                throw new InvalidOperationException(Settings_MustBeColorHex);
            }

            // Valid indexes run from 0 to Count - 1; a palette of 6 colours accepts 0 through 5.
            if (index < 0 || index >= ColorsHex.Count)
            {
                throw new IndexOutOfRangeException();
            }

            return ColorsHex[index];
        }

        /// <summary>
        /// Gets the color value in at the specified index
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public Color GetColor(int index)
        {
            // The stored hex string is parsed with the HTML colour rules, so a value such as
            // "#FF0000" yields red.
            return ColorTranslator.FromHtml(GetColorHex(index));
        }

        /// <summary>
        /// Sets the color value for the specified index
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="hexColor">New value for the color at the specified index in hexadecimal format</param>
        public void SetColor(int index, string hexColor)
        {
            // Writing follows the same rules as reading: a list must exist and the index must
            // already be inside it, so this never grows the palette.
            if (ColorsHex == null)
            {
                throw new InvalidOperationException(Settings_MustBeColorHex);
            }

            if (index < 0 || index >= ColorsHex.Count)
            {
                throw new IndexOutOfRangeException();
            }

            ColorsHex[index] = hexColor;
        }

        /// <summary>
        /// Sets the color.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="color">The color.</param>
        public void SetColor(int index, Color color)
        {
            // The colour is stored in its HTML form, so a named colour may be kept as its name
            // rather than a hex string.
            SetColor(index, ColorTranslator.ToHtml(color));
        }

        /// <summary>
        /// Gets the set of modifications that have been made to this color palette
        /// </summary>
        /// <param name="oldPalette">Color palette that this instance was derived from</param>
        /// <returns>The list of changes that have been made to this color palette</returns>
        public List<ColorPaletteModification> GetModifications(ColorPalette oldPalette)
        {
            var modifications = new List<ColorPaletteModification>();
            // A null result means the palettes cannot be compared, which is distinct from an empty
            // list meaning nothing changed.
            if (oldPalette == null)
            {
                return null;
            }

            int count = oldPalette.ColorsHex.Count;
            // Comparison is by position only, so palettes of different lengths give null rather
            // than a partial diff.
            if (count != ColorsHex.Count)
            {
                return null;
            }

            for (var i = 0; i < count; i++)
            {
                // String comparison is exact and case-sensitive, so "#ff0000" and "#FF0000" count
                // as a change.
                if (ColorsHex[i] != oldPalette.ColorsHex[i])
                {
                    var modification = new ColorPaletteModification(i, oldPalette.ColorsHex[i], ColorsHex[i]);
                    modifications.Add(modification);
                }
            }

            return modifications;
        }
    }

    /// <summary>
    /// Consolidates the info related to a modification of a color palette
    /// </summary>
    public class ColorPaletteModification
    {
        /// <summary>
        /// Index that was changed 
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Old color in hexadecimal
        /// </summary>
        public string OldColorHex { get; set; }

        /// <summary>
        /// New color in hexadecimal
        /// </summary>
        public string NewColorHex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorPaletteModification"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="oldColor">The old color.</param>
        /// <param name="newColor">The new color.</param>
        public ColorPaletteModification(int index, string oldColor, string newColor)
        {
            Index = index;
            OldColorHex = oldColor;
            NewColorHex = newColor;
        }
    }
}
