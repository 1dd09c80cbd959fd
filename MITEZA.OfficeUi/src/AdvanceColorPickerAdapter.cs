using System.Collections.ObjectModel;
using System.Windows.Media;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi.Utilities;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Holds the theme palette, the selected colour and the last action flag, and converts the
    /// palette and colour to and from JSON strings for the host.
    /// </summary>
    public class AdvanceColorPickerAdapter : BaseViewModel, IAdvanceColorPickerAdapter
    {
        private ObservableCollection<ColorItem> _themeColors = new ObservableCollection<ColorItem>();

        /// <summary>
        /// Whether the last action was an apply.
        /// </summary>
        private bool _isApply;

        private Color? _selectedColor;

        /// <summary>
        /// Gets or sets selectedcolor
        /// </summary>
        public Color? SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
                OnPropertyChanged(nameof(SelectedColor));
            }
        }

        /// <summary>
        /// Gets or sets themecolors
        /// </summary>
        public ObservableCollection<ColorItem> ThemeColors
        {
            get { return _themeColors; }
            set
            {
                this._themeColors = value;
                OnPropertyChanged(nameof(ThemeColors));
            }
        }

        /// <summary>
        /// Gets themecolor.
        /// </summary>
        /// <returns>themecolor</returns>
        public string GetThemeColors()
        {
            return JsonUtilities.ToJson(this.ThemeColors, true, false);
        }

        /// <summary>
        /// Sets themecolor.
        /// </summary>
        /// <param name="themeColors">themecolor.</param>
        public void SetThemeColors(string themeColors)
        {
            // Replaces the whole collection instead of refilling the old one, so anything bound to
            // ThemeColors picks up the new instance through the change notification.
            this.ThemeColors = JsonUtilities.ParseJson<ObservableCollection<ColorItem>>(themeColors);
        }

        /// <summary>
        /// Gets selected color
        /// </summary>
        /// <returns>selectedcolor</returns>
        public string GetSelectedColor()
        {
            return JsonUtilities.ToJson(SelectedColor, true, false);
        }

        /// <summary>
        /// Sets selected color
        /// </summary>
        /// <param name="color">selectedcolor</param>
        public void SetSelectedColor(string color)
        {
            // The JSON is read as a non-nullable Color, so this path always leaves SelectedColor
            // with a value; only the property setter can clear it.
            SelectedColor = JsonUtilities.ParseJson<Color>(color);
        }

        /// <summary>
        /// Gets last action value.
        /// </summary>
        /// <returns>Last action value.</returns>
        public bool GetLastAction()
        {
            return _isApply;
        }

        /// <summary>
        ///Sets Last action value.
        /// </summary>
        /// <param name="isApply">Last action value.</param>
        public void SetLastAction(bool isApply)
        {
            // Only stored; no change notification is raised, unlike the colour properties.
            _isApply = isApply;
        }
    }
}
