/*
 * Holds one validation result for a linked source and exposes it to data binding. Each settable
 * property stores its value and raises a change notification only when the new value differs, so
 * setting the same value again causes no UI update. The lowercase hasError flag decides what
 * ValidationMessage returns: the localized error prefix joined with ErrorMessage, or a localized
 * success text. Derived view models add their own fields on top of these shared ones.
 */
using Newtonsoft.Json;
using MITEZA.Localization;
using MITEZA.OfficeUi;

namespace MITEZA.LinkingUi.Validation
{
    public class BaseValidationErrorViewModel : NotifyPropertyChanged
    {
        public BaseValidationErrorViewModel()
        {
        }

        private double _height;
        public double Height
        {
            get { return _height; }
            set
            {
                // Every setter here follows the same pattern: compare, store, then notify. The
                // name passed as a string must match the property name exactly, or bindings will
                // not update.
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        private bool _hasError;
        public bool hasError
        {
            get { return _hasError; }
            set
            {
                if (_hasError != value)
                {
                    _hasError = value;
                    OnPropertyChanged("hasError");
                }
            }
        }

        private string _sourcePath;
        public string SourcePath
        {
            get { return _sourcePath; }
            set
            {
                if (_sourcePath != value)
                {
                    _sourcePath = value;
                    OnPropertyChanged("SourcePath");
                }
            }
        }

        private string _sourceFile;
        public string SourceFile
        {
            get { return _sourceFile; }
            set
            {
                if (_sourceFile != value)
                {
                    _sourceFile = value;
                    OnPropertyChanged("SourceFile");
                }
            }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (_errorMessage != value)
                {
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }

        /// <summary>
        /// Read-only and derived from hasError and ErrorMessage, so it is skipped by JSON
        /// serialization. It can only change through those two properties.
        /// </summary>
        [JsonIgnore]
        public string ValidationMessage
        {
            get
            {
                string message;

                // Example: hasError true with ErrorMessage "File not found" gives the localized
                // error prefix, a space, then "File not found". With hasError false, ErrorMessage
                // is ignored entirely.
                if (hasError)
                {
                    message = ResourceStrings.Linking_Error + " " + ErrorMessage;
                }
                else
                {
                    message = ResourceStrings.Linking_SourceSuccessfullyValidated;
                }
                return message;
            }
        }
    }
}
