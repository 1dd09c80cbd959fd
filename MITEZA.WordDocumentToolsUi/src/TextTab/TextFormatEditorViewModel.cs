/*
 * Editable state for a single text format. It extends TextFormatViewModel with font, theme-color,
 * alignment and line-spacing choices read from the adapter or from fixed lists. Every notification
 * except the change flag and error-related ones sets AnyPropertyChanged, and font, size, color and
 * alignment changes also raise their preview properties. Replacing Enabledness rewires its
 * PropertyChanged, so toggling an option copies the options into the model and refreshes the
 * previews. Capture replaces the model with the adapter's current format while keeping the
 * existing name.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;
using MITEZA.OfficeUi.Utilities;
using MITEZA.Localization;

using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;


namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class TextFormatEditorViewModel : TextFormatViewModel
    {
        /// <summary>
        /// This is a separate property from ExpanderContentViewModel.Adapter, and only the
        /// constructor assigns it.
        /// </summary>
        protected IDocumentToolsAdapter Adapter { get; set; }
        public List<string> FontList { get; set;}
        /// <summary>
        /// Static, so every instance shares it; the values run from 8 to 72.
        /// </summary>
        private static readonly List<float> _sizeList = new List<float>() { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
        public List<float> SizeList { get { return _sizeList; } }
        public ObservableCollection<ColorItem> ThemeColors { get; set; }

        #region Alignment Options Dictionary

        /// <summary>
        /// Keys are localized labels, built once when the class initializes, in the language active
        /// at that moment. Two labels translating to the same text would make the initializer throw
        /// on the duplicate key.
        /// </summary>
        private static readonly Dictionary<string, WordParagraphAlignment> _alignmentOptions = new Dictionary<string, WordParagraphAlignment>()
        {
            {ResourceStrings.Word_DocumentTools_Left_lc,      WordParagraphAlignment.WordParagraphAlignmentLeft},
            {ResourceStrings.Word_DocumentTools_Center_lc,    WordParagraphAlignment.WordParagraphAlignmentCenter},
            {ResourceStrings.Word_DocumentTools_Right_lc,     WordParagraphAlignment.WordParagraphAlignmentRight},
            {ResourceStrings.Word_DocumentTools_Justify_lc,   WordParagraphAlignment.WordParagraphAlignmentJustify},
        };
        public Dictionary<string, WordParagraphAlignment> AlignmentOptions { get { return _alignmentOptions; } }

        #endregion

        #region Spacing Options Dictionary

        private static readonly Dictionary<string, WordLineSpacing> _spacingOptions = new Dictionary<string, WordLineSpacing>()
        {
            {ResourceStrings.Word_DocumentTools_Single,       WordLineSpacing.WordLineSpaceSingle},
            {ResourceStrings.Word_DocumentTools_1p5Lines,     WordLineSpacing.WordLineSpace1pt5},
            {ResourceStrings.Word_DocumentTools_Double,       WordLineSpacing.WordLineSpaceDouble},
            {ResourceStrings.Word_DocumentTools_AtLeast,      WordLineSpacing.WordLineSpaceAtLeast},
            {ResourceStrings.Word_DocumentTools_Exactly,      WordLineSpacing.WordLineSpaceExactly},
            {ResourceStrings.Word_DocumentTools_Multiple,     WordLineSpacing.WordLineSpaceMultiple},
        };
        public Dictionary<string, WordLineSpacing> SpacingOptions { get { return _spacingOptions; } }

        #endregion

        #region Change Tracking (applytextformat action param)

        /// <summary>
        /// Set to true by OnPropertyChanged; nothing in this class sets it back to false.
        /// </summary>
        private bool _anypropertyChanged;
        public bool AnyPropertyChanged
        {
            get { return _anypropertyChanged; }
            set
            {
                // There is no equality guard. OnPropertyChanged excludes this name, so setting the
                // flag does not call itself again.
                _anypropertyChanged = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Enabledness

        public override PasteFormatOptionsViewModel Enabledness
        {
            get { return base.Enabledness; }
            set
            {
                // Detach from the old options first, so a discarded options object no longer
                // writes into this model. A new delegate wrapping the same method and target
                // compares equal to the one added earlier, so -= removes it.
                if(Enabledness != null)
                    Enabledness.PropertyChanged -= new PropertyChangedEventHandler(refreshEnabledness);
                // The base setter raises the Enabledness notification, which through the override
                // here also sets AnyPropertyChanged.
                base.Enabledness = value;
                if (Enabledness != null)
                    Enabledness.PropertyChanged += new PropertyChangedEventHandler(refreshEnabledness);
            }
        }
        #endregion

        #region Constructor
        public TextFormatEditorViewModel() : this(new Designer.MockDocumentToolsAdapter())
        {

        }
        /// <summary>
        /// Chains to the parameterless base constructor, so Model stays null until Capture runs or
        /// a caller assigns it. Name and the preview getters fail until then.
        /// </summary>
        public TextFormatEditorViewModel(IDocumentToolsAdapter adapter)
        {
            Adapter = adapter;
            // Fonts and theme colors are read once here; later changes in the adapter are not
            // reflected.
            FontList = Adapter.GetNativeAndCloudFonts();
            ThemeColors = new ObservableCollection<ColorItem>(Adapter.GetThemeColors().Select(rgb => new ColorItem(rgb)));
            CloseDialogCommand = new RelayCommand<BaseOfficeWPFHost>(CloseDialog);
            CaptureCommand = new RelayCommand<object>(Capture);
        }



        
        #endregion Constructor

        private bool _showValidationErrors;
        public bool ShowValidationErrors
        {
            get { return _showValidationErrors; }
            set
            {
                if(_showValidationErrors != value)
                {
                    _showValidationErrors = value;
                    OnPropertyChanged("ShowValidationErrors");
                }
            }
        }


        #region Property Changed Events

        /// <summary>
        /// Runs for every notification, including those raised by base-class setters. Trace:
        /// setting Font notifies "Font", which raises "PreviewFont"; each of those two calls then
        /// sets AnyPropertyChanged, whose own notification is excluded below, so the recursion
        /// stops.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "") 
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case "Font":
                    OnPropertyChanged("PreviewFont");
                    break;
                case "FontSize":
                    OnPropertyChanged("PreviewFontSize");
                    break;
                case "Color":
                    OnPropertyChanged("PreviewColor");
                    break;
                case "Alignment":
                    OnPropertyChanged("PreviewAlignment");
                    break;
            }
            // Notifications named AnyPropertyChanged, HasErrors or AllErrors do not count as
            // edits; the first of these is what prevents endless recursion.
            if (!(propertyName == "AnyPropertyChanged" || propertyName == "HasErrors" || propertyName == "AllErrors"))
                AnyPropertyChanged = true;
        }

        private void refreshEnabledness(object sender, PropertyChangedEventArgs e)
        {
            // Copies the whole options model into the text format on each toggle, then raises the
            // matching preview so it switches between the real value and its fallback.
            Model.EnabledOptions = Enabledness.Model;
            switch (e.PropertyName)
            {

                case "Font":
                    OnPropertyChanged("PreviewFont");
                    break;
                case "FontSize":
                    OnPropertyChanged("PreviewFontSize");
                    break;
                case "Color":
                    OnPropertyChanged("PreviewColor");
                    break;
                case "Alignment":
                    OnPropertyChanged("PreviewAlignment");
                    break;
            }
            // This notification also sets AnyPropertyChanged through the override, so toggling an
            // option counts as an edit.
            OnPropertyChanged("Enabledness");
        }

        #endregion

        #region Capture Command Execute

        private void Capture(object obj)
        {
            // Through the base Model setter this keeps the current name if a model exists,
            // replaces and rewires Enabledness, and re-announces every property.
            Model = Adapter.CaptureFormat();
        }

        #endregion
       
        #region Commands

        public ICommand CloseDialogCommand { get; set; }
        public ICommand CaptureCommand { get; set; }

        #endregion

        #region Command Actions

        protected void CloseDialog(BaseOfficeWPFHost wpfHost)
        {
            // Throws if the view passes no host as the command parameter.
            wpfHost.Close();
        }

        #endregion
    }
}
