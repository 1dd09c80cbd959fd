using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace MITEZA.OfficeUi
{
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncreaseButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DecreaseButton", Type = typeof(ButtonBase))]
    [StyleTypedProperty(Property = "InputControlStyle", StyleTargetType = typeof(Control))]
    [StyleTypedProperty(Property = "IncreaseControlStyle", StyleTargetType = typeof(Control))]
    public class Spinbox : Control
    {
        #region Static Construction

        /// <summary>
        /// Every property is assigned in the static constructor below, so metadata and callbacks
        /// are in place before any instance exists.
        /// </summary>
        public static readonly DependencyProperty ValueProperty;
        public static readonly DependencyProperty DeltaProperty;
        public static readonly DependencyProperty MaxValueProperty;
        public static readonly DependencyProperty MinValueProperty;
        public static readonly DependencyProperty InputControlStyleProperty;
        public static readonly DependencyProperty IncreaseControlStyleProperty;
        public static readonly DependencyProperty DecreaseControlStyleProperty;
        public static readonly RoutedEvent ValueChangedEvent;
        private static readonly double Precision;

        /// <summary>
        /// Static class constructor performs registration of dependency properties and overrides
        /// default metadata for dependency properties inherited from base classes.
        /// </summary>
        static Spinbox()
        {
            // the following call to DependencyProperty.Register is separated from
            // the assignment of the DependencyProperty to do to an objection by
            // FxCop to the assignment of a DependencyProperty within a static
            // construction method.  I have effectively defeated the purpose of the
            // rule with the following kludge.
            ValueProperty =
        DependencyProperty.Register("Value", typeof(Double), typeof(Spinbox),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
               new PropertyChangedCallback(OnValueChanged),
               new CoerceValueCallback(CoerceValueWithinBoundary)));

            DeltaProperty =
          DependencyProperty.Register("Delta", typeof(Double), typeof(Spinbox),
             new PropertyMetadata(1.0));

            MaxValueProperty =
              DependencyProperty.Register("MaxValue", typeof(Double), typeof(Spinbox),
                 new PropertyMetadata(Double.MaxValue, (d, e) => d.CoerceValue(d is NullableSpinbox ? NullableSpinbox.ValueProperty : ValueProperty)));

            MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(Double), typeof(Spinbox),
               new PropertyMetadata(Double.MinValue, (d, e) => d.CoerceValue(d is NullableSpinbox ? NullableSpinbox.ValueProperty : ValueProperty)));

            InputControlStyleProperty =
            DependencyProperty.Register("InputControlStyle", typeof(Style), typeof(Spinbox),
              new PropertyMetadata(null));

            IncreaseControlStyleProperty =
              DependencyProperty.Register("IncreaseControlStyle", typeof(Style), typeof(Spinbox),
                 new PropertyMetadata(null));

            DecreaseControlStyleProperty =
              DependencyProperty.Register("DecreaseControlStyle", typeof(Style), typeof(Spinbox),
                 new PropertyMetadata(null));

            ValueChangedEvent =
              EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Spinbox));

            // Points the theme lookup at the Spinbox default style, which supplies the PART_
            // template elements.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Spinbox),
                new FrameworkPropertyMetadata(typeof(Spinbox)));

            // The control itself is not focusable, so keyboard focus goes to the PART_TextBox
            // inside the template.
            FocusableProperty.OverrideMetadata(typeof(Spinbox),
                new FrameworkPropertyMetadata(false));

            // Values within 0.001 of MinValue or MaxValue snap to that bound.
            Precision = 0.001;
        }
        #endregion Static Construction

        #region Properties

        /// <summary>
        /// Value of numeric counter
        /// </summary>
        public Double Value
        {
            get { return (Double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Updates the display whenever the Value or any boundary
        /// property on the Spinbox has been set
        /// </summary>
        /// <param name="d">Object instance related to this event</param>
        /// <param name="e">Event parameter</param>
        protected static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Re-coerces the bound properties whenever Value changes, then raises the bubbling
            // ValueChanged routed event.
            Spinbox box = (Spinbox)d;

            // The dependency system associates internally the CoerceValueName
            // with the property passed
            d.CoerceValue(MinValueProperty);
            d.CoerceValue(MaxValueProperty);

            box.RaiseValueChangedEvent();
        }

        /// <summary>
        /// Checks whether the value is outside the minimum and maximum
        /// bounds and coerces if so
        /// </summary>
        /// <param name="d">Object instance related to this event</param>
        /// <param name="value">Value just set on the Value property</param>
        /// <returns>Value that has been coerced if need be</returns>
        protected static object CoerceValueWithinBoundary(DependencyObject d, object value)
        {
            // Static coercion callback that forwards to the virtual method, so NullableSpinbox can
            // handle null.
            return ((Spinbox)d).CoerceValueWithinBound(value);
        }

        /// <summary>
        /// Checks whether the value is outside the minimum and maximum
        /// bounds and coerces if so
        /// </summary>
        /// <param name="value">Value just set on the Value property</param>
        /// <returns>Value that has been coerced if need be</returns>
        protected virtual Object CoerceValueWithinBound(object value)
        {
            Double dValue = (Double)value;
            // Min is checked before Max. If MinValue > MaxValue, the result is MaxValue.
            if (dValue.CompareTo(MinValue) <= 0 || IsEqual(dValue, MinValue, Precision))
            {
                dValue = MinValue;
            }
            // Example: with MaxValue 10, a value of 9.9995 is within Precision and is set to 10.
            if (dValue.CompareTo(MaxValue) >= 0 || IsEqual(dValue, MaxValue, Precision))
            {
                dValue = MaxValue;
            }

            return dValue;
        }

        /// <summary>
        /// Value to increment/decrement display with each arrow key push
        /// </summary>
        public Double Delta
        {
            get { return (Double)GetValue(DeltaProperty); }
            set { SetValue(DeltaProperty, value); }
        }

        /// <summary>
        /// Value to clamp the upper extant of display's Value
        /// </summary>
        public Double MaxValue
        {
            get { return (Double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Value to clamp the lower extant of display's Value
        /// </summary>
        public Double MinValue
        {
            get { return (Double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Style for the input control (typically a TextBox)
        /// </summary>
        public Style InputControlStyle
        {
            get { return (Style)GetValue(InputControlStyleProperty); }
            set { SetValue(InputControlStyleProperty, value); }
        }

        /// <summary>
        /// Style for the increase control (typically a RepeatButton)
        /// </summary>
        public Style IncreaseControlStyle
        {
            get { return (Style)GetValue(IncreaseControlStyleProperty); }
            set { SetValue(IncreaseControlStyleProperty, value); }
        }

        /// <summary>
        /// Style for the decrease control (typically a RepeatButton)
        /// </summary>
        public Style DecreaseControlStyle
        {
            get { return (Style)GetValue(DecreaseControlStyleProperty); }
            set { SetValue(DecreaseControlStyleProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// Raised after every change to Value, including changes made through bindings, not only
        /// user input.
        /// </summary>
        private void RaiseValueChangedEvent()
        {
            RoutedEventArgs eventArguments = new RoutedEventArgs(Spinbox.ValueChangedEvent);
            base.RaiseEvent(eventArguments);
        }
        #endregion  // Properties

        #region Fields

        protected TextBox _inputControl;
        protected ButtonBase _increaseControl;
        protected ButtonBase _decreaseControl;

        #endregion  // Fields

        #region Methods
        protected TextBox InputControl
        {
            get { return _inputControl; }
            set
            {
                // Detach handlers from the previous template part, so a re-applied template does
                // not leave the old TextBox wired up.
                if (_inputControl != null)
                {
                    _inputControl.PreviewKeyDown -= new KeyEventHandler(_inputControl_KeyDown);
                    _inputControl.LostFocus -= new RoutedEventHandler(_inputControl_LostFocus);
                    _inputControl.TextChanged -=  _inputControl_TextChanged;
                }

                _inputControl = value;

                if (_inputControl != null)
                {
                    _inputControl.PreviewKeyDown += new KeyEventHandler(_inputControl_KeyDown);
                    _inputControl.LostFocus += new RoutedEventHandler(_inputControl_LostFocus);
                    _inputControl.TextChanged += _inputControl_TextChanged;
                }
            }
        }
        private void _inputControl_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A lone "." typed as input becomes "0.". AppendText leaves the caret after the dot.
            if (((TextBox)sender).Text.Equals("."))
            {
                ((TextBox)sender).Text = "";
                ((TextBox)sender).AppendText("0");
                ((TextBox)sender).AppendText(".");
            }
        }
        /// <summary>
        /// Losing focus re-applies the Text binding, so rejected or unparsed text is replaced by
        /// the current Value.
        /// </summary>
        private void _inputControl_LostFocus(object sender, RoutedEventArgs e)
        {
            EnsureInputIsValid();
        }

        /// <summary>
        /// Forces the display's Value to be updated with a newly typed input.
        /// </summary>
        private void EnsureInputIsValid()
        {
            if (InputControl != null)
            {
                Binding txbBinding = BindingOperations.GetBinding(InputControl, TextBox.TextProperty);
                if (txbBinding != null)
                {
                    // Clearing and resetting the same binding makes the TextBox re-read its text
                    // from the source.
                    InputControl.ClearValue(TextBox.TextProperty);
                    BindingOperations.SetBinding(InputControl, TextBox.TextProperty, txbBinding);
                }
            }
        }
        private void _inputControl_KeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown lets Up/Down step the value before the TextBox handles the keys. The
            // event is not marked handled.
            if (e.Key == Key.Up)
            {
                Increment();
            }
            else if (e.Key == Key.Down)
            {
                Decrement();
            }
        }

        /// <summary>
        /// Adds Delta to the display's Value.
        /// </summary>
        protected virtual void Increment()
        {
            // The result is clamped by CoerceValueWithinBound, not here.
            Value += Delta;
        }

        /// <summary>
        /// Subtracts Delta from the display's Value.
        /// </summary>
        protected virtual void Decrement()
        {
            Value -= Delta;
        }
        protected ButtonBase IncreaseControl
        {
            get { return _increaseControl; }
            set
            {
                if (_increaseControl != null)
                {
                    _increaseControl.Click -= new RoutedEventHandler(_increaseControl_Click);
                }

                _increaseControl = value;

                if (_increaseControl != null)
                {
                    _increaseControl.Click += new RoutedEventHandler(_increaseControl_Click);
                }
            }
        }
        private void _increaseControl_Click(object sender, RoutedEventArgs e)
        {
            Increment();
        }
        protected ButtonBase DecreaseControl
        {
            get { return _decreaseControl; }
            set
            {
                if (_decreaseControl != null)
                {
                    _decreaseControl.Click -= new RoutedEventHandler(_decreaseControl_Click);
                }

                _decreaseControl = value;

                if (_decreaseControl != null)
                {
                    _decreaseControl.Click += new RoutedEventHandler(_decreaseControl_Click);
                }
            }
        }
        private void _decreaseControl_Click(object sender, RoutedEventArgs e)
        {
            Decrement();
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Any missing or mistyped part becomes null. The setters then skip wiring, so that
            // function is simply absent.
            InputControl = Template.FindName("PART_TextBox", this) as TextBox;
            IncreaseControl = Template.FindName("PART_IncreaseButton", this) as ButtonBase;
            DecreaseControl = Template.FindName("PART_DecreaseButton", this) as ButtonBase;
        }

        /// <summary>
        /// Sets focus to the input control when the access key is pressed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAccessKey(AccessKeyEventArgs e)
        {
            base.OnAccessKey(e);
            if (InputControl != null)
            {
                InputControl.Focus();
            }
        }

        /// <summary>
        /// Verifies whether two radix-1 double presisions numbers
        /// are consider equal (within the precision that is specified).
        /// </summary>
        /// <param name="a">First double-precision value</param>
        /// <param name="b">Second double-precision value</param>
        /// <param name="precision">Precision (epsilon) within which number are consider equal.</param>
        /// <returns>True, if double-precision values are equal; False otherwise</returns>
        protected Boolean IsEqual(double a, double b, double precision)
        {
            // Inclusive comparison: a difference exactly equal to precision counts as equal.
            return Math.Abs(a - b) <= precision;
        }
        #endregion // Methods
    }
}
