/*
 * Keeps one shared list of up to ten picked colors, newest first. Instance creates the single
 * object on first use, SetRecentColors adds a color at the front, and GetRecentColors returns the
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using MITEZA.OfficeUi.Utilities;

namespace MITEZA.OfficeUi
{
    public class RecentColorsStorage
    {
        /// <summary>
        /// Object to manage lock.
        /// </summary>
        private static readonly object synclock = new object();

        private static RecentColorsStorage _instance;

        private List<ColorItem> recentColorsCollection = new List<ColorItem>();

        /// <summary>
        /// Gets instance of RecentColorsStorage
        /// </summary>
        public static RecentColorsStorage Instance
        {
            get
            {
                // The outer check skips locking once the instance exists; the inner check stops
                // two threads that both passed it from each creating an object.
                if (_instance == null)
                {
                    lock (synclock)
                    {
                        if (_instance == null)
                        {
                            _instance = new RecentColorsStorage();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets recent colors
        /// </summary>
        /// <returns>recent colors</returns>
        public List<ColorItem> GetRecentColors()
        {
            // This returns the stored list itself, so changes a caller makes also change the
            // stored history.
            return this.recentColorsCollection;
        }

        /// <summary>
        /// Set last color
        /// </summary>
        /// <param name="color">recent color</param>
        public void SetRecentColors(Color color)
        {
            string colorName = ColorUtilities.GetColorName(color);
            if (colorName.Contains('#'))
            {
                colorName = ColorUtilities.FormatColorString(
                    colorName, false, false);
            }

            ColorItem recentColor = new ColorItem(color, colorName.ToUpper());
            // A color already present is removed, so picking it again moves it to the front
            // instead of adding a second entry.
            if (recentColorsCollection.Any(x => x.Color == color))
            {
                recentColorsCollection.Remove(recentColorsCollection.SingleOrDefault(x => x.Color == color));
            }

            // With ten entries, index 9, the oldest, is dropped before the insert, leaving ten.
            if (recentColorsCollection.Count >= 10)
            {
                recentColorsCollection.RemoveAt(9);
            }

            recentColorsCollection.Insert(0, recentColor);
        }
    }
}
