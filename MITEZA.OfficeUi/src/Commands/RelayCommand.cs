using System;
using System.Windows.Input;

namespace MITEZA.OfficeUi.Commands {
    /// <summary>
    /// A command that calls the view model's method with the binding's parameter cast to T. With no
    /// canExecute it can always run.
    /// </summary>
    public class RelayCommand<T> : ICommand {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute) : this(execute, null) {
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute) {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) {
            return _canExecute == null || _canExecute(Cast(parameter));
        }

        public void Execute(object parameter) {
            _execute(Cast(parameter));
        }

        /// <summary>
        /// Tells bound controls to ask CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged() {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private static T Cast(object parameter) {
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
