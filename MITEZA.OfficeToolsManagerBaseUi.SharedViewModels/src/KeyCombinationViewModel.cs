/*
 * Holds the parts of a keyboard shortcut as change-notifying properties: the modifier flags, the
 * key text, the raw key mask and whether it is assigned. From these it builds a compact text form
 * used for sorting.
 */
using MITEZA.OfficeUi;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class KeyCombinationViewModel : BaseViewModel
    {
        private string _keyMask;
        private bool _hasCtrl;
        private bool _hasAlt;
        private bool _hasShift;
        private string _formattedHotKey;
        private bool _hasAssignment;

        public string KeyMask
        {
            get { return _keyMask; }
            set 
            {
                // Each setter raises PropertyChanged only when the value actually changes, so
                // assigning the same value is silent.
                if (_keyMask != value)
                {
                    _keyMask = value;
                    OnPropertyChanged();
                }    
            }
        }

        public bool HasCtrl
        {
            get { return _hasCtrl; }
            set 
            {
                if (_hasCtrl != value)
                {
                    _hasCtrl = value;
                    OnPropertyChanged();
                }    
            }
        }

        public bool HasAlt
        {
            get { return _hasAlt; }
            set 
            {
                if(_hasAlt != value)
                {
                    _hasAlt = value;
                    OnPropertyChanged();
                }    
            }
        }

        public bool HasShift
        {
            get { return _hasShift; }
            set 
            {
                if(_hasShift != value)
                {
                    _hasShift = value;
                    OnPropertyChanged();
                }    
            }
        }

        public string FormattedHotKey
        {
            get { return _formattedHotKey; }
            set 
            {
                if(_formattedHotKey != value)
                {
                    _formattedHotKey = value;
                    OnPropertyChanged();
                }    
            }
        }

        public bool HasAssignment
        {
            get { return _hasAssignment; }
            set
            {
                if (_hasAssignment != value)
                {
                    _hasAssignment = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Modifier letters come in the fixed order C, A, S, then a dash, then the formatted key.
        /// Ctrl+Shift with key "F5" gives "CS-F5", and no modifiers with a null key give "-". The
        /// value is computed on each read, and no setter raises a notification for it.
        /// </summary>
        public string FormattedKeyMask
        {
            get 
            {
                string modifiers = string.Empty;

                if(HasCtrl)
                {
                    modifiers += "C";
                }

                if(HasAlt)
                {
                    modifiers += "A";
                }

                if(HasShift)
                {
                    modifiers += "S";
                }

                modifiers += "-";
                modifiers += FormattedHotKey;

                return modifiers;
            }
        }
    }
}
