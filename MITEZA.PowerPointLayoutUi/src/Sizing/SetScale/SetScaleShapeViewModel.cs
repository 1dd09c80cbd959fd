/*
 * Holds a shape's width and height scale values for binding, raising a change notification for a
 * property only when its newly assigned value differs from the stored one.
 */
using MITEZA.PowerPointLayoutUi.Shared;

namespace MITEZA.PowerPointLayoutUi.Sizing.SetScale
{
	public class SetScaleShapeViewModel : ShapeViewModel
	{
		private float _scaleWidth;
		private float _scaleHeight;

		public float ScaleWidth
		{
			get
			{
				return _scaleWidth;
			}

			set
			{
				if (_scaleWidth != value)
				{
					_scaleWidth = value;
					this.OnPropertyChanged("ScaleWidth");
				}
			}
		}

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
					this.OnPropertyChanged("ScaleHeight");
				}
			}
		}
	}
}
