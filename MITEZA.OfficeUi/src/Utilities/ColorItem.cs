using System.Windows.Media;

namespace MITEZA.OfficeUi.Utilities
{
    /// <summary>
    /// One colour of a palette with the name shown for it.
    /// </summary>
    public class ColorItem
    {
        public ColorItem()
        {
        }

        public ColorItem(Color color, string name)
        {
            Color = color;
            Name = name;
        }

        /// <summary>
        /// From an Office RGB value, red in the low byte: 255 is pure red.
        /// </summary>
        public ColorItem(int rgb)
            : this(Color.FromRgb((byte)(rgb & 0xFF), (byte)((rgb >> 8) & 0xFF), (byte)((rgb >> 16) & 0xFF)), null)
        {
            Name = ColorUtilities.FormatColorString(ColorUtilities.GetColorName(Color), false, true).ToUpper();
        }

        public Color Color { get; set; }

        public string Name { get; set; }
    }
}
