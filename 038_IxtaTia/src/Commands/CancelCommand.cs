/*
 * Asks the user, in a Yes/No question box owned by the main window, whether to cancel; only a Yes
 * answer switches the shared state monitor to the cancelling state, and No leaves everything as it
 * was.
 */
using IxtaTia.Models;
using static IxtaTia.Defs;
using IxtaTia.Properties;
using System.Windows;

namespace IxtaTia.Commands
{
    class CancelCommand : CommandBase
    {
        private readonly BootstrapperModel _bootstrapperModel;

        public CancelCommand(BootstrapperModel bootstrapperModel)
        {
            _bootstrapperModel = bootstrapperModel;
        }

        public override void Execute(object parameter)
        {
            // The bundle name is placed into the resource title format string.
            string title    = string.Format(Resources.MsgBoxTitle, _bootstrapperModel.BundleName);
            string message  = Resources.MsgBoxCancelText;

            MessageBoxResult result = MessageBox.Show(_bootstrapperModel.MainWindow, message, title, 
                MessageBoxButton.YesNo, MessageBoxImage.Question);
           
            if (result == MessageBoxResult.Yes)
                _bootstrapperModel.StateMonitor.BootstrapperState = BootstrapperState.Cancelling;
        }
    }
}
