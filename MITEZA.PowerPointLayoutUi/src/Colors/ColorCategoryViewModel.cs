/*
 * Groups one set of colour swatches under a title and icon, together with the command that applies
 * a chosen swatch; the owning view model builds each instance and supplies its command.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MITEZA.OfficeUi;

namespace MITEZA.PowerPointLayoutUi.Colors
{
    public class ColorCategoryViewModel : BaseViewModel
    {
        private string _title;
        private string _iconSource;
        private List<CorporateColorViewModel> _colors;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }
        }

        public string IconSource
        {
            get
            {
                return _iconSource;
            }
            set
            {
                if (_iconSource != value)
                {
                    _iconSource = value;
                    OnPropertyChanged(nameof(IconSource));
                }
            }
        }

        /// <summary>
        /// The setter compares references, so only assigning a different list instance notifies;
        /// adding to or removing from the current List&lt;T&gt; raises nothing.
        /// </summary>
        public List<CorporateColorViewModel> Colors
        {
            get
            {
                return _colors;
            }
            set
            {
                if (_colors != value)
                {
                    _colors = value;
                    OnPropertyChanged(nameof(Colors));
                }
            }
        }

        /// <summary>
        /// This property raises no notification, so it has to be set in the object initializer,
        /// before the view binds.
        /// </summary>
        public ICommand ApplyColorCommand { get; set; }
    }
}
