using System.Windows.Forms;

namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Colors, including theme colors, are passed as strings, so both sides must agree on the
    /// string format.
    /// </summary>
    public interface IAdvanceColorPickerAdapter
    {
        /// <summary>
        /// Fetches Selected Color
        /// </summary>
        /// <returns>Selected Color</returns>
        string GetSelectedColor();

        /// <summary>
        /// Sets Selected Color
        /// </summary>
        /// <param name="color">Selected Color</param>
        void SetSelectedColor(string color);

        /// <summary>
        /// Fetches Theme Colors.
        /// </summary>
        /// <returns>Theme Colors</returns>
        string GetThemeColors();

        void SetThemeColors(string themeColors);

        /// <summary>
        /// GetLastAction returns the flag stored by SetLastAction, where true means the last action
        /// was apply.
        /// </summary>
        bool GetLastAction();

        void SetLastAction(bool isApply);
    }
}
