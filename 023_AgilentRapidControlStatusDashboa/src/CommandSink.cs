using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Base of the view models: holds the commands a view model registers (what may run, what runs)
    /// and answers a view's CanExecute/Execute requests for them through ICommandSink.
    /// </summary>
    public class CommandSink : ICommandSink
    {
        private readonly Dictionary<ICommand, Predicate<object>> m_canExecute = new Dictionary<ICommand, Predicate<object>>();
        private readonly Dictionary<ICommand, Action<object>> m_execute = new Dictionary<ICommand, Action<object>>();

        public void RegisterCommand(ICommand command, Predicate<object> canExecute, Action<object> execute)
        {
            m_canExecute[command] = canExecute;
            m_execute[command] = execute;
        }

        public virtual bool CanExecuteCommand(ICommand command, object parameter, out bool handled)
        {
            Predicate<object> canExecute;
            handled = m_canExecute.TryGetValue(command, out canExecute);
            return handled && canExecute(parameter);
        }

        public virtual void ExecuteCommand(ICommand command, object parameter, out bool handled)
        {
            Action<object> execute;
            handled = m_execute.TryGetValue(command, out execute);
            if (handled)
                execute(parameter);
        }
    }
}
