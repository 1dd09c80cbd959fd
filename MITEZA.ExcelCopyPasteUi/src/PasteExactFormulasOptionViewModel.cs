using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.Settings.QuickKeySettings;
using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace MITEZA.ExcelCopyPasteUi
{
    /// <summary>
    /// The choice of the paste exact formulas dialog: paste normally or transposed. Paste closes
    /// the dialog with OK, Don't Paste with Cancel.
    /// </summary>
    public class PasteExactFormulasOptionViewModel : MITEZA.OfficeUi.NotifyPropertyChanged
    {
        private bool pasteNormal;
        private bool pasteTranspose;

        public PasteExactFormulasOptionViewModel()
        {
            // The header shows the command's shortcut when it has one.
            if (ExcelQuickKeyManager.Instance.KeyBindingsByCommandId.TryGetValue(ExcelCommandIds.PasteExactFormulas, out FENDALIO.Settings.QuickKeyBinding quickKeyBinding)
                && !string.IsNullOrEmpty(quickKeyBinding.KeyMask))
            {
                this.KBShortcut = QuickKeyManager.GetParsedAndFormattedKeyCombination(quickKeyBinding.KeyMask, "+", true, false);
            }

            this.PasteNormal = true;

            this.PasteCommand = new RelayCommand<BaseOfficeWPFHost>(owner => owner.Close(DialogResult.OK));
            this.DontPasteCommand = new RelayCommand<BaseOfficeWPFHost>(owner => owner.Close(DialogResult.Cancel));
        }

        public String KBShortcut { get; set; }

        /// <summary>
        /// The two directions exclude each other.
        /// </summary>
        public bool PasteNormal
        {
            get { return this.pasteNormal; }
            set
            {
                this.pasteNormal = value;
                this.pasteTranspose = !value;
            }
        }

        public bool PasteTranspose
        {
            get { return this.pasteTranspose; }
            set
            {
                this.pasteTranspose = value;
                this.pasteNormal = !value;
            }
        }

        public ICommand PasteCommand { get; private set; }

        public ICommand DontPasteCommand { get; private set; }
    }
}
