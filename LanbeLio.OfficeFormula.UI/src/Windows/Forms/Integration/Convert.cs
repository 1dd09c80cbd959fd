/*
 * Converts sizes between WPF device-independent units and WinForms pixels. Each axis is scaled by
 * a factor built from the caller's scale vector and HostUtils.PixelsPerInch: multiplied going to
 * pixels and divided coming back.
 */
using System.Windows;
using System.Windows.Forms;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms.Integration {
        
    static class Convert {
        internal static System.Drawing.Size ToSystemDrawingSize(Size size, Vector scale) {
            size.Width *= ScaleFactor(scale.X, Orientation.Horizontal);
            size.Height *= ScaleFactor(scale.Y, Orientation.Vertical);
            return new System.Drawing.Size(ToBoundedInt(size.Width), ToBoundedInt(size.Height));
        }

        internal static Size ToSystemWindowsSize(System.Drawing.Size size, Vector scale) {
            var newSize = new Size(size.Width, size.Height);
            newSize.Width = newSize.Width / ScaleFactor(scale.X, Orientation.Horizontal);
            newSize.Height = newSize.Height / ScaleFactor(scale.Y, Orientation.Vertical);
            return newSize;
        }

        /// <summary>
        /// Out-of-range doubles are clamped to int.MinValue or int.MaxValue before the cast. Within
        /// range the cast truncates toward zero, so 299.7 becomes 299.
        /// </summary>
        internal static int ToBoundedInt(double value) {
            // convert to int, putting min and max bounds
            const double TOINTMAX = (double)0x7FFFFFFF;
            const double TOINTMIN = (double)unchecked((int)0x80000000);

            if (value > TOINTMAX) {
                return int.MaxValue;
            }
            if (value < TOINTMIN) {
                return int.MinValue;
            }
            return (int)value;
        }

        /// <summary>
        /// A scale that HostUtils.IsZero reports as zero is treated as 1. Example: scale 1 with
        /// PixelsPerInch 144 gives 144 / 96 = 1.5, so a 200-unit width becomes 300 pixels, and 300
        /// pixels convert back to 200.
        /// </summary>
        private static double ScaleFactor(double value, Orientation orientation) {
            if (HostUtils.IsZero(value))
                value = 1.0;
            return value * HostUtils.PixelsPerInch(orientation) / 96.0;
        }
    }
}
