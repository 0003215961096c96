/*
 * Finishing closes the main window first and only then starts the post-install programs held by
 * the programs store of the shared bootstrapper model.
 */
using IxtaTia.Models;
using System.Windows;

namespace IxtaTia.Commands
{
    class FinishCommand : CommandBase
    {
        private readonly BootstrapperModel _bootstrapperModel;

        public FinishCommand(BootstrapperModel bootstrapperModel)
        {
            _bootstrapperModel = bootstrapperModel;
        }

        public override void Execute(object parameter)
        {
            _bootstrapperModel.MainWindow.Close();
            _bootstrapperModel.ProgramsStore.RunPostInstallPrograms();
        }
    }
}
