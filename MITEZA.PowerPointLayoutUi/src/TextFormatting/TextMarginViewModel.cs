/*
 * Holds a text box's four margins as nullable doubles for binding. Null means no value, and
 * assigning null always stores it and raises a notification. A non-null assignment is ignored when
 * it lies within 0.01 of a non-null current value.
 */
using MITEZA.OfficeUi;
using System;

namespace MITEZA.PowerPointLayoutUi.TextFormatting
{
	public class TextMarginViewModel: BaseViewModel
	{
		/// <summary>
		/// Tolerance used by every margin setter when deciding whether a change is large enough to
		/// store.
		/// </summary>
		static readonly double Precision = 0.01;

		double? _left;
		public double? Left
		{
			get { return _left; }
			set
			{
				// Null bypasses the tolerance check and always raises PropertyChanged, even if the
				// margin was already null.
				if(value == null)
				{
					_left = value;
					this.OnPropertyChanged("Left");
				}
				else
				{
					// Small changes are dropped and the old value is kept. With a stored value of
					// 1.0, assigning 1.004 leaves 1.0 in place, while assigning 1.5 replaces it.
					// Repeated small nudges therefore never accumulate.
					if(_left != null && IsEqual((double)_left, (double)value, Precision) == true) return;

					_left = value;
					this.OnPropertyChanged("Left");
				}
			}
		}

		double? _right;
		public double? Right
		{
			get { return _right; }
			set
			{
				if(value == null)
				{
					_right = value;
					this.OnPropertyChanged("Right");
				}
				else
				{
					if(_right != null && IsEqual((double)_right, (double)value, Precision) == true) return;

					_right = value;
					this.OnPropertyChanged("Right");
				}
			}
		}

		double? _top;
		public double? Top
		{
			get { return _top; }
			set
			{
				if(value == null)
				{
					_top = value;
					this.OnPropertyChanged("Top");
				}
				else
				{
					if(_top != null && IsEqual((double)_top, (double)value, Precision) == true) return;

					_top = value;
					this.OnPropertyChanged("Top");
				}
			}
		}

		double? _bottom;
		public double? Bottom
		{
			get { return _bottom; }
			set
			{
				if(value == null)
				{
					_bottom = value;
					this.OnPropertyChanged("Bottom");
				}
				else
				{
					if(_bottom != null && IsEqual((double)_bottom, (double)value, Precision) == true) return;

					_bottom = value;
					this.OnPropertyChanged("Bottom");
				}
			}
		}

		/// <summary>
		/// The comparison is inclusive, so a difference exactly equal to the precision counts as
		/// equal.
		/// </summary>
		bool IsEqual(double a, double b, double precision)
		{
			return Math.Abs(a - b) <= precision;
		}
	}
}
