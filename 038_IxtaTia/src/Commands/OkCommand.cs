/*
 * Closes the window passed in at construction; it is always enabled through the base default of
 * true.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows;

namespace IxtaTia.Commands
{
    class OkCommand : CommandBase
    {
        private Window _window;

        public OkCommand(Window window)
        {
            _window = window;
        }

        public override void Execute(object parameter)
        {
            _window.Close();
        }
    }
}
