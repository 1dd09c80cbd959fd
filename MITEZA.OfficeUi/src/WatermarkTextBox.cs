using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// A text box that shows a grey watermark text while it is empty and not focused.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(WatermarkTextBox),
                new PropertyMetadata(string.Empty, (d, e) => ((WatermarkTextBox)d).UpdateWatermark()));

        public static readonly DependencyProperty TextBoxMaxLengthProperty =
            DependencyProperty.Register("TextBoxMaxLength", typeof(int), typeof(WatermarkTextBox),
                new PropertyMetadata(0, (d, e) => ((WatermarkTextBox)d).MaxLength = (int)e.NewValue));

        private Brush _background;

        public WatermarkTextBox()
        {
            TextChanged += (s, e) => UpdateWatermark();
            GotKeyboardFocus += (s, e) => UpdateWatermark();
            LostKeyboardFocus += (s, e) => UpdateWatermark();
        }

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// The most characters that can be typed; 0 is no limit.
        /// </summary>
        public int TextBoxMaxLength
        {
            get { return (int)GetValue(TextBoxMaxLengthProperty); }
            set { SetValue(TextBoxMaxLengthProperty, value); }
        }

        private void UpdateWatermark()
        {
            bool show = string.IsNullOrEmpty(Text) && !IsKeyboardFocused && !string.IsNullOrEmpty(Watermark);
            if (show && _background == null)
            {
                _background = Background ?? Brushes.Transparent;
                Background = new VisualBrush(new TextBlock { Text = Watermark, Foreground = Brushes.DarkGray, FontStyle = FontStyles.Italic, Margin = new Thickness(3, 1, 0, 0) })
                {
                    AlignmentX = AlignmentX.Left,
                    AlignmentY = AlignmentY.Center,
                    Stretch = Stretch.None
                };
            }
            else if (!show && _background != null)
            {
                Background = _background;
                _background = null;
            }
        }
    }
}
