using System.Windows;
using System.Windows.Controls;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Defines the color mode
    /// </summary>
    public enum ColorMode
    {
        /// <summary>
        /// Selects between the palette view and the free canvas view.
        /// </summary>
        ColorPalette,
        ColorCanvas
    }
}
