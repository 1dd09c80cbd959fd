namespace MITEZA.WordDocumentToolsUi.TextTab
{
    using System.Windows.Input;

    using FENDALIO.Interfaces;
    using MITEZA.OfficeUi.Commands;
    using MITEZA.WordDocumentToolsUi.Designer;
    using MITEZA.WordDocumentToolsUi.Shared;

    using MITEZA.Localization;

    /// <summary>
    /// The copy paste view model
    /// </summary>
    public class CopyPasteViewModel : ExpanderContentViewModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets the command that will copy the format
        /// </summary>
        public ICommand CopyCommand { get; private set; }

        /// <summary>
        /// Gets or sets the command that will paste the format
        /// </summary>
        public ICommand PasteCommand { get; private set; }

        public WordToolViewModel PasteFontTool { get; set; }

        public WordToolViewModel PasteFontSizeTool { get; set; }

        public WordToolViewModel PasteColorTool { get; set; }

        public WordToolViewModel PasteAlignmentTool { get; set; }

        public WordToolViewModel PasteIndentationTool { get; set; }

        public WordToolViewModel PasteLineSpacingTool { get; set; }

        /// <summary>
        /// Gets or sets the Paste Format Options
        /// </summary>
        public PasteFormatOptionsViewModel PasteOptions { get; set; }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyPasteViewModel"/> class.
        /// </summary>
        public CopyPasteViewModel() : this(new MockDocumentToolsAdapter()) { }

        /// <summary>
        /// Intializes a new instance of the <see cref="CopyPasteViewModel"/> class.
        /// </summary>
        /// <param name="adapter">the adapter for the tools</param>
        public CopyPasteViewModel(IDocumentToolsAdapter adapter) : base(adapter)
        {
            // The section stays collapsed until the first copy expands it.
            this.IsExpanded = false;
            this.CopyCommand = new RelayCommand<object>(this.Copy);
            // Every paste command shares CanPaste, so none can run before a format has been
            // copied.
            this.PasteCommand = new RelayCommand<object>(this.Paste, this.CanPaste);
            this.PasteOptions = new PasteFormatOptionsViewModel();

            this.PasteFontTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Font,
                ImageSourceUrl = WordImageSourceUrls.PasteFont,
                Command = new RelayCommand<object>(this.PasteFont, this.CanPaste)
            };

            this.PasteFontSizeTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_FontSize,
                ImageSourceUrl = WordImageSourceUrls.PasteFontSize,
                Command = new RelayCommand<object>(this.PasteFontSize, this.CanPaste)
            };

            this.PasteColorTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Color,
                ImageSourceUrl = WordImageSourceUrls.PasteColor,
                Command = new RelayCommand<object>(this.PasteColor, this.CanPaste)
            };

            this.PasteAlignmentTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Alignment,
                ImageSourceUrl = WordImageSourceUrls.Alignment,
                Command = new RelayCommand<object>(this.PasteAlignment, this.CanPaste)
            };

            this.PasteIndentationTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Indentation_Short,
                ImageSourceUrl = WordImageSourceUrls.IncreaseIndent,
                Command = new RelayCommand<object>(this.PasteIndentation, this.CanPaste)
            };

            this.PasteLineSpacingTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_LineSpacing,
                ImageSourceUrl = WordImageSourceUrls.LineSpacing,
                Command = new RelayCommand<object>(this.PasteLineSpacing, this.CanPaste),
            };
        }

        /// <summary>
        /// Copy what the paste formats should be
        /// </summary>
        /// <param name="obj">Not Used</param>
        private void Copy(object obj)
        {
            this.IsExpanded = true;
            this.Adapter.CopyTextFormat();
            // Raising CanPaste does not make WPF requery command state; whether the buttons enable
            // depends on how RelayCommand handles CanExecuteChanged.
            OnPropertyChanged("CanPaste");
        }

        /// <summary>
        /// Gets a value indicating whether the paste formatting
        /// </summary>
        /// <param name="obj">Not Used</param>
        /// <returns>True if can copy format</returns>
        private bool CanPaste(object obj)
        {
            return this.Adapter.CanPasteFormat;
        }

        /// <summary>
        /// Paste the text format
        /// </summary>
        /// <param name="obj">Not Used</param>
        private void Paste(object obj)
        {
            // The full paste uses the checkbox selection, while each tool below pastes a single
            // attribute whatever the checkboxes show.
            this.Adapter.PasteFormat(this.PasteOptions.Model);
        }

        private void PasteFont(object obj)
        {
            this.Adapter.PasteFormat(PasteFormatOptions.Font);
        }

        private void PasteFontSize(object obj)
        {
            this.Adapter.PasteFormat(PasteFormatOptions.FontSize);
        }

        private void PasteColor(object obj)
        {
            this.Adapter.PasteFormat(PasteFormatOptions.Color);
        }

        private void PasteAlignment(object obj)
        {
            this.Adapter.PasteFormat(PasteFormatOptions.Alignment);
        }

        private void PasteIndentation(object obj)
        {
            this.Adapter.PasteFormat(PasteFormatOptions.Indent);
        }

        private void PasteLineSpacing(object obj)
        {
            this.Adapter.PasteFormat(PasteFormatOptions.LineSpacing);
        }
    }
}
