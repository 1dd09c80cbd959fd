using MITEZA.OfficeUi;

namespace MITEZA.PowerPointLayoutUi.CopyPaste
{
    /// <summary>
    /// The custom paste flags (the keys of the stored custom paste settings); a change to any of
    /// them raises PropertyChanged, which the copy/paste view model saves through the adapter.
    /// </summary>
    public class PasteSettingsViewModel : NotifyPropertyChanged
    {
        private bool _top;
        public bool Top
        {
            get { return _top; }
            set
            {
                if (_top != value)
                {
                    _top = value;
                    OnPropertyChanged(nameof(Top));
                }
            }
        }

        private bool _left;
        public bool Left
        {
            get { return _left; }
            set
            {
                if (_left != value)
                {
                    _left = value;
                    OnPropertyChanged(nameof(Left));
                }
            }
        }

        private bool _bottom;
        public bool Bottom
        {
            get { return _bottom; }
            set
            {
                if (_bottom != value)
                {
                    _bottom = value;
                    OnPropertyChanged(nameof(Bottom));
                }
            }
        }

        private bool _right;
        public bool Right
        {
            get { return _right; }
            set
            {
                if (_right != value)
                {
                    _right = value;
                    OnPropertyChanged(nameof(Right));
                }
            }
        }

        private bool _horizontalMidpoint;
        public bool HorizontalMidpoint
        {
            get { return _horizontalMidpoint; }
            set
            {
                if (_horizontalMidpoint != value)
                {
                    _horizontalMidpoint = value;
                    OnPropertyChanged(nameof(HorizontalMidpoint));
                }
            }
        }

        private bool _verticalMidpoint;
        public bool VerticalMidpoint
        {
            get { return _verticalMidpoint; }
            set
            {
                if (_verticalMidpoint != value)
                {
                    _verticalMidpoint = value;
                    OnPropertyChanged(nameof(VerticalMidpoint));
                }
            }
        }

        private bool _height;
        public bool Height
        {
            get { return _height; }
            set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged(nameof(Height));
                }
            }
        }

        private bool _width;
        public bool Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged(nameof(Width));
                }
            }
        }

        private bool _format;
        public bool Format
        {
            get { return _format; }
            set
            {
                if (_format != value)
                {
                    _format = value;
                    OnPropertyChanged(nameof(Format));
                }
            }
        }

        private bool _color;
        public bool Color
        {
            get { return _color; }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    OnPropertyChanged(nameof(Color));
                }
            }
        }

        private bool _alignment;
        public bool Alignment
        {
            get { return _alignment; }
            set
            {
                if (_alignment != value)
                {
                    _alignment = value;
                    OnPropertyChanged(nameof(Alignment));
                }
            }
        }

        private bool _margin;
        public bool Margin
        {
            get { return _margin; }
            set
            {
                if (_margin != value)
                {
                    _margin = value;
                    OnPropertyChanged(nameof(Margin));
                }
            }
        }
    }
}
