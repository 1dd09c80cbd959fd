using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms.Integration {

    /// <summary>
    /// Helpers for WPF content hosted in a WinForms form: the content's scale, the screen's
    /// resolution and the visual tree.
    /// </summary>
    static class HostUtils {
        private const double Epsilon = 2.2204460492503131e-015;

        /// <summary>
        /// The scale at which the visual is drawn in its window: 1 in each direction unless a
        /// transform above it scales it. A visual in no window counts as unscaled.
        /// </summary>
        internal static Vector GetScale(Visual visual) {
            var source = PresentationSource.FromVisual(visual);
            if (source == null || source.RootVisual == null)
                return new Vector(1.0, 1.0);

            GeneralTransform transform = visual.TransformToAncestor(source.RootVisual);
            System.Windows.Point origin = transform.Transform(new System.Windows.Point(0, 0));
            Vector x = transform.Transform(new System.Windows.Point(1, 0)) - origin;
            Vector y = transform.Transform(new System.Windows.Point(0, 1)) - origin;
            return new Vector(x.Length, y.Length);
        }

        internal static double PixelsPerInch(Orientation orientation) {
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero)) {
                return orientation == Orientation.Horizontal ? graphics.DpiX : graphics.DpiY;
            }
        }

        internal static bool IsZero(double value) {
            return Math.Abs(value) < Epsilon;
        }

        /// <summary>
        /// The nearest ancestor of the given type in the visual tree, or null.
        /// </summary>
        internal static T GetVisualParent<T>(DependencyObject element) where T : DependencyObject {
            DependencyObject parent = VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T)) {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return (T)parent;
        }
    }
}
