/*
 * Stores font-color settings as HTML color strings and turns them into System.Drawing colors
 * through ColorTranslator.FromHtml each time they are read, with nothing cached.
 */
using System.Drawing;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    public class LinkingFontColors
    {
        
        public string FontColor { set; get; }
        public bool PreserveFontColorOption { set; get; }
        public bool FontColorOption { set; get; }
        public List<string> PreserveFontColors { set; get; }

        /// <summary>
        /// Builds a new list on each read, one Color per string in the same order;
        /// PreserveFontColors must be set first, or the foreach throws.
        /// </summary>
        public List<Color> PreserveFontColorList
        {
            get
            {
                var colorList = new List<Color>();
                foreach (var cstring in PreserveFontColors)
                {
                    colorList.Add(ColorTranslator.FromHtml(cstring));
                }
                return colorList;
            }
           
        }

        public Color FontColorValue
        {
            get
            {
                // The string is parsed again on every read, so a malformed value fails here rather
                // than when it is assigned.
                return ColorTranslator.FromHtml(FontColor);
            }
        }
    }
}
