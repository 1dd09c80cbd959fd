namespace MITEZA.WordDocumentToolsUi.TextTab
{
    using System;

    using FENDALIO.Interfaces;
    using MITEZA.WordDocumentToolsUi.Designer;
    using MITEZA.WordDocumentToolsUi.Shared;

    using MITEZA.Localization;
    using MITEZA.OfficeUi.Commands;

    /// <summary>
    /// The alignment view model
    /// </summary>
    public class AlignmentViewModel : ExpanderContentViewModel, IDisposable
    {
        #region Fields
        /// <summary>
        /// Both indents are held rounded to two decimals, so 1.2345 is stored and shown as 1.23.
        /// </summary>
        public double _indentAmountL = 0;
        public double _indentAmountR = 0;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the word tool view model that executes the align left
        /// </summary>
        public WordToolViewModel AlignLeftTool { get; set; }

        /// <summary>
        /// Gets or sets the word tool view model that executes the align right
        /// </summary>
        public WordToolViewModel AlignRightTool { get; set; }

        /// <summary>
        /// Gets or sets the word tool view model that executes the align center
        /// </summary>
        public WordToolViewModel AlignCenterTool { get; set; }

        /// <summary>
        /// Gets or sets the word tool view model that executes the justify
        /// </summary>
        public WordToolViewModel JustifyTool { get; set; }

        /// <summary>
        /// Gets or sets the word tool view model that executes the decrease indent
        /// </summary>
        public WordToolViewModel DecreaseIndentTool { get; set; }

        /// <summary>
        /// Gets or sets the word tool view model that executes the increase indent
        /// </summary>
        public WordToolViewModel IncreaseIndentTool { get; set; }

        /// <summary>
        /// Gets or sets the left indent amount
        /// </summary>
        public double IndentAmountL 
        { 
            get 
            {
                return _indentAmountL;
            }
            set 
            {
                // Every assignment from the spin box writes straight to the document, so no
                // separate apply step is needed.
                _indentAmountL = Math.Round(value, 2);
                Adapter.SetLeftIndent(_indentAmountL);
                OnPropertyChanged("IndentAmountL");
            }
        }

        /// <summary>
        /// Gets or sets the right indent amount
        /// </summary>
        public double IndentAmountR 
        { 
            get 
            { 
                return _indentAmountR; 
            } 
            set 
            {
                _indentAmountR = Math.Round(value, 2);
                Adapter.SetRightIndent(_indentAmountR);
                OnPropertyChanged("IndentAmountR");
            } 
        }
        #endregion

        /// <summary>
        /// Intializes a new instance of the <see cref="AlignmentViewModel"/> class.
        /// Default constructor for the designer
        /// </summary>
        public AlignmentViewModel() : this(new MockDocumentToolsAdapter())
        {
        }

        /// <summary>
        /// Intializes a new instance of the <see cref="AlignmentViewModel"/> class.
        /// </summary>
        /// <param name="adapter">the adapter for the tools</param>
        public AlignmentViewModel(IDocumentToolsAdapter adapter) : base(adapter)
        {
            // Alignment starts expanded, while copy and paste starts collapsed.
            IsExpanded = true;

            this.AlignLeftTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Left,
                ImageSourceUrl = WordImageSourceUrls.AlignLeft,
                Command = new RelayCommand<object>(this.AlignLeft)
            };

            this.AlignRightTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Right,
                ImageSourceUrl = WordImageSourceUrls.AlignRight,
                Command = new RelayCommand<object>(this.AlignRight)
            };

            this.AlignCenterTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Center,
                ImageSourceUrl = WordImageSourceUrls.AlignCenter,
                Command = new RelayCommand<object>(this.AlignCenter)
            };

            this.JustifyTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Justify,
                ImageSourceUrl = WordImageSourceUrls.Justify,
                Command = new RelayCommand<object>(this.Justify)
            };

            this.DecreaseIndentTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Decrease_Indent,
                ImageSourceUrl = WordImageSourceUrls.DecreaseIndent,
                Command = new RelayCommand<object>(this.DecreaseIndent)
            };

            this.IncreaseIndentTool = new WordToolViewModel()
            {
                Caption = ResourceStrings.Word_DocumentTools_Increase_Indent,
                ImageSourceUrl = WordImageSourceUrls.IncreaseIndent,
                Command = new RelayCommand<object>(this.IncreaseIndent)
            };

            // Initial values are read before subscribing, so the spin boxes show the current
            // indents even if no selection change ever fires.
            this.RefreshLeftIndent();
            this.RefreshRightIndent();
            this.Adapter.SelectionChanged += this.RefreshIndentValues;

        }

        /// <summary>
        /// Call the refresh function
        /// </summary>
        internal void UpdateSpinBoxValues()
        {
            // The arguments are unused, so null is passed for both.
            this.RefreshIndentValues(null, null);
        }

        private void RefreshIndentValues(object sender, EventArgs e)
        {
            this.RefreshLeftIndent();
            this.RefreshRightIndent();
        }

        private void RefreshRightIndent()
        {
            // The backing field is written directly and not through the property, because the
            // setter would push the value it just read back to the document.
            this._indentAmountR = Math.Round(this.Adapter.GetRightIndent(), 2);
            OnPropertyChanged("IndentAmountR");
        }

        private void RefreshLeftIndent()
        {
            this._indentAmountL = Math.Round(this.Adapter.GetLeftIndent(), 2);
            OnPropertyChanged("IndentAmountL");
        }

        private void SetRightTimer(object sender, EventArgs e)
        {
            this.Adapter.SetRightIndent((float)this.IndentAmountR);
        }

        private void SetLeftIndent(object sender, EventArgs e)
        {
            this.Adapter.SetLeftIndent((float)this.IndentAmountL);
        }

        private void AlignLeft(Object obj)
        {
            this.Adapter.AlignLeft();
        }

        private void AlignRight(Object obj)
        {
            this.Adapter.AlignRight();
        }

        private void AlignCenter(Object obj)
        {
            this.Adapter.AlignCenter();
        }

        private void Justify(Object obj)
        {
            this.Adapter.Justify();
        }

        /// <summary>
        /// Increase and decrease only move the left indent, so only that value is reread
        /// afterwards.
        /// </summary>
        private void IncreaseIndent(Object obj)
        {
            this.Adapter.IncreaseIndent();
            this.RefreshLeftIndent();
        }

        private void DecreaseIndent(Object obj)
        {
            this.Adapter.DecreaseIndent();
            this.RefreshLeftIndent();
        }

        /// <summary>
        /// Unsubscribing stops the adapter from keeping this view model alive and from updating it
        /// after the panel closes.
        /// </summary>
        public void Dispose()
        {
            this.Adapter.SelectionChanged -= this.RefreshIndentValues;
        }
    }
}
