/*
 * Wraps delegates as a command: Execute calls the given action, and CanExecute returns true when
 * no predicate was supplied, otherwise the predicate's answer for the parameter.
 */
using System;

namespace IxtaTia.Commands
{
    public class RelayCommand : CommandBase
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public override bool CanExecute(object parameter) { return _canExecute == null || _canExecute(parameter); }
        public override void Execute(object parameter) { _execute(parameter); }
    }
}
