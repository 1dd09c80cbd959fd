/*
 * Carries one captured shape's identity, position and slide dimensions as notifying properties on
 * top of ShapeViewModel, serialized to JSON whenever shapes are captured, stored, edited, deleted
 * or checked for duplicate names. Each setter notifies only on a real change; in the capture
 * dialog any notification marks the dialog as edited.
 */
using MITEZA.OfficeUi;
using MITEZA.PowerPointLayoutUi.Shared;

namespace MITEZA.PowerPointLayoutUi.SizeAndPosition
{
    public class SizeAndPositionShapeViewModel : ShapeViewModel
    {
        private string _id;
        /// <summary>
        /// ApplyStoredShape passes this value to the adapter, and a re-capture in the dialog copies
        /// it over so the edited entry keeps it.
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        private string _name;
        /// <summary>
        /// Valid only when not blank, at most 40 characters long and not a duplicate; stored shapes
        /// are sorted by it with string.CompareTo.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        private float _horizontalPosition;
        /// <summary>
        /// The validator accepts -2348 through 2348 inclusive, so 2348 passes and 2348.5 fails.
        /// </summary>
        public float HorizontalPosition
        {
            get { return _horizontalPosition; }
            set
            {
                if (_horizontalPosition != value)
                {
                    _horizontalPosition = value;
                    this.OnPropertyChanged("HorizontalPosition");
                }
            }
        }

        private float _verticalPosition;
        public float VerticalPosition
        {
            get { return _verticalPosition; }
            set
            {
                if (_verticalPosition != value)
                {
                    _verticalPosition = value;
                    this.OnPropertyChanged("VerticalPosition");
                }
            }
        }

        private float _slideHeight;
        public float SlideHeight
        {
            get { return _slideHeight; }
            set
            {
                if (_slideHeight != value)
                {
                    _slideHeight = value;
                    this.OnPropertyChanged("SlideHeight");
                }
            }
        }

        private float _slideWidth;
        public float SlideWidth
        {
            get { return _slideWidth; }
            set
            {
                if (_slideWidth != value)
                {
                    _slideWidth = value;
                    this.OnPropertyChanged("SlideWidth");
                }
            }
        }

        private float _slideAspectRatio;
        public float SlideAspectRatio
        {
            get { return _slideAspectRatio; }
            set
            {
                if (_slideAspectRatio != value)
                {
                    _slideAspectRatio = value;
                    this.OnPropertyChanged("SlideAspectRatio");
                }
            }
        }
    }
}
