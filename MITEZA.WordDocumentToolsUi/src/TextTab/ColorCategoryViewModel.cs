namespace MITEZA.WordDocumentToolsUi.TextTab
{
    using System.Collections.Generic;
    using System.Windows.Input;

    using MITEZA.OfficeUi;

    /// <summary>
    /// The view model for the font color category
    /// </summary>
    public class ColorCategoryViewModel : BaseViewModel
    {
        #region Fields
        private string _title;
        private string _iconSource;
        private List<CorporateColorViewModel> _colors;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the header title
        /// </summary>
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                // Change notification is raised only when a value really changes, so setting the
                // same value again does not refresh the bindings.
                if (this._title != value)
                {
                    this._title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Gets or sets the icon source
        /// </summary>
        public string IconSource
        {
            get
            {
                return this._iconSource;
            }
            set
            {
                if (this._iconSource != value)
                {
                    this._iconSource = value;
                    OnPropertyChanged("IconSource");
                }
            }
        }

        /// <summary>
        /// Gets or sets the corporate colors
        /// </summary>
        public List<CorporateColorViewModel> Colors
        {
            get
            {
                return this._colors;
            }
            set
            {
                // This compares list references, so filling the same list in place raises no
                // notification.
                if (this._colors != value)
                {
                    this._colors = value;
                    OnPropertyChanged("Colors");
                }
            }
        }

        /// <summary>
        /// Gets or sets the command for when a color has been selected
        /// </summary>
        public ICommand ApplyColorCommand { get; set; }
        #endregion
    }
}
