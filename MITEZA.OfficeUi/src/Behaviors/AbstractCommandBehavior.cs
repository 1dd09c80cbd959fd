/*
 * Gives WPF behaviors a bindable Command and CommandParameter, both stored as dependency
 * properties, and one helper that derived behaviors call to run the command when it is set and
 * allowed.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace MITEZA.OfficeUi.Behaviors
{
    public abstract class AbstractCommandBehavior<T> : Behavior<T> where T : DependencyObject
    {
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

        /// <summary>
        /// Does nothing when Command is null or when CanExecute returns false for the current
        /// CommandParameter. The same parameter value goes to both CanExecute and Execute.
        /// </summary>
        protected virtual void ExecuteCommand()
        {
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }

        /// <summary>
        /// These are static fields of a generic class, so each closed
        /// AbstractCommandBehavior&lt;T&gt; registers its own pair of properties. Both default to
        /// null.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(AbstractCommandBehavior<T>),
                                        new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(AbstractCommandBehavior<T>),
                                        new FrameworkPropertyMetadata(null));
    }
}
