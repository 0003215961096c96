/*
 * Base for the commands: CanExecute defaults to true, and CanExecuteChanged forwards subscriptions
 * to WPF's CommandManager.RequerySuggested, so bound controls re-query CanExecute whenever WPF
 * suggests it.
 */
using System;
using System.Windows.Input;

namespace IxtaTia.Commands
{
    public abstract class CommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public virtual bool CanExecute(object parameter) { return true; }
        public abstract void Execute(object parameter);
    }
}
