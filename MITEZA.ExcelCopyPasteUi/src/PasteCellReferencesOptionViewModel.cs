/*
 * Backs the paste-cell-references options dialog by exposing the paste options to the view,
 * letting the user drag the borderless host window by a label, and closing the dialog with OK or
 * Cancel. The blank replacement text, wrapping and blank-skipping options live in static fields,
 * so every instance reads and writes the same values. The normal/transpose choice is kept per
 * instance. The drag commands work as a sequence: start records where the cursor grabbed the
 * window, each move repositions it only while dragging is set, and end clears the flag.
 */
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.Settings.QuickKeySettings;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;

namespace MITEZA.ExcelCopyPasteUi
{
    public class PasteCellReferencesOptionViewModel : MITEZA.OfficeUi.NotifyPropertyChanged
    {
        /// <summary>
        /// Static, so a value the user enters outlives this dialog instance and is seen by any
        /// later one; it starts empty.
        /// </summary>
        public static string BlankReplaceText = string.Empty;

        /// <summary>
        /// Wrapping defaults to on and blank skipping to off until the user changes them; each
        /// change persists for later dialogs in the same process.
        /// </summary>
        public static bool WrapCells = true;

        public static bool SkipBlanks = false;

        private bool pasteNormal;
        private bool pasteTranspose;

        /// <summary>
        /// Window whose location the drag commands change; the view passes its container form here.
        /// </summary>
        private BaseOfficeWinHost dragTarget;
        private bool dragging;
        private int xOffset;
        private int yOffset;

        /// <summary>
        /// Initializes a new instance of the PasteCellReferencesOptionViewModel class.
        /// </summary>
        public PasteCellReferencesOptionViewModel(BaseOfficeWinHost dragTarget)
        {
            this.dragTarget = dragTarget;

            this.LabelStartDragCommand = new RelayCommand<object>(this.PEFStartDrag);
            this.LabelDragCommand = new RelayCommand<object>(this.PEFDrag);
            this.LabelEndDragCommand = new RelayCommand<object>(this.PEFEndDrag);

            this.dragging = false;

            // Shows the shortcut bound to command id 68 only when a binding exists with a
            // non-empty key mask; otherwise KBShortcut stays null.
            if(ExcelQuickKeyManager.Instance.KeyBindingsByCommandId.TryGetValue(68, out FENDALIO.Settings.QuickKeyBinding quickKeyBinding))
            {
                if(!string.IsNullOrEmpty(quickKeyBinding.KeyMask))
                {
                    this.KBShortcut = QuickKeyManager.GetParsedAndFormattedKeyCombination(quickKeyBinding.KeyMask, "+", true, false);
                }
            }          

            // Normal paste is the default, and setting it also clears transpose.
            this.PasteNormal = true;

            this.PasteCommand = new RelayCommand<BaseOfficeWPFHost>(this.DoPaste);
            this.DontPasteCommand = new RelayCommand<BaseOfficeWPFHost>(this.DontPaste);
        }

        /// <summary>
        /// Instance wrappers let the view bind to the static options through this view model.
        /// </summary>
        public string BlankReplaceTextProp
        {
            get
            {
                return PasteCellReferencesOptionViewModel.BlankReplaceText;
            }

            set
            {
                PasteCellReferencesOptionViewModel.BlankReplaceText = value;
            }
        }

        public bool WrapCellsProp
        {
            get
            {
                return PasteCellReferencesOptionViewModel.WrapCells;
            }

            set
            {
                PasteCellReferencesOptionViewModel.WrapCells = value;
                OnPropertyChanged("WrapCellsProp");
            }
        }

        public bool SkipBlanksProp
        {
            get
            {
                return PasteCellReferencesOptionViewModel.SkipBlanks;
            }

            set
            {
                PasteCellReferencesOptionViewModel.SkipBlanks = value;
            }
        }

        public String KBShortcut { get; set; }

        /// <summary>
        /// PasteNormal and PasteTranspose are kept opposite, because setting either one sets the
        /// other to its negation; for example, PasteNormal = false selects transpose.
        /// </summary>
        public bool PasteNormal
        {
            get
            {
                return this.pasteNormal;
            }
            set
            {
                this.pasteNormal = value;
                this.pasteTranspose = !value;
            }
        }

        public bool PasteTranspose
        {
            get
            {
                return this.pasteTranspose;
            }
            set
            {
                this.pasteTranspose = value;
                this.pasteNormal = !value;
            }
        }

        #region ICommands

        /// <summary>
        /// Label Command bound to the Mouse Down event to start dragging the UNC without a title bat.
        /// </summary>
        public ICommand LabelStartDragCommand { get; private set; }

        /// <summary>
        /// Label Command bound to the Mouse Move event to drag the UNC without a title bat.
        /// </summary>
        public ICommand LabelDragCommand { get; private set; }

        /// <summary>
        /// Label Command bound to the Mouse Up event to end dragging the UNC without a title bat.
        /// </summary>
        public ICommand LabelEndDragCommand { get; private set; }

        /// <summary>
        /// Paste clicked event
        /// </summary>
        public ICommand PasteCommand { get; private set; }

        /// <summary>
        /// Don't paste clicked event
        /// </summary>
        public ICommand DontPasteCommand { get; private set; }

        #endregion ICommands

        #region CommandDelegates

        /// <summary>
        /// Stores the cursor's offset from the window's top-left corner, so the grab point stays
        /// under the cursor during the drag; cursor (500,300) over a window at (450,280) gives
        /// offset (50,20).
        /// </summary>
        private void PEFStartDrag(object notUsed)
        {
            this.dragging = true;
            this.xOffset = System.Windows.Forms.Cursor.Position.X - this.dragTarget.Location.X;
            this.yOffset = System.Windows.Forms.Cursor.Position.Y - this.dragTarget.Location.Y;
        }

        private void PEFDrag(object notUsed)
        {
            // Ignores mouse moves that no start-drag has preceded, such as plain hovering.
            if (this.dragging)
            {
                // Continuing the example, a cursor at (520,310) places the window at (470,290).
                this.dragTarget.Location = new Point(System.Windows.Forms.Cursor.Position.X - this.xOffset, System.Windows.Forms.Cursor.Position.Y - this.yOffset);
                this.dragTarget.Update();
            }
        }

        private void PEFEndDrag(object notUsed)
        {
            // Clearing the flag stops later mouse moves from repositioning the window.
            this.dragging = false;
        }

        /// <summary>
        /// Closes the owner passed as the command parameter with OK; DontPaste below does the same
        /// with Cancel.
        /// </summary>
        private void DoPaste(BaseOfficeWPFHost owner)
        {
            owner.Close(DialogResult.OK);
        }

        private void DontPaste(BaseOfficeWPFHost owner)
        {
            owner.Close(DialogResult.Cancel);
        }

        #endregion
    }
}
