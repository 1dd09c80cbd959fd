/*
 * A content control that holds one line-style value per border side (left, top, right, bottom) as
 * dependency properties, so its theme template can bind to each side and draw a border preview.
 * Every side starts from one shared default with LineStyle.None, weight 1, colour "Black" and a
 * null fourth argument, and the control takes its look from the style keyed on its own type.
 */
using MITEZA.StylesAndCyclesUi.Shared;
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.StylesAndCyclesUi.CustomControls
{
    public class BorderPreview : ContentControl
    {
        /// <summary>
        /// Identifies the Left dependency property
        /// </summary>
        public static readonly DependencyProperty LeftProperty;

        /// <summary>
        /// Identifies the Top dependency property
        /// </summary>
        public static readonly DependencyProperty TopProperty;

        /// <summary>
        /// Identifies the Right dependency property
        /// </summary>
        public static readonly DependencyProperty RightProperty;

        /// <summary>
        /// Identifies the Bottom dependency property
        /// </summary>
        public static readonly DependencyProperty BottomProperty;

        /// <summary>
        /// A single instance that all four properties use as their registered default, so each
        /// control whose side has not been set reads this same object.
        /// </summary>
        private static readonly LineStyleColorAndWeight DefaultBorder;

        /// <summary>
        /// Initializes static members of the <see cref="BorderPreview"/> class.
        /// </summary>
        static BorderPreview()
        {
            // Without this override the control would use the ContentControl style and ignore any
            // template defined for BorderPreview.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BorderPreview),
                new FrameworkPropertyMetadata(typeof(BorderPreview)));

            // This must run before the Register calls below: the metadata captures the value when
            // it is created, and a static readonly field is still null until this line runs.
            DefaultBorder = new LineStyleColorAndWeight(LineStyle.None, 1, "Black", null);
            LeftProperty = DependencyProperty.Register("Left", typeof(LineStyleColorAndWeight), typeof(BorderPreview),
                new FrameworkPropertyMetadata(DefaultBorder));
            TopProperty = DependencyProperty.Register("Top", typeof(LineStyleColorAndWeight), typeof(BorderPreview),
                new FrameworkPropertyMetadata(DefaultBorder));
            RightProperty = DependencyProperty.Register("Right", typeof(LineStyleColorAndWeight), typeof(BorderPreview),
                new FrameworkPropertyMetadata(DefaultBorder));
            BottomProperty = DependencyProperty.Register("Bottom", typeof(LineStyleColorAndWeight), typeof(BorderPreview),
                new FrameworkPropertyMetadata(DefaultBorder));
        }

        /// <summary>
        /// The wrappers only call GetValue and SetValue; XAML bindings and styles go straight to
        /// the dependency property, so logic added here would be skipped for them.
        /// </summary>
        public LineStyleColorAndWeight Left
        {
            get { return (LineStyleColorAndWeight)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        public LineStyleColorAndWeight Top
        {
            get { return (LineStyleColorAndWeight)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        public LineStyleColorAndWeight Right
        {
            get { return (LineStyleColorAndWeight)GetValue(RightProperty); }
            set { SetValue(RightProperty, value); }
        }

        public LineStyleColorAndWeight Bottom
        {
            get { return (LineStyleColorAndWeight)GetValue(BottomProperty); }
            set { SetValue(BottomProperty, value); }
        }
    }
}
