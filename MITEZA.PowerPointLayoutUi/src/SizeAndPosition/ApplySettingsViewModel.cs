/*
 * Holds the Size and Position checkbox flags, raising a notification only on a real change;
 * SizeAndPositionViewModel loads this object from the adapter's JSON and writes it back on every
 * notification.
 */
using MITEZA.OfficeUi;

namespace MITEZA.PowerPointLayoutUi.SizeAndPosition
{
    public class ApplySettingsViewModel : BaseViewModel
    {
        private bool _size;
        public bool Size
        {
            get { return _size; }
            set
            {
                if (_size != value)
                {
                    _size = value;
                    OnPropertyChanged("Size");
                }
            }
        }

        private bool _position;
        public bool Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    _position = value;
                    OnPropertyChanged("Position");
                }
            }
        }
    }
}
