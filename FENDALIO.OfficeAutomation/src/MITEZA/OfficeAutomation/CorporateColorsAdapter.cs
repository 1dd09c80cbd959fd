using System.Collections.Generic;
using System.Windows.Media;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using Newtonsoft.Json;

namespace MITEZA.OfficeAutomation
{
    /// <summary>
    /// Builds the palette JSON handed to the ribbon: user colours from the current settings come
    /// first, then the native colours, with later duplicates dropped.
    /// </summary>
    public class CorporateColorsAdapter
    {
        /// <summary>
        /// Shared by every merge; MergeAndNormalizeColors copies its items into a fresh list, so
        /// the merges never change it.
        /// </summary>
        private List<NativeColor> _nativeColors;

        /// <summary>
        /// Constructs the CorporateColorsAdapter and defaults the native colors to an empty list.
        /// </summary>
        public CorporateColorsAdapter()
        {
            _nativeColors = new List<NativeColor>();
        }

        /// <summary>
        /// Constructs the CorporateColorsAdapter with the given native colors.
        /// </summary>
        /// <param name="nativeColors">A list of native colors.</param>
        public CorporateColorsAdapter(List<NativeColor> nativeColors)
        {
            // The list is kept as given, not copied, so later changes by the caller show up in
            // every later merge.
            _nativeColors = nativeColors;
        }

        /// <summary>
        /// Merges two NativeColor JSON strings together, with user colours prioritized (to the top of the merged list) over
        /// the native colours.
        /// </summary>
        /// <param name="colorJson">A JSON string with user defined colours.</param>
        /// <param name="addTransparentColor">
        /// A boolean which indicates if a transparent color should be injected into the merged collection.
        /// </param>
        /// <returns>The merging of the two collections.</returns>
        private string MergeAndNormalizeColors(string colorJson, bool addTransparentColor)
        {
            List<NativeColor> userColors = LoadAndTransformUserColors(colorJson);
            List<NativeColor> iterateColors = _nativeColors;
            // User colours go in front so that RemoveDuplicateColors, which keeps the first copy,
            // keeps the user entry over a native one with the same ARGB.
            userColors.AddRange(iterateColors);
            if (addTransparentColor)
            {
                var transparentColor = new NativeColor
                {
                    A = 0,
                    R = 0,
                    G = 0,
                    B = 0
                };
                // Put at index 0 so that it wins over any other fully transparent black entry when
                // duplicates are removed.
                userColors.Insert(0, transparentColor);
            }

            // Must run after the transparent colour is inserted, so that a duplicate of it is
            // removed too.
            RemoveDuplicateColors(userColors);

            return JsonUtilities.ToJson(userColors, true, false);
        }

        /// <summary>
        /// Gets a JSON string with the available corporate font colours and native font colours
        /// for the current user settings.
        /// </summary>
        /// <returns>A JSON string with the corporate font colours.</returns>
        public string GetCorporateFontColors()
        {
            string userFontColorsJson = CoreSettings.Instance.CorporateFontColors;
            // All three getters pass false, so the transparent branch is never taken from this
            // class as shown.
            bool addTransparentColor = false;
            return MergeAndNormalizeColors(userFontColorsJson, addTransparentColor);
        }

        /// <summary>
        /// Gets a JSON string with the available corporate fill colours and native fill colours
        /// for the current user settings.
        /// </summary>
        /// <returns>A JSON string with the corporate fill colours.</returns>
        public string GetCorporateFillColors()
        {
            string userFillColorsJson = CoreSettings.Instance.CorporateFillColors;
            bool addTransparentColor = false;
            return MergeAndNormalizeColors(userFillColorsJson, addTransparentColor);
        }

        /// <summary>
        /// Gets a JSON string with the available corporate border colours and native border colours for
        /// for the current user settings.
        /// </summary>
        /// <returns>A JSON string with the corporate border colours.</returns>
        public string GetCorporateBorderColors()
        {
            string userBorderColorsJson = CoreSettings.Instance.CorporateLineColors;
            bool addTransparentColor = false;
            return MergeAndNormalizeColors(userBorderColorsJson, addTransparentColor);
        }

