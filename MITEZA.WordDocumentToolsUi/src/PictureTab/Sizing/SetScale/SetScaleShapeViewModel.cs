/*
 * Extends ShapeViewModel with ScaleWidth and ScaleHeight for the Set Scale dialog, each raising
 * PropertyChanged only when the value really changes, so assigning an equal value sends no
 * notification.
 */
using MITEZA.WordDocumentToolsUi.Shared;

namespace MITEZA.WordDocumentToolsUi.PictureTab.Sizing.SetScale
{
    public class SetScaleShapeViewModel : ShapeViewModel
    {
        private float _scaleWidth;
        public float ScaleWidth
        {
            get
            {
                return _scaleWidth;
            }
            set
            {
                // Exact float comparison: any different value, however small the difference,
                // notifies.
                if (_scaleWidth != value)
                {
                    _scaleWidth = value;
                    OnPropertyChanged("ScaleWidth");
                }
            }
        }

        private float _scaleHeight;
        public float ScaleHeight
        {
            get
            {
                return _scaleHeight;
            }
            set
            {
                if (_scaleHeight != value)
                {
                    _scaleHeight = value;
                    OnPropertyChanged("ScaleHeight");
                }
            }
        }
    }
}
