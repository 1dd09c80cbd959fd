/*
 * A ComboBox subclass that registers its own default style key and five watermark settings as
 * dependency properties: text, foreground brush, font style, size and family. The class only
 * stores these values and nothing here reads them, so any drawing of a watermark rests with the
 * style or template that binds to them.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace MITEZA.OfficeUi
{
    public class WatermarkComboBox : ComboBox
    {
        #region Properties

        public static readonly DependencyProperty WatermarkTextProperty;
        public static readonly DependencyProperty WatermarkForegroundProperty;
        public static readonly DependencyProperty WatermarkFontStyleProperty;
        public static readonly DependencyProperty WatermarkFontSizeProperty;
        public static readonly DependencyProperty WatermarkFontFamilyProperty;

        /// <summary>
        /// Registers all five properties once per type, before any instance exists, so every
        /// WatermarkComboBox starts from the same defaults: an empty string, a dark gray brush and
        /// italics.
        /// </summary>
        static WatermarkComboBox()
        {
            // Static construction of dependency properties
            WatermarkTextProperty =
              DependencyProperty.Register("WatermarkText", typeof(string), typeof(WatermarkComboBox),
                 new PropertyMetadata(String.Empty));

            WatermarkForegroundProperty =
              DependencyProperty.Register("WatermarkForeground", typeof(Brush), typeof(WatermarkComboBox),
                 new PropertyMetadata(Brushes.DarkGray));

            WatermarkFontStyleProperty =
              DependencyProperty.Register("WatermarkFontStyle", typeof(FontStyle), typeof(WatermarkComboBox),
                 new PropertyMetadata(FontStyles.Italic));

            // The size and family defaults come from the base default metadata of Control's
            // FontSize and FontFamily, not from this instance, so changing the combo box's own
            // FontSize or FontFamily leaves the watermark font unchanged unless these are set as
            // well.
            WatermarkFontSizeProperty =
              DependencyProperty.Register("WatermarkFontSize", typeof(Double), typeof(WatermarkComboBox),
                 new PropertyMetadata(Control.FontSizeProperty.DefaultMetadata.DefaultValue));

            WatermarkFontFamilyProperty =
              DependencyProperty.Register("WatermarkFontFamily", typeof(FontFamily), typeof(WatermarkComboBox),
                 new PropertyMetadata(Control.FontFamilyProperty.DefaultMetadata.DefaultValue));
            
            // Override default style to display this control we've just made.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WatermarkComboBox),
                new FrameworkPropertyMetadata(typeof(WatermarkComboBox)));
        }

        /// <summary>
        /// Text string to display instead of selected item
        /// if unable to coerce selected item to a display item.
        /// </summary>
        public String WatermarkText
        {
            get { return (String)GetValue(WatermarkTextProperty); }
            set { SetValue(WatermarkTextProperty, value); }
        }

        /// <summary>
        /// These wrappers only cast GetValue and call SetValue, so bindings and styles that set the
        /// dependency properties directly skip them; logic added to a setter would not run for such
        /// values.
        /// </summary>
        public Brush WatermarkForeground
        {
            get { return (Brush)GetValue(WatermarkForegroundProperty); }
            set { SetValue(WatermarkForegroundProperty, value); }
        }
        public FontStyle WatermarkFontStyle
        {
            get { return (FontStyle)GetValue(WatermarkFontStyleProperty); }
            set { SetValue(WatermarkFontStyleProperty, value); }
        }
        public Double WatermarkFontSize
        {
            get { return (Double)GetValue(WatermarkFontSizeProperty); }
            set { SetValue(WatermarkFontSizeProperty, value); }
        }
        public FontFamily WatermarkFontFamily
        {
            get { return (FontFamily)GetValue(WatermarkFontFamilyProperty); }
            set { SetValue(WatermarkFontFamilyProperty, value); }
        }
        #endregion Properties
    }
}
