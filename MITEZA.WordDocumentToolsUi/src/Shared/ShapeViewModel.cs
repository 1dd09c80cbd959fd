/*
 * Bindable size state for a shape: a nullable height, width and aspect-ratio lock, each of whose
 * setters raises a property change only when the new value differs from the stored one.
 */
using MITEZA.OfficeUi;

namespace MITEZA.WordDocumentToolsUi.Shared
{
    public class ShapeViewModel : BaseViewModel
    {
        /// <summary>
        /// Null means no value. The lifted != treats null and null as equal, so assigning null
        /// twice raises nothing, while going from null to any number, or back, notifies.
        /// </summary>
        private float? _height;

        public float? Height
        {
            get { return _height; }
            set
            {
                if(_height != value)
                {
                    _height = value;
                    OnPropertyChanged();
                }
            }
        }

        private float? _width;

        public float? Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool? _lockAspectRatio;

        public bool? LockAspectRatio
        {
            get { return _lockAspectRatio; }
            set
            {
                if (_lockAspectRatio != value)
                {
                    _lockAspectRatio = value;
                    OnPropertyChanged();
                }
            }
        }


    }
}
