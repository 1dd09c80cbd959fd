// Stand-in for Prism 4's commands (Microsoft.Practices.Prism.Commands): delegate commands and the
// composite command that runs the (active) commands registered with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand, IActiveAware
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;
        private bool isActive;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, null)
        {
        }

        /// <summary>
        /// This stub accepts a non-nullable value type for T. Prism 4 throws in the constructor for
        /// such a type.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Handlers are held strongly here, so a subscriber stays alive while the command lives.
        /// Prism 4 holds CanExecuteChanged handlers weakly.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public event EventHandler IsActiveChanged;

        public bool IsActive
        {
            get => isActive;
            set
            {
                if (isActive == value) return;
                isActive = value;
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(T parameter) => canExecuteMethod == null || canExecuteMethod(parameter);

        public void Execute(T parameter) => executeMethod(parameter);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter == null ? default(T) : (T)parameter);

        void ICommand.Execute(object parameter) => Execute(parameter == null ? default(T) : (T)parameter);
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod) : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), canExecuteMethod == null ? (Func<object, bool>)null : o => canExecuteMethod())
        {
            if (executeMethod == null) throw new ArgumentNullException(nameof(executeMethod));
        }
    }

    /// <summary>
    /// Runs every registered command. When it monitors command activity, only the registered commands
    /// that are active take part.
    /// </summary>
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> commands = new List<ICommand>();
        private readonly bool monitorCommandActivity;

        public CompositeCommand() : this(false)
        {
        }

        public CompositeCommand(bool monitorCommandActivity)
        {
            this.monitorCommandActivity = monitorCommandActivity;
        }

        public event EventHandler CanExecuteChanged;

        private List<ICommand> RegisteredCommands
        {
            get { lock (commands) return commands.ToList(); }
        }

        public void RegisterCommand(ICommand command)
        {
            if (command == this) throw new ArgumentException("A composite command cannot register itself.");
            lock (commands)
            {
                if (commands.Contains(command)) throw new InvalidOperationException("The command is already registered.");
                commands.Add(command);
            }
            command.CanExecuteChanged += OnChildChanged;
            if (monitorCommandActivity && command is IActiveAware activeAware)
                activeAware.IsActiveChanged += OnChildChanged;
            OnChildChanged(this, EventArgs.Empty);
        }

        private void OnChildChanged(object sender, EventArgs e) => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        private IEnumerable<ICommand> Participating()
            => RegisteredCommands.Where(c => !monitorCommandActivity || !(c is IActiveAware a) || a.IsActive);

        public virtual bool CanExecute(object parameter)
        {
            var participating = Participating().ToList();
            return participating.Count > 0 && participating.All(c => c.CanExecute(parameter));
        }

        public virtual void Execute(object parameter)
        {
            foreach (var command in Participating())
                command.Execute(parameter);
        }
    }
}
