using System.Windows.Input;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// One button of a tool pane: its caption, image, tooltip and the command it runs.
    /// </summary>
    public class ToolViewModel : NotifyPropertyChanged
    {
        private string _imageSourceUrl;
        private string _caption;
        private string _tooltip;

        public string ImageSourceUrl
        {
            get { return _imageSourceUrl; }
            set
            {
                if (_imageSourceUrl != value)
                {
                    _imageSourceUrl = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Caption
        {
            get { return _caption; }
            set
            {
                if (_caption != value)
                {
                    _caption = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set once and not notified, so assign it before binding.
        /// </summary>
        public ICommand Command { get; set; }

        public string Tooltip
        {
            get { return _tooltip; }
            set
            {
                if (_tooltip != value)
                {
                    _tooltip = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
