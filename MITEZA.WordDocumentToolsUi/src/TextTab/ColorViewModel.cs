namespace MITEZA.WordDocumentToolsUi.TextTab
{
    using System.Collections.Generic;
    using System.Drawing;

    using global::FENDALIO.Interfaces;
    using global::FENDALIO.Interfaces.Word;
    using MITEZA.OfficeUi.Commands;
    using MITEZA.WordDocumentToolsUi.Designer;
    using MITEZA.WordDocumentToolsUi.Shared;

    using MITEZA.Localization;

    /// <summary>
    /// The color view model
    /// </summary>
    public class ColorViewModel : ExpanderContentViewModel
    {
        #region Properties
        public ColorCategoryViewModel FontColorCategory { get;set; }
        
        public ColorCategoryViewModel FillColorCategory { get; set; }

        public ColorCategoryViewModel BorderColorCategory { get; set; }
        #endregion

        /// <summary>
        /// Intializes a new instance of the <see cref="ColorViewModel"/> class.
        /// Default constructor for the designer
        /// </summary>
        public ColorViewModel()
            : this(new MockDocumentToolsAdapter())
        {

        }

        /// <summary>
        /// Intializes a new instance of the <see cref="ColorViewModel"/> class.
        /// </summary>
        /// <param name="adapter">the adapter for the tools</param>
        public ColorViewModel(IDocumentToolsAdapter adapter) : base(adapter)
        {
            this.IsExpanded = true;

            // All three preset lists come from a single call, so they are read once, when the
            // panel is built.
            DocumentColorSet colors = this.Adapter.GetCustomColors();
            
            this.FontColorCategory = new ColorCategoryViewModel()
                {
                    Title = ResourceStrings.Word_DocumentTools_Colors_FontTitle,
                    IconSource = WordImageSourceUrls.FontColor16x16,
                    Colors = this.ToColorViewModels(colors.FontColors),
                    ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(this.ApplyFontColor)
                };

            this.FillColorCategory = new ColorCategoryViewModel()
            {
                Title = ResourceStrings.Word_DocumentTools_Colors_FillTitle,
                IconSource = WordImageSourceUrls.PaintFill16x16,
                Colors = this.ToColorViewModels(colors.FillColors),
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(this.ApplyFillColor)
            };

            // This category is titled as border colours, but it takes the highlight list and
            // applies highlights; each entry carries its own palette index.
            this.BorderColorCategory = new ColorCategoryViewModel()
            {
                Title = ResourceStrings.Word_DocumentTools_Colors_BorderTitle,
                Colors = this.ToColorViewModels(colors.HighlightColors),
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(this.ApplyBorderColor)
            };
        }

        /// <summary>
        /// Convert the models to view models
        /// </summary>
        /// <param name="models">Models</param>
        /// <returns>View models</returns>
        private List<CorporateColorViewModel> ToColorViewModels(List<WordHighlightColor> models)
        {
            List<CorporateColorViewModel> viewModels = new List<CorporateColorViewModel>();
            foreach (var model in models)
            {
                viewModels.Add(new CorporateColorViewModel(model));
            }

            return viewModels;
        }

        /// <summary>
        /// Convert the models to view models
        /// </summary>
        /// <param name="models">Models</param>
        /// <returns>View models</returns>
        private List<CorporateColorViewModel> ToColorViewModels(List<Color> models)
        {
            List<CorporateColorViewModel> viewModels = new List<CorporateColorViewModel>();
            foreach (var model in models)
            {
                viewModels.Add(new CorporateColorViewModel(model));
            }

            return viewModels;
        }

        /// <summary>
        /// Apply the selected font color
        /// </summary>
        /// <param name="color">Selected font color</param>
        private void ApplyFontColor(CorporateColorViewModel color)
        {
            // The colour is applied as its RGB model.
            this.Adapter.ApplyFontColor(color.Model);
        }

        /// <summary>
        /// Apply the selected Fill Color
        /// </summary>
        /// <param name="color">Selected Fill Color</param>
        private void ApplyFillColor(CorporateColorViewModel color)
        {
            this.Adapter.ApplyFillColor(color.Model);
        }

        /// <summary>
        /// Apply the selected Border Color
        /// </summary>
        /// <param name="color">Selected Border Color</param>
        private void ApplyBorderColor(CorporateColorViewModel color)
        {
            // Highlights are applied by palette index and not by RGB, so an entry built from a
            // plain Color would send index zero.
            this.Adapter.ApplyHighlightColor(color.Index);
        }
    }
}
