/*
 * A small WinForms window that lets the user pick a cell or range in Excel and passes the
 * resulting Address to a callback when it closes. While IsActive is true it listens to Excel
 * selection and window events. Each sheet selection rewrites the text box as an '=' address and
 * raises SheetClicked, and typed text is reparsed into the current address. Enter or the button
 * return that address and Escape returns null. OnClosing stops the Excel listeners before invoking
 * the callback, and the Designer's Dispose also clears IsActive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FENDALIO.Localization;
using LanbeLio.Excel;
using FENDALIO.ExcelWrappers;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms {

    public partial class refEditFrm : BaseOfficeWinForm {

        #region Constructors

        public refEditFrm(Action<Address> cellAddressSetCallback, bool allowRange) :
            this(cellAddressSetCallback, allowRange, null) {
        }

        /// <summary>
        /// initialCellAddress may be null. When given, it supplies the Format for picked addresses
        /// and is the base they are shown relative to.
        /// </summary>
        public refEditFrm(Action<Address> cellAddressSetCallback, bool allowRange, Address initialCellAddress) {
            _allowRange = allowRange;
            _cellAddressSetCallback = cellAddressSetCallback;
            _initialCellAddress = initialCellAddress;
            InitializeComponent();
            AdjustControls();
        }

        #endregion

        #region Field Declarations

        readonly bool _allowRange;
        readonly Action<Address> _cellAddressSetCallback;
        readonly Address _initialCellAddress;
        bool _isActive;
        Address _cellAddress;
        /// <summary>
        /// _cellAddress is the address currently shown or parsed. _returnedCellAddress is what the
        /// callback receives; it stays null unless the button or Enter copied _cellAddress into it.
        /// </summary>
        Address _returnedCellAddress;

        #endregion

        #region Public Properties

        public bool AllowChangeSelectedAddress { get; set; }
        public bool AllowF4Toggling { get; set; }

        public delegate void SheetClickedEventHandler();
        public event SheetClickedEventHandler SheetClicked;

        public bool IsActive {
            get {
                return _isActive;
            }
            set {
                // Assigning true subscribes the four Excel application handlers and false
                // unsubscribes them. OnClosing and the Designer's Dispose both assign false.
                _isActive = value;
                if (_isActive) {
                    LanbeLio.Excel.Addin.Default.AppEvents.SheetSelectionChangeEvent +=
                        App_SheetSelectionChange;
                    LanbeLio.Excel.Addin.Default.AppEvents.WindowActivateEvent +=
                        OnWindowActivate;
                    LanbeLio.Excel.Addin.Default.AppEvents.WindowDeactivateEvent +=
                        OnWindowDeactivate;
                    LanbeLio.Excel.Addin.Default.AppEvents.WindowActivateNativeEvent +=
                        OnWindowActivateNative;
                } else {
                    LanbeLio.Excel.Addin.Default.AppEvents.SheetSelectionChangeEvent -=
                        App_SheetSelectionChange;
                    LanbeLio.Excel.Addin.Default.AppEvents.WindowActivateEvent -=
                        OnWindowActivate;
                    LanbeLio.Excel.Addin.Default.AppEvents.WindowDeactivateEvent -=
                        OnWindowDeactivate;
                    LanbeLio.Excel.Addin.Default.AppEvents.WindowActivateNativeEvent -=
                        OnWindowActivateNative;
                }
            }
        }

        #endregion

        #region Event Handlers

        protected void OnWindowActivate(Workbook wb, Window wn) {
            // This writes _isActive directly rather than through IsActive, so only the deactivate
            // handler is re-added. The selection and activation handlers are left as they were.
            if (!_isActive) {
                LanbeLio.Excel.Addin.Default.AppEvents.WindowDeactivateEvent +=
                    OnWindowDeactivate;
            }
            _isActive = true;
        }

        // Excel addins don't receive activation events that come as the result of ctrl/cmd-tabbing.
        // To cover this, we listen for the native Excel window activate event, and if we catch one, we fire the
        // selection event manually.
        protected void OnWindowActivateNative(FENDALIO.ExcelWrappers.Application ap, Window wn) {
            // The nested usings dispose each wrapper in reverse order of acquisition, after
            // App_SheetSelectionChange has used the range.
            Selection selection;
            if (ap.TryGetSelection(out selection)) {
                using (selection) {
                    Range selectedRange;
                    if (selection.TryGetRange(out selectedRange)) {
                        using (selectedRange) {
                            using (var workbook = selectedRange.Worksheet) {
                                App_SheetSelectionChange(workbook, selectedRange);
                            }
                        }
                    }
                }
            }
        }

        protected void OnWindowDeactivate(Workbook wb, Window wn) {
            _isActive = false;
            // Pairs with OnWindowActivate: losing the window unhooks only the deactivate handler,
            // then calls Activate on the window that was left.
            LanbeLio.Excel.Addin.Default.AppEvents.WindowDeactivateEvent -= OnWindowDeactivate;
            wn.Activate();
        }

        protected void refEditFrm_Shown(object sender, EventArgs e) {
            if (AllowChangeSelectedAddress) {
                tbSelectedAddress.Enabled = true;
                tbSelectedAddress.ForeColor = SystemColors.WindowText;
                // The text box starts with the localized prompt set in InitializeComponent, and
                // this case clears it. The initial address is shown only when the text had already
                // changed before Shown, for example after a sheet selection.
                if (tbSelectedAddress.Text == LocalString.Get("Excel_RefEdit_SelectCellThenClickButton")) {
                    tbSelectedAddress.Text = string.Empty;
                } else if (_initialCellAddress != null) {
                    tbSelectedAddress.Text = string.Format("={0}",
                                                          _initialCellAddress.ToString(_initialCellAddress, false));
                }
                tbSelectedAddress.Focus();
                // Starting the selection at Length puts the caret after the last character.
                tbSelectedAddress.Select(tbSelectedAddress.Text.Length, tbSelectedAddress.Text.Length);
            }
        }

        void App_SheetSelectionChange(Worksheet sh, Range target) {
            // When ranges are not allowed, a multi-cell pick is resized to one cell, reselected
            // and reported to the user. Execution then continues into the single-cell branch
            // below.
            if (! _allowRange && target.CellCount > 1) {
                target.Resize(1, 1);
                using (var sel = Selection.CreateWrapper(target)) {
                    sel.Select();
                }

                OfficeMessageBox.Show(LocalString.Get("Excel_General_PleaseSelectSingleCell"),
                                LocalString.Get("General_General_InvalidSelectionTitle"));
            }

            // Changed for allowing selection of single range (e.g. A1:A2)
            if (_allowRange && target.CellCount > 1) {
                // If target range is merged, use its top left cell
                _cellAddress = (target.MergeCells.HasValue && target.MergeCells.Value ? target.GetCell(1, 1).Address : target.Address);
                _cellAddress.Format = _initialCellAddress != null ?
                                      _initialCellAddress.Format : Address.CellFormat.NoneFixed;
                tbSelectedAddress.Text = GetCellAddressToDisplay();
                tbSelectedAddress.Focus();
                tbSelectedAddress.Select(tbSelectedAddress.Text.Length, tbSelectedAddress.Text.Length);
                // SheetClicked is raised only after _cellAddress and the text box have been
                // updated, so handlers see the new address.
                if (SheetClicked != null) {
                    SheetClicked();
                }
            } else {
                // If target range is merged, use its top left cell
                _cellAddress = (target.MergeCells.HasValue && target.MergeCells.Value ? target.GetCell(1, 1).Address : target.Address);
                _cellAddress.Format = _initialCellAddress != null ?
                                      _initialCellAddress.Format : Address.CellFormat.NoneFixed;
                // This branch formats with the one-argument ToString, unlike the range branch,
                // which uses GetCellAddressToDisplay. Both prefix '='.
                tbSelectedAddress.Text = string.Format("={0}",
                                                       _initialCellAddress != null ? _cellAddress.ToString(_initialCellAddress) : _cellAddress.ToString(_cellAddress));
                tbSelectedAddress.Focus();
                tbSelectedAddress.Select(tbSelectedAddress.Text.Length, tbSelectedAddress.Text.Length);
                if (SheetClicked != null) {
                    SheetClicked();
                }
            }
        }

        protected void tbSelectedAddress_TextChanged(object sender, EventArgs e) {
            // Typed text is parsed whenever the box is not empty, so edits replace the address
            // held from an earlier sheet click or parse.
            if (!string.IsNullOrEmpty(tbSelectedAddress.Text)) {
                // This also runs when code sets the text, so a sheet selection's formatted text is
                // parsed back into _cellAddress. Because _cellAddress is an out argument, it is
                // reassigned on every call, whether or not parsing succeeds.
                Address.TryParse(LanbeLio.Excel.Addin.Default.GlobalApplicationWapper_DoNotDispose, tbSelectedAddress.Text, out _cellAddress, false);
            }
        }

        protected void btnRefEdit_Click(object sender, EventArgs e) {
            _returnedCellAddress = _cellAddress;
            Close();
        }

        /// <summary>
        /// IsActive is cleared first so Excel events stop reaching the form during close. The
        /// callback runs after Hide and receives null when the form closed by Escape or without the
        /// button or Enter.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            IsActive = false;
            base.OnClosing(e);
            Hide();
            _cellAddressSetCallback(_returnedCellAddress);
        }

        /// <summary>
        /// Wired to the form, the text box and the button. Escape returns null and Enter returns
        /// the current _cellAddress. In the text box this handler runs before
        /// tbSelectedAddress_KeyDown.
        /// </summary>
        protected void refEditFrm_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                _returnedCellAddress = null;
                Close();
            } else if (e.KeyCode == Keys.Return) {
                _returnedCellAddress = _cellAddress;
                Close();
            }
        }

        void tbSelectedAddress_KeyDown(object sender, KeyEventArgs e) {
            // Added code to change the selected text to Absolute/Mixed/Relative
            // if user press F4 inside the textbox
            if (AllowF4Toggling && !string.IsNullOrEmpty(tbSelectedAddress.Text) && e.KeyCode == Keys.F4 && !e.Alt) {
                // Handled is set before validation, so F4 is consumed even when the text is not a
                // valid address. Alt+F4 is not handled here.
                e.Handled = true;
                // Surrounding whitespace and any leading or trailing '=' are removed before
                // validation, so " =A1 " becomes "A1".
                string TextToAddress = tbSelectedAddress.Text.Trim().Trim('=');
                if (Address.IsValid(LanbeLio.Excel.Addin.Default.GlobalApplicationWapper_DoNotDispose, TextToAddress, false)) {
                    // This toggles the format of _cellAddress as parsed by TextChanged, not the
                    // validated string, and then redisplays it.
                    _cellAddress.ToggleCellFormat();
                    tbSelectedAddress.Text = GetCellAddressToDisplay();
                    tbSelectedAddress.Select(tbSelectedAddress.Text.Length, tbSelectedAddress.Text.Length);
                }
            }
        }

        #endregion

        #region Private Methods

        void AdjustControls() {
            tbSelectedAddress.BringToFront();
            var toolTip = new ToolTip();
            toolTip.SetToolTip(btnRefEdit, LocalString.Get("Excel_RefEdit_ReturnToFormButtonTooltip"));
        }

        /// <summary>
        /// Prefixes '=' and renders the address relative to the initial address when there is one,
        /// otherwise relative to itself, passing false as ToString's second argument.
        /// </summary>
        private string GetCellAddressToDisplay() {
            return string.Format("={0}",
                _initialCellAddress != null ? _cellAddress.ToString(_initialCellAddress, false) : _cellAddress.ToString(_cellAddress, false));
        }

        #endregion
    }
}
