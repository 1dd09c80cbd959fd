/*
 * Captures the mouse on an element and its subtree while the bindable Capture flag is true, and
 * runs a command when a press lands outside the captured element. Setting Capture takes or
 * releases capture through the property-changed callback. A press outside first clears Capture,
 * which releases capture, and then runs Command with CommandParameter if CanExecute allows it.
 * When capture leaves the subtree while Capture is still true, the capture-change handler takes it
 * back. Both handlers are added in OnAttached and removed in OnDetaching.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace MITEZA.LinkingUi.Behaviors
{
    /// <summary>
    /// Executes a command when the mouse is pressed outside the captured element,
    /// with an additional hook for IsMouseCaptureWithinChanged to 
    /// avoid the menu flickering on mouse move (the following described 
    /// in the xaml, like so...
    ///   Capture="{Binding RelativeSource={RelativeSource FindAncestor, AncestorType=MenuItem}, Path=IsSubmenuOpen}"
    /// ...causes flickering unless the following hook is provided)
    /// 
    /// To implement, see changesourceselectorview.xaml
    /// 
    /// </summary>
    class MouseCaptureCommandBehavior : Behavior<UIElement>
    {
        public static readonly DependencyProperty CommandProperty
              = DependencyProperty.Register("Command", typeof(ICommand), typeof(MouseCaptureCommandBehavior));
        public static readonly DependencyProperty CommandParameterProperty
              = DependencyProperty.Register("CommandParameter", typeof(object), typeof(MouseCaptureCommandBehavior));
        /// <summary>
        /// Capture defaults to false and binds two-way by default, so the false written in
        /// OnMouseDown flows back to the bound source.
        /// </summary>
        public static readonly DependencyProperty CaptureProperty
              = DependencyProperty.Register(
                 "Capture",
                 typeof(bool),
                 typeof(MouseCaptureCommandBehavior),
                 new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CapturePropertyChanged));

        protected override void OnAttached()
        {
            base.OnAttached();
            Mouse.AddPreviewMouseDownOutsideCapturedElementHandler(AssociatedObject, OnMouseDown);
            AssociatedObject.IsMouseCaptureWithinChanged += AssociatedObject_IsMouseCaptureWithinChanged;
        }

        private void AssociatedObject_IsMouseCaptureWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when capture has just been lost and Capture is still true. Once
            // OnMouseDown has set Capture to false, a later loss of capture is left alone.
            if (!(bool)e.NewValue && Capture)
            {
                Mouse.Capture(AssociatedObject, CaptureMode.SubTree);
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Removes the same handlers OnAttached added, so the element keeps no reference to
            // this behavior after detaching.
            Mouse.RemovePreviewMouseDownOutsideCapturedElementHandler(AssociatedObject, OnMouseDown);
            AssociatedObject.IsMouseCaptureWithinChanged -= AssociatedObject_IsMouseCaptureWithinChanged;
        }
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        private static void CapturePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            ((MouseCaptureCommandBehavior)d).CapturePropertyChanged(e);
        }
        protected virtual void CapturePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // SubTree mode sends mouse input to the element's descendants as well. Passing null
            // releases capture from whichever element holds it.
            if ((bool)e.NewValue)
            {
                Mouse.Capture(AssociatedObject, CaptureMode.SubTree);
            }
            else
            {
                Mouse.Capture(null);
            }
        }


        public bool Capture
        {
            get { return (bool)GetValue(CaptureProperty); }
            set { SetValue(CaptureProperty, value); }
        }
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Capture is cleared before the command runs, so capture is already released when the
            // command executes.
            Capture = false;
            ExecuteCommand();
        }
        private void ExecuteCommand()
        {
            // With no command, or when CanExecute returns false, an outside press only releases
            // capture.
            if (Command != null)
            {
                if (Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }
    }
}
