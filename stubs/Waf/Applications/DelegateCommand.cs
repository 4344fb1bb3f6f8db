// Replaces System.Waf.Applications.DelegateCommand of the WPF Application Framework (WAF): an
// ICommand that calls delegates, with or without a command parameter.
using System.Windows.Input;

namespace System.Waf.Applications
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public DelegateCommand(Action execute) : this(execute, null) { }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            this.execute = p => execute();
            if (canExecute != null) this.canExecute = p => canExecute();
        }

        public DelegateCommand(Action<object> execute) : this(execute, null) { }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // When canExecute says no, this stub returns without a word, whereas WAF's
            // DelegateCommand throws an InvalidOperationException.
            if (!CanExecute(parameter)) return;
            execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
