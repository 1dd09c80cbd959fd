/*
 * A toggle button that adds a string ImageSource dependency property for its template to bind to,
 * and takes its look from the style keyed on its own type.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace MITEZA.StylesAndCyclesUi.CustomControls
{
    public class ImageToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public static readonly DependencyProperty ImageSourceProperty;

        static ImageToggleButton()
        {
            // The default is an empty string rather than null, and a binding with no Mode set
            // writes changes back to its source.
            ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(string), typeof(ImageToggleButton),
               new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageToggleButton),
                  new FrameworkPropertyMetadata(typeof(ImageToggleButton)));
        }

        public string ImageSource
        {
            get
            {
                return (string)GetValue(ImageSourceProperty);
            }
            set
            {
                SetValue(ImageSourceProperty, value);
            }
        }
    }
}
