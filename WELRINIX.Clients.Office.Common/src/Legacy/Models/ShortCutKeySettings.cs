/*
 * Holds shortcut-key and formatting preferences as plain get/set properties with no validation,
 * conversion or copying. There is no constructor, so every array and object property is null and
 * every bool and int is false or 0 until assigned, whether by code or by XmlSerializer through
 * Settings.
 */
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public class ShortCutKeySettings
    {
        /// <summary>
        /// Arrays are stored and returned by reference, so a caller that edits an element of
        /// TextColors, for example, changes these settings directly.
        /// </summary>
        private int[] _textColorList;
        private string _isErrorString;
        private string _isZeroString;
        private int[] _backgroundColorList;
        private AutoColor _autoColor;
        private KeyBindings _keyBindings;
        private BorderStyle[] _bordersList;
        private CellFormat[] _savedFormats;
        private int _minusZoomPercent;
        private int _plusZoomPercent;
        private CurrencyFormat[] _currencyFormats;
        private bool _enabled;
        private bool _autoTraceDependents;
        private bool _autoTracePrecedents;
        private string[] _dateFormats;
        private CustomNumberFormat[] _numberFormats;
        private int[] _pasteSpecialTypes;
        private bool _optionsSectionExpanded;
        private bool _hasConflicts;
        private bool _showFirstLoginShortCutKeyWarning;
        private readonly IList<KeyBinding> _ribbonConflictBindings;

        /// <summary>
        /// XmlSerializer names elements after public properties, so the AutoTraceDependants
        /// spelling, not the field's, is part of the stored format.
        /// </summary>
        public bool AutoTraceDependants
        {
            get { return this._autoTraceDependents; }
            set { this._autoTraceDependents = value; }
        }

        public bool AutoTracePrecedents
        {
            get { return this._autoTracePrecedents; }
            set { this._autoTracePrecedents = value; }
        }

        public bool OptionsSectionExpanded
        {
            get { return this._optionsSectionExpanded; }
            set { this._optionsSectionExpanded = value; }
        }

        /// <summary>
        /// Only a stored flag; nothing in this class computes it from the bindings.
        /// </summary>
        public bool HasConflicts
        {
            get { return this._hasConflicts; }
            set { this._hasConflicts = value; }
        }

        /// <summary>
        /// Null on a new instance, so callers must check before reading its members.
        /// </summary>
        public AutoColor AutoColors
        {
            get { return this._autoColor; }
            set { this._autoColor = value; }
        }

        /// <summary>
        /// Null on a new instance; nothing here creates a KeyBindings object.
        /// </summary>
        public KeyBindings Bindings
        {
            get { return this._keyBindings; }
            set { this._keyBindings = value; }
        }

        public CellFormat[] SavedFormats
        {
            get { return this._savedFormats; }
            set { this._savedFormats = value; }
        }

        public int[] TextColors
        {
            get
            {
                return this._textColorList;
            }
            set
            {
                this._textColorList = value;
            }
        }

        /// <summary>
        /// Any string, including null or empty, is accepted unchanged.
        /// </summary>
        public string IsErrorString
        {
            get
            {
                return this._isErrorString;
            }
            set
            {
                this._isErrorString = value;
            }
        }

        public string IsZeroString
        {
            get
            {
                return this._isZeroString;
            }
            set
            {
                this._isZeroString = value;
            }
        }

        public int[] BackgroundColors
        {
            get
            {
                return this._backgroundColorList;
            }
            set
            {
                this._backgroundColorList = value;
            }
        }

        public BorderStyle[] BordersList
        {
            get
            {
                return this._bordersList;
            }
            set
            {
                this._bordersList = value;
            }
        }

        /// <summary>
        /// No range is enforced; zero, negative or very large percentages are stored as given.
        /// </summary>
        public int MinusZoomPercent
        {
            get
            {
                return this._minusZoomPercent;
            }
            set
            {
                this._minusZoomPercent = value;
            }
        }

        public int PlusZoomPercent
        {
            get
            {
                return this._plusZoomPercent;
            }
            set
            {
                this._plusZoomPercent = value;
            }
        }
        
        /// <summary>
        /// Like the other arrays, this may be null or empty, and consumers must handle both.
        /// </summary>
        public CurrencyFormat[] CurrencyFormats
        {
            get
            {
                return this._currencyFormats;
            }
            set
            {
                this._currencyFormats = value;
            }
        }

        /// <summary>
        /// A new instance reports false here until a stored or assigned value sets it.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this._enabled;
            }
            set
            {
                this._enabled = value;
            }
        }

        /// <summary>
        /// Format strings are kept as given; nothing here checks that they are valid patterns.
        /// </summary>
        public string[] DateFormats
        {
            get
            {
                return this._dateFormats;
            }
            set
            {
                this._dateFormats = value;
            }
        }

        public CustomNumberFormat[] NumberFormats
        {
            get
            {
                return this._numberFormats;
            }
            set
            {
                this._numberFormats = value;
            }
        }

        /// <summary>
        /// Plain int codes with no checks; order and duplicates are kept exactly as assigned.
        /// </summary>
        public int[] PasteSpecialTypes
        {
            get
            {
                return this._pasteSpecialTypes;
            }
            set
            {
                this._pasteSpecialTypes = value;
            }
        }

        /// <summary>
        /// Like every bool here it starts false, so this warning is off on a new instance until set
        /// to true.
        /// </summary>
        public bool ShowFirstLoginShortCutKeyWarning
        {
            get
            {
                return this._showFirstLoginShortCutKeyWarning;
            }
            set
            {
                this._showFirstLoginShortCutKeyWarning = value;
            }
        }

        public IList<KeyBinding> RibbonConflictBindings
        {
            get
            {
                return this._ribbonConflictBindings;
            }
        }
    }
}
