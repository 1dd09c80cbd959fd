/*
 * Bindable description of one tool button. The image path, caption and tooltip raise change
 * notification only when their value changes, while Command is a plain auto-property.
 */
using MITEZA.OfficeUi;
using System.Windows.Input;

namespace MITEZA.WordDocumentToolsUi.Shared
{
    public class WordToolViewModel : NotifyPropertyChanged
    {
        private string _imageSourceUrl;

        public string ImageSourceUrl
        {
            get { return _imageSourceUrl; }
            set
            {
                // String != compares by value, so assigning an equal string raises no
                // notification.
                if(_imageSourceUrl != value)
                {
                    _imageSourceUrl = value;
                    OnPropertyChanged();
                }
            }
        }


        private string _caption;

        public string Caption
        {
            get { return _caption; }
            set
            {
                if(_caption != value)
                {
                    _caption = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Raises no notification, so a binding only sees a command that was assigned before the
        /// binding first reads it.
        /// </summary>
        public ICommand Command { get; set; }

        private string _tooltip;

        public string Tooltip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                if(_tooltip != value)
                {
                    _tooltip = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