        /// <summary>
        /// Deserializes a JSON string of user colours (#RRRGGGBBB) into a list of native colours with
        /// the colour in C# Color ARGB format.
        /// </summary>
        /// <param name="colorJson">The JSON string with the user supplied colours.</param>
        /// <returns>A list of NativeColor containing the ARGB values of the user defined colours.</returns>
        private List<NativeColor> LoadAndTransformUserColors(string colorJson)
        {
            // Each entry must be a string that ColorConverter can read, such as "#FF0000"; a bad
            // entry throws a FormatException out of every public getter.
            var colors = JsonUtilities.ParseJson<List<string>>(colorJson);
            return ConvertHexToArgb(colors);
        }

        /// <summary>
        /// Removes duplicated colors. If the same color is found twice, we keep the one with the lowest index
        /// (which means the we keep the one that was defined at the top of the list).
        /// </summary>
        /// <param name="colors">A list of NativeColor objects.</param>
        private void RemoveDuplicateColors(List<NativeColor> colors)
        {
            // holds the set of colours already seen
            var seenColors = new HashSet<NativeColor>();
            // holds the duplicate colours so we can remove them after this loop finishes
            var colorsToRemove = new List<NativeColor>();

            // iterate over each color in the list
            foreach (var color in colors)
            {
                // if we've seen this color: it's a duplicate, add to the list of colours to remove
                if (seenColors.Contains(color))
                {
                    // Duplicates are collected first and removed after the loop, because changing
                    // a List while a foreach runs over it throws.
                    colorsToRemove.Add(color);
                }
                // otherwise we haven't seen it: so add it to the set of seen colours
                else
                {
                    seenColors.Add(color);
                }
            }

            foreach (var colorToRemove in colorsToRemove)
            {
                // List.Remove drops the first equal item, so with [red, blue, red] the first pass
                // removes index 0 and leaves [blue, red]. The kept copies follow the same order,
                // but they are not always at the earliest positions. Equality depends on how
                // NativeColor defines Equals and GetHashCode.
                colors.Remove(colorToRemove);
            }
        }

        /// <summary>
        /// Converts a list of hex colours (#RRRGGGBBB) to their NativeColor equivalent which stores the colour
        /// in C# Color ARGB format.
        /// </summary>
        /// <param name="colors">The hex colors in #RRRGGGBBB format.</param>
        /// <returns>The converted colors which contain the ARGB values of the colors.</returns>
        private List<NativeColor> ConvertHexToArgb(List<string> colors)
        {
            var converted = new List<NativeColor>();
            foreach (var color in colors)
            {
                // Goes through the WPF ColorConverter, so both "#RRGGBB" and "#AARRGGBB" are
                // accepted; with six digits the alpha is 255, so "#336699" becomes A=255, R=51,
                // G=102, B=153.
                var argbColor = (Color)ColorConverter.ConvertFromString(color);
                var nativeColor = new NativeColor
                {
                    A = argbColor.A,
                    R = argbColor.R,
                    G = argbColor.G,
                    B = argbColor.B
                };
                converted.Add(nativeColor);
            }

            return converted;
        }

        /// <summary>
        /// Gets the corporate font, fill and border colors as JSON.
        /// </summary>
        /// <returns>The custom colors.</returns>
        public string GetCustomColors()
        {
            // Each getter serializes its list and this line deserializes it again, so the output
            // is always three lists in the order font, fill, border.
            var allCorporateColorsList = new List<List<NativeColor>>
                {
                  JsonConvert.DeserializeObject<List<NativeColor>>(GetCorporateFontColors()),
                  JsonConvert.DeserializeObject<List<NativeColor>>(GetCorporateFillColors()),
                  JsonConvert.DeserializeObject<List<NativeColor>>(GetCorporateBorderColors()),
                };
            return JsonUtilities.ToJson(allCorporateColorsList, true, false);
        }
    }
}
