/*
 * Lets the user tick which of three cleanups to run (named ranges, unused styles, used ranges) and
 * passes that choice on to the adapter's cleaning prompt. The view model holds the three flags and
 * raises change notices for each flag and for IsSomethingSelected. On OK with at least one flag
 * set, it calls OpenCleaningPrompt and closes the host with DialogResult.OK. With no flag set, it
 * shows a validation flag through IsVisible. The constructor also reads a keyboard shortcut text
 * from the quick key settings for display.
 */
using System.Windows;
using System.Windows.Input;

using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;

namespace MITEZA.ExcelFormattingUi
{
    public partial class CleanUpToolView
    {
        double _formWidth = 431;
        double _formHeight = 440;

        public CleanUpToolView()
        {
            FormSize = new System.Windows.Size(_formWidth, _formHeight);

            InitializeComponent();
            // Gives the XAML a context at construction; ShowOfficeDialog replaces it with one
            // built on the real adapter.
            DataContext = new CleanUpToolViewModel(new MockCleanUpToolAdapter());
        }

        public static void ShowOfficeDialog(ICleanUpToolAdapter adapter)
        {
            using (CleanUpToolView view = new CleanUpToolView())
            {
                // Swaps in a view model bound to the caller's adapter before the dialog is shown.
                view.DataContext = new CleanUpToolViewModel(adapter);
                view.ShowOfficeDialog();
            }
        }
    }

    public class CleanUpToolViewModel : OfficeUi.NotifyPropertyChanged
    {
        protected ICleanUpToolAdapter _adapter;

        public CleanUpToolViewModel(ICleanUpToolAdapter adapter)
        {
            _adapter = adapter;
            FENDALIO.Settings.QuickKeyBinding value = null;
            // Looks up the binding stored under command id 60. KBShortcut is set only when that
            // binding exists and has a non-empty KeyMask; otherwise it stays null.
            if (MITEZA.Settings.QuickKeySettings.ExcelQuickKeyManager.Instance.KeyBindingsByCommandId.TryGetValue(60, out value) && !string.IsNullOrEmpty(value.KeyMask))
            {
                // Formats the key mask with "+" between the keys.
                KBShortcut = MITEZA.Settings.QuickKeySettings.QuickKeyManager.GetParsedAndFormattedKeyCombination(value.KeyMask, "+", true, false);
            }            
            OpenCleanPromptCommand = new RelayCommand<OfficeUi.Core.BaseOfficeWPFHost>(OpenCleanPrompt);
            CancelCommand = new RelayCommand<OfficeUi.Core.BaseOfficeWPFHost>(Cancel);
        }

        public string KBShortcut { get; set; }
        public ICommand OpenCleanPromptCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Set only to true, in OpenCleanPrompt; ticking an option afterwards does not clear it.
        /// </summary>
        private bool _validationVisible = false;

        private void OpenCleanPrompt(OfficeUi.Core.BaseOfficeWPFHost owner)
        {
            if (IsSomethingSelected)
            {
                // The three flags are passed in the order named ranges, styles, used ranges,
                // matching OpenCleaningPrompt's parameters.
                _adapter.OpenCleaningPrompt(CleanUpNamedRanges, CleanUpUnusedStyles, CleanUpUsedRanges);
                owner.Close(System.Windows.Forms.DialogResult.OK);
            }
            else
            {
                _validationVisible = true;
                // Raised by hand because IsVisible has no setter that notifies.
                OnPropertyChanged("IsVisible");
            }
        }

        private void Cancel(OfficeUi.Core.BaseOfficeWPFHost owner)
        {
            owner.Close(System.Windows.Forms.DialogResult.Cancel);
        }

        /// <summary>
        /// True when any flag is set; each flag's setter also raises this name so dependent
        /// bindings re-evaluate.
        /// </summary>
        public bool IsSomethingSelected { get { return CleanUpNamedRanges || CleanUpUnusedStyles || CleanUpUsedRanges; } }
        public bool IsVisible { get { return _validationVisible; } }

        private bool _cleanUpNamedRanges = false;
        /// <summary>
        /// Each of the three flag setters raises its own name and IsSomethingSelected, even when
        /// the value is unchanged.
        /// </summary>
        public bool CleanUpNamedRanges
        {
            get
            {
                return _cleanUpNamedRanges;
            }

            set
            {
                _cleanUpNamedRanges = value;
                OnPropertyChanged("CleanUpNamedRanges");
                OnPropertyChanged("IsSomethingSelected");
            }
        }

        private bool _cleanUpUnusedStyles = false;
        public bool CleanUpUnusedStyles
        {
            get
            {
                return _cleanUpUnusedStyles;
            }

            set
            {
                _cleanUpUnusedStyles = value;
                OnPropertyChanged("CleanUpUnusedStyles");
                OnPropertyChanged("IsSomethingSelected");
            }
        }

        private bool _cleanUpUsedRanges = false;
        public bool CleanUpUsedRanges
        {
            get
            {
                return _cleanUpUsedRanges;
            }

            set
            {
                _cleanUpUsedRanges = value;
                OnPropertyChanged("CleanUpUsedRanges");
                OnPropertyChanged("IsSomethingSelected");
            }
        }
    }
}
