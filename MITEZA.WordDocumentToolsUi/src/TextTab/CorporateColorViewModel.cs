namespace MITEZA.WordDocumentToolsUi.TextTab
{
    using System.Drawing;
    using System.Runtime.CompilerServices;

    using MITEZA.Localization;
    using global::FENDALIO.Interfaces.Word;
    using MITEZA.OfficeUi;

    /// <summary>
    /// The corporate color view model
    /// </summary>
    public class CorporateColorViewModel : NotifyPropertyChanged
    {
        #region Fields
        private bool _isCloseToWhite;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Model
        /// </summary>
        public Color Model { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Intializes a new instance of the <see cref="CorporateColorViewModel"/> class.
        /// </summary>
        public CorporateColorViewModel(Color model)
        {
            // Assigning Model through the private setter raises no notification, so IsCloseToWhite
            // is computed here.
            this.Model = model;
            this.IsCloseToWhite = this.IsWhite();
        }
        #endregion

        public int Index { get; private set; }

        public CorporateColorViewModel(WordHighlightColor indexedColor)
        {
            this.Model = indexedColor.Color;
            this.Index = indexedColor.Index;
            this.IsCloseToWhite = this.IsWhite();
        }

        /// <summary>
        /// Gets the Red of the color.
        /// </summary>
        public int R
        {
            get
            {
                return this.Model.R;
            }
        }

        /// <summary>
        /// Gets the Green of the color.
        /// </summary>
        public int G
        {
            get
            {
                return this.Model.G;
            }
        }

        /// <summary>
        /// Gets the Blue of the color.
        /// </summary>
        public int B
        {
            get
            {
                return this.Model.B;
            }
        }

        /// <summary>
        /// Gets the Alpha of the color.
        /// </summary>
        public int A
        {
            get
            {
                return this.Model.A;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this color is close to white which means it should 
        /// have a border otherwise it will be hard to see on white.
        /// </summary>
        public bool IsCloseToWhite
        {
            get
            {
                return this._isCloseToWhite;
            }
            set
            {
                if (this._isCloseToWhite != value)
                {
                    this._isCloseToWhite = value;
                    OnPropertyChanged("IsCloseToWhite");
                }
            }
        }

        /// <summary>
        /// Gets the tooltip to display for the color's RGB values.
        /// </summary>
        public string Tooltip
        {
            get
            {
                return string.Format(ResourceStrings.DocumentTools_RGB_Tooltip, this.R, this.G, this.B);
            }
        }

        /// <summary>
        /// When a property is changed, set the IsCloseToWhite property properly.
        /// </summary>
        /// <param name="propertyName">The name of the changed property</param>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Every notification other than the flag's own recomputes IsCloseToWhite, so it
            // follows whatever changed last.
            base.OnPropertyChanged(propertyName);

            // Prevent a sort of infinite loop
            if (propertyName != "IsCloseToWhite")
            {
                this.IsCloseToWhite = this.IsWhite();
            }
        }

        private bool IsWhite()
        {
            // Only nearly pure white passes: 255,255,255 gives 255 and 255,255,254 gives about
            // 254.9, which truncates to 254; both are flagged.
            int luminosityThreshold = 254;
            int luminosity = this.CalculateLuminosity();
            return luminosity >= luminosityThreshold;
        }

        /// <summary>
        /// Equation from http://www.web-source.net/web_development/lightness_and_luminosity_calculations.htm
        /// </summary>
        /// <returns>The luminosity of the color</returns>
        private int CalculateLuminosity()
        {
            double levelR = 0.2126;
            double levelG = 0.7152;
            double levelB = 0.0722;
            // The weights sum to 1, so the result stays within 0 to 255 and is truncated, not
            // rounded.
            return (int)((levelR * this.R) + (levelG * this.G) + (levelB * this.B));
        }
    }
}
